// Stand-in host (not Unity's API): plays the Unity editor/player's part for the example and the tests.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandIn
{
	public static partial class Host
	{
		static readonly List<string> log = new List<string>();
		static readonly List<Exception> errors = new List<Exception>();
		static readonly List<string> openedUrls = new List<string>();

		static partial void ResetData();
		static partial void ResetComponents();
		static partial void ResetLibraries();

		// What the engine and the scripts printed (print, Debug.Log, stand-ins' reports), in order.
		public static List<string> Log { get { return log; } }
		// Exceptions thrown inside scripts (logged, play went on).
		public static List<Exception> Errors { get { return errors; } }
		// URLs given to Application.OpenURL.
		public static List<string> OpenedUrls { get { return openedUrls; } }
		public static bool HasQuit { get { return Engine.hasQuit; } }
		// The last scene loaded that had no builder.
		public static string MissingScene { get; internal set; }
		// What Application.platform answers (a desktop player unless set).
		public static RuntimePlatform Platform { get { return Application.currentPlatform; } set { Application.currentPlatform = value; } }
		// One frame of the loop, in seconds.
		public static float FrameStep { get { return 1f / 60f; } }

		public static void Say(string line)
		{
			Console.Out.WriteLine(line);
			log.Add(line);
		}

		// Destroys everything and returns the engine to its first state.
		public static void Reset()
		{
			foreach (GameObject go in Engine.sceneObjects.ToArray())
				if (!go.destroyed && go.transform.parentTransform == null) Engine.DestroyNow(go);
			Engine.ResetState();
			ResetData();
			ResetComponents();
			ResetLibraries();
			log.Clear();
			errors.Clear();
			openedUrls.Clear();
			MissingScene = null;
		}

		public static void RegisterScene(string name, Action build) { Engine.builders[name] = build; }

		// Loads the scene now, as Application.LoadLevel does at the end of a frame.
		public static void LoadScene(string name) { Engine.LoadScene(name); }

		// Runs code as a scene builder: Awake/OnEnable of what it makes run, in creation order, once it returns.
		public static void Build(Action build) { Engine.Build(build); }

		// A GameObject kept out of the scene; what fill makes or adds belongs to it.
		public static GameObject MakePrefab(string name, Action<GameObject> fill = null)
		{
			Engine.prefabDepth++;
			try
			{
				GameObject go = new GameObject(name);
				if (fill != null) fill(go);
				return go;
			}
			finally { Engine.prefabDepth--; }
		}

		public static void Frame() { Engine.Frame(); }

		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

		// Frames at the fixed step for that much (unscaled) time; stops early once the game quits.
		public static void RunSeconds(float seconds)
		{
			int n = (int)Math.Ceiling(seconds / FrameStep - 1e-4);
			for (int i = 0; i < n && !Engine.hasQuit; i++) Engine.Frame();
		}

		// Runs frames until the condition holds (true) or maxSeconds pass or the game quits (false).
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			int n = (int)Math.Ceiling(maxSeconds / FrameStep - 1e-4);
			for (int i = 0; i < n; i++)
			{
				if (condition()) return true;
				if (Engine.hasQuit) return false;
				Engine.Frame();
			}
			return condition();
		}

		// OnApplicationPause(paused) to every running script.
		public static void Pause(bool paused) { Engine.SendToAll("OnApplicationPause", paused, true); }

		public static void Quit() { Engine.Quit(); }
	}
}
