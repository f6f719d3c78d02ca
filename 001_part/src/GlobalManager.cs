using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

/// <summary>
/// Persistent manager that lives across scene loads. All state is static, so every copy of this
/// component reads and writes the same values, and the last Awake to run overwrites globalManager.
/// </summary>
[Serializable]
public class GlobalManager : MonoBehaviour
{
	[NonSerialized]
	public static GameObject globalManager;

	[NonSerialized]
	public static float versionNumber = 1.2f;

	[NonSerialized]
	public static string[] itemNames;

	[NonSerialized]
	public static Hashtable lockStatus;

	[NonSerialized]
	public static bool[] itemIsEquipped;

	[NonSerialized]
	public static bool displayInventoryScreen;

	[NonSerialized]
	public static float gameTimeResults;

	[NonSerialized]
	public static float gameTimeTotal;

	[NonSerialized]
	public static bool collectableFound;

	[NonSerialized]
	public static int collectablesFound;

	[NonSerialized]
	public static itemEnum collectableToWin;

	[NonSerialized]
	public static int timesPlayedTotal;

	[NonSerialized]
	public static int timesPlayed;

	[NonSerialized]
	public static int timesWon;

	[NonSerialized]
	public static int timesWonTotal;

	[NonSerialized]
	public static int entry1Attempts;

	[NonSerialized]
	public static int entry2Attempts;

	[NonSerialized]
	public static int entry3Attempts;

	[NonSerialized]
	public static int entry4Attempts;

	[NonSerialized]
	public static int entry1Wins;

	[NonSerialized]
	public static int entry2Wins;

	[NonSerialized]
	public static int entry3Wins;

	[NonSerialized]
	public static int entry4Wins;

	[NonSerialized]
	public static int launchCount;

    [NonSerialized]
    public static bool demoModeEnabled;

    [NonSerialized]
    public static bool musicEnabled = true;

    [NonSerialized]
    public static bool coldLaunch = true;

    [NonSerialized]
    public static int difficultyLevel;

    [NonSerialized]
    public static int difficultyUnlocked;

    [NonSerialized]
    public static bool gameCompleted;
    
    [NonSerialized]
    public static bool disableRating; // If true, the user has said "never ask me to rate"

    [NonSerialized]
	public static int ratingRefusedCount; // When the user has selected "ask me later', increment this. 

	[NonSerialized]
	public static bool ratingAskedThisSession = false; // If true DisplayRatingPanel() has already been called, don't run it again

	[NonSerialized]
	public static bool freshWin = false; // is true if the player has won that run/session (i.e. zoomFactor has already been adjusted)

	[NonSerialized]
	public static bool freshGameEnd = false; // is true if the player has seen the complete credits and end conversation for THIS game (not from a past session!)

	[NonSerialized]
	public static bool doingPreludePreview = false; // is true if player is playing the prelude demo

	[NonSerialized]
	public static int preludePreviewNumber = 0; // if doingPreludeDemo is true, this will tell it which one we're doing

	[NonSerialized]
	public static bool debugMap = false; // If true, the map shows you where you are at all times

	[NonSerialized]
	public static bool displayEntryUnlock = false; // used to flag if we should display the popup to say an entry has been unlocked

	[NonSerialized]
	public static bool debugMode; // Used to disable analytics calls (which don't work in editor).

    [NonSerialized]
    public static string levelToLoad = "Level"; // This will be passed by the sliding doors. The value will equal one of the public variables located on the sliding doors.

    [NonSerialized]
    public static bool displayAds = true; // This will be set to false if the user purchases the remove ads product from the iOS store.

    [NonSerialized]
    public static qualityLevels qualityLevel = qualityLevels.high; // At start of game we stipulate a different quality level from editor's project settings

    public virtual void Awake()
    {
        DontDestroyOnLoad(transform.gameObject);
        globalManager = gameObject;
        lockStatus = new Hashtable();
        itemNames = Enum.GetNames(typeof (itemEnum));
        // Built as a bool[] with one slot per itemEnum name. ResetEquips then sets every slot to
        // false.
        itemIsEquipped = (bool[]) new UnityScript.Lang.Array(itemNames.Length).ToBuiltin(typeof(bool));
        // Equips are cleared before LoadData and are never saved, so equipped items never carry
        // over between launches.
        ResetEquips();
        // lockStatus must be filled before checkInventoryDisplay runs, because that method casts
        // each entry to bool.
        LoadData();
		checkInventoryDisplay ();

        // Runs after LoadData, so a saved quality level replaces the field default. On first play
        // it applies qualityLevels.high.
        QualitySettings.SetQualityLevel((int)qualityLevel);              
    }

