/*
 * Checks when the title screen's RatingPrompt shows its panel, from the launch count, fresh wins
 * and game ends, a once-a-session flag, refusals and a saved disable flag, and what rating,
 * refusing and disabling store. Build makes the global objects and registers a TitleScreen builder
 * that recreates the prompt on every load, so Shown can load it again and again.
 */
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 4: rating prompt.
public class RatingPromptTests : GameTest
{
	RatingPrompt prompt;
	GameObject panel;

	// The Init scene's global objects; the title screen, with its prompt, is loaded by Shown.
	void Build()
	{
		Host.Build(() => BuildGlobalObjects());
		Host.Frame();
		Host.RegisterScene("TitleScreen", () => {
			prompt = new GameObject("RatingPrompt").AddComponent<RatingPrompt>();
			prompt.ratingPanel = panel = new GameObject("RatingPanel");
			panel.AddComponent<TweenRotation>();
			prompt.consoleGroup = new GameObject("Console");
			prompt.mobileGroup = new GameObject("Mobile");
		});
	}

	/// <summary>
	/// Loads the title, runs a frame and then the given seconds, 1.1 by default so the one-second
	/// delay has passed, and reports whether the panel is up.
	/// </summary>
	bool Shown(float seconds = 1.1f)
	{
		Host.LoadScene("TitleScreen");
		Host.Frame();
		Host.RunSeconds(seconds);
		return panel.activeSelf;
	}

	[Fact]
	public void FifthLaunchAsksAfterASecondAndRatingOpensTheStoreForGood()
	{
		Build();
		GlobalManager.launchCount = 5;
		Shown(0.9f);
		Assert.False(panel.activeSelf);
		Host.RunSeconds(0.2f);
		Assert.True(panel.activeSelf);
		prompt.SendMessage("LaunchRatingURL");
		Assert.False(panel.activeSelf);
		Assert.Equal(new[] { "http://www.gamestudio.example/redshift/storefwdAndroid.html" }, Host.OpenedUrls);
		Assert.True(PlayerPrefsX.GetBool("DisableRating"));
		// Clearing the session flag stands for a new session, so only the saved disable flag can
		// keep the panel hidden.
		GlobalManager.ratingAskedThisSession = false;
		Assert.False(Shown());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AsksOnEveryFifthLaunchButTheFirstOrOnTheFirstFreshWin()
	{
		// Launch 10 asks, but 0 and 4 do not. A fresh first win at a game end asks even on launch
		// 3, and a second win does not. A game end without a fresh win keeps even launch 5 from
		// asking.
		var cases = new[] {
			(launch: 4, freshWin: false, wonTotal: 0, gameEnd: false, shown: false),
			(launch: 0, freshWin: false, wonTotal: 0, gameEnd: false, shown: false),
			(launch: 10, freshWin: false, wonTotal: 0, gameEnd: false, shown: true),
			(launch: 3, freshWin: true, wonTotal: 1, gameEnd: true, shown: true),
			(launch: 3, freshWin: true, wonTotal: 2, gameEnd: false, shown: false),
			(launch: 5, freshWin: false, wonTotal: 0, gameEnd: true, shown: false) };
		foreach (var c in cases)
		{
			Host.Reset();
			Build();
			GlobalManager.launchCount = c.launch;
			GlobalManager.freshWin = c.freshWin;
			GlobalManager.timesWonTotal = c.wonTotal;
			GlobalManager.freshGameEnd = c.gameEnd;
			GlobalManager.ratingAskedThisSession = false;
			Assert.Equal(c.shown, Shown());
			Assert.Equal(c.shown, GlobalManager.ratingAskedThisSession);
		}
	}

	[Fact]
	public void OnceASessionAndNeverAfterTwoRefusalsOrDisabling()
	{
		Build();
		GlobalManager.launchCount = 5;
		for (int refusal = 1; refusal <= 2; refusal++)
		{
			Assert.True(Shown());
			prompt.SendMessage("RefuseRatingPrompt");
			Assert.False(panel.activeSelf);
			Assert.Equal(refusal, PlayerPrefs.GetInt("RatingRefused"));
			Assert.False(Shown());
			GlobalManager.ratingAskedThisSession = false;   // the next session
		}
		Assert.False(Shown());
		// With the in-memory refusal count reset, the prompt shows again.
		GlobalManager.ratingRefusedCount = 0;
		Assert.True(Shown());
		prompt.SendMessage("DisableRatingPrompt");
		Assert.False(panel.activeSelf);
		Assert.True(PlayerPrefsX.GetBool("DisableRating"));
		Assert.Equal(new[] { "False" }, FlurryAndroid.Events.Where(e => e.Key == "RatingFirstPromptResult").Select(e => e.Value["Rating Prompt First Result"]));
		GlobalManager.ratingAskedThisSession = false;
		Assert.False(Shown());
		Assert.Empty(Host.Errors);
	}
}
