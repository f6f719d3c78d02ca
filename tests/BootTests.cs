/*
 * Tests the launch path and the save. Program.Main runs Init until a scene is requested, and
 * Host.MissingScene gives that scene's name. A relaunch resets the host and reads the save back
 * from the same prefs file. GlobalManager's static fields are reached by name through reflection,
 * so the saved values can be set and checked in a loop.
 */
using System.Reflection;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 1: boot and save.
public class BootTests : GameTest
{
	// A launch through the start: Init is built and played until the next scene is asked for.
	string Boot()
	{
		Program.Main();
		return Host.MissingScene;
	}

	// A new launch of the program: a fresh engine, the save read back from its file.
	void Relaunch()
	{
		Host.Reset();
		Host.SetPlayerPrefsFile(prefsFile);
	}

	static GameObject Globals()
	{
		GameObject global = null;
		Host.Build(() => global = BuildGlobalObjects());
		return global;
	}

	/// <summary>
	/// Gets GlobalManager's public static field of that name. It gives null when no such field
	/// exists, and the SetValue or GetValue that follows then throws.
	/// </summary>
	static FieldInfo Static(string name) { return typeof(GlobalManager).GetField(name); }

	[Fact]
	public void FirstLaunchLocksEverythingAndShowsTheCreditIntroThenCountsTheLaunch()
	{
		Assert.Equal("CreditIntro", Boot());
		Assert.Equal(1, PlayerPrefs.GetInt("LaunchCount"));
		Assert.All(GlobalManager.itemNames, name => Assert.True((bool)GlobalManager.lockStatus[name]));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LaterLaunchesReadTheSavedCountAndShowTheCreditIntroEveryFifth()
	{
		Assert.Equal("CreditIntro", Boot());
		Relaunch();
		Assert.Equal("TitleScreen", Boot());
		Assert.Equal(2, PlayerPrefs.GetInt("LaunchCount"));
		PlayerPrefs.SetInt("LaunchCount", 5);
		Relaunch();
		// Launches 1 and 6 show the credit intro and launch 2 goes to the title screen.
		Assert.Equal("CreditIntro", Boot());
		Assert.Equal(6, PlayerPrefs.GetInt("LaunchCount"));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CreditIntroLoadsTheTitleScreenAfterSevenSeconds()
	{
		GameObject loading = null;
		Host.Build(() => {
			loading = new GameObject("LoadingText");
			new GameObject("Credits").AddComponent<CreditIntroManager>().loadingText = loading;
		});
		Host.RunSeconds(6.9f);
		Assert.False(loading.activeSelf);
		Assert.Null(Host.MissingScene);
		Host.RunSeconds(0.2f);
		// The scene is requested between 6.9 and 7.1 seconds of play.
		Assert.Equal("TitleScreen", Host.MissingScene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LoadDataRestoresEverySavedValue()
	{
		string[] ints = { "timesPlayedTotal", "timesWon", "timesWonTotal", "collectablesFound", "launchCount",
			"ratingRefusedCount", "difficultyLevel", "difficultyUnlocked", "entry1Attempts", "entry2Attempts",
			"entry3Attempts", "entry4Attempts", "entry1Wins", "entry2Wins", "entry3Wins", "entry4Wins" };
		string[] bools = { "musicEnabled", "demoModeEnabled", "disableRating", "displayAds", "gameCompleted" };
		Globals();
		// Each int gets a different value, from 3 up to 18, so a value read back into the wrong
		// field would fail.
		for (int i = 0; i < ints.Length; i++) Static(ints[i]).SetValue(null, i + 3);
		foreach (string b in bools) Static(b).SetValue(null, !(bool)Static(b).GetValue(null));
		GlobalManager.qualityLevel = qualityLevels.low;
		// Odd-numbered items are locked and even-numbered ones unlocked.
		for (int i = 0; i < 10; i++) GlobalManager.lockStatus[GlobalManager.itemNames[i]] = i % 2 == 1;
		GlobalManager.globalManager.SendMessage("SaveData");

		foreach (string n in ints) Static(n).SetValue(null, 0);
		// The bools are flipped back after saving, so the values checked after the relaunch can
		// only come from the save.
		foreach (string b in bools) Static(b).SetValue(null, !(bool)Static(b).GetValue(null));
		// Set to high before the relaunch, so reading low afterwards shows that the quality level
		// was restored.
		GlobalManager.qualityLevel = qualityLevels.high;
		Relaunch();
		Globals();

		for (int i = 0; i < ints.Length; i++) Assert.Equal(i + 3, (int)Static(ints[i]).GetValue(null));
		Assert.False(GlobalManager.musicEnabled);
		Assert.True(GlobalManager.demoModeEnabled);
		Assert.True(GlobalManager.disableRating);
		Assert.False(GlobalManager.displayAds);
		Assert.True(GlobalManager.gameCompleted);
		Assert.Equal(qualityLevels.low, GlobalManager.qualityLevel);
		for (int i = 0; i < 10; i++) Assert.Equal(i % 2 == 1, (bool)GlobalManager.lockStatus[GlobalManager.itemNames[i]]);
		Assert.True(GlobalManager.displayInventoryScreen);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void CountsFileUnderTheDifficultyAndNegativeTotalsAreRefused()
	{
		GameObject global = Globals();
		string[] entries = { "entry1", "entry2", "entry3", "entry4" };
		for (int d = 0; d <= 4; d++)
		{
			GlobalManager.difficultyLevel = d;
			global.SendMessage("IncrementEntryAttempt");
			global.SendMessage("IncrementTimesWon");
			for (int e = 0; e < 4; e++)
			{
				// Each difficulty d counts under entry d+1 only, so after step d entries 1 to d+1
				// hold 1. Difficulty 4 has no entry of its own and changes none of the four.
				int expected = e <= d ? 1 : 0;
				Assert.Equal(expected, (int)Static(entries[e] + "Attempts").GetValue(null));
				Assert.Equal(expected, (int)Static(entries[e] + "Wins").GetValue(null));
				Assert.Equal(expected, PlayerPrefs.GetInt("Entry" + (e + 1) + "Attempts"));
			}
			if (d < 4) Assert.Equal(0, PlayerPrefs.GetInt("Entry" + (d + 1) + "Wins"));   // left to the caller to save
		}
		Assert.Equal(5, GlobalManager.timesWon);
		Assert.Equal(5, GlobalManager.timesWonTotal);

		global.SendMessage("SetWinCount", -6);
		// With timesWon at 5, a change of -6 would go below zero; the count in memory stays at 5
		// while the saved value reads 4.
		Assert.Equal(5, GlobalManager.timesWon);
		Assert.Equal(4, PlayerPrefs.GetInt("TimesWon"));
		global.SendMessage("SetWinCount", -5);
		Assert.Equal(0, GlobalManager.timesWon);
		Assert.Equal(0, PlayerPrefs.GetInt("TimesWon"));
		global.SendMessage("SetWinCount", 2);
		Assert.Equal(2, PlayerPrefs.GetInt("TimesWon"));

		GlobalManager.difficultyLevel = 1;
		GlobalManager.difficultyUnlocked = 3;
		// A change of -2 from difficulty 1 would go below zero and is refused, leaving both the
		// level and the unlocked difficulty as they were.
		global.SendMessage("SetDifficulty", -2);
		Assert.Equal(1, GlobalManager.difficultyLevel);
		Assert.Equal(3, GlobalManager.difficultyUnlocked);
		global.SendMessage("SetDifficulty", -1);
		Assert.Equal(0, GlobalManager.difficultyUnlocked);
		Assert.Equal(0, PlayerPrefs.GetInt("DifficultyLevel"));
		global.SendMessage("SetDifficulty", 2);
		Assert.Equal(2, PlayerPrefs.GetInt("DifficultyUnlocked"));
		Assert.Empty(Host.Errors);
	}
}