    public virtual void Start()
	{
		if (!debugMode)
			RecordFlurry.StartFlurry();
    }

    // This command is called via the text list of cheat commands
    public virtual void UnlockAllItems()
    {
        // These item loops cover only the first 10 names, so itemEnum must have at least 10
        // entries. Any entries past index 9 are never locked, unlocked or saved.
        for (int i = 0; i < 10; i++) lockStatus[itemNames[i]] = false;
        SaveData();
        print("ALL ITEMS UNLOCKED");
		displayInventoryScreen = true; // we've just unlocked an item so be sure to show this screen!
    }

    // This command is called via the text list of cheat commands
    public virtual void UnlockRandomItem()
    {
        // Random.Range with ints excludes the upper bound, so this picks index 0 to 9.
        lockStatus[itemNames[UnityEngine.Random.Range(0, 10)]] = false;
        SaveData();
        print("RANDOM ITEM UNLOCKED");
		displayInventoryScreen = true; // we've just unlocked an item so be sure to show this screen!
    }

    // This command is called via the text list of cheat commands
    public virtual void ResetUnlocks()
    {
        for (int i = 0; i < 10; i++) lockStatus[itemNames[i]] = true;
        SaveData();
        print("UNLOCKS RESET");
		displayInventoryScreen = false;
    }

	public virtual void SetWinCount(int direction)
	{
		// Refuses a change that would make timesWon negative. Going from 2 with -3 does nothing
		// and does not save.
		if(timesWon + direction >= 0)
		{
			timesWon += direction;
			SaveData ();
		}
	}

	public virtual void SetDifficulty(int direction)
	{
		if(difficultyLevel + direction >= 0)
		{
			difficultyLevel += direction;
			// Moving the level by hand also moves the unlock mark down, so stepping back re-locks
			// the higher entries.
			difficultyUnlocked = difficultyLevel;
			SaveData ();
		}
	}

	public virtual void IncrementDifficulty(){
		// If we are playing our latest unlocked level and we're not yet at the top level then unlock next and go to it automatically!
		if (difficultyLevel == difficultyUnlocked && difficultyLevel < 3) {
			difficultyLevel += 1;
			difficultyUnlocked += 1;
			displayEntryUnlock = true; // flag that we want to display the NEW ENTRY UNLOCKED graphic
		} else {
			displayEntryUnlock = false;
		}
	}

    // This command is called via the text list of cheat commands
    public virtual void ToggleDemoMode(bool toSet)
    {
        demoModeEnabled = toSet;
        print("DEMO MODE ENABLED:" + toSet);
        SaveData();
    }

    // This command is called via the text list of cheat commands
    public virtual void ToggleMusic(bool toSet)
    {
        musicEnabled = toSet;
        print("MUSIC ENABLED:" + toSet);
        SaveData();
    }

    // This command is called via the text list of cheat commands
    public virtual void ToggleDebugMap(bool toSet)
    {
        debugMap = toSet;
        print("DEBUG MAP ENABLED:" + toSet);
    }


    public virtual void IncrementCollectablesFound(){
		collectablesFound += 1;
		AchievementManager.instance.FoundCollectable ();
		SaveData ();
	}

    public virtual void InitFirstPlay()
    {
        print("NO DATA FOUND TO LOAD, CREATING AND SAVING");
        // Locks every item but leaves launchCount at 0. The next load sees 0 again and
        // re-initialises, unless IncrementLaunchCount has saved a value first.
        for (int i = 0; i < 10; i++) lockStatus[itemNames[i]] = true;
        SaveData();
    }

