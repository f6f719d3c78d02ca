/*
 * Checks two scene hand-offs. The loading screen moves on to GlobalManager.levelToLoad.
 * BSODLoadLevel moves to its own level after about three seconds, except when that level is
 * TitleScreen.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 9: loading.
public class LoadingTests : GameTest
{
	[Fact]
	public void TheLoadingScreenLoadsTheLevelToLoad()
	{
		Host.RegisterScene("LoadingScreen", () => new GameObject("LoadingScreen").AddComponent<LoadingScreen>());
		GlobalManager.levelToLoad = "Prelude";
		Application.LoadLevel("LoadingScreen");
		Host.RunSeconds(0.25f);
		Assert.Equal("LoadingScreen", Application.loadedLevelName);
		Host.RunSeconds(0.1f);
		// Prelude has no registered scene, so the request is read from Host.MissingScene instead
		// of being loaded.
		Assert.Equal("Prelude", Host.MissingScene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheBlueScreenLoadsItsLevelAfterThreeSecondsUnlessItIsTheTitleScreen()
	{
		foreach (string level in new[] { "Results", "TitleScreen" })
		{
			Host.Reset();
			Host.Build(() => new GameObject("BSOD").AddComponent<BSODLoadLevel>().levelToLoad = level);
			Host.RunSeconds(2.9f);
			Assert.Null(Host.MissingScene);
			Host.RunSeconds(1f);
			Assert.Equal(level == "TitleScreen" ? null : level, Host.MissingScene);
		}
		Assert.Empty(Host.Errors);
	}
}
