/*
 * Tests for the title scene drive a TitleScreenFade built in code through the host. BuildTitle
 * fills the scene before any frame runs. Each test then presses, taps or sends the scene's
 * messages and checks panel activity, GlobalManager statics, saved prefs, the next scene the host
 * was asked to load, and that nothing was logged as an error. TitleSceneTest holds the shared
 * scene building and input helpers. Tests that build twice call Host.Reset before the second
 * build.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandIn;
using Xunit;

// The title scene as TitleScreenFade holds it: every object it names (panels hold a tween, as NGUI
// panels do), the start tap and the play button in the start menu; with the Init scene's objects.
public abstract class TitleSceneTest : GameTest
{
	/// <summary>
	/// Set inside BuildTitle; every test reads its panels after the build.
	/// </summary>
	protected TitleScreenFade title;
	/// <summary>
	/// global stays null when BuildTitle runs with withGlobals false; play is the button child of
	/// startTappedPanel.
	/// </summary>
	protected GameObject global, play;

	/// <summary>
	/// Everything is created inside one Host.Build call, so the extra callback sees a title whose
	/// GameObject fields, audio and sound components are already set, and it can add children to
	/// the panels.
	/// </summary>
	protected void BuildTitle(Action<TitleScreenFade> extra = null, bool withGlobals = true)
	{
		Host.Build(() => {
			// Without the global objects the title scene asks for the Init scene instead, as the
			// second test checks.
			if (withGlobals) global = BuildGlobalObjects();
			GameObject go = new GameObject("TitleScreen");
			title = go.AddComponent<TitleScreenFade>();
			// Reflection gives each public GameObject field of TitleScreenFade its own root object
			// named after the field, each carrying a TweenRotation; fields of other types are set
			// by hand below.
			foreach (FieldInfo f in typeof(TitleScreenFade).GetFields(BindingFlags.Public | BindingFlags.Instance))
				if (f.FieldType == typeof(GameObject)) f.SetValue(title, Child(null, f.Name));
			// These two lines rely on the loop above having filled titleScreenRef and curtainRef;
			// placed before it they would reach null fields.
			title.titleScreenRef.AddComponent<MeshRenderer>();
			title.curtainRef.AddComponent<MeshRenderer>();
			title.audioRef = new GameObject("Music").AddComponent<AudioSource>();
			title.audioRef.clip = Host.MakeClip("theme", 60);
			title.startTapSoundPlay = new GameObject("StartSound").AddComponent<UIPlaySound>();
			title.beginGameSoundPlay = new GameObject("BeginSound").AddComponent<UIPlaySound>();
			title.difficultyDescDisplay = new GameObject("DifficultyDesc").AddComponent<UILabel>();
			// StartTap and PlayButton are pointed back at the title's object through managerRef.
			title.startTapRef.AddComponent<StartTap>().managerRef = go;
			// Play sits under startTappedPanel, inside the start menu that the tests show and
			// hide.
			play = Child(title.startTappedPanel, "Play");
			play.AddComponent<PlayButton>().managerRef = go;
			// Runs last, after every default part exists.
			if (extra != null) extra(title);
		});
	}

	/// <summary>
	/// Makes a named object with a TweenRotation and puts it under parent when one is given; a null
	/// parent leaves it at the root.
	/// </summary>
	protected static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<TweenRotation>();
		if (parent != null) go.transform.parent = parent.transform;
		return go;
	}

	protected void OpenMenu()
	{
		// One frame, then up to the RunUntil limit of 6 for the press-start prompt to show; the
		// finger on startTapRef then opens the start menu.
		Host.Frame();
		Assert.True(Host.RunUntil(() => title.pressStartPrompt.activeSelf, 6));
		Host.Finger(title.startTapRef, "FingerBegin", new Vector2(0f, 0f));
	}

	protected static string NextScene()
	{
		// The result of RunUntil is ignored, so on timeout this returns whatever MissingScene
		// holds, null if no load was asked for, and the caller's assert reports the mismatch.
		Host.RunUntil(() => Host.MissingScene != null, 12);
		return Host.MissingScene;
	}

	protected static void Fire3()
	{
		// The three frames let the back action switch panels before the caller checks them.
		Host.PressButton("Fire3");
		Host.RunFrames(3);
	}
}

// JOBS.md 2: title screen.
public class TitleScreenTests : TitleSceneTest
{
	/// <summary>
	/// Cold launch: a tap on play before the menu opens starts nothing; the prompt and music come
	/// up; two seconds later the menu is still closed; only the start tap opens it, hiding the
	/// prompt and tap area, and play then loads the tutorial and clears coldLaunch.
	/// </summary>
	[Fact]
	public void ColdLaunchWaitsForStartThenBeginLoadsTheTutorial()
	{
		BuildTitle();
		Host.Frame();
		Host.Finger(play, "FingerBegin", new Vector2(0f, 0f));
		Assert.True(Host.RunUntil(() => title.pressStartPrompt.activeSelf, 6));
		Assert.True(title.audioRef.isPlaying);
		Host.RunSeconds(2);
		Assert.False(title.startTappedPanel.activeSelf);
		OpenMenu();
		Assert.True(title.startTappedPanel.activeSelf);
		Assert.False(title.startTapRef.activeSelf);
		Assert.False(title.pressStartPrompt.activeSelf);
		Host.Finger(play, "FingerBegin", new Vector2(0f, 0f));
		Assert.Equal("Level_Tutorial", NextScene());
		Assert.False(GlobalManager.coldLaunch);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ReturnVisitOpensTheMenuByItselfAndBeginGoesWhereTheSaveSays()
	{
		BuildTitle(withGlobals: false);
		Host.Frame();
		Assert.Equal("Init", Host.MissingScene);

		// Each row sets the save and names the scene and levelToLoad expected from play.
		// Difficulty 1 with the first item locked goes to LoadingScreen and sets levelToLoad to
		// Prelude; unlocking that item sends it to Inventory instead; difficulty 2 in demo mode
		// goes to the tutorial and keeps the Level set below.
		var cases = new[] {
			(difficulty: 1, demo: false, unlocked: false, scene: "LoadingScreen", level: "Prelude"),
			(difficulty: 1, demo: false, unlocked: true, scene: "Inventory", level: "Prelude"),
			(difficulty: 2, demo: true, unlocked: false, scene: "Level_Tutorial", level: "Level") };
		foreach (var c in cases)
		{
			Host.Reset();
			// coldLaunch false after the reset makes this a return visit, where the start menu
			// opens without a tap.
			GlobalManager.coldLaunch = false;
			BuildTitle();
			GlobalManager.difficultyLevel = c.difficulty;
			GlobalManager.demoModeEnabled = c.demo;
			GlobalManager.levelToLoad = "Level";
			// Marks the first item name as no longer locked.
			if (c.unlocked) GlobalManager.lockStatus[GlobalManager.itemNames[0]] = false;
			Assert.True(Host.RunUntil(() => title.startTappedPanel.activeSelf, 6));
			Host.Finger(play, "FingerBegin", new Vector2(0f, 0f));
			Assert.Equal(c.scene, NextScene());
			Assert.Equal(c.level, GlobalManager.levelToLoad);
			Assert.Empty(Host.Errors);
		}
	}

	/// <summary>
	/// Adds an EntryButton under the panel requiring the given difficulty level, with each sprite
	/// and the label as a child object.
	/// </summary>
	static EntryButton Entry(GameObject panel, int level)
	{
		GameObject go = Child(panel, "Entry" + level);
		EntryButton e = go.AddComponent<EntryButton>();
		e.difficultyLevelRequired = level;
		e.frameSprite = Child(go, "Frame");
		e.entrySprite = Child(go, "Entry");
		e.selectedSprite = Child(go, "Selected");
		e.scrambleSprite = Child(go, "Scramble");
		e.labelObj = Child(go, "Label");
		e.buttonRef = go.AddComponent<UIButton>();
		e.buttonKeyRef = go.AddComponent<UIButtonKeys>();
		return e;
	}

	[Fact]
	public void UnlockedDifficultyShowsTheEntriesFirstWithLockedOnesScrambled()
	{
		EntryButton[] entries = new EntryButton[3];
		// With difficultyUnlocked at 1, entries 0 and 1 (required levels 0 and 1) are expected
		// open and entry 2 scrambled.
		GlobalManager.difficultyUnlocked = 1;
		BuildTitle(t => { for (int i = 0; i < 3; i++) entries[i] = Entry(t.difficultyPanel, i); });
		Host.RunSeconds(1);
		// PreBeginGame swaps the title panel for the difficulty panel; the second of run lets the
		// entries set themselves up.
		title.SendMessage("PreBeginGame");
		Assert.True(title.difficultyPanel.activeSelf);
		Assert.False(title.titleScreenPanel.activeSelf);
		Host.RunSeconds(1);

		EntryButton locked = entries[2];
		Assert.True(locked.scrambleSprite.activeSelf);
		Assert.False(locked.entrySprite.activeSelf || locked.labelObj.activeSelf);
		Assert.False(locked.buttonRef.isEnabled || locked.buttonKeyRef.enabled);
		// The locked entry must not hold the UI selection either.
		Assert.NotEqual(locked.gameObject, UICamera.selectedObject);
		for (int i = 0; i < 2; i++)
		{
			Assert.False(entries[i].scrambleSprite.activeSelf);
			Assert.True(entries[i].labelObj.activeSelf && entries[i].buttonRef.isEnabled);
		}
		Assert.True(entries[0].selectedSprite.activeSelf);
		Assert.Equal("ENTRY 1: THE MAP SHOWS EVERYTHING.", title.difficultyDescDisplay.text);

		// Selecting entry 1 sets difficultyLevel to its required level, 1, and moves the highlight
		// and the description.
		entries[1].SelectEntry();
		Host.RunSeconds(1);
		Assert.Equal(1, GlobalManager.difficultyLevel);
		Assert.True(entries[1].selectedSprite.activeSelf);
		Assert.False(entries[0].selectedSprite.activeSelf);
		Assert.Equal("ENTRY 2: THE MAP SHOWS ONLY THE DOORS YOU REACH.", title.difficultyDescDisplay.text);

		// Fire3 backs out of the difficulty panel to the title panel and hides the console button
		// bar.
		Fire3();
		Assert.False(title.difficultyPanel.activeSelf || title.consoleButtonBar.activeSelf);
		Assert.True(title.titleScreenPanel.activeSelf);
		// With difficulty 1 kept, these two messages are expected to reach LoadingScreen.
		title.SendMessage("PreBeginGame");
		title.SendMessage("DifficultyControllerSelect");
		Assert.Equal("LoadingScreen", NextScene());
		Assert.Empty(Host.Errors);
	}
}

// JOBS.md 3: options.
public class OptionsTests : TitleSceneTest
{
	/// <summary>
	/// Adds a T with a child label and sets T's public textRef field to that label through
	/// reflection, so any toggle type with such a field fits; the label's parent is the object to
	/// click.
	/// </summary>
	static UILabel Toggle<T>(GameObject panel) where T : MonoBehaviour
	{
		GameObject go = Child(panel, typeof(T).Name);
		UILabel label = Child(go, "Label").AddComponent<UILabel>();
		typeof(T).GetField("textRef").SetValue(go.AddComponent<T>(), label);
		return label;
	}

	[Fact]
	public void MusicAndQualityTogglesAreSavedAndTheirLabelsFollow()
	{
		UILabel music = null, quality = null;
		Action<TitleScreenFade> toggles = t => { music = Toggle<MusicToggleButton>(t.optionsScreenPanel); quality = Toggle<QualityToggle>(t.optionsScreenPanel); };
		BuildTitle(toggles);
		global.SendMessage("IncrementLaunchCount");
		OpenMenu();
		// The Menu key opens the options panel once the start menu is up; two frames let it show.
		Host.PressKey(KeyCode.Menu);
		Host.RunFrames(2);
		Assert.True(title.optionsScreenPanel.activeSelf);
		Assert.Equal("ON", music.text);
		Assert.Equal("HIGH", quality.text);
		Assert.True(title.audioRef.isPlaying);
		Host.UIClick(music.transform.parent.gameObject);
		Host.UIClick(quality.transform.parent.gameObject);
		Assert.Equal("OFF", music.text);
		Assert.Equal("LOW", quality.text);
		Assert.False(title.audioRef.isPlaying);

		// The host is reset and pointed at the same prefs file, so the build below reads what the
		// clicks above saved.
		Host.Reset();   // the next launch
		Host.SetPlayerPrefsFile(prefsFile);
		// Statics go back to ON and HIGH, so the OFF and LOW labels checked below must come from
		// the saved prefs.
		GlobalManager.musicEnabled = true;
		GlobalManager.qualityLevel = qualityLevels.high;
		BuildTitle(toggles);
		OpenMenu();
		title.SendMessage("OptionsEnter");
		Host.Frame();
		Assert.Equal("OFF", music.text);
		Assert.Equal("LOW", quality.text);
		// With music saved as off, the theme never plays on this launch.
		Assert.Empty(title.audioRef.Played);
		Host.UIClick(music.transform.parent.gameObject);
		Assert.Equal("ON", music.text);
		Assert.True(title.audioRef.isPlaying);
		Assert.True(PlayerPrefsX.GetBool("MusicEnabled"));
		// Changing the static and re-sending Start makes the quality toggle redraw its label from
		// the middle level.
		GlobalManager.qualityLevel = qualityLevels.middle;   // a saved middle level is named too
		quality.transform.parent.SendMessage("Start");
		Assert.Equal("MIDDLE", quality.text);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// Panels stack: credits opened from options return to options on Fire3, and a second Fire3
	/// from options returns to the title panel.
	/// </summary>
	[Fact]
	public void Fire3BacksOutOfPanelsAndClearSaveKeepsTotalsAndLaunchCount()
	{
		BuildTitle();
		OpenMenu();
		title.SendMessage("OptionsEnter");
		Assert.False(title.titleScreenPanel.activeSelf);
		title.SendMessage("CreditScreenEnter");
		Assert.False(title.optionsScreenPanel.activeSelf);
		Assert.True(title.creditScreenPanel.activeSelf);
		Fire3();
		Assert.False(title.creditScreenPanel.activeSelf);
		Assert.True(title.optionsScreenPanel.activeSelf);

		title.SendMessage("ConfirmClearEnter");
		Assert.True(title.confirmClearPanel.activeSelf);
		// Every save value is made non-default so the check after ClearSave shows which are reset
		// and which survive.
		for (int i = 0; i < 10; i++) GlobalManager.lockStatus[GlobalManager.itemNames[i]] = false;
		GlobalManager.timesWon = 3;
		GlobalManager.timesWonTotal = 7;
		GlobalManager.timesPlayedTotal = 9;
		GlobalManager.launchCount = 4;
		GlobalManager.entry1Attempts = 5;
		GlobalManager.difficultyLevel = 2;
		GlobalManager.difficultyUnlocked = 3;
		GlobalManager.gameCompleted = true;
		GlobalManager.musicEnabled = false;
		title.SendMessage("ClearSave");
		Assert.True(title.saveClearedText.activeSelf);
		Assert.All(PlayerPrefsX.GetBoolArray("LockedItemStatus"), Assert.True);
		// Keys pair with values in order: TimesWon, DifficultyLevel and DifficultyUnlocked are
		// written as 0, while totals 7 and 9, LaunchCount 4 and Entry1Attempts 5 keep their
		// values; every stored lock is true and GameCompleted and MusicEnabled are false.
		Assert.Equal(new[] { 0, 0, 0, 7, 9, 4, 5 }, new[] { "TimesWon", "DifficultyLevel", "DifficultyUnlocked",
			"TimesWonTotal", "TimesPlayedTotal", "LaunchCount", "Entry1Attempts" }.Select(k => PlayerPrefs.GetInt(k)));
		Assert.False(PlayerPrefsX.GetBool("GameCompleted") || PlayerPrefsX.GetBool("MusicEnabled"));
		title.SendMessage("ConfirmClearExit");
		Assert.False(title.confirmClearPanel.activeSelf);

		Fire3();
		Assert.False(title.optionsScreenPanel.activeSelf || title.consoleButtonBar.activeSelf);
		Assert.True(title.titleScreenPanel.activeSelf);
		Assert.Empty(Host.Errors);
	}

	/// <summary>
	/// OptionsScreenFade is built on its own, without a title scene.
	/// </summary>
	[Fact]
	public void OptionsAndBackButtonsTurnTheUICamera()
	{
		GameObject cam = null, group = null, options = null, back = null;
		Host.Build(() => {
			GameObject manager = new GameObject("OptionsManager");
			OptionsScreenFade fade = manager.AddComponent<OptionsScreenFade>();
			fade.uiCameraRef = cam = new GameObject("UICamera");
			fade.optionsGroup = group = new GameObject("Options");
			group.AddComponent<Animation>();
			options = new GameObject("OptionsButton");
			options.AddComponent<OptionsButton>().managerRef = manager;
			back = new GameObject("BackButton");
			back.AddComponent<BackButton>().managerRef = manager;
		});
		Host.Finger(options, "FingerBegin", new Vector2(0f, 0f));
		Host.RunSeconds(0.6f);
		Assert.Equal("OptionsIntro", group.animation.Played.Last());
		// Precision 1 compares to one decimal place, so the camera must have turned to 90 degrees
		// about x.
		Assert.Equal(90f, cam.transform.eulerAngles.x, 1);
		Host.Finger(back, "FingerBegin", new Vector2(0f, 0f));
		Host.RunSeconds(1.1f);
		Assert.Equal("OptionsOutro", group.animation.Played.Last());
		// Euler angles read in 0 to 360, so a turn back to zero may read just under 360; taking
		// the smaller of x and 360 minus x maps 359.9 to 0.1 before comparing with 0.
		Assert.Equal(0f, Math.Min(cam.transform.eulerAngles.x, 360f - cam.transform.eulerAngles.x), 1);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void LinksOpenTheirURL()
	{
		GameObject site = null, social = null, album = null, credits = null;
		Host.Build(() => {
			site = new GameObject("Site");
			site.AddComponent<OnClickLaunchURL>().URL = "http://site.example/";
			social = new GameObject("Facebook");
			social.AddComponent<ClickSocialButton>().socialButton = socialType.facebook;
			social.AddComponent<OnClickLaunchURL>().URL = "http://social.example/";
			album = new GameObject("Album");
			album.AddComponent<AlbumClick>();
			credits = new GameObject("Credits");
			credits.AddComponent<UILabel>().text = "Music [url=http://a.example/]A[/url]\nArt [url=http://b.example/]BB[/url]";
			credits.AddComponent<UILabelURLCheck>();
		});
		Host.Frame();
		Host.UIClick(site);
		Host.UIClick(social);
		Host.UIClick(album);
		// The expected list holds only two credits addresses, in click order, so of these three
		// clicks the one at (1.5, -0.5) opens nothing and the others open the first and second
		// line's links.
		Host.UIClick(credits, new Vector3(6.5f, -0.5f, 0f));
		Host.UIClick(credits, new Vector3(1.5f, -0.5f, 0f));
		Host.UIClick(credits, new Vector3(5.5f, -1.5f, 0f));
		// The third address comes from AlbumClick itself, which is given no URL here.
		Assert.Equal(new[] { "http://site.example/", "http://social.example/", "http://www.album-artist.example/",
			"http://a.example/", "http://b.example/" }, Host.OpenedUrls);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PreviewButtonsLoadThePreludeOrResultsAndQuitReturns()
	{
		// Each tuple is the text number, whether the button quits, and the scene expected: 2 loads
		// Prelude, 5 loads Results, and the quit button returns to TitleScreen.
		foreach (var (number, quit, scene) in new[] { (2, false, "Prelude"), (5, false, "Results"), (0, true, "TitleScreen") })
		{
			GameObject button = null;
			Host.Build(() => {
				button = new GameObject("Preview");
				PreludePreviewer p = button.AddComponent<PreludePreviewer>();
				p.textToView = number;
				p.isQuitButton = quit;
			});
			Host.UIClick(button);
			Host.Frame();
			Assert.Equal(scene, Host.MissingScene);
			// Preview buttons set doingPreludePreview and the number; the quit button leaves the
			// flag false.
			Assert.Equal(!quit, GlobalManager.doingPreludePreview);
			if (!quit) Assert.Equal(number, GlobalManager.preludePreviewNumber);
		}
	}

	[Fact]
	public void AchievementAndLeaderboardButtonsReachTheServices()
	{
		GameObject gameCenter = null;
		BuildTitle(t => { gameCenter = new GameObject("GameCenter"); gameCenter.AddComponent<GameCenterButton>(); });
		Host.Frame();
		Host.Finger(gameCenter, "FingerBegin", new Vector2(0f, 0f));
		title.SendMessage("GooglePlayServicesEnter");
		Assert.True(title.googlePlayPanel.activeSelf);
		Assert.False(title.titleScreenPanel.activeSelf);
		title.SendMessage("ShowGooglePlayAchievements");
		title.SendMessage("ShowGooglePlayLeaderboards");
		title.SendMessage("GooglePlayServicesExit");
		Assert.False(title.googlePlayPanel.activeSelf);
		title.SendMessage("ConsoleAchievementsEnter");
		// The finger tap and messages above give two achievement UI log lines but only one
		// leaderboard line and one AGSAchievementsClient overlay.
		Assert.Equal(2, Host.Log.Count(l => l == "Social: showing the achievements UI"));
		Assert.Single(Host.Log, "Social: showing the leaderboard UI");
		Assert.Equal(1, AGSAchievementsClient.OverlaysShown);
		Assert.Empty(Host.Errors);
	}
}
