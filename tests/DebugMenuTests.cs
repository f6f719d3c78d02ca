/*
 * Tests the debug screens, the debug buttons and the in-level debug keys. Each test sets
 * GlobalManager.debugMode, builds a scene from bare GameObjects with the needed components and
 * references, runs frames so that Start runs, and then presses buttons through OnMouseDown, finger
 * events, UI clicks, keys or GUI buttons. It checks the saved prefs, the statics and the object
 * states.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 7: the debug menu and the in-game debug tools. GlobalManager.debugMode is set by the test,
// as a build flag would set it, before the scene's scripts start.
public class DebugMenuTests : GameTest
{
	/// <summary>
	/// The lock status as it was last saved, one bool for each item.
	/// </summary>
	static bool[] SavedLocks() { return PlayerPrefsX.GetBoolArray("LockedItemStatus"); }

	/// <summary>
	/// A mouse click as the button's script receives it.
	/// </summary>
	static void MouseDown(GameObject button) { button.SendMessage("OnMouseDown"); }

	static T Button<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }

	[Fact]
	public void DebugScreensHideThemselvesWithDebugModeOffAndWorkWithItOn()
	{
		// The same scene is built twice, with debug mode off and then on, each time after a reset
		// with a fixed random seed.
		foreach (bool debug in new[] { false, true })
		{
			Host.Reset();
			Host.SetRandomSeed(1);
			GlobalManager.debugMode = debug;
			TitleScreenFade title = null;
			DisplayDebugToggle toggle = null;
			HideHUDToggle hud = null;
			GameObject deleted = null, hidden = null;
			Host.Build(() => {
				BuildGlobalObjects();
				GameObject go = new GameObject("TitleScreen");
				title = go.AddComponent<TitleScreenFade>();
				// Each public GameObject field of TitleScreenFade gets a fresh object named after
				// it, so no reference is left null.
				foreach (FieldInfo f in typeof(TitleScreenFade).GetFields())
					if (f.FieldType == typeof(GameObject)) f.SetValue(title, new GameObject(f.Name));
				title.curtainRef.AddComponent<MeshRenderer>();
				title.titleScreenRef.AddComponent<MeshRenderer>();
				title.audioRef = go.AddComponent<AudioSource>();
				toggle = Button<DisplayDebugToggle>("DebugToggle");
				toggle.DebugMenu = new GameObject("DebugMenu");
				toggle.MainMenu = new GameObject("MainMenu");
				hud = Button<HideHUDToggle>("HideHUD");
				hud.gameObject.AddComponent<UISprite>();
				hud.pauseTimeButton = new GameObject("PauseTime");
				hud.panelsToHide = new UIPanel[0];
				deleted = Button<NoDebugDisabler>("DebugOnlyA").gameObject;
				// One debug-only object is to be deleted and the other only deactivated.
				deleted.GetComponent<NoDebugDisabler>().deleteObject = true;
				hidden = Button<NoDebugDisabler>("DebugOnlyB").gameObject;
			});
			// Two frames are run so that the scripts have started before their effects are
			// checked.
			Host.RunFrames(2);
			Assert.Equal(debug, toggle.gameObject.activeSelf);
			Assert.Equal(debug, hud.gameObject.activeSelf);
			// A destroyed object compares equal to null, so with debug off the deleted object must
			// read as null.
			Assert.Equal(debug, deleted != null);
			Assert.Equal(debug, hidden.activeSelf);

			Host.Finger(toggle.gameObject, "FingerBegin", new Vector2(0, 0));
			Host.Frame();
			Assert.Equal(debug, toggle.DebugMenu.activeSelf);
			Assert.Equal(!debug, toggle.MainMenu.activeSelf);
			Host.PressButton("Fire2");
			Host.RunFrames(3);
			Assert.Equal(debug, title.consoleDebugPanel.activeSelf);
			// With debug off the toggle and the console panel stayed hidden, so there is nothing
			// to toggle back.
			if (!debug) continue;
			Host.Finger(toggle.gameObject, "FingerBegin", new Vector2(0, 0));
			Host.PressButton("Fire2");
			Host.RunFrames(3);
			Assert.False(toggle.DebugMenu.activeSelf);
			Assert.True(toggle.MainMenu.activeSelf);
			Assert.False(title.consoleDebugPanel.activeSelf);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UnlockButtonsChangeAndSaveTheLocks()
	{
		GlobalManager.debugMode = true;
		GameObject all = null, random = null, reset = null, achievements = null;
		Host.Build(() => {
			BuildGlobalObjects();
			all = Button<Debug_UnlockAll>("UnlockAll").gameObject;
			random = Button<Debug_UnlockRandom>("UnlockRandom").gameObject;
			reset = Button<Debug_ResetUnlocks>("ResetUnlocks").gameObject;
			achievements = Button<Debug_ResetAchievements>("ResetAchievements").gameObject;
		});
		Host.Frame();
		// On a fresh save every item starts locked.
		Assert.All(SavedLocks(), Assert.True);

		MouseDown(all);
		Assert.All(SavedLocks(), Assert.False);
		Assert.True(GlobalManager.displayInventoryScreen);
		// The pressed button tilts to 45 degrees on x and is back at 0 within 0.2 seconds.
		Assert.Equal(45f, all.transform.localEulerAngles.x, 3);
		Host.RunSeconds(0.2f);
		Assert.Equal(0f, all.transform.localEulerAngles.x, 3);

		// The reset button answers a finger press and not the mouse.
		Host.Finger(reset, "FingerBegin", new Vector2(0, 0));
		Assert.All(SavedLocks(), Assert.True);
		Assert.False(GlobalManager.displayInventoryScreen);

		MouseDown(random);
		// Unlock random unlocks exactly one item.
		Assert.Single(SavedLocks(), locked => !locked);
		Assert.True(GlobalManager.displayInventoryScreen);

		MouseDown(achievements);
		Host.RunSeconds(0.2f);
		Assert.Equal(0f, achievements.transform.localEulerAngles.x, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void SettingButtonsStepWinsAndDifficultyToggleMapAndDemoThenPreviewAndQuit()
	{
		GlobalManager.debugMode = true;
		Debug_SetWins winsUp = null, winsDown = null;
		Debug_SetDifficulty diffUp = null, diffDown = null;
		Debug_DebugMap map = null;
		Debug_DemoMode demo = null;
		GameObject preview = null, quit = null;
		Host.Build(() => {
			BuildGlobalObjects();
			winsUp = Button<Debug_SetWins>("WinsUp");
			winsUp.setDirection = 1;
			winsUp.displayText = winsUp.gameObject.AddComponent<UILabel>();
			winsDown = Button<Debug_SetWins>("WinsDown");
			winsDown.setDirection = -1;
			diffUp = Button<Debug_SetDifficulty>("DifficultyUp");
			diffUp.setDirection = 1;
			diffUp.displayText = diffUp.gameObject.AddComponent<UILabel>();
			diffDown = Button<Debug_SetDifficulty>("DifficultyDown");
			diffDown.setDirection = -1;
			map = Button<Debug_DebugMap>("DebugMap");
			map.textRef = map.gameObject.AddComponent<UILabel>();
			demo = Button<Debug_DemoMode>("DemoMode");
			demo.textRef = demo.gameObject.AddComponent<UILabel>();
			preview = Button<Debug_PreviewPreludes>("PreviewPreludes").gameObject;
			quit = Button<Debug_ForceQuit>("ForceQuit").gameObject;
		});
		Host.Frame();
		Assert.Equal("DEBUG MAP:OFF", map.textRef.text);
		Assert.Equal("DEMO MODE:OFF", demo.textRef.text);

		MouseDown(winsUp.gameObject);
		MouseDown(winsUp.gameObject);
		MouseDown(winsDown.gameObject);
		MouseDown(diffUp.gameObject);
		Host.Frame();
		// Two steps up and one down leave one win, and the label shows the new count.
		Assert.Equal("timesWon: 1", winsUp.displayText.text);
		Assert.Equal("difficulty unlocked: 1", diffUp.displayText.text);
		Assert.Equal(1, PlayerPrefs.GetInt("TimesWon"));
		Assert.Equal(1, PlayerPrefs.GetInt("DifficultyUnlocked"));
		// Neither steps below zero.
		for (int i = 0; i < 3; i++) { MouseDown(winsDown.gameObject); MouseDown(diffDown.gameObject); }
		Assert.Equal(0, GlobalManager.timesWon);
		Assert.Equal(0, GlobalManager.difficultyLevel);

		MouseDown(map.gameObject);
		MouseDown(demo.gameObject);
		Assert.Equal("DEBUG MAP:ON", map.textRef.text);
		Assert.True(GlobalManager.debugMap);
		Assert.Equal("DEMO MODE:ON", demo.textRef.text);
		Assert.True(PlayerPrefsX.GetBool("DemoModeEnabled"));
		MouseDown(demo.gameObject);
		Assert.False(PlayerPrefsX.GetBool("DemoModeEnabled"));

		// Force quit answers a finger press and sets the host's quit flag.
		Host.Finger(quit, "FingerBegin", new Vector2(0, 0));
		Assert.True(Host.HasQuit);
		MouseDown(preview);
		Host.Frame();
		// Preview preludes asks for the PreludePreview scene one frame later.
		Assert.Equal("PreludePreview", Host.MissingScene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HudDebugButtonsHideTheHudPauseTimeAndCountFrames()
	{
		GlobalManager.debugMode = true;
		HideHUDToggle hud = null;
		UIPanel[] panels = null;
		UILabel fps = null;
		Host.Build(() => {
			BuildGlobalObjects();
			// The null entry sits between two panels, and the test still expects no errors when
			// the panels are hidden.
			panels = new[] { Button<UIPanel>("HUD"), null, Button<UIPanel>("MiniMapPanel") };
			hud = Button<HideHUDToggle>("HideHUD");
			hud.gameObject.AddComponent<UISprite>();
			hud.panelsToHide = panels;
			hud.pauseTimeButton = Button<PauseTime>("PauseTime").gameObject;
			fps = Button<UILabel>("FPS");
			fps.gameObject.AddComponent<FramesPerSecond>();
		});
		Host.RunSeconds(0.55f);
		// After 0.55 seconds of frames the label shows the host's steady frame rate.
		Assert.StartsWith("60.00fps\n", fps.text);

		Host.UIClick(hud.gameObject);
		// Hidden panels are left at 0.01 alpha and not at 0.
		Assert.Equal(0.01f, panels[0].alpha, 4);
		Assert.Equal(0.01f, panels[2].alpha, 4);
		Assert.False(hud.GetComponent<UISprite>().enabled);
		Assert.True(hud.pauseTimeButton.activeSelf);
		Host.Frame();
		Host.UIClick(hud.pauseTimeButton);
		// Pause time sets the time scale to 0 and a second click sets it back to 1.
		Assert.Equal(0f, Time.timeScale);
		Host.UIClick(hud.pauseTimeButton);
		Assert.Equal(1f, Time.timeScale);

		Host.UIClick(hud.gameObject);
		Assert.Equal(1f, panels[0].alpha);
		Assert.True(hud.GetComponent<UISprite>().enabled);
		Assert.False(hud.pauseTimeButton.activeSelf);
		Assert.Empty(Host.Errors);
	}

	// A tutorial level as Manager.Start looks it up: Init (a safe level), the curtain, screen noise,
	// the part and item counters, the cameras, the message display, the player and one blocker a sector.
	Manager BuildLevel()
	{
		Manager manager = null;
		Host.Build(() => {
			BuildGlobalObjects();
			Init init = Button<Init>("Init");
			init.SafeLevel = true;
			init.BSOD = new GameObject("BSOD");
			// The curtain is found by its tag.
			new GameObject("Curtain") { tag = "Curtain" }.AddComponent<MeshRenderer>();
			new GameObject("ScreenNoise").AddComponent<MeshRenderer>();
			foreach (string tag in new[] { "PartProgress", "ItemCount" })
			{
				GameObject counter = new GameObject(tag) { tag = tag };
				counter.AddComponent<UILabel>();
				// Each counter is parented to a background object named after it.
				counter.transform.parent = new GameObject(tag + "BG").transform;
			}
			Button<Camera>("MinimapCamera");
			Button<Camera>("UICamera");
			MessageDisplay message = Button<MessageDisplay>("MessageDisplay");
			message.messageObj = new GameObject("Message");
			message.textRef = message.messageObj.AddComponent<UILabel>();
			GameObject player = new GameObject("Player") { tag = "Player" };
			player.AddComponent<AudioSource>();
			player.AddComponent<exSprite>();
			player.AddComponent<exSpriteAnimation>();
			player.AddComponent<PlayerController>();
			foreach (Sectors s in System.Enum.GetValues(typeof(Sectors)))
				new GameObject("Blocker" + s) { tag = "Blocker" }.AddComponent<Blocker>().BelongsToSector = s;
			manager = Button<Manager>("Manager");
			// A named clip, so the test can count how often it was played.
			manager.pickupSFX = Host.MakeClip("pickup", 0.5f);
			manager.pauseCamera = new GameObject("PauseCamera");
			manager.pauseMobile = new GameObject("PauseMobile");
			manager.pauseConsole = new GameObject("PauseConsole");
		});
		Host.Frame();
		return manager;
	}

	static void Key(string key)
	{
		// Each key press is followed by three frames so that the manager can act on it.
		Host.PressKey(key);
		Host.RunFrames(3);
	}

	[Fact]
	public void ManagerDebugKeysAndOnScreenDebugButtonsStepTimeToggleBlockersAndAddParts()
	{
		// Without debug mode the manager has no OnGUIDebugs component. The level is then rebuilt
		// with debug mode on.
		Assert.Null(BuildLevel().GetComponent<OnGUIDebugs>());
		Host.Reset();
		Host.SetRandomSeed(1);
		GlobalManager.debugMode = true;
		Manager manager = BuildLevel();
		Assert.NotNull(manager.GetComponent<OnGUIDebugs>());
		UILabel message = MessageDisplay.displayMessage.GetComponent<MessageDisplay>().textRef;

		Key("=");
		// The "=" key sets the time scale to 6 and reports it in the message display.
		Assert.Equal(6f, Time.timeScale);
		Assert.Equal("TimeScale is6", message.text);
		Key("-");
		Key("-");
		Assert.Equal(1f, Time.timeScale);
		// The on-screen "++" and "--" buttons change the time scale in the same way as the keys.
		Host.ClickGUI("++");
		Host.Frame();
		Assert.Equal(6f, Time.timeScale);
		Host.ClickGUI("--");
		Host.Frame();
		Assert.Equal(1f, Time.timeScale);

		GameObject[] blockers = GameObject.FindGameObjectsWithTag("Blocker");
		Assert.NotEmpty(blockers);
		// "b" hides every blocker and a second press shows them again.
		Key("b");
		Assert.All(blockers, b => Assert.False(b.activeSelf));
		Key("b");
		Assert.All(blockers, b => Assert.True(b.activeSelf));

		Key("5");
		Host.ClickGUI("Part+");
		Host.Frame();
		// The "5" key and the Part+ button each add one part. The counter shows the total of five,
		// and the pickup sound plays once for each part.
		Assert.Equal(2, Manager.partsCollected);
		Assert.Equal("2/5", Manager.partTotalUIText.text);
		Assert.Equal(2, PlayerController.player.audio.Played.Count(c => c == manager.pickupSFX));
		Assert.Empty(Host.Errors);
	}
}
