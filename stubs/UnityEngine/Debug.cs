// Stand-in for the Unity engine's Debug (log lines to stdout) and Time (advanced by the stand-in's frame loop).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static readonly object s_lock = new object();
		/// <summary>
		/// Always false in this stub, whereas Unity returns true in the editor and in development
		/// builds.
		/// </summary>
		public static bool isDebugBuild { get { return false; } }

		// One line to stdout ("Warning: "/"Error: "/"Exception: " before the others), then Application.logMessageReceived.
		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "Warning: " : type == LogType.Exception ? "Exception: " : "Error: ";
			lock (s_lock) Console.Out.WriteLine(prefix + text);
			Application.RaiseLog(text, type);
		}
		public static void Log(object message) { Write(LogType.Log, message); }
		public static void Log(object message, Object context) { Write(LogType.Log, message); }
		public static void LogWarning(object message) { Write(LogType.Warning, message); }
		public static void LogWarning(object message, Object context) { Write(LogType.Warning, message); }
		public static void LogError(object message) { Write(LogType.Error, message); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message); }
		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
		/// <summary>
		/// Does nothing in this stub; Unity clears the developer console shown in development
		/// builds.
		/// </summary>
		public static void ClearDeveloperConsole() { }
	}

	public static class Time
	{
		internal static float s_time, s_deltaTime, s_unscaledTime, s_unscaledDeltaTime, s_realtime, s_timeScale = 1f;
		internal static int s_frameCount;
		internal static bool s_inFixed;

		public static float time { get { return s_time; } }
		public static float deltaTime { get { return s_inFixed ? fixedDeltaTime : s_deltaTime; } }
		public static float unscaledTime { get { return s_unscaledTime; } }
		public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }
		/// <summary>
		/// Grows only by the dt handed to each simulated frame, unlike Unity, where it reads real
		/// elapsed time.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_realtime; } }
		public static int frameCount { get { return s_frameCount; } }
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static float timeScale
		{
			get { return s_timeScale; }
			set { s_timeScale = Mathf.Max(0f, value); }
		}

		internal static void Advance(float dt)
		{
			s_frameCount++;
			s_unscaledDeltaTime = dt;
			s_deltaTime = dt * s_timeScale;
			s_time += s_deltaTime;
			s_unscaledTime += dt;
			s_realtime += dt;
		}
		internal static void Reset()
		{
			s_time = s_deltaTime = s_unscaledTime = s_unscaledDeltaTime = s_realtime = 0f;
			s_timeScale = 1f;
			s_frameCount = 0;
			fixedDeltaTime = 0.02f;
		}
	}

	// ---- attributes the scripts carry ----
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
	public sealed class ContextMenu : Attribute
	{
		public ContextMenu(string itemName) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
