// Stand-in for the Unity engine's immediate-mode GUI used by the debug screens (GUI, GUIStyle, GUIContent, GUISkin,
// GUIText, TextEditor) and Gizmos: nothing is drawn and no button is ever clicked; TextEditor.Copy fills a clipboard.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft = 0 }

	public class GUIStyle
	{
		public TextAnchor alignment { get; set; }
	}

	public class GUIContent { }

	public class GUISkin : Object
	{
		public GUIStyle box { get; } = new GUIStyle();
	}

	public static class GUI
	{
		public static Color contentColor { get; set; } = Color.white;
		public static GUISkin skin { get; set; } = new GUISkin();
		public static bool Button(Rect position, string text) { return false; }
		public static void Label(Rect position, string text) { }
		public static void Box(Rect position, string text) { }
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
	}

	public class TextEditor
	{
		internal static string s_clipboard = "";   // the player's copy buffer
		public string text { get; set; } = "";
		public void OnFocus() { }
		public void Copy() { s_clipboard = text; }
	}

	public static class Gizmos
	{
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
