// Stand-in for UnityEngine.Input, KeyCode, Touch and TouchPhase (Unity 4 engine API):
// the host holds and releases keys and buttons; Down/Up last the one frame after the change.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Home = 278,
		Menu = 319,
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// One set of names for keys ("up", "8", "b"...) and one for buttons ("Fire1"...).
		internal class Switches
		{
			readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(),
				up = new HashSet<string>(), releaseAfterFrame = new HashSet<string>();

			public bool Held(string n) { return held.Contains(n); }
			public bool Down(string n) { return down.Contains(n); }
			public bool Up(string n) { return up.Contains(n); }

			public void Hold(string n) { if (held.Add(n)) { down.Add(n); up.Remove(n); } releaseAfterFrame.Remove(n); }
			public void Release(string n) { if (held.Remove(n)) { up.Add(n); down.Remove(n); } releaseAfterFrame.Remove(n); }
			public void Press(string n) { Hold(n); releaseAfterFrame.Add(n); }

			public void EndFrame()
			{
				down.Clear();
				up.Clear();
				foreach (string n in new List<string>(releaseAfterFrame)) Release(n);
			}

			public void Clear() { held.Clear(); down.Clear(); up.Clear(); releaseAfterFrame.Clear(); }
		}

		internal static readonly Switches keys = new Switches(), buttons = new Switches();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static string[] joysticks = new string[0];

		// Unity's name of a key code: "up", "escape", "home", "menu".
		internal static string KeyName(KeyCode key)
		{
			switch (key)
			{
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
				default: return key.ToString().ToLowerInvariant();
			}
		}

		internal static string KeyName(string name) { return name.ToLowerInvariant(); }

		public static bool GetKey(KeyCode key) { return keys.Held(KeyName(key)); }
		public static bool GetKey(string name) { return keys.Held(KeyName(name)); }
		public static bool GetKeyDown(KeyCode key) { return keys.Down(KeyName(key)); }
		public static bool GetKeyDown(string name) { return keys.Down(KeyName(name)); }
		public static bool GetKeyUp(KeyCode key) { return keys.Up(KeyName(key)); }
		public static bool GetKeyUp(string name) { return keys.Up(KeyName(name)); }

		/// <summary>
		/// An unknown button name gives false here, where Unity throws an ArgumentException;
		/// GetAxis likewise gives 0 for an unknown axis.
		/// </summary>
		public static bool GetButton(string name) { return buttons.Held(name); }
		public static bool GetButtonDown(string name) { return buttons.Down(name); }
		public static bool GetButtonUp(string name) { return buttons.Up(name); }

		// The host sets axes directly, so the raw and smoothed values are the same.
		public static float GetAxis(string name)
		{
			float v;
			return axes.TryGetValue(name, out v) ? v : 0f;
		}
		public static float GetAxisRaw(string name) { return GetAxis(name); }

		public static string[] GetJoystickNames() { return (string[])joysticks.Clone(); }

		internal static void EndFrame()
		{
			keys.EndFrame();
			buttons.EndFrame();
		}

		internal static void Clear()
		{
			keys.Clear();
			buttons.Clear();
			axes.Clear();
			joysticks = new string[0];
		}
	}
}
