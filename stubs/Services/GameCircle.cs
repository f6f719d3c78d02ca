// Stand-in for the Amazon GameCircle plugin (written from the game's calls): GameCircle keeps the best
// achievement progress and leaderboard score per id; AGSAchievementsClient says it opens its overlay.
// Nothing is sent out. GameCenterSingleton is named by the game only as a field's type.
using System.Collections.Generic;
using UnityStandIn;

public class GameCircle
{
	static GameCircle shared;

	public static GameCircle instance { get { if (shared == null) shared = new GameCircle(); return shared; } }

	// Best progress (percent) per achievement id and best score per leaderboard id (the game's boards
	// are top times, so the lowest score is the best).
	public static readonly Dictionary<string, float> Achievements = new Dictionary<string, float>();
	public static readonly Dictionary<string, long> Leaderboards = new Dictionary<string, long>();

	public void RecordAchievement(string achievementId, float progress)
	{
		float best;
		if (!Achievements.TryGetValue(achievementId, out best) || progress > best) Achievements[achievementId] = progress;
		Host.Say("[GameCircle] achievement " + achievementId + " at " + progress + "%");
	}

	public void RecordLeaderboard(string leaderboardId, long score)
	{
		long best;
		if (!Leaderboards.TryGetValue(leaderboardId, out best) || score < best) Leaderboards[leaderboardId] = score;
		Host.Say("[GameCircle] leaderboard " + leaderboardId + " score " + score);
	}

	internal static void Clear()
	{
		Achievements.Clear();
		Leaderboards.Clear();
	}
}

public static class AGSAchievementsClient
{
	public static int OverlaysShown;

	public static void ShowAchievementsOverlay()
	{
		OverlaysShown++;
		Host.Say("[GameCircle] achievements overlay opened");
	}
}

public class GameCenterSingleton
{
}
