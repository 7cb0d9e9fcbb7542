// Stand-in for the Unity engine's Application and PlayerPrefs: a standalone player whose data folders and saved
// preferences are in a folder of the run (EngineLoop.RunDirectory, else $CORGI_RUN_DIR, else ./run).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsEditor = 7, Android = 11, LinuxPlayer = 13 }
	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }
	public enum ThreadPriority { BelowNormal = 1, Normal = 2, High = 4 }
	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }
	public enum SystemLanguage
	{
		Chinese = 6, English = 10, French = 14, German = 15, Italian = 21, Japanese = 22, Korean = 23, Portuguese = 28,
		Russian = 30, Spanish = 34, ChineseSimplified = 40, ChineseTraditional = 41
	}

	public static class Application
	{
		internal static bool s_quitRequested, s_quitDone;
		internal static string s_runDirectory;

		internal static int s_mainThread = -1;   // the thread that runs the frame loop

		// Told of the lines logged on the main thread (as in Unity; other threads' lines only go to stdout).
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public static event LogCallback logMessageReceived;
		internal static void RaiseLog(string condition, LogType type)
		{
			LogCallback cb = logMessageReceived;
			// The stack trace is always passed empty in this stub, unlike Unity, which passes the
			// call stack of the logged line.
			if (cb != null && (s_mainThread < 0 || s_mainThread == System.Threading.Thread.CurrentThread.ManagedThreadId)) cb(condition, "", type);
		}

		public static bool isPlaying { get { return !s_quitDone; } }
		public static bool isEditor { get { return false; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static int targetFrameRate { get; set; } = -1;
		public static ThreadPriority backgroundLoadingPriority { get; set; } = ThreadPriority.BelowNormal;
		/// <summary>
		/// Always LAN reachability in this stub, unlike Unity, which reports the device's current
		/// network state.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		// The player's language from this machine's UI culture (English where the culture names none).
		public static SystemLanguage systemLanguage
		{
			get
			{
				CultureInfo c = CultureInfo.CurrentUICulture;
				switch (c.TwoLetterISOLanguageName)
				{
					case "ko": return SystemLanguage.Korean;
					case "ja": return SystemLanguage.Japanese;
					case "zh": return c.Name.Contains("Hant") || c.Name.EndsWith("TW") || c.Name.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
					case "fr": return SystemLanguage.French;
					case "de": return SystemLanguage.German;
					case "it": return SystemLanguage.Italian;
					case "pt": return SystemLanguage.Portuguese;
					case "ru": return SystemLanguage.Russian;
					case "es": return SystemLanguage.Spanish;
					default: return SystemLanguage.English;
				}
			}
		}

		internal static string RunDirectory
		{
			get
			{
				string dir = s_runDirectory ?? Environment.GetEnvironmentVariable("CORGI_RUN_DIR");
				if (string.IsNullOrEmpty(dir)) dir = Path.Combine(Directory.GetCurrentDirectory(), "run");
				return Path.GetFullPath(dir).Replace('\\', '/');
			}
		}
		static string Folder(string sub) { string p = RunDirectory + "/" + sub; Directory.CreateDirectory(p); return p; }
		public static string persistentDataPath { get { return Folder("persistent"); } }
		public static string dataPath { get { return RunDirectory + "/Data"; } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }

		/// <summary>
		/// Only sets a flag in this stub, unlike Unity's player, which closes the application.
		/// </summary>
		public static void Quit() { s_quitRequested = true; }
		/// <summary>
		/// Only logs the address in this stub, unlike Unity, which opens it with the system's
		/// default handler.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("[Application.OpenURL] " + url); }
		// Every scene is in the build: streaming progress is complete.
		public static float GetStreamProgressForLevel(int levelIndex) { return 1f; }
	}

	// Saved in <run>/playerprefs.txt, one "kind key value" line each (escaped), written on every change.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_values;
		static string s_file;

		static Dictionary<string, object> Values
		{
			get
			{
				string file = Application.RunDirectory + "/playerprefs.txt";
				if (s_values != null && s_file == file) return s_values;
				s_file = file;
				s_values = new Dictionary<string, object>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
					{
						string[] p = line.Split(' ');
						if (p.Length != 3) continue;
						string key = Uri.UnescapeDataString(p[1]), v = Uri.UnescapeDataString(p[2]);
						if (p[0] == "i") s_values[key] = int.Parse(v, CultureInfo.InvariantCulture);
						else s_values[key] = v;
					}
				return s_values;
			}
		}
		static void Write()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> e in s_values)
			{
				string kind = e.Value is int ? "i" : "s";
				string v = Convert.ToString(e.Value, CultureInfo.InvariantCulture);
				sb.Append(kind).Append(' ').Append(Uri.EscapeDataString(e.Key)).Append(' ').Append(Uri.EscapeDataString(v)).Append('\n');
			}
			Directory.CreateDirectory(Path.GetDirectoryName(s_file));
			File.WriteAllText(s_file, sb.ToString(), Encoding.UTF8);
		}
		static void Set(string key, object value) { Values[key] = value; Write(); }
		static T Get<T>(string key, T defaultValue) { object v; return Values.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static int GetInt(string key) { return Get(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static string GetString(string key) { return Get(key, ""); }
		public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void Save() { if (Values.Count > 0 || File.Exists(s_file)) Write(); }
	}
}
