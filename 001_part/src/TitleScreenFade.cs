/*
 * Runs the title screen: it fades the art and music in behind a black curtain, waits for a start
 * press, drives a set of menu panels, and then fades out and loads the first scene. Control moves
 * from Start to FadeIn, then to EndFadeIn through an iTween callback, then to PressedStart, and on
 * through PreBeginGame or DifficultyControllerSelect into BeginGame, FadeOut and EndFadeOut. The
 * flags displayingMenu, pressedStart and allowMenuButton are shared by Update, the coroutines and
 * the UI callbacks, and they decide which inputs act in each phase. Most panels have an Enter that
 * hides the panel behind them and an Exit that reverses it.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TitleScreenFade : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to the most recently awakened screen so other code can reach it.
	/// </summary>
	[System.NonSerialized]
	public static TitleScreenFade instance;
	public GameObject curtainRef;
	public GameObject pressStartPrompt;
	public GameObject titleScreenRef;
	public AudioSource audioRef;
	public GameObject startTapRef;
	/// <summary>
	/// Title art color read in Start before the art is blanked; FadeIn fades back to it.
	/// </summary>
	private Color origColor;
	/// <summary>
	/// Set by BeginGame; it stops FadeIn from lifting the curtain that FadeOut is about to lower.
	/// </summary>
	private bool pressedStart;
	/// <summary>
	/// The AudioSource volume captured in Start before it is zeroed; it is the target of the music
	/// fade-in.
	/// </summary>
	private float musicVol;
	/// <summary>
	/// Becomes true once PressedStart runs. It stops Fire1 and EndFadeIn from pressing start again,
	/// and it lets ShowStoreConnecting show the spinner.
	/// </summary>
	private bool displayingMenu;
	/// <summary>
	/// Lets the Menu key open options only between PressedStart and BeginGame.
	/// </summary>
	private bool allowMenuButton;
	public GameObject saveClearedText;
	public GameObject titleScreenPanel;
	public GameObject startTappedPanel;
	public GameObject optionsScreenPanel;
	public GameObject debugScreenPanel;
	public GameObject consoleDebugPanel;
	public GameObject creditScreenPanel;
	public GameObject confirmClearPanel;
	public GameObject difficultyPanel;
	public GameObject googlePlayPanel;
	public GameObject startMenuMobile;
	public GameObject startMenuConsole;
	public GameObject optionMenuMobile;
	public GameObject optionMenuConsole;
	public GameObject consoleButtonBar;
	public GameObject socialIconsGC;
	public GameObject socialIconsNoGC;
	public GameObject techStripeA;
	public GameObject techStripeB;
	public GameObject techStripeTweenToA;
	public GameObject techStripeTweenToB;
	public GameObject disableAdsButton;
	public GameObject storeConnecting;
	public GameObject storeConnectError;
	public GameObject disableAdsTY;
	/// <summary>
	/// The last store-connecting state, kept so PressedStart can show it when the menu appears.
	/// </summary>
	private bool showConnecting;
	/// <summary>
	/// Once StoreConnectError sets this, ShowStoreConnecting no longer changes the spinner or
	/// showConnecting.
	/// </summary>
	private bool storeConnectedFailed;
	public UIPlaySound startTapSoundPlay;
	public UIPlaySound beginGameSoundPlay;
	public UILabel difficultyDescDisplay;
	/// <summary>
	/// Shared by every run of UpdateDifficultyDescText so a new run can stop an older one that is
	/// still typing.
	/// </summary>
	private bool abortTextUpdate;
	public TitleScreenFade()
	{
	}
	public virtual void Awake()
	{
		instance = this;
		// A null GlobalManager means this scene was opened without Init, so Init is loaded
		// instead. Otherwise the console start and option menus are chosen over the mobile ones.
		if (GlobalManager.globalManager == null)
		{
			print("Running From TitleScreen.unity detected, loading Init scene");
			Application.LoadLevel("Init");
		}
		else
		{
			startMenuMobile.SetActive(false);
			startMenuConsole.SetActive(true);
			optionMenuMobile.SetActive(false);
			optionMenuConsole.SetActive(true);
		}
	}
	public virtual void Start()
	{
		// Makes this object NGUI's generic event handler so UI events also reach it.
		UICamera.genericEventHandler = gameObject;
		// Saves the art color, then sets a color with zero alpha; FadeIn fades back to origColor.
		origColor = titleScreenRef.renderer.material.color;
		titleScreenRef.renderer.material.SetColor("_Color", new Color(9,0,0,0));
		pressStartPrompt.SetActive(false);
		startTappedPanel.SetActive(false);
		confirmClearPanel.SetActive(false);
		optionsScreenPanel.SetActive(false);
		saveClearedText.SetActive(false);
		debugScreenPanel.SetActive(false);
		consoleDebugPanel.SetActive(false);
		creditScreenPanel.SetActive(false);
		difficultyPanel.SetActive(false);
		titleScreenRef.SetActive(true);
		disableAdsButton.SetActive(false);
		storeConnecting.SetActive(false);
		disableAdsTY.SetActive(false);
		storeConnectError.SetActive(false);
		googlePlayPanel.SetActive(false);
		consoleButtonBar.SetActive(false);
		// Music starts at volume 0 and the curtain starts opaque black; FadeIn then raises both.
		musicVol = audioRef.audio.volume;
		audioRef.audio.volume = 0;
		curtainRef.renderer.material.SetColor("_Color", new Color(0,0,0,1));
		StartCoroutine(FadeIn());
	}
	public virtual void Update()
	{
		// Fire1 acts as start only until the menu is shown.
		if (Input.GetButtonUp("Fire1") && !displayingMenu)
		{
			startTapSoundPlay.Play();
			PressedStart();
		}
		// Fire3 backs out of the open panel. The order of checks matters: with credits open the
		// options panel is inactive, so the options check fails and CreditScreenExit reopens
		// options. If credits were checked first, one press would fall through to the title.
		if (Input.GetButtonUp("Fire3") && difficultyPanel.activeSelf)
		{
			DifficultyExit();
		}
		if (Input.GetButtonUp("Fire3") && optionsScreenPanel.activeSelf)
		{
			OptionsExit();
		}
		if (Input.GetButtonUp("Fire3") && creditScreenPanel.activeSelf)
		{
			CreditScreenExit();
		}
		// Fire2 toggles the console debug panel; ToggleConsoleDebug ignores it outside debug mode.
		if (Input.GetButtonUp("Fire2"))
		{
			ToggleConsoleDebug();
		}
		// Home and Escape both quit. The Menu key opens options only while allowMenuButton is set.
		if (Input.GetKeyDown(KeyCode.Home))
		{
			Application.Quit();
		}
		else if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.Quit();
		}
		else if (Input.GetKeyDown(KeyCode.Menu) && allowMenuButton)
		{
			OptionsEnter();
		}
	}
	public virtual void PressedStart()
	{
		// Marks the menu as shown and slides both tech stripes to the y of their target markers
		// over 0.25 s. It hides the prompt and social icons and applies any connecting state that
		// ShowStoreConnecting stored while the menu was hidden.
		displayingMenu = true;
		allowMenuButton = true;
		startTapRef.SetActive(false);
		startTappedPanel.SetActive(true);
		Hashtable stripeAMove = new Hashtable();
		stripeAMove.Add("y", techStripeTweenToA.transform.position.y);
		stripeAMove.Add("time", 0.25f);
		stripeAMove.Add("easetype", "easeOutCubic");
		iTween.MoveTo(techStripeA, stripeAMove);
		Hashtable stripeBMove = new Hashtable();
		stripeBMove.Add("y", techStripeTweenToB.transform.position.y);
		stripeBMove.Add("time", 0.25f);
		stripeBMove.Add("easetype", "easeOutCubic");
		iTween.MoveTo(techStripeB, stripeBMove);
		socialIconsNoGC.SetActive(false);
		socialIconsGC.SetActive(false);
		pressStartPrompt.SetActive(false);
		storeConnecting.SetActive(showConnecting);
	}
	public virtual void PreBeginGame()
	{
		// The difficulty picker appears only once a difficulty above 0 is unlocked; otherwise the
		// game starts with no choice.
		if (GlobalManager.difficultyUnlocked > 0)
		{
			DifficultyEnter();
		}
		else
		{
			BeginGame();
		}
	}
	public virtual void BeginGame()
	{
		// Clears the store UI, starts the fade-out, and sets pressedStart so FadeIn will not lift
		// the curtain again. Clearing coldLaunch makes the next EndFadeIn open the menu directly
		// instead of showing the prompt.
		showConnecting = false;
		storeConnecting.SetActive(false);
		startTappedPanel.SetActive(false);
		disableAdsButton.SetActive(false);
		storeConnectError.SetActive(false);
		StartCoroutine(FadeOut());
		pressedStart = true;
		allowMenuButton = false;
		GlobalManager.coldLaunch = false;
	}
	public virtual IEnumerator FadeIn()
	{
		// After 1 s the art fades to origColor over 3 s and then calls EndFadeIn. The music volume
		// rises from 0 to musicVol over 8 s through setVolume, even when playback was not started
		// because music is disabled.
		yield return new WaitForSeconds(1);
		Hashtable artFade = new Hashtable();
		artFade.Add("alpha", 1);
		artFade.Add("color", origColor);
		artFade.Add("time", 3);
		artFade.Add("easetype", "easeOutCubic");
		artFade.Add("oncompletetarget", gameObject);
		artFade.Add("oncomplete", "EndFadeIn");
		iTween.FadeTo(titleScreenRef, artFade);
		if (GlobalManager.musicEnabled)
		{
			audioRef.Play();
		}
		Hashtable musicFade = new Hashtable();
		musicFade.Add("from", 0);
		musicFade.Add("to", musicVol);
		musicFade.Add("time", 8);
		musicFade.Add("onupdatetarget", gameObject);
		musicFade.Add("onupdate", "setVolume");
		iTween.ValueTo(gameObject, musicFade);
		// Three seconds later, about when the art fade ends, the curtain clears over 6 s unless
		// BeginGame has already run.
		yield return new WaitForSeconds(3);
		if (!(pressedStart))
		{
			Hashtable curtainFade = new Hashtable();
			curtainFade.Add("alpha", 0);
			curtainFade.Add("time", 6);
			curtainFade.Add("easetype", "easeOutCubic");
			iTween.FadeTo(curtainRef, curtainFade);
		}
	}
	public virtual void EndFadeIn()
	{
		// Returning players, with coldLaunch false, go straight to the menu; on a cold launch the
		// prompt waits for Fire1. The displayingMenu check keeps either path from running once the
		// menu is up.
		if (!(GlobalManager.coldLaunch) && !(displayingMenu))
		{
			PressedStart();
		}
		else if (!(displayingMenu))
		{
			pressStartPrompt.SetActive(true);
		}
	}
	public virtual IEnumerator FadeOut()
	{
		pressStartPrompt.SetActive(false);
		yield return new WaitForSeconds(1);
		// After a 1 s wait, the art fades to alpha 0 over 6 s.
		Hashtable artFade = new Hashtable();
		artFade.Add("alpha", 0);
		artFade.Add("time", 6);
		artFade.Add("easetype", "easeOutCubic");
		iTween.FadeTo(titleScreenRef, artFade);
		if (GlobalManager.globalManager != null)
		{
			GlobalManager.globalManager.SendMessage("checkInventoryDisplay");
		}
		pressStartPrompt.SetActive(false);
		// Stops the tweens on this object, which halts the FadeIn music ramp if it is still
		// running. The curtain is then reset to transparent black before it fades to opaque.
		iTween.Stop(gameObject);
		curtainRef.renderer.material.SetColor("_Color", new Color(0,0,0,0));
		yield return new WaitForSeconds(1);
		Hashtable curtainFade = new Hashtable();
		curtainFade.Add("alpha", 1);
		curtainFade.Add("time", 3);
		curtainFade.Add("easetype", "easeOutCubic");
		curtainFade.Add("oncompletetarget", gameObject);
		curtainFade.Add("oncomplete", "EndFadeOut");
		iTween.FadeTo(curtainRef, curtainFade);
		Hashtable musicFade = new Hashtable();
		// The fade starts from the current volume rather than musicVol, so a fade-out during the
		// ramp-up does not jump.
		musicFade.Add("from", audioRef.audio.volume);
		musicFade.Add("to", 0);
		musicFade.Add("time", 3);
		musicFade.Add("onupdatetarget", gameObject);
		musicFade.Add("onupdate", "setVolume");
		iTween.ValueTo(gameObject, musicFade);
	}
	/// <summary>
	/// Called by iTween when the curtain is black. Difficulty 0 and demo mode go to the tutorial;
	/// otherwise Prelude loads through the loading screen, after the inventory screen when it is due.
	/// </summary>
	public virtual IEnumerator EndFadeOut()
	{
		// Holds on the black curtain for 2 s before loading.
		yield return new WaitForSeconds(2);
		if (GlobalManager.globalManager != null)
		{
			if (GlobalManager.difficultyLevel == 0 || GlobalManager.demoModeEnabled)
			{
				Application.LoadLevel("Level_Tutorial");
			}
			else
			{
				GlobalManager.levelToLoad = "Prelude";
				Application.LoadLevel(GlobalManager.displayInventoryScreen ? "Inventory" : "LoadingScreen");
			}
		}
		else
		{
			Application.LoadLevel("Level_Tutorial");
		}
	}
	/// <summary>
	/// Receives each value from the iTween ValueTo music fades.
	/// </summary>
	public virtual void setVolume(float volSet)
	{
		audioRef.audio.volume = volSet;
	}
	public virtual void DifficultyEnter()
	{
		// Hides the title panel, shows the picker and button bar, and replays their tweens from
		// the start by messaging every child.
		titleScreenPanel.SetActive(false);
		difficultyPanel.SetActive(true);
		difficultyPanel.BroadcastMessage("ResetToBeginning");
		difficultyPanel.BroadcastMessage("PlayForward");
		consoleButtonBar.SetActive(true);
		consoleButtonBar.BroadcastMessage("ResetToBeginning");
		consoleButtonBar.BroadcastMessage("PlayForward");
	}
	public virtual void DifficultyExit()
	{
		titleScreenPanel.SetActive(true);
		difficultyPanel.SetActive(false);
		consoleButtonBar.SetActive(false);
	}
	public virtual void DifficultyControllerSelect()
	{
		// Closes the picker and its button bar before starting the game.
		beginGameSoundPlay.Play();
		DifficultyExit();
		BeginGame();
	}
	public virtual void GooglePlayServicesEnter()
	{
		titleScreenPanel.SetActive(false);
		googlePlayPanel.SetActive(true);
		googlePlayPanel.BroadcastMessage("ResetToBeginning");
		googlePlayPanel.BroadcastMessage("PlayForward");
		RecordFlurry.RecordGooglePlayClick();
	}
	public virtual void GooglePlayServicesExit()
	{
		titleScreenPanel.SetActive(true);
		googlePlayPanel.SetActive(false);
	}
	public virtual void ConsoleAchievementsEnter()
	{
		AGSAchievementsClient.ShowAchievementsOverlay();
	}
	public virtual void OptionsEnter()
	{
		titleScreenPanel.SetActive(false);
		optionsScreenPanel.SetActive(true);
		optionsScreenPanel.BroadcastMessage("ResetToBeginning");
		optionsScreenPanel.BroadcastMessage("PlayForward");
		consoleButtonBar.SetActive(true);
		consoleButtonBar.BroadcastMessage("ResetToBeginning");
		consoleButtonBar.BroadcastMessage("PlayForward");
	}
	public virtual void OptionsExit()
	{
		titleScreenPanel.SetActive(true);
		optionsScreenPanel.SetActive(false);
		consoleButtonBar.SetActive(false);
	}
	public virtual void DebugScreenEnter()
	{
		titleScreenPanel.SetActive(false);
		debugScreenPanel.SetActive(true);
	}
	public virtual void DebugScreenExit()
	{
		titleScreenPanel.SetActive(true);
		debugScreenPanel.SetActive(false);
	}
	public virtual void CreditScreenEnter()
	{
		RecordFlurry.RecordCreditButtonClick();
		// Unlike the other Enter methods, this hides the options panel rather than the title
		// panel. It also messages the credits panel itself, not its children.
		optionsScreenPanel.SetActive(false);
		creditScreenPanel.SetActive(true);
		creditScreenPanel.SendMessage("ResetToBeginning");
		creditScreenPanel.SendMessage("PlayForward");
	}
	public virtual void CreditScreenExit()
	{
		optionsScreenPanel.SetActive(true);
		creditScreenPanel.SetActive(false);
	}
	public virtual void ConfirmClearEnter()
	{
		confirmClearPanel.SetActive(true);
	}
	public virtual void ConfirmClearExit()
	{
		confirmClearPanel.SetActive(false);
	}
	public virtual void DisableMusic()
	{
		audioRef.Stop();
	}
	public virtual void EnableMusic()
	{
		audioRef.Play();
	}
	public virtual void ClearSave()
	{
		// Clearing the save is left to GlobalManager; this method only shows the confirmation
		// text.
		GlobalManager.globalManager.SendMessage("ClearSave");
		saveClearedText.SetActive(true);
		saveClearedText.SendMessage("ResetToBeginning");
		saveClearedText.SendMessage("PlayForward");
	}
	public virtual IEnumerator UpdateDifficultyDescText(int level)
	{
		// Types the description for the level, looked up as DIFFICULTY_DESC_ plus the number, one
		// character every 0.01 s. Setting abortTextUpdate first makes an older run that is still
		// looping break at its next check, and the short wait gives it that chance before the flag
		// is cleared.
		abortTextUpdate = true;
		difficultyDescDisplay.text = string.Empty;
		var text = TextManager.GetText("DIFFICULTY_DESC_" + level);
		yield return new WaitForSeconds(0.01f);
		abortTextUpdate = false;
		// i runs up to text.Length inclusive so the last step shows the whole string: a
		// 4-character text shows 0, 1, 2, 3 and then 4 characters.
		for(int i = 0; i <= text.Length; ++i)
		{
			if(abortTextUpdate)
			{
				break;
			}
			difficultyDescDisplay.text = text.Substring(0, i);
			yield return new WaitForSeconds(0.01f);
		}
	}
	public virtual void DisableAds()
	{
		// Hides the button and passes the request to GlobalManager. DisableAdsPurchased does the
		// same, and also shows the thank-you text and records the purchase.
		disableAdsButton.SetActive(false);
		GlobalManager.globalManager.SendMessage("DisableAds");
	}
	public virtual void DisableAdsPurchased()
	{
		Debug.Log("OK, Disable Ads message received.");
		disableAdsButton.SetActive(false);
		GlobalManager.globalManager.SendMessage("DisableAds");
		disableAdsTY.SetActive(true);
		disableAdsTY.SendMessage("ResetToBeginning");
		disableAdsTY.SendMessage("PlayForward");
		RecordFlurry.RecordDisableAdsPurchased();
	}
	public virtual void ShowStoreConnecting(bool doShow)
	{
		// The spinner is shown only while the menu is up, but the state is still stored so
		// PressedStart can apply it later. After a store failure, neither changes.
		if (displayingMenu && !storeConnectedFailed)
		{
			storeConnecting.SetActive(doShow);
		}
		if (!storeConnectedFailed)
		{
			showConnecting = doShow;
		}
	}
	public virtual void StoreConnectError()
	{
		bool flag2 = true;
		// Acts only while GlobalManager.displayAds is true. It marks the failure, drops the
		// connecting state, and swaps the spinner and ads button for the error text.
		if(GlobalManager.displayAds == flag2)
		{
			storeConnectedFailed = true;
			showConnecting = false;
			disableAdsButton.SetActive(false);
			storeConnecting.SetActive(false);
			storeConnectError.SetActive(true);
		}
	}
	public virtual void ShowGooglePlayAchievements()
	{
		GlobalManager.globalManager.SendMessage("GooglePlayShowAchievements");
	}
	public virtual void ShowGooglePlayLeaderboards()
	{
		GlobalManager.globalManager.SendMessage("GooglePlayShowLeaderboards");
	}
	public virtual void DoAuthCheck()
	{
		// The auth check is recorded only when ads are off.
		if (!(GlobalManager.displayAds))
		{
			print("AuthCheck ***");
			RecordFlurry.RecordAuthCheck();
		}
	}
	public virtual void ToggleConsoleDebug()
	{
		if (!GlobalManager.debugMode)
		{
			return;
		}
		if(consoleDebugPanel.activeSelf)
		{
			consoleDebugPanel.SetActive(false);
		}
		else
		{
			consoleDebugPanel.SetActive(true);
		}
	}
	public virtual void Main()
	{
	}
}
