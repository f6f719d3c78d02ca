/*
 * Runs the Prelude scene on the global objects and checks how PreludeManager types its pages,
 * waits for taps, plays the slash and then leaves for the loading screen with Level as the next
 * level. It also checks that three quick taps, Start or Menu skip ahead and are logged with the
 * play count. A last test checks which text key is chosen from the preview number, demo flag and
 * difficulty.
 */
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 8: the prelude.
public class PreludeTests : GameTest
{
	PreludeManager prelude;
	UILabel label;
	GameObject tapToContinue, slash;

	// The Prelude scene as the game reaches it: the persistent global objects, and the prelude's
	// manager (with its music) and the objects it points at.
	void BuildPrelude()
	{
		Host.Build(() => {
			BuildGlobalObjects();
			label = new GameObject("PreludeText").AddComponent<UILabel>();
			tapToContinue = new GameObject("TapToContinue");
			slash = new GameObject("Slash");
			GameObject go = new GameObject("PreludeManager");
			go.AddComponent<AudioSource>().volume = 0.8f;
			prelude = go.AddComponent<PreludeManager>();
			prelude.preludeTextObj = label;
			prelude.tapToContinue = tapToContinue;
			prelude.preludePanel = new GameObject("PreludePanel");
			prelude.slashSprite = slash;
			prelude.typewriterNoise = Host.MakeClip("tick", 0.1f);
			prelude.slashSound = Host.MakeClip("slash", 1f);
		});
		// Three frames let the manager start and pick its text before the test reads textSplit or
		// the label.
		Host.RunFrames(3);
	}

	/// <summary>
	/// Pages are split on '@', so a text with two separators gives three pages.
	/// </summary>
	static string[] Pages(string key) { return TextManager.GetText(key).Split('@'); }

	// Fire1 down in the next frame, then that many frames.
	static void Tap(int frames = 18)
	{
		Host.PressButton("Fire1");
		Host.RunFrames(frames);
	}

	[Fact]
	public void PagesTypeOutFillOnATapTurnOnTheNextAndTheEndLoadsTheLevel()
	{
		GlobalManager.difficultyLevel = 1;
		GlobalManager.levelToLoad = "Prelude";
		BuildPrelude();
		string[] pages = Pages("PRELUDETEXT_01");
		Assert.Equal(3, pages.Length);
		// Appending to both the manager's copy and the expected copy makes page 1 end in a
		// bracketed run while keeping the two equal.
		pages[1] = prelude.textSplit[1] += " [END]";   // a page that ends with a bracketed run
		Host.RunFrames(10);
		Assert.StartsWith(label.text, pages[0]);
		// After ten frames only part of page 0 has typed: at least one character and not all of
		// them.
		Assert.InRange(label.text.Length, 1, pages[0].Length - 1);
		Assert.False(tapToContinue.activeSelf);
		Assert.NotEmpty(prelude.audio.Played);

		Tap();
		Assert.Equal(pages[0], label.text);
		Assert.True(tapToContinue.activeSelf);
		Tap();
		Assert.False(tapToContinue.activeSelf);
		Assert.StartsWith(label.text, pages[1]);
		Assert.NotEqual(pages[1], label.text);
		// Left alone, the page finishes typing and the prompt follows a second later.
		Host.RunSeconds(4);
		Assert.Equal(pages[1], label.text);
		Assert.True(tapToContinue.activeSelf);
		Tap();
		// The first of these two taps turns on page 2, and the second fills it at once.
		Tap();
		Assert.Equal(pages[2], label.text);
		Assert.False(slash.activeSelf);
		Tap();
		Assert.True(slash.activeSelf);
		Host.RunSeconds(4.2f);
		Assert.Equal("LoadingScreen", Host.MissingScene);
		Assert.Equal("Level", GlobalManager.levelToLoad);
		Assert.DoesNotContain(FlurryAndroid.Events, e => e.Key == "SkippedPreludeCount");
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ThreeQuickTapsStartOrMenuSkipButTwoQuickAndOneSlowDoNot()
	{
		GlobalManager.levelToLoad = "Prelude";
		foreach (string way in new[] { "quick", "quick-quick-slow", "Start", "Menu" })
		{
			Host.Reset();
			BuildPrelude();
			GlobalManager.timesPlayed = 4;
			// Tap(6) leaves 6 frames between presses and Tap(18) leaves 18; the slow gap in the
			// middle breaks the run of three.
			if (way == "quick") { Tap(6); Tap(6); Tap(6); }
			else if (way == "quick-quick-slow") { Tap(6); Tap(18); Tap(6); }
			else if (way == "Start") { Host.PressButton("Start"); Host.RunFrames(3); }
			else { Host.PressKey(KeyCode.Menu); Host.RunFrames(3); }
			// Only the slow run fails to skip; then nothing is loaded and the label still shows
			// page 1 of PRELUDETEXT_00.
			bool skips = way != "quick-quick-slow";
			Assert.Equal(skips, slash.activeSelf);
			Assert.Equal(skips, FlurryAndroid.Events.Any(e => e.Key == "SkippedPreludeCount" && e.Value["Skipped Prelude Count"] == "4"));
			Host.RunSeconds(4.2f);
			Assert.Equal(skips ? "LoadingScreen" : null, Host.MissingScene);
			if (!skips) Assert.Equal(Pages("PRELUDETEXT_00")[1], label.text);
			Assert.Empty(Host.Errors);
		}
	}

	[Fact]
	public void TheTextIsPickedByPreviewNumberThenDemoModeThenDifficulty()
	{
		var cases = new (int difficulty, bool demo, int preview, string key)[] {
			(2, false, -1, "PRELUDETEXT_02"), (4, false, -1, "PRELUDETEXT_END"),
			(3, true, -1, "PRELUDETEXT_00"), (0, true, 3, "PRELUDETEXT_03") };
		foreach (var c in cases)
		{
			Host.Reset();
			GlobalManager.difficultyLevel = c.difficulty;
			GlobalManager.demoModeEnabled = c.demo;
			GlobalManager.doingPreludePreview = c.preview >= 0;
			// A preview of -1 means no preview: doingPreludePreview is false and the number is
			// clamped to 0.
			GlobalManager.preludePreviewNumber = System.Math.Max(c.preview, 0);
			BuildPrelude();
			Assert.Equal(Pages(c.key), prelude.textSplit);
		}
		// A preview ends back in the preview scene, not the loading screen.
		GlobalManager.levelToLoad = "Prelude";
		Host.PressButton("Start");
		Host.RunSeconds(4.5f);
		Assert.Equal("PreludePreview", Host.MissingScene);
		Assert.Equal("Prelude", GlobalManager.levelToLoad);
		Assert.Empty(Host.Errors);
	}
}
