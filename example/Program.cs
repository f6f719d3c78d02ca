// The start: does what Unity does when the game launches. It builds the first scene, Init, with
// the objects that scene holds, loads it and runs the frame loop until the game quits or asks for
// a scene this build has no builder for (the other scenes are not part of this build).
using UnityEngine;
using UnityStandIn;

public static class Program
{
	public static void Main()
	{
		Host.RegisterScene("Init", () => {
			BuildGlobalObjects();
			new GameObject("InitGame").AddComponent<InitGame>();
		});
		Host.LoadScene("Init");
		while (!Host.HasQuit && Host.MissingScene == null)
			Host.Frame();
	}

	// The Init scene's persistent global object (GlobalManager with AchievementManager and RecordFlurry,
	// whose analytics object later scenes reach through it) and LoadLanguage.
	public static GameObject BuildGlobalObjects()
	{
		GameObject global = new GameObject("GlobalManager");
		global.AddComponent<GlobalManager>();
		global.AddComponent<AchievementManager>();
		GameObject analytics = new GameObject("GoogleAnalytics");
		analytics.AddComponent<GoogleAnalyticsTracker>();
		analytics.transform.parent = global.transform;
		global.AddComponent<RecordFlurry>().GoogleAnalyticsRef = analytics;
		new GameObject("LoadLanguage").AddComponent<LoadLanguage>();
		return global;
	}
}
