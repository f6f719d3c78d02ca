/*
 * Tests the Results scene by faking a finished round and checking what ResultsManager shows, saves
 * and unlocks. PlayResults builds the global objects, writes the round's outcome into
 * GlobalManager's static fields, registers a builder that creates the scene and wires the
 * manager's references, then loads it and runs one frame. A "Watch" object parked at x 5000 stands
 * for the item, so finding it moved onto the item slot shows that the item was shown. The last two
 * tests use a level instead: one picks up the collectable through PlayerController, and the other
 * draws the item to win at each round's start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 19 (collectable) and 24 (results and prologue).
public class ResultsTests : GameTest
{
	/// <summary>
	/// Set by the scene builder, so it is valid only after PlayResults has loaded the scene.
	/// </summary>
	ResultsManager rm;
	GameObject ok, watch;
	/// <summary>
	/// These are separate clip objects, so Assert.Same and Contains can tell which one the manager
	/// used.
	/// </summary>
	AudioClip musicItem = Host.MakeClip("music_Item", 60), musicNoItem = Host.MakeClip("music_NoItem", 60), typing = Host.MakeClip("type", 0.05f);

	// The Init scene's global objects, the round's outcome as Manager.CacheTimeResults leaves it, then
	// the Results scene loaded as Manager.ResetGame loads it.
	void PlayResults(float time, float bombTime, bool found, itemEnum toWin, bool demo = false, int difficulty = 0, int unlocked = 0)
	{
		Host.Build(() => BuildGlobalObjects());
		Host.Frame();
		// The outcome must be in place before LoadScene, because the manager reads it while the
		// scene starts.
		GlobalManager.gameTimeResults = time;
		GlobalManager.gameTimeTotal = bombTime;
		GlobalManager.collectableFound = found;
		GlobalManager.collectableToWin = toWin;
		GlobalManager.demoModeEnabled = demo;
		GlobalManager.difficultyLevel = difficulty;
		GlobalManager.difficultyUnlocked = unlocked;
		// LoadScene runs this builder, which is where rm, ok and watch get set.
		Host.RegisterScene("Results", () => {
			GameObject go = new GameObject("ResultsManager");
			AudioSource source = go.AddComponent<AudioSource>();
			rm = go.AddComponent<ResultsManager>();
			rm.audioSourceRef = source;
			rm.music_Item = musicItem;
			rm.music_NoItem = musicNoItem;
			rm.typewriterNoise = typing;
			rm.curtainRef = new GameObject("Curtain").AddComponent<UISprite>();
			rm.yourTimeCounterText = new GameObject("YourTime").AddComponent<UILabel>();
			rm.bombTimeCounterText = new GameObject("BombTime").AddComponent<UILabel>();
			rm.resultsPanel = new GameObject("ResultsPanel");
			rm.itemFoundGroup = Child("ItemFound", rm.resultsPanel);
			rm.tipGroup = Child("Tip", rm.resultsPanel);
			rm.itemSlot = Child("ItemSlot", rm.itemFoundGroup);
			// The Watch takes this position and scale when it is shown as the won item.
			rm.itemSlot.transform.position = new Vector3(10, 20, 0);
			rm.itemSlot.transform.localScale = new Vector3(2, 2, 1);
			rm.itemNameLabel = Child("ItemName", rm.itemFoundGroup).AddComponent<UILabel>();
			rm.itemDescLabel = Child("ItemDesc", rm.itemFoundGroup).AddComponent<UILabel>();
			rm.entryUnlocked = Child("EntryUnlocked", rm.resultsPanel);
			rm.entryUnlocked.AddComponent<UILabel>();
			ok = Child("OK", rm.resultsPanel);
			ok.AddComponent<ResultsOK>();
			rm.prologuePanel = new GameObject("ProloguePanel");
			rm.prologueTextObj = Child("PrologueText", rm.prologuePanel).AddComponent<UILabel>();
			rm.levelTileA = new GameObject("LevelTileA");
			rm.levelTileB = new GameObject("LevelTileB");
			rm.runningAnimation = new GameObject("Running");
			rm.prologueCamera = new GameObject("PrologueCamera");
			watch = new GameObject("Watch");
			watch.transform.position = new Vector3(5000, 0, 0);
		});
		Host.LoadScene("Results");
		Host.Frame();
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	[Fact]
	public void AWonRoundWithTheCollectableShowsAndUnlocksItCountsTheWinAndOKFadesToTheTitleScreen()
	{
		// 65.25 seconds shows as minutes, seconds and hundredths, giving "01:05:25", and 300 gives
		// "05:00:00".
		PlayResults(65.25f, 300, true, itemEnum.Watch);
		Assert.Equal("01:05:25", rm.yourTimeCounterText.text);
		Assert.Equal("05:00:00", rm.bombTimeCounterText.text);
		// A win at difficulty 0 counts toward entry1Wins and raises the level to 1. The label
		// counts entries from 1, so it names ENTRY 2.
		Assert.Equal(1, PlayerPrefs.GetInt("TimesWon"));
		Assert.Equal(1, GlobalManager.entry1Wins);
		Assert.Equal(1, PlayerPrefs.GetInt("DifficultyLevel"));
		Assert.Equal(1, GlobalManager.difficultyUnlocked);
		Assert.True(rm.entryUnlocked.activeSelf);
		Assert.Equal(" [ ENTRY 2 has been unlocked ]", rm.entryUnlocked.GetComponent<UILabel>().text);
		Assert.Equal(100f, GameCircle.Achievements["FirstWin"]);
		Assert.True(rm.resultsPanel.activeSelf);
		Assert.False(rm.prologuePanel.activeSelf);
		Assert.True(rm.itemFoundGroup.activeSelf);
		Assert.False(rm.tipGroup.activeSelf);
		Assert.Same(musicItem, rm.audioSourceRef.clip);
		Assert.True(rm.audioSourceRef.isPlaying);
		Assert.Equal(new Vector3(10, 20, 0), watch.transform.position);
		Assert.Equal(new Vector3(2, 2, 1), watch.transform.localScale);

		// After one second the name has not started typing and the Watch is still locked. By three
		// seconds it is typed, unlocked and saved, while the Gloves stay locked.
		Host.RunSeconds(1);
		Assert.Equal("", rm.itemNameLabel.text);
		Assert.True((bool)GlobalManager.lockStatus["Watch"]);
		Host.RunSeconds(2);
		Assert.Equal("WATCH", rm.itemNameLabel.text);
		Assert.Equal("SHOWS A COUNTDOWN ON SCREEN.", rm.itemDescLabel.text);
		Assert.False((bool)GlobalManager.lockStatus["Watch"]);
		bool[] saved = PlayerPrefsX.GetBoolArray("LockedItemStatus");
		Assert.False(saved[(int)itemEnum.Watch]);
		Assert.True(saved[(int)itemEnum.Gloves]);
		Assert.Equal(0f, rm.curtainRef.color.a);

		// OK hides itself within 0.2 seconds, and the title screen is requested between 4.8 and
		// 5.3 seconds after the click.
		Host.UIClick(ok);
		Host.RunSeconds(0.2f);
		Assert.False(ok.activeSelf);
		Host.RunSeconds(4.6f);
		Assert.Null(Host.MissingScene);
		Assert.True(Host.RunUntil(() => Host.MissingScene != null, 0.5f));
		Assert.Equal("TitleScreen", Host.MissingScene);
		Assert.Empty(Host.Errors);
	}

	[Theory]
	[InlineData(300f, true, itemEnum.Watch, false)]    // lost: the run took the whole bomb time
	[InlineData(100f, false, itemEnum.Watch, false)]   // won without finding it
	[InlineData(100f, true, itemEnum.Empty, false)]    // won, nothing left to win
	[InlineData(100f, true, itemEnum.Watch, true)]     // won in demo mode
	public void ALostOrCollectableLessRoundPlaysTheNoItemMusicAndUnlocksNothing(float time, bool found, itemEnum toWin, bool demo)
	{
		// Every case plays at difficulty 0. A time under the 300-second bomb time is a win, and
		// 300 itself is a loss.
		PlayResults(time, 300, found, toWin, demo);
		Host.RunSeconds(4);
		Assert.Same(musicNoItem, rm.audioSourceRef.clip);
		Assert.True(rm.audioSourceRef.isPlaying);
		Assert.False(rm.itemFoundGroup.activeSelf);
		Assert.Equal(5000f, watch.transform.position.x);
		Assert.True((bool)GlobalManager.lockStatus["Watch"]);
		// Winning without the item still counts the win and raises the difficulty.
		Assert.Equal(time < 300 ? 1 : 0, GlobalManager.timesWon);
		Assert.Equal(time < 300 ? 1 : 0, GlobalManager.difficultyLevel);
		Assert.Empty(Host.Errors);
	}

	[Theory]
	[InlineData(2, 2, 3, " [ ENTRY 4 has been unlocked ]")]
	[InlineData(1, 3, 1, null)]   // a replayed entry unlocks nothing
	public void AWinRaisesTheDifficultyOnlyFromTheLatestEntry(int difficulty, int unlocked, int after, string message)
	{
		// Found is false, so only the difficulty changes are tested here.
		PlayResults(100, 300, false, itemEnum.Watch, false, difficulty, unlocked);
		// For (2, 2), the level rises to 3 and the unlocked value to 3. For (1, 3), level 1 stays
		// because entry 2 is not the latest unlocked, and the unlocked value stays 3.
		Assert.Equal(after, PlayerPrefs.GetInt("DifficultyLevel"));
		Assert.Equal(System.Math.Max(after, unlocked), PlayerPrefs.GetInt("DifficultyUnlocked"));
		// The win counts toward the entry being played: entry3Wins at difficulty 2 and entry2Wins
		// at difficulty 1.
		Assert.Equal(1, difficulty == 2 ? GlobalManager.entry3Wins : GlobalManager.entry2Wins);
		Assert.Equal(message != null, rm.entryUnlocked.activeSelf);
		if (message != null) Assert.Equal(message, rm.entryUnlocked.GetComponent<UILabel>().text);
		Assert.True(rm.resultsPanel.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheFinalEntryTypesTheProloguePagingOnTapOrAfterFourSecondsThenShowsTheResults()
	{
		// Difficulty 3 with 3 unlocked is the final entry, which opens the prologue instead of the
		// results.
		PlayResults(100, 300, false, itemEnum.Empty, false, 3, 3);
		Assert.True(rm.prologuePanel.activeSelf);
		Assert.False(rm.resultsPanel.activeSelf);
		Assert.False(rm.entryUnlocked.activeSelf);
		// Pages are separated by '@' in the text.
		string[] pages = TextManager.GetText("PRELUDETEXT_END").Split('@');
		UILabel text = rm.prologueTextObj;

		Host.RunSeconds(0.2f);
		Assert.True(PlayerPrefsX.GetBool("GameCompleted"));
		Assert.Same(musicItem, rm.audioSourceRef.clip);   // the prologue's music, no item won
		// After 0.2 seconds the first page is partly typed: some text, but not the whole page.
		Assert.NotEqual("", text.text);
		Assert.NotEqual(pages[0], text.text);
		Host.PressButton("Fire1");                  // fills the page
		Host.RunFrames(4);
		Assert.Equal(pages[0], text.text);
		Host.PressButton("Fire1");                  // turns it
		Host.RunFrames(4);
		// The label holds a proper prefix of page two, so typing started again on the new page.
		Assert.StartsWith(text.text, pages[1]);
		Assert.NotEqual(pages[1], text.text);
		Assert.Contains(typing, rm.audioSourceRef.Played);

		// Page two completes within three seconds, stays for at least 3.8 more, then turns within
		// another 0.5 seconds.
		Assert.True(Host.RunUntil(() => text.text == pages[1], 3));
		Host.RunSeconds(3.8f);
		Assert.Equal(pages[1], text.text);
		Assert.True(Host.RunUntil(() => text.text != pages[1], 0.5f));
		Assert.True(Host.RunUntil(() => text.text == pages[2], 3));
		// After the third page, the results panel replaces the prologue within 4.5 seconds.
		Assert.True(Host.RunUntil(() => rm.resultsPanel.activeSelf, 4.5f));
		Assert.False(rm.prologuePanel.activeSelf);
		// The camera moved during the prologue and must not move once it ends.
		float x = rm.prologueCamera.transform.position.x;
		Assert.True(x > 50);
		Host.RunSeconds(0.5f);
		Assert.Equal(x, rm.prologueCamera.transform.position.x);   // the camera stops with the prologue
		Host.PressButton("Fire1");                  // back to the title screen
		Assert.True(Host.RunUntil(() => Host.MissingScene != null, 6));
		Assert.Equal("TitleScreen", Host.MissingScene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PickingUpTheCollectableCountsItOnceAndReportsIt()
	{
		GameObject player = null, prompt = null, collectable = null;
		AudioClip pickup = Host.MakeClip("pickup", 1);
		Host.Build(() => {
			BuildGlobalObjects();
			player = new GameObject("Player");
			player.tag = "Player";
			player.AddComponent<exSprite>();
			player.AddComponent<exSpriteAnimation>();
			player.AddComponent<MeshRenderer>();
			player.AddComponent<BoxCollider>();
			player.AddComponent<Rigidbody>();
			player.AddComponent<AudioSource>();
			player.AddComponent<PlayerController>();
			prompt = new GameObject("ItemPrompt");
			prompt.AddComponent<UILabel>();
			prompt.AddComponent<PromptDisplay>();
			PromptInit pi = new GameObject("PromptInit").AddComponent<PromptInit>();
			pi.itemPrompt = prompt;
			pi.mobilePrompts = new List<GameObject>();
			pi.desktopPrompts = new List<GameObject>();
			SearchingResults sr = new GameObject("SearchingResults").AddComponent<SearchingResults>();
			sr.spawnPosition = sr.transform;
			// The prefab has a child label, and its copy is found later by the name
			// "ResultText(Clone)".
			sr.searchResultText = Host.MakePrefab("ResultText", p => Child("Label", p).AddComponent<UILabel>());
			// The level's Manager; its own start (the level set-up) is not run here.
			Manager manager = new GameObject("Manager").AddComponent<Manager>();
			manager.pickupCollectable = pickup;
			manager.enabled = false;
			collectable = new GameObject("Collectable");
			collectable.AddComponent<MeshRenderer>();
			// A trigger collider, so touching the collectable sets up the prompt without blocking
			// the player.
			collectable.AddComponent<BoxCollider>().isTrigger = true;
			collectable.AddComponent<CollectableCollect>();
			Child("Glow", collectable).AddComponent<MeshRenderer>();
		});
		// Two frames are enough for the prompt to show "PICK UP".
		Host.RunFrames(2);
		Assert.Equal("PICK UP", prompt.GetComponent<UILabel>().text);

		// Fire2 picks the item up: the count, the save, the Collector achievement at 20, the
		// analytics event and the sound are all checked below.
		Host.PressButton("Fire2");
		Host.RunFrames(3);
		Assert.Equal(1, GlobalManager.collectablesFound);
		Assert.Equal(1, PlayerPrefs.GetInt("CollectablesFound"));
		Assert.Equal(20f, GameCircle.Achievements["Collector"]);
		Assert.Equal(new[] { "FoundCollectable" }, GoogleAnalyticsTracker.Events);
		Assert.Contains(pickup, player.audio.Played);
		Assert.Equal("", prompt.GetComponent<UILabel>().text);
		// Every renderer, the glow child's included, is turned off after the pickup.
		Assert.All(collectable.GetComponentsInChildren<MeshRenderer>(), r => Assert.False(r.enabled));
		Assert.Equal("SOMETHING ODD...", GameObject.Find("ResultText(Clone)").GetComponentInChildren<UILabel>().text);

		// A second press counts nothing more.
		Host.PressButton("Fire2");
		Host.RunFrames(3);
		Assert.Equal(1, GlobalManager.collectablesFound);
		Manager.manager.SendMessage("CacheTimeResults");   // as the round's end does
		Assert.True(GlobalManager.collectableFound);
		Assert.Empty(Host.Errors);
	}
}

// JOBS.md 19: each round's start draws the item to win from the locked items.
public class CollectableDrawTests : PlayedRoundTest
{
	[Fact]
	public void TheRoundDrawsALockedItemNeverEmpty()
	{
		// Items 1 to 9 are all unlocked except the Watch, leaving it the only locked item, and
		// index 0 is never set. Six rounds must each draw the Watch.
		for (int i = 1; i < 10; i++) GlobalManager.lockStatus[GlobalManager.itemNames[i]] = i == (int)itemEnum.Watch;
		for (int round = 0; round < 6; round++)
		{
			LoadRound();
			Assert.Equal(itemEnum.Watch, GlobalManager.collectableToWin);
		}
		Assert.Empty(Host.Errors);
	}
}