    public virtual void SaveData()
    {
        // The save format holds exactly 10 lock flags. LoadData reads indices 0 to 9 back, so a
        // shorter array would throw on load.
        bool[] booleanSave = new bool[10];
        // Unboxing throws if any of the first 10 names has no lockStatus entry. InitFirstPlay or
        // LoadData must fill them first.
        for (int i = 0; i < 10; i++) booleanSave[i] = (bool) lockStatus[itemNames[i]];
        PlayerPrefsX.SetBoolArray("LockedItemStatus", booleanSave);
        PlayerPrefs.SetInt("TimesPlayedTotal", timesPlayedTotal);
        PlayerPrefs.SetInt("TimesWon", timesWon);
        PlayerPrefs.SetInt("TimesWonTotal", timesWonTotal);
        PlayerPrefs.SetInt("CollectablesFound", collectablesFound);
        PlayerPrefs.SetInt("LaunchCount", launchCount);
        PlayerPrefsX.SetBool("MusicEnabled", musicEnabled);
        PlayerPrefsX.SetBool("DemoModeEnabled", demoModeEnabled);
        PlayerPrefsX.SetBool("DisableRating", disableRating);
        PlayerPrefs.SetInt("RatingRefused", ratingRefusedCount);
        PlayerPrefs.SetInt("DifficultyLevel", difficultyLevel);
        PlayerPrefs.SetInt("DifficultyUnlocked", difficultyUnlocked);
        PlayerPrefsX.SetBool("DisplayAds", displayAds);

        PlayerPrefs.SetInt("Entry1Attempts", entry1Attempts);
        PlayerPrefs.SetInt("Entry2Attempts", entry2Attempts);
        PlayerPrefs.SetInt("Entry3Attempts", entry3Attempts);
        PlayerPrefs.SetInt("Entry4Attempts", entry4Attempts);
        PlayerPrefs.SetInt("Entry1Wins", entry1Wins);
        PlayerPrefs.SetInt("Entry2Wins", entry2Wins);
        PlayerPrefs.SetInt("Entry3Wins", entry3Wins);
        PlayerPrefs.SetInt("Entry4Wins", entry4Wins);
        PlayerPrefs.SetInt("QualityLevel", (int)qualityLevel);
        PlayerPrefsX.SetBool("GameCompleted", gameCompleted);
    }

    public virtual void LoadData()
    {
        launchCount = PlayerPrefs.GetInt("LaunchCount");
        // A launch count of 0 means no save exists. In that case every other key, including music
        // and ads, keeps its field default.
        if (launchCount == 0)
            InitFirstPlay();
        else
        {
            timesPlayedTotal = PlayerPrefs.GetInt("TimesPlayedTotal");
            timesWon = PlayerPrefs.GetInt("TimesWon");
            timesWonTotal = PlayerPrefs.GetInt("TimesWonTotal");
            collectablesFound = PlayerPrefs.GetInt("CollectablesFound");
            demoModeEnabled = PlayerPrefsX.GetBool("DemoModeEnabled");
            disableRating = PlayerPrefsX.GetBool("DisableRating");
            ratingRefusedCount = PlayerPrefs.GetInt("RatingRefused");
            difficultyLevel = PlayerPrefs.GetInt("DifficultyLevel");
            difficultyUnlocked = PlayerPrefs.GetInt("DifficultyUnlocked");

            entry1Attempts = PlayerPrefs.GetInt("Entry1Attempts");
            entry2Attempts = PlayerPrefs.GetInt("Entry2Attempts");
            entry3Attempts = PlayerPrefs.GetInt("Entry3Attempts");
            entry4Attempts = PlayerPrefs.GetInt("Entry4Attempts");
            entry1Wins = PlayerPrefs.GetInt("Entry1Wins");
            entry2Wins = PlayerPrefs.GetInt("Entry2Wins");
            entry3Wins = PlayerPrefs.GetInt("Entry3Wins");
            entry4Wins = PlayerPrefs.GetInt("Entry4Wins");

            // The stored int is cast straight to the enum without a range check.
            qualityLevel = (qualityLevels)PlayerPrefs.GetInt("QualityLevel");

            displayAds = PlayerPrefsX.GetBool("DisplayAds");
            musicEnabled = PlayerPrefsX.GetBool("MusicEnabled");

            gameCompleted = PlayerPrefsX.GetBool("GameCompleted");
            
            bool[] itemStatus = PlayerPrefsX.GetBoolArray("LockedItemStatus");
            // Assumes the saved array has at least 10 elements.
            for (int i = 0; i < 10; i++) lockStatus[itemNames[i]] = itemStatus[i];
            print("DATA LOADED");
        }
    }

    public virtual void ResetEquips()
    {
        for (int i = 0; i < itemIsEquipped.Length; i++)
        {
            itemIsEquipped[i] = false;
        }
        print("Equips Reset");
    }

    public virtual void checkInventoryDisplay()
    {
        for (int i = 0; i < 10; i++)
        {
            // Any one unlocked item (lock flag false) is enough to show the inventory. The flag is
            // never set back to false here.
            if (!RuntimeServices.ToBool(lockStatus[itemNames[i]]))
                displayInventoryScreen = true;
        }
        print("Should I display the Inventory Screen? " + displayInventoryScreen);
    }

