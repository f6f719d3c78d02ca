/*
 * Runs one round of play. Start finds the scene's curtain, cameras and counter labels, resets the
 * round's counters and fades the scene in. Update turns key and button input into pause, resume
 * and quit, plus debug shortcuts. Pickups raise the part and defense item counts shown on the
 * labels, and using a defense item lowers that count. A round ends through PowerCoreStablilized
 * (win) or Kaboom (loss); each blocks pausing, reports results and fades the curtain, whose
 * oncomplete calls ResetGame to load the next scene. The static fields share this state with other
 * scripts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
[Serializable]
public class Manager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so other scripts can reach this component and its GameObject from their own
    /// Start.
    /// </summary>
    [NonSerialized()]
    public static  Manager instance;
    [NonSerialized()]
    public static  UnityEngine.GameObject manager;
    /// <summary>
    /// Reset to zero only in Start outside endless mode; endless mode never changes it here.
    /// </summary>
    [NonSerialized()]
    public static  int partsCollected;
    [NonSerialized()]
    public static  UnityEngine.GameObject partTotalUI;
    [NonSerialized()]
    public static  UILabel partTotalUIText;
    /// <summary>
    /// Becomes true only through InHangarAreAllItemsFound, once every required part is in hand.
    /// </summary>
    [NonSerialized()]
    public static  System.Boolean insideHangarFinal;
    public  UnityEngine.GameObject globalLight;
    private UnityEngine.GameObject curtainRef;
    private UnityEngine.GameObject winBannerRef;
    private UnityEngine.GameObject cameraRef;
    public  AudioClip explosionSFX;
    public  AudioClip pickupSFX;
    public  AudioClip defenseItemFindSFX;
    public  AudioClip pickupCollectable;
    public  AudioClip switchPullSting;
    [NonSerialized()]
    public static  System.Object defenseAvailable;
    [NonSerialized()]
    public static  int defenseItems;
    public  System.Int32 defenseItemsStart;
    [NonSerialized()]
    public static  System.Boolean defenseForgive;
    private System.Int32 defenseItemsUsed;
    private System.Int32 defenseItemsFound;
    [NonSerialized()]
    public static  System.Int32 searchablesAvailable;
    [NonSerialized()]
    public static  System.Int32 searchablesSearched;
    private UILabel itemCountText;
    private UnityEngine.GameObject itemCountRef;
    private UnityEngine.GameObject itemCountBG;
    private UnityEngine.GameObject populationCountBG;
    private UnityEngine.GameObject populationCount;
    public  UnityEngine.GameObject UIContainerRef;
    public  List<UnityEngine.GameObject> UIGroups;
    private UnityEngine.GameObject CoreContainer;
    /// <summary>
    /// Starts at 1 and moves by one on debug keys 6 and 7; each change is broadcast to everything
    /// under CoreContainer.
    /// </summary>
    private System.Single coreMultiplier = 1;
    public  UnityEngine.GameObject[] coreAudioSources;
    private UnityEngine.Camera miniMapCam;
    private UnityEngine.Camera uiCam;
    /// <summary>
    /// Set only by the win sequence; ResetGame uses it to choose between the results and title
    /// scenes.
    /// </summary>
    private System.Boolean gameWon;
    /// <summary>
    /// Set by both round endings so PauseGame does nothing during the closing sequence.
    /// </summary>
    private System.Boolean preventPause;
    private System.Boolean collectableFound;
    [NonSerialized()]
    public static  System.Int32 partsRequired = 5;
    private itemEnum collectableToWin;
    [NonSerialized()]
    public static  bool gamePaused;
    public  UnityEngine.GameObject pauseCamera;
    public  UnityEngine.GameObject pauseMobile;
    public  UnityEngine.GameObject pauseConsole;
    public  UnityEngine.GameObject pauseResumeButton;
    public  UnityEngine.Camera gameCamera;
    public  UnityEngine.Camera miniMapCamera;
    public  UnityEngine.Camera uiCamera;
    private UnityEngine.GameObject screenNoiseRef;
    public  UnityEngine.GameObject[] coreGlowObjects;
    public  UnityEngine.AudioListener audioListenerRef;
    /// <summary>
    /// PauseGame clears this. The release check at the end of Update runs only while unpaused, so
    /// it sets it again in the same frame that Fire1 or Start resumes play. IsUnPauseReleased
    /// exposes it.
    /// </summary>
    public  System.Boolean isUnPauseReleased = true;
    private UnityEngine.GameObject[] blockers;
    public virtual void  Awake()
    {
        // Runs before any Start, so the static references are ready when other scripts look them
        // up.
        instance = this;
        manager = gameObject;
    }
    public virtual void  Start()
    {
        if (GlobalManager.debugMode)
        {
            print("Manager Start()");
            gameObject.AddComponent("OnGUIDebugs");
        }
        curtainRef = UnityEngine.GameObject.FindWithTag("Curtain");
        screenNoiseRef = UnityEngine.GameObject.Find("ScreenNoise");
        // The noise overlay stays hidden until Kaboom shows it. The win banner is looked up by
        // name and is only hidden if the scene has one.
        screenNoiseRef.renderer.enabled = false;
        winBannerRef = UnityEngine.GameObject.Find("WinBanner");
        if (winBannerRef != null)
        {
            winBannerRef.renderer.enabled = false;
        }
        cameraRef = UnityEngine.GameObject.FindWithTag("MainCamera");
        partTotalUI = UnityEngine.GameObject.FindWithTag("PartProgress");
        itemCountRef = UnityEngine.GameObject.FindWithTag("ItemCount");
        itemCountText = itemCountRef.GetComponent<UILabel>();
        // The item count label's parent is the background that flashes when the count is zero.
        itemCountBG = itemCountRef.transform.parent.gameObject;
        // Endless mode uses the population counter and hides the part progress panel. Normal mode
        // resets the part and hangar state and finds CoreContainer for the debug multiplier keys.
        if (Init.isEndlessMode)
        {
            populationCount = UnityEngine.GameObject.FindWithTag("PopulationCount");
            populationCountBG = populationCount.transform.parent.gameObject;
            partTotalUI.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            partsCollected = 0;
            insideHangarFinal = false;
            CoreContainer = UnityEngine.GameObject.Find("CoreContainer");
        }
        // The label shows collected over required parts, for example "0/5" at the start of a
        // normal round.
        if (partTotalUI != null)
        {
            partTotalUIText = partTotalUI.GetComponent<UILabel>();
            partTotalUIText.text = string.Empty + partsCollected + "/" + partsRequired;
        }
        // The count starts from the inspector value. UpdateDefenseText pads small values, so a
        // start of 3 shows as "03".
        defenseItems = defenseItemsStart;
        UpdateDefenseText(defenseItems);
        defenseAvailable = defenseItems > 0;
        gamePaused = false;
        pauseCamera.SetActive(false);
        UnityScript.Lang.Array searchables = new UnityScript.Lang.Array();
        searchables = (UnityScript.Lang.Array) (System.Array) UnityEngine.GameObject.FindGameObjectsWithTag("Searchable");
        searchablesAvailable = searchables.length;
        searchablesSearched = 0;
        // The curtain is set to opaque black and then fades to transparent over one second after a
        // quarter-second delay, revealing the level.
        curtainRef.renderer.material.SetColor("_Color", new Color(0, 0, 0, 1));
        Boo.Lang.Hash fadeInArgs = new Boo.Lang.Hash();
        fadeInArgs.Add("alpha", 0);
        fadeInArgs.Add("delay", 0.25f);
        fadeInArgs.Add("time", 1);
        fadeInArgs.Add("easetype", "easeOutCubic");
        iTween.FadeTo(curtainRef, fadeInArgs);
        miniMapCam = UnityEngine.GameObject.Find("MinimapCamera").camera;
        uiCam = UnityEngine.GameObject.Find("UICamera").camera;
        if (!Init.debugUI)
        {
            useGUILayout = false;
        }
        // The collectable flag is cleared before the global manager chooses this round's
        // collectable.
        if (GlobalManager.globalManager)
        {
            GlobalManager.collectableFound = false;
            GlobalManager.globalManager.SendMessage("ChooseCollectableToWin");
        }
        // On the safe (tutorial) level the detonation time becomes -1, the tutorial start is
        // recorded and the core audio is not started.
        if (Init.init.GetComponent<Init>().SafeLevel)
        {
            Timer.timeTillDetonate = -1;
            RecordFlurry.StartTutorial();
        }
        else
        {
            if (GlobalManager.globalManager)
            {
                GlobalManager.globalManager.SendMessage("IncrementEntryAttempt");
                System.Int32 attemptRating = default(System.Int32);
                // Difficulty levels 0 to 3 each read their own attempt counter; any other level
                // reports 0.
                switch (GlobalManager.difficultyLevel)
                {
                    case 0:
                    {
                        attemptRating = GlobalManager.entry1Attempts;
                        break;
                    }
                    case 1:
                    {
                        attemptRating = GlobalManager.entry2Attempts;
                        break;
                    }
                    case 2:
                    {
                        attemptRating = GlobalManager.entry3Attempts;
                        break;
                    }
                    case 3:
                    {
                        attemptRating = GlobalManager.entry4Attempts;
                        break;
                    }
                }
                // The detonation time is cast to an integer, so a value such as 90.7 is reported
                // as 90.
                RecordFlurry.StartRound(GlobalManager.difficultyLevel, attemptRating, ((System.Int32) Timer.timeTillDetonate));
            }
            // The core sounds start two seconds into the round.
            StartCoroutine_Auto(StartCoreAudio());
        }
        pauseMobile.SetActive(false);
        // Only the console pause panel is shown; the mobile one stays hidden.
        pauseConsole.SetActive(true);
    }
    public virtual void  Update()
    {
        // Home quits the whole application if pressed while paused; otherwise it pauses. The early
        // return skips everything else in that frame.
        if (Input.GetKeyDown(KeyCode.Home))
        {
            if (gamePaused)
            {
                UnityEngine.Application.Quit();
                return;
            }
            else
            {
                PauseGame();
            }
        }
        // Escape leaves the round for the title screen while paused; otherwise it pauses.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gamePaused)
            {
                QuitRound();
                return;
            }
            else
            {
                PauseGame();
            }
        }
        if (Input.GetKeyDown(KeyCode.Menu))
        {
            PauseGame();
        }
        // Start toggles between paused and running.
        if (Input.GetButtonUp("Start"))
        {
            if (gamePaused)
            {
                UnPauseGame();
            }
            else
            {
                PauseGame();
            }
        }
        // Fire1 acts only while paused. The pause menu's resume button is selected on pause, so
        // this acts on the highlighted control and resumes.
        if (Input.GetButtonUp("Fire1"))
        {
            if (gamePaused)
            {
                UnPauseGame();
            }
        }
        // While paused, the debug keys and the release check below are skipped.
        if (gamePaused)
        {
            return;
        }
        // The keys from here on are debug shortcuts: show the timer, find the collectable, find a
        // part, toggle blockers, add defense items, change the core multiplier and show the core
        // room brackets.
        if (Input.GetKey("8"))
        {
            if (Timer.timer.activeSelf)
            {
                Timer.timer.SendMessage("DisplayDebugTime");
            }
        }
        if (Input.GetKeyUp("9"))
        {
            CollectableFound();
        }
        if (Input.GetKeyUp("5"))
        {
            StartCoroutine_Auto(PartFound());
        }
        if (Input.GetKeyUp("b"))
        {
            ToggleBlockers();
        }
        // GetKey repeats every frame the key is held, so holding 4 adds one defense item per
        // frame.
        if (Input.GetKey("4"))
        {
            AddDefenseItem();
        }
        if (Input.GetKeyUp("6"))
        {
            coreMultiplier -= 1;
            CoreContainer.BroadcastMessage("SetGlobalMultiplier", coreMultiplier);
        }
        if (Input.GetKeyUp("7"))
        {
            coreMultiplier += 1;
            CoreContainer.BroadcastMessage("SetGlobalMultiplier", coreMultiplier);
        }
        if (Input.GetKeyUp("m"))
        {
            UnityEngine.GameObject coreRoomDoor = UnityEngine.GameObject.Find("DoorCoreRoom(Clone)");
            coreRoomDoor.SendMessage("ShowCoreRoomBrackets");
        }
        // Minus lowers the time scale by 5 only while it is not 1, and equals raises it by 5.
        // Starting at 1, two presses of equals give 11; two presses of minus return it to 1, where
        // minus stops.
        if (Input.GetKeyUp("-"))
        {
            if (UnityEngine.Time.timeScale != 1)
            {
                UnityEngine.Time.timeScale -= 5;
                print("TimeScale = " + UnityEngine.Time.timeScale);
                if (MessageDisplay.displayMessage)
                {
                    MessageDisplay.displayMessage.SendMessage("DisplayMessage", "TimeScale is" + UnityEngine.Time.timeScale);
                }
            }
        }
        if (Input.GetKeyUp("="))
        {
            UnityEngine.Time.timeScale += 5;
            print("TimeScale = " + UnityEngine.Time.timeScale);
            MessageDisplay.displayMessage.SendMessage("DisplayMessage", "TimeScale is" + UnityEngine.Time.timeScale);
        }
        if (!isUnPauseReleased)
        {
            if (Input.GetButtonUp("Fire1") || Input.GetButtonUp("Start"))
            {
                isUnPauseReleased = true;
            }
        }
    }
    /// <summary>
    /// Adds one item to both the current and found totals, plays the find sound, shows the "Item"
    /// search result and flashes the label. The background flash stops because the count is now
    /// above zero.
    /// </summary>
    public virtual void  AddDefenseItem()
    {
        if (GlobalManager.debugMode)
        {
            print("Added Defense Item");
        }
        defenseItems++;
        defenseItemsFound++;
        PlayerController.player.audio.PlayOneShot(defenseItemFindSFX, 1);
        SearchingResults.searchResultState.SendMessage("DisplayState", "Item");
        UpdateDefenseText(defenseItems);
        itemCountText.SendMessage("CollectedItemFlash");
        defenseAvailable = true;
        itemCountBG.SendMessage("StopFlash");
        defenseForgive = false;
    }
    public virtual void  RemoveDefenseItem()
    {
        // Counts one use. At zero the background starts flashing to show the player has no items
        // left; otherwise any flash is stopped.
        defenseItems--;
        if (GlobalManager.debugMode)
        {
            print("Using Defense Item, " + defenseItems + " remaining");
        }
        defenseItemsUsed++;
        if (defenseItems == 0)
        {
            itemCountBG.SendMessage("DoFlash");
            defenseAvailable = false;
        }
        else
        {
            itemCountBG.SendMessage("StopFlash");
        }
        itemCountText.SendMessage("UsedItemFlash");
        UpdateDefenseText(defenseItems);
    }
    /// <summary>
    /// Pads to two digits by adding a leading zero, so 7 becomes "07" and 12 stays "12".
    /// </summary>
    public virtual void  UpdateDefenseText(System.Int32 amt)
    {
        System.String dText = null;
        if (defenseItems < 10)
        {
            dText = "0" + amt;
        }
        else
        {
            dText = amt.ToString();
        }
        itemCountText.text = dText;
    }
    public virtual System.Boolean IsDefenseAvailable()
    {
        // Reads the count directly rather than the boxed defenseAvailable field.
        return defenseItems <= 0 ? false : true;
    }
    public virtual IEnumerator PartFound()
    {
        // In endless mode a part adds time to the timer instead of counting toward the part total.
        if (Init.isEndlessMode)
        {
            Timer.timer.SendMessage("AddTime");
        }
        else
        {
            partsCollected++;
            partTotalUI.SendMessage("CollectedItemFlash");
            partTotalUIText.text = string.Empty + partsCollected + "/" + partsRequired;
            // The hangar prompt appears only on the pickup where the count equals the requirement,
            // for example going from 4/5 to 5/5.
            if (partsCollected == partsRequired)
            {
                MessageDisplay.displayMessage.SendMessage("DisplayMessage", TextManager.GetText("GETTOHANGAR"));
            }
        }
        PlayerController.player.audio.PlayOneShot(pickupSFX, 0.60f);
        // The sting plays half a second after the pickup sound. This wait uses scaled time, so it
        // stalls while the game is paused.
        yield return new WaitForSeconds(0.5f);
        PlayerController.player.audio.PlayOneShot(switchPullSting, 1);
    }
    public virtual void  CollectableFound()
    {
        // This flag is copied to the global manager by CacheTimeResults when the round ends.
        collectableFound = true;
        PlayerController.player.audio.PlayOneShot(pickupCollectable, 0.40f);
        RecordFlurry.FoundCollectable();
        SearchingResults.searchResultState.SendMessage("DisplayState", "Collectable");
        if (GlobalManager.globalManager != null)
        {
            GlobalManager.globalManager.SendMessage("IncrementCollectablesFound");
        }
    }
    public virtual void  InHangarAreAllItemsFound()
    {
        // Only with all parts collected does the hangar switch into its final state. It hides the
        // item and part counters and turns off the minimap camera.
        if (partsCollected == partsRequired)
        {
            insideHangarFinal = true;
            itemCountRef.transform.parent.gameObject.SetActive(false);
            partTotalUI.transform.parent.gameObject.SetActive(false);
            miniMapCam.enabled = false;
        }
    }
    public virtual void  CacheTimeResults()
    {
        // Copies elapsed time, total time and the collectable flag to the global manager so the
        // next scene can read them.
        if ((object) typeof(GlobalManager) != null)
        {
            GlobalManager.gameTimeResults = Timer.time;
            GlobalManager.gameTimeTotal = Timer.timeTillDetonate;
            GlobalManager.collectableFound = collectableFound;
        }
    }
    /// <summary>
    /// Win sequence. Pausing is blocked first, then the timer, tint, glow, shake, ambiance and
    /// player sound are stopped. The UI is hidden, results are cached and reported, and after eight
    /// seconds the curtain fades to opaque over five seconds. Its completion calls ResetGame, which
    /// loads Results because gameWon is now true.
    /// </summary>
    public virtual IEnumerator PowerCoreStablilized()
    {
        preventPause = true;
        gameWon = true;
        PlayerController.player.audio.PlayOneShot(switchPullSting, 1);
        Timer.sharedInstance.Win();
        GlobalTintManager.instance.SendMessage("StopGlobalTint");
        for (Int32 i = 0; i < coreGlowObjects.Length; i++)
        {
            coreGlowObjects[i].SendMessage("DoCoolDown");
        }
        cameraRef.SendMessage("StopShake");
        PlayerController.player.audio.Stop();
        CoreAmbiance.coreAmbiance.SendMessage("CoolDown");
        ToxicCounter.toxicCounter.SendMessage("DecideToxicFate");
        miniMapCam.enabled = false;
        HideUI();
        PlayerController.instance.PlayerIsWarping();
        PlayerController.instance.playAnimation("FinalSwitch");
        CacheTimeResults();
        GlobalManager.freshGameEnd = true;
        RecordFlurry.EndRound(GlobalManager.difficultyLevel, GlobalManager.timesPlayed, true, partsCollected, defenseItemsFound, defenseItemsUsed, defenseItems, PlayerController.timesStunned);
        ReportEndRoundAchievements();
        yield return new WaitForSeconds(8);
        Boo.Lang.Hash fadeOutArgs = new Boo.Lang.Hash();
        fadeOutArgs.Add("alpha", 1);
        fadeOutArgs.Add("time", 5);
        fadeOutArgs.Add("easetype", "easeOutCubic");
        fadeOutArgs.Add("oncompletetarget", gameObject);
        fadeOutArgs.Add("oncomplete", "ResetGame");
        iTween.FadeTo(curtainRef, fadeOutArgs);
    }
    /// <summary>
    /// Loss sequence. gameWon stays false, so ResetGame ends on the title screen. The curtain's
    /// emission is set to white and faded in over a tenth of a second, which gives a white flash.
    /// </summary>
    public virtual IEnumerator Kaboom()
    {
        preventPause = true;
        screenNoiseRef.renderer.enabled = true;
        if (GlobalManager.debugMode)
        {
            print("FUCKING KABOOM");
        }
        miniMapCam.enabled = false;
        CacheTimeResults();
        curtainRef.renderer.material.SetColor("_Emission", Color.white);
        Boo.Lang.Hash flashArgs = new Boo.Lang.Hash();
        flashArgs.Add("alpha", 1);
        flashArgs.Add("time", 0.10f);
        flashArgs.Add("easetype", "easeOutCubic");
        iTween.FadeTo(curtainRef, flashArgs);
        partTotalUI.SetActive(false);
        PlayerController.instance.PlayerIsWarping();
        UIContainerRef.SetActive(false);
        cameraRef.SendMessage("StopShake");
        PlayerController.player.audio.Stop();
        FXSpawner.fxSpawner.SendMessage("StopSpawns");
        // Every audio source in the scene, the player's included, is stopped before the explosion
        // plays, so only that sound is heard.
        UnityEngine.AudioSource[] audioSrcs = FindObjectsOfType(typeof(UnityEngine.AudioSource)) as UnityEngine.AudioSource[];
        if (GlobalManager.debugMode)
        {
            print("AudioSorces count " + audioSrcs.Length);
        }
        for (Int32 i = 0; i < audioSrcs.Length; i++)
        {
            audioSrcs[i].Stop();
        }
        PlayerController.player.audio.PlayOneShot(explosionSFX, 0.60f);
        RecordFlurry.EndRound(GlobalManager.difficultyLevel, GlobalManager.timesPlayed, false, partsCollected, defenseItemsFound, defenseItemsUsed, defenseItems, PlayerController.timesStunned);
        // After the flash, the player's tweens are stopped and the player is moved up to a height
        // of 500.
        yield return new WaitForSeconds(0.1f);
        iTween.Stop(PlayerController.player);
        UnityEngine.Vector3 playerPosition = PlayerController.player.transform.position;
        playerPosition.y = 500;
        PlayerController.player.transform.position = playerPosition;
        GlobalManager.freshGameEnd = true;
        ReportEndRoundAchievements();
        // After five more seconds the curtain's emission goes from white to black over five
        // seconds. When that finishes, ResetGame is called.
        yield return new WaitForSeconds(5);
        Boo.Lang.Hash colorArgs = new Boo.Lang.Hash();
        colorArgs.Add("color", Color.black);
        colorArgs.Add("namedcolorvalue", "_Emission");
        colorArgs.Add("time", 5);
        colorArgs.Add("easetype", "linear");
        colorArgs.Add("oncompletetarget", gameObject);
        colorArgs.Add("oncomplete", "ResetGame");
        iTween.ColorTo(curtainRef, colorArgs);
    }
    public virtual void  HideUI()
    {
        // Turns off every group listed in the inspector; used by the win sequence.
        for (Int32 i = 0; i < UIGroups.Count; i++)
        {
            UIGroups[i].SetActive(false);
        }
    }
    public virtual IEnumerator ResetGame()
    {
        // Turns the timer and UI camera back on. A win loads Results at once; a loss shows how
        // much time the player had and waits five seconds before the title screen.
        Timer.timer.SetActive(true);
        uiCam.enabled = true;
        if (gameWon)
        {
            UnityEngine.Application.LoadLevel("Results");
        }
        else
        {
            Timer.timer.SendMessage("ShowTimePlayerHad");
            yield return new WaitForSeconds(5);
            UnityEngine.Application.LoadLevel("TitleScreen");
        }
    }
    public virtual void  PauseGame()
    {
        // Ignored if the game is already paused or a round ending has started.
        if (gamePaused || preventPause)
        {
            return;
        }
        gamePaused = true;
        isUnPauseReleased = false;
        // A time scale of 0 freezes gameplay and any scaled WaitForSeconds in the coroutines
        // above. The game cameras are turned off and the pause camera is shown.
        UnityEngine.Time.timeScale = 0;
        gameCamera.SendMessage("PauseMusic", UnityEngine.SendMessageOptions.DontRequireReceiver);
        gameCamera.enabled = false;
        miniMapCamera.enabled = false;
        uiCamera.enabled = false;
        pauseCamera.SetActive(true);
        // Selecting the resume button means a Fire1 press while paused resumes play.
        pauseResumeButton.SendMessage("OnSelect", true);
        UnityEngine.AudioListener.pause = true;
    }
    public virtual void  UnPauseGame()
    {
        gameCamera.enabled = true;
        // The minimap camera comes back only outside the safe level.
        if (!Init.init.GetComponent<Init>().SafeLevel)
        {
            miniMapCamera.enabled = true;
        }
        uiCamera.enabled = true;
        pauseCamera.SetActive(false);
        UnityEngine.AudioListener.pause = false;
        gamePaused = false;
        gameCamera.SendMessage("UnPauseMusic", UnityEngine.SendMessageOptions.DontRequireReceiver);
        // The time scale returns to 1 whatever it was before pausing, so any debug time scale is
        // lost.
        UnityEngine.Time.timeScale = 1;
    }
    public virtual System.Boolean IsUnPauseReleased()
    {
        return isUnPauseReleased;
    }
    public virtual void  OnApplicationPause()
    {
        // Records a snapshot of the round each time the application pause message arrives.
        RecordFlurry.RecordPauseDuringGame(GlobalManager.timesPlayed, partsCollected, defenseItems, Timer.timeTillDetonate, Timer.time);
    }
    public virtual void  QuitRound()
    {
        if (Init.init.GetComponent<Init>().SafeLevel)
        {
            RecordFlurry.RecordQuitTutorial();
        }
        else
        {
            RecordFlurry.RecordQuitRound(GlobalManager.difficultyLevel, partsCollected, defenseItems, Timer.timeTillDetonate, Timer.time);
        }
        // Time scale and audio pause are global, so they are restored before loading. Otherwise
        // quitting from the pause menu would carry them into the title screen.
        UnityEngine.Time.timeScale = 1;
        UnityEngine.AudioListener.pause = false;
        UnityEngine.Application.LoadLevel("TitleScreen");
    }
    public virtual System.Int32 ReturnDefenseItemsUsed()
    {
        return defenseItemsUsed;
    }
    public virtual void  ReportEndRoundAchievements()
    {
        if (AchievementManager.instance != null)
        {
            // Whether the player won is taken as the opposite of the timer's exploded flag.
            // Defense items used are passed, and logged below, as the hazards fixed.
            AchievementManager.instance.CheckEndRoundAchievements(!Timer.exploded, Timer.time, Timer.timeTillDetonate, Timer.guaranteedTime, searchablesSearched, searchablesAvailable, defenseItemsUsed, HazardSpawner.hazardsToSpawn);
        }
        else
        {
            print("AchievmentManager instance not found??");
        }
        print("*** END OF ROUND ACHIEVEMENT CHECKS ***");
        print("Player Won: " + !Timer.exploded);
        print(string.Format("Time Elapsed: {0} \nTimeTillDetonate: {1} \nGuaranteed Time: {2}", Timer.time, Timer.timeTillDetonate, Timer.guaranteedTime));
        print(string.Format("Searchables Searched/Available : {0}/{1}", searchablesSearched, searchablesAvailable));
        print(string.Format("Hazards Fixed/Active : {0}/{1}", defenseItemsUsed, HazardSpawner.hazardsToSpawn));
    }
    /// <summary>
    /// Waits two seconds, then tells each listed core audio object to start. An unassigned array is
    /// skipped.
    /// </summary>
    public virtual IEnumerator StartCoreAudio()
    {
        yield return new WaitForSeconds(2.0f);
        if (coreAudioSources != null)
        {
            for (Int32 i = 0; i < coreAudioSources.Length; i++)
            {
                coreAudioSources[i].SendMessage("StartAudio");
            }
        }
    }
    public virtual void  ToggleBlockers()
    {
        // The blockers are found on the first call and kept. The tag search returns only active
        // objects, so the list must exist before any blocker is hidden, or hidden ones could not
        // be found and shown again.
        if (blockers == null)
        {
            blockers = UnityEngine.GameObject.FindGameObjectsWithTag("Blocker");
        }
        for (Int32 i = 0; i < blockers.Length; i++)
        {
            blockers[i].SetActive(!blockers[i].activeSelf);
        }
    }
}
