using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 25: achievements and analytics.
public class AchievementTests : GameTest
{
	static void Boot()
	{
		Host.Build(() => BuildGlobalObjects());
		Host.Frame();
	}

	// What reached GameCircle since that log line: "LB:id=score" for a leaderboard, "id@progress" for an achievement.
	static string RecordedSince(int mark)
	{
		List<string> r = new List<string>();
		for (int i = mark; i < Host.Log.Count; i++)
		{
			string[] w = Host.Log[i].Split(' ');
			if (w[0] != "[GameCircle]") continue;
			// The third word is the id and the fifth the value, so "[GameCircle] leaderboard
			// TOPTIMES_ENTRY1 x 100" becomes "LB:TOPTIMES_ENTRY1=100". An achievement value loses
			// its % sign and is rounded to three places.
			r.Add(w[1] == "leaderboard" ? "LB:" + w[2] + "=" + w[4] : w[2] + "@" + System.Math.Round(double.Parse(w[4].TrimEnd('%')), 3));
		}
		return string.Join(" ", r);
	}

	[Fact]
	public void EachCollectableRaisesCollectorToAHundredAndHeavyCollectorByFive()
	{
		Boot();
		for (int n = 1; n <= 6; n++)
		{
			int mark = Host.Log.Count;
			GlobalManager.globalManager.SendMessage("IncrementCollectablesFound");
			// Collector stops after five finds, so n=1 gives "Collector@20 HeavyCollector@5" and
			// n=6 gives only "HeavyCollector@30".
			string expected = (n <= 5 ? "Collector@" + 20 * n + " " : "") + "HeavyCollector@" + 5 * n;
			Assert.Equal(expected, RecordedSince(mark));
			Assert.Equal(n, PlayerPrefs.GetInt("CollectablesFound"));
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void OnlyAnEntrysFirstWinRecordsItsProgress()
	{
		Boot();
		int[] difficulty = { 0, 0, 1, 1, 2, 2, 3 };
		// Each difficulty is won twice. Only the first win records anything, and FullyStable gains
		// 25 for each entry, reaching 100 at the fourth.
		string[] expected = { "FirstWin@100 FullyStable@25", "", "FullyStable@50", "", "FullyStable@75", "", "FullyStable@100" };
		for (int i = 0; i < difficulty.Length; i++)
		{
			GlobalManager.difficultyLevel = difficulty[i];
			GlobalManager.globalManager.SendMessage("IncrementTimesWon");
			// The mark is taken after the win is counted, so only the output of
			// SetWinAchivementProgress is compared.
			int mark = Host.Log.Count;
			AchievementManager.instance.SetWinAchivementProgress();
			Assert.Equal(expected[i], RecordedSince(mark));
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheEndOfRoundChecksReachGameCircleWithALeaderboardTimeOnAWinOnly()
	{
		Manager manager = null;
		Host.Build(() => {
			BuildGlobalObjects();
			manager = new GameObject("Manager").AddComponent<Manager>();   // as the round's end calls it
		});
		var cases = new[] {
			// won, entry, elapsed, allowed, guaranteed, searched/searchables, hazards (none fixed)
			new { won = true, entry = 0, t = 100f, allowed = 300f, g = 150f, s = 3, of = 3, hz = 0,
				expect = "LB:TOPTIMES_ENTRY1=100 SwiftStabilityPRO@100 SwiftStability@100 LevelHeaded@100 NoStoneUnturned@100 RUAWIZARD@100" },
			new { won = true, entry = 2, t = 170.5f, allowed = 175.5f, g = 160f, s = 2, of = 3, hz = 2,
				expect = "LB:TOPTIMES_ENTRY3=170 SwiftStability@100 CloseCall@100" },
			new { won = false, entry = 1, t = 300f, allowed = 300f, g = 150f, s = 3, of = 3, hz = 0,
				expect = "MixedPriorities@100" },
			new { won = false, entry = 3, t = 50f, allowed = 300f, g = 150f, s = 1, of = 3, hz = 2,
				expect = "" },
		};
		foreach (var c in cases)
		{
			GlobalManager.difficultyLevel = c.entry;
			// A loss is set up as the bomb having exploded, and the elapsed, allowed and
			// guaranteed times feed the time-based achievements.
			Timer.exploded = !c.won;
			Timer.time = c.t;
			Timer.timeTillDetonate = c.allowed;
			Timer.guaranteedTime = c.g;
			Manager.searchablesSearched = c.s;
			Manager.searchablesAvailable = c.of;
			HazardSpawner.hazardsToSpawn = c.hz;
			int mark = Host.Log.Count;
			manager.ReportEndRoundAchievements();
			Assert.Equal(c.expect, RecordedSince(mark));
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AnalyticsStartWithOneKeptUserIdAndGeneralInformationGoesOutOnPauseAndQuit()
	{
		Boot();
		Assert.Equal(new[] { "YOUR_FLURRY_API_KEY" }, FlurryAndroid.Sessions);
		string id = FlurryAndroid.UserId;
		Assert.False(string.IsNullOrEmpty(id));
		Assert.Equal(id, PlayerPrefs.GetString("androidUDID"));

		Host.Pause(true);
		Host.Pause(false);
		GlobalManager.timesWon = 2;
		Host.Quit();
		// The test expects one AttemptsForSession and GeneralInformation pair from pausing and
		// another from quitting.
		Assert.Equal(new[] { "AttemptsForSession", "GeneralInformation", "AttemptsForSession", "GeneralInformation" }, FlurryAndroid.Events.Select(e => e.Key));
		Assert.Equal("0", FlurryAndroid.Events[0].Value["Total Attempts"]);
		Assert.Equal("0", FlurryAndroid.Events[1].Value["Times Won"]);
		// The second pair is sent after timesWon was set to 2, so it reports the new count.
		Assert.Equal("2", FlurryAndroid.Events[3].Value["Times Won"]);
		RecordFlurry.PlayerSkippedPrelude(3);   // as the prelude's skip does
		Assert.Equal("3", FlurryAndroid.Events[4].Value["Skipped Prelude Count"]);

		Host.Reset();   // the next launch, same save
		Boot();
		Assert.Equal(id, FlurryAndroid.UserId);
		Host.Reset();
		// debugMode is set before the boot, and with it set no Flurry session is expected.
		GlobalManager.debugMode = true;
		Boot();
		Assert.Empty(FlurryAndroid.Sessions);
		Assert.Empty(Host.Errors);
	}
}
