// Stand-in for the Unity engine's Input: no key, button or touch is down unless a test presses one (EngineLoop.PressKey).
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Only the keys this program uses are defined, each with the same number as in Unity's
	/// KeyCode.
	/// </summary>
	public enum KeyCode
	{
		None = 0, Tab = 9, Escape = 27, Space = 32, LeftParen = 40, RightParen = 41, Comma = 44, Period = 46,
		LeftBracket = 91, RightBracket = 93, C = 99, K = 107, L = 108, O = 111, P = 112,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Home = 278, PageUp = 280, PageDown = 281,
		F1 = 282, F6 = 287, LeftShift = 304, LeftControl = 306
	}

	public enum TouchPhase { Began = 0, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_up = new HashSet<KeyCode>();
		static readonly List<KeyValuePair<KeyCode, bool>> s_next = new List<KeyValuePair<KeyCode, bool>>();   // key, pressed: for the coming frame

		public static bool GetKey(KeyCode key) { return s_held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_up.Contains(key); }
		/// <summary>
		/// Mouse and touch always read as idle here (no button down, position zero, no touches),
		/// where Unity reports the real device.
		/// </summary>
		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static Vector3 mousePosition { get { return Vector3.zero; } }
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }

		internal static void Press(KeyCode key) { s_next.Add(new KeyValuePair<KeyCode, bool>(key, true)); }

		internal static void NewFrame()
		{
			s_down.Clear();
			s_up.Clear();
			List<KeyValuePair<KeyCode, bool>> events = new List<KeyValuePair<KeyCode, bool>>(s_next);
			s_next.Clear();
			foreach (KeyValuePair<KeyCode, bool> e in events)
			{
				if (e.Value) { if (s_held.Add(e.Key)) { s_down.Add(e.Key); s_next.Add(new KeyValuePair<KeyCode, bool>(e.Key, false)); } }
				else if (s_held.Remove(e.Key)) s_up.Add(e.Key);
			}
		}
		internal static void Reset() { s_held.Clear(); s_down.Clear(); s_up.Clear(); s_next.Clear(); }
	}
}
