// Stand-in host API (not Unity's): input, GUI clicks, touch keyboard, screen, random seed,
// PlayerPrefs file and WWW host map.
using UnityEngine;

namespace UnityStandIn
{
	public static partial class Host
	{
		// Keys by KeyCode or by Unity's key name ("8", "b", "-", "up", "escape").
		// Held from now on; GetKeyDown is true in the next frame.
		public static void HoldKey(KeyCode key) { Input.keys.Hold(Input.KeyName(key)); }
		public static void HoldKey(string name) { Input.keys.Hold(Input.KeyName(name)); }
		// Released from now on; GetKeyUp is true in the next frame.
		public static void ReleaseKey(KeyCode key) { Input.keys.Release(Input.KeyName(key)); }
		public static void ReleaseKey(string name) { Input.keys.Release(Input.KeyName(name)); }
		// Down (and held) in the next frame, up in the frame after.
		public static void PressKey(KeyCode key) { Input.keys.Press(Input.KeyName(key)); }
		public static void PressKey(string name) { Input.keys.Press(Input.KeyName(name)); }

		// Buttons by name ("Fire1", "Fire2", "Fire3", "Start"), timed as keys.
		public static void HoldButton(string name) { Input.buttons.Hold(name); }
		public static void ReleaseButton(string name) { Input.buttons.Release(name); }
		public static void PressButton(string name) { Input.buttons.Press(name); }

		// GetAxis and GetAxisRaw give this value until it is set again.
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		public static void SetJoysticks(params string[] names) { Input.joysticks = (string[])(names ?? new string[0]).Clone(); }

		// GUI.Button with this caption returns true during the next frame.
		public static void ClickGUI(string caption) { GUI.clicks.Add(caption); }

		// Types into the last keyboard TouchScreenKeyboard.Open gave; done closes it.
		public static void FillKeyboard(string text, bool done)
		{
			TouchScreenKeyboard k = TouchScreenKeyboard.last;
			if (k == null) throw new System.InvalidOperationException("No touch keyboard has been opened.");
			k.text = text;
			k.done = done;
			if (done) k.active = false;
		}

		public static void SetScreenSize(int width, int height) { Screen.w = width; Screen.h = height; }

		public static void SetRandomSeed(int seed) { UnityEngine.Random.Seed(seed); }

		// PlayerPrefs are read from and written to this file from now on (Reset keeps it).
		public static void SetPlayerPrefsFile(string path) { PlayerPrefs.UseFile(path); }

		// Requests naming this host go to address ("127.0.0.1:port") instead.
		public static void MapWwwHost(string host, string address) { WWW.hostMap[host] = address; }

		static partial void ResetData()
		{
			Input.Clear();
			GUI.clicks.Clear();
			TouchScreenKeyboard.last = null;
			Screen.w = 1024;
			Screen.h = 768;
			Screen.fullScreen = false;
			QualitySettings.level = 0;
			Shader.globalColors.Clear();
			UnityEngine.Random.SeedFromClock();
			WWW.ResetHostMap();
		}
	}
}
