// Stand-in for UnityEngine.Time and UnityEngine.Application (Unity 4 engine API).
namespace UnityEngine
{
	public static class Time
	{
		internal static float scaledTime, unscaledTime, delta, scale = 1f;
		internal static int frames;

		public static float time { get { return scaledTime; } }
		public static float deltaTime { get { return delta; } }
		public static float timeScale { get { return scale; } set { scale = value < 0f ? 0f : value; } }
		public static float realtimeSinceStartup { get { return unscaledTime; } }
	}

	public static class Application
	{
		internal static string levelName = "";
		internal static string pendingLevel;
		internal static RuntimePlatform currentPlatform = RuntimePlatform.WindowsPlayer;   // set by the host

		public static string loadedLevelName { get { return levelName; } }
		public static RuntimePlatform platform { get { return currentPlatform; } }
		/// <summary>
		/// The value is only stored and paces no frames; it starts at 0, where Unity's default is
		/// -1.
		/// </summary>
		public static int targetFrameRate { get; set; }

		// The level loads at the end of this frame.
		public static void LoadLevel(string name) { pendingLevel = name; }

		public static void Quit() { Engine.Quit(); }

		public static void OpenURL(string url)
		{
			UnityStandIn.Host.OpenedUrls.Add(url);
			Engine.Say("OpenURL: " + url);
		}
	}
}
