// Stand-in for UnityEngine.GUI, TouchScreenKeyboard and TouchScreenKeyboardType (Unity 4 engine API):
// nothing is drawn; a button is pressed when the host clicks its caption, a keyboard filled by the host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		// Captions the host clicked; live for the next frame's OnGUI.
		internal static readonly HashSet<string> clicks = new HashSet<string>();

		public static bool Button(Rect position, string text) { return text != null && clicks.Contains(text); }

		internal static void EndFrame() { clicks.Clear(); }
	}

	public enum TouchScreenKeyboardType { Default }

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard last;

		public string text;
		public bool done;
		public bool active;

		// Shown while the last opened keyboard is active.
		public static bool visible { get { return last != null && last.active; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection,
			bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			last = new TouchScreenKeyboard { text = text ?? "", active = true };
			return last;
		}
	}
}
