// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI. Nothing is drawn; each call is
// kept with its on-screen rect and its text or texture name, so the host can print the last frame,
// and a click is taken by the first button or toggle whose rect holds it.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static readonly List<(string kind, Rect rect, string text)> calls = new List<(string, Rect, string)> ();
		public static GUISkin skin;
		static readonly Stack<Vector2> groups = new Stack<Vector2> ();
		static Vector2 offset;
		static Vector2? click;

		internal static void Begin (bool clicked)
		{
			calls.Clear ();
			groups.Clear ();
			offset = new Vector2 (0, 0);
			click = clicked ? new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y) : (Vector2?) null;
		}

		static bool Control (string kind, Rect rect, string text, bool takesClick)
		{
			rect = new Rect (rect.x + offset.x, rect.y + offset.y, rect.width, rect.height);
			calls.Add ((kind, rect, text));
			if (!takesClick || click == null || !rect.Contains (click.Value))
				return false;
			click = null;
			return true;
		}

		/// <summary>
		/// A styled control with no text is known by its normal background.
		/// </summary>
		static string Text (string text, GUIStyle style) => text != "" ? text : style.normal.background?.name;

		public static bool Button (Rect position, string text) => Control ("Button", position, text, true);

		public static bool Button (Rect position, string text, GUIStyle style) => Control ("Button", position, Text (text, style), true);

		public static bool Button (Rect position, Texture image) => Control ("Button", position, image?.name, true);

		public static bool Toggle (Rect position, bool value, string text) => Control ("Toggle", position, text, true) != value;

		public static void Label (Rect position, string text, GUIStyle style) => Control ("Label", position, Text (text, style), false);

		public static void Box (Rect position, string text, GUIStyle style) => Control ("Box", position, Text (text, style), false);

		public static void DrawTexture (Rect position, Texture image) => Control ("DrawTexture", position, image?.name, false);

		public static void BeginGroup (Rect position)
		{
			groups.Push (offset);
			offset = new Vector2 (offset.x + position.x, offset.y + position.y);
		}

		public static void EndGroup () => offset = groups.Pop ();
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState (), hover = new GUIStyleState (), active = new GUIStyleState ();
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public Font font;
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUISkin : Object
	{
	}

	public enum FontStyle
	{
		Normal,
		Bold
	}

	public enum TextAnchor
	{
		MiddleLeft,
		MiddleCenter
	}
}