    public virtual void SaveNewItem() //called by item script when something new is found
    {
        lockStatus[itemNames[(int) collectableToWin]] = false;
        SaveData();
    }

    public virtual void ChooseCollectableToWin()
    {
        UnityScript.Lang.Array lockedItems = new UnityScript.Lang.Array();
        for (int i = 0; i < 10; i++)
        {
            // Only locked items are candidates; index 0 is Empty, never an item to win.
            if (RuntimeServices.ToBool(lockStatus[itemNames[i]]) && i != 0) lockedItems.push(i);
        }
        if (lockedItems.length > 0)
            collectableToWin = (itemEnum) lockedItems[UnityEngine.Random.Range(0, lockedItems.length)];
        else
            collectableToWin = itemEnum.Empty;
        // This indexes itemNames by the enum value, so the enum order must match Enum.GetNames.
        print("COLLECTABLE TO WIN IS " + itemNames[(int) collectableToWin]);
    }

    public virtual void IncrementLaunchCount()
    {
        launchCount++;
        SaveData();
    }

    public virtual void IncrementRatingRefuseCount()
    {
        ratingRefusedCount++;
        print("Rating refused: " + ratingRefusedCount);
        SaveData();
    }

    public virtual void IncrementEntryAttempt(){
		// Attempts are filed under the current difficulty. A level outside 0 to 3 is counted
		// nowhere but still saved.
		int diffLevel = difficultyLevel;

		if (diffLevel == 0) {
			entry1Attempts += 1;
		} else if (diffLevel == 1) {
			entry2Attempts += 1;
		} else if (diffLevel == 2) {
			entry3Attempts += 1;
		} else if (diffLevel == 3) {
			entry4Attempts += 1;
		}
		SaveData ();
	}

	public virtual void IncrementTimesWon(){
		// Unlike SetWinCount, this does not save. The caller must call SaveData to keep the new
		// counts.
		timesWon += 1;
		timesWonTotal += 1;

		// Increment the entry won counter
		int diffLevel = difficultyLevel;
		
		if (diffLevel == 0) {
			entry1Wins += 1;
		} else if (diffLevel == 1) {
			entry2Wins += 1;
		} else if (diffLevel == 2) {
			entry3Wins += 1;
		} else if (diffLevel == 3) {
			entry4Wins += 1;
		}
	}

    public virtual void ClearSave()
    {
        print("Clearing Save");

        // Lock flags, wins and difficulty are reset. Totals, entry counters, launch count,
        // settings and the ad status are kept.
        for (int i = 0; i < 10; i++) lockStatus[itemNames[i]] = true;
        timesWon = 0;
        difficultyLevel = 0;
        difficultyUnlocked = 0;

        gameCompleted = false;

        SaveData();
    }

	public virtual void DisableAds(){

		displayAds = false;
		SaveData ();
	}

	// Sent by TitleScreenFade's Google Play panel buttons.
	public virtual void GooglePlayShowAchievements(){
		Social.ShowAchievementsUI();
	}

	public virtual void GooglePlayShowLeaderboards(){
		Social.ShowLeaderboardUI();
	}

    // Called by Unity during the shut down process
    public virtual void OnApplicationQuit()
    {
        print("ApplicationQuit");
		RecordFlurry.RecordAttemptsForSession (timesPlayed,timesPlayedTotal);
		// Analytics only; nothing is saved on quit.
		RecordFlurry.RecordGeneralInformation (versionNumber,timesWon,timesWonTotal,launchCount,difficultyLevel,difficultyUnlocked,
		                                       musicEnabled,gameCompleted,disableRating,ratingAskedThisSession,displayAds);
    }

     public virtual void OnApplicationPause(bool isPaused){
        print("ApplicationPause " + isPaused);

        // Sends the same statistics when the app is backgrounded, since mobile platforms may end
        // the process without calling OnApplicationQuit.
        if (isPaused) {
            RecordFlurry.RecordAttemptsForSession (timesPlayed, timesPlayedTotal);
            RecordFlurry.RecordGeneralInformation (versionNumber, timesWon, timesWonTotal, launchCount, difficultyLevel, difficultyUnlocked,
                                                   musicEnabled, gameCompleted, disableRating, ratingAskedThisSession, displayAds);
        }
	}
}
