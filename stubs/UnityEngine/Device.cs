// Stand-in for the Unity engine's device and player settings (Screen, SystemInfo, QualitySettings, Profiler, Caching,
// Handheld, TouchScreenKeyboard, Random): the values of this machine as a standalone player would report them.
using System;
using System.Diagnostics;

namespace UnityEngine
{
	public enum ScreenOrientation { LandscapeLeft = 3 }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		public static int width { get; private set; } = 1280;
		public static int height { get; private set; } = 720;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = -2;   // the system's setting
		public static void SetResolution(int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}

	public enum DeviceType { Desktop = 3 }

	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.OSVersion.Platform + " " + (Environment.Is64BitOperatingSystem ? "x64" : "x86"); } }
		public static string deviceName { get { return Environment.MachineName; } }
		public static DeviceType deviceType { get { return DeviceType.Desktop; } }
		public static string operatingSystem { get { return Environment.OSVersion.VersionString; } }
		public static string processorType { get { return System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture + " x" + Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024)); } }
	}

	public static class QualitySettings
	{
		static int s_level = 2;
		public static string[] names { get { return new[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }
		public static int GetQualityLevel() { return s_level; }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges) { s_level = Mathf.Clamp(index, 0, names.Length - 1); }
		public static int vSyncCount { get; set; } = 1;
	}

	// Memory figures of this process.
	public static class Profiler
	{
		static uint Clamp(long v) { return (uint)Math.Min(v, uint.MaxValue); }
		public static uint GetMonoHeapSize() { return Clamp(GC.GetGCMemoryInfo().HeapSizeBytes); }
		public static uint GetMonoUsedSize() { return Clamp(GC.GetTotalMemory(false)); }
		public static int GetRuntimeMemorySize(Object o) { return 0; }
		public static uint GetTotalAllocatedMemory() { return Clamp(GC.GetTotalMemory(false)); }
		public static uint GetTotalReservedMemory() { return Clamp(Process.GetCurrentProcess().WorkingSet64); }
		public static uint GetTotalUnusedReservedMemory() { return Clamp(Math.Max(0, Process.GetCurrentProcess().WorkingSet64 - GC.GetTotalMemory(false))); }
	}

	public static class Caching
	{
		// No asset bundle cache is kept here: cleaning it always succeeds.
		public static bool CleanCache() { return true; }
	}

	public enum FullScreenMovieControlMode { Hidden = 3 }
	public enum FullScreenMovieScalingMode { Fill = 3 }
	public enum AndroidActivityIndicatorStyle { Large = 0 }

	// A desktop player has no full-screen movie player, spinner or vibrator: these log what a handheld would do.
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode) { Debug.Log("[Handheld] movie " + path + " (not played on this player)"); return true; }
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode) { return PlayFullScreenMovie(path, bgColor, controlMode); }
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
		public static void Vibrate() { }
	}

	public static class TouchScreenKeyboard
	{
		public static bool visible { get { return false; } }
	}

	// UnityEngine.Random: a real generator; seed it with InitState for repeatable runs.
	public static class Random
	{
		static System.Random s_rng = new System.Random();
		public static void InitState(int seed) { s_rng = new System.Random(seed); }
		// min inclusive, max exclusive (a max not above min gives min).
		public static int Range(int min, int max) { return max <= min ? min : s_rng.Next(min, max); }
		// min and max both inclusive.
		public static float Range(float min, float max) { return min + (max - min) * (float)(s_rng.Next(0, 0x1000001) / (double)0x1000000); }
	}
}
