/*
 * Shows the end-of-run results screen. Start reads the run and bomb times from GlobalManager and
 * shows them formatted; a run whose time is below the total counts as a win, which updates saved
 * progress and may show an unlocked entry. At difficulty 3, or during a prelude preview, a
 * prologue runs first: TextManager text is split on "@" into screens that Typewriter types out
 * while the camera scrolls, and taps or a 4 second timeout move from screen to screen until
 * EndPrologue shows the results panel. Music and an optional collectable reveal follow, and iTween
 * fades the curtain and volume in. A later click fades both out, and EndFadeOut then loads the
 * next scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class ResultsManager : MonoBehaviour
{
	/// <summary>
	/// Set in Awake to this object so other scripts, such as the OK button, can send messages to
	/// the results screen.
	/// </summary>
	[System.NonSerialized]
	public static GameObject resultsManager;
	private bool displayingPrologue;
	public GameObject itemSlot;
	private float timeResults;
	private float timeTotal;
	/// <summary>
	/// The volume set on the audio source, read in Start so FadeIn can raise the volume from 0 back
	/// up to it.
	/// </summary>
	private float musicVol;
	public itemEnum collectableWon;
	public UILabel yourTimeCounterText;
	public UILabel bombTimeCounterText;
	public UISprite curtainRef;
	public AudioClip music_Item;
	public AudioClip music_NoItem;
	public GameObject itemFoundGroup;
	public GameObject tipGroup;
	public AudioSource audioSourceRef;
	public AudioClip typewriterNoise;
	public GameObject resultsPanel;
	public GameObject levelTileA;
	public GameObject levelTileB;
	public GameObject prologuePanel;
	public GameObject runningAnimation;
	public GameObject prologueCamera;
	public UILabel prologueTextObj;
	/// <summary>
	/// The prologue's tap state. The first tap finishes typing the current screen, and the second
	/// moves to the next one. Typewriter also sets it when typing ends, so that one tap or the
	/// timeout moves on.
	/// </summary>
	private bool buttonSkip;
	/// <summary>
	/// Index into textSplit of the prologue screen being shown; an index past the last entry ends
	/// the prologue.
	/// </summary>
	private int showingScreen;
	public string prologueText;
	public string[] textSplit;
	public GameObject entryUnlocked;
	public UILabel itemNameLabel;
	public UILabel itemDescLabel;
	/// <summary>
	/// Set by FadeOut so that later clicks don't restart the fade.
	/// </summary>
	private bool doFadeOut;
	public virtual void  Awake ()
	{
		ResultsManager.resultsManager = gameObject;
		// The curtain starts fully opaque and hides the scene until FadeIn clears it.
		curtainRef.color = new Color(0, 0, 0, 1);
	}
	
	public virtual IEnumerator  Start ()
	{
		musicVol = audioSourceRef.volume;
		timeResults = GlobalManager.gameTimeResults;
		timeTotal = GlobalManager.gameTimeTotal;
		yourTimeCounterText.text = getFormattedTime(timeResults);
		bombTimeCounterText.text = getFormattedTime(timeTotal);
		// For example, 83.2 against a total of 90 is a win, and equal times count as a loss.
		bool gameWasWon = timeResults < timeTotal;
		// Read before the win block sends IncrementDifficulty.
		bool showPrologue = GlobalManager.difficultyLevel == 3;
		if (gameWasWon) {
			GlobalManager.globalManager.SendMessage("IncrementTimesWon");
			GlobalManager.globalManager.SendMessage("IncrementDifficulty");
			GlobalManager.freshWin = true;
			GlobalManager.globalManager.SendMessage("SaveData", SendMessageOptions.DontRequireReceiver);
			AchievementManager.instance.SetWinAchivementProgress();
			CheckDisplayUnlockDifficulty();
		}
		if (showPrologue || GlobalManager.doingPreludePreview) {
			// The unlock label is hidden during the prologue, even if CheckDisplayUnlockDifficulty
			// has just turned it on.
			entryUnlocked.SetActive(false);
			levelTileA.SetActive(true);
			levelTileB.SetActive(true);
			prologuePanel.SetActive(true);
			resultsPanel.SetActive(false);
			runningAnimation.SetActive(true);
			displayingPrologue = true;
			prologueTextObj.text = string.Empty;
			yield return new WaitForSeconds(0.01f);
			prologueText = TextManager.GetText("PRELUDETEXT_END");
			// Each "@" marks the start of a new screen; StringSplitOptions.None keeps empty
			// entries, so two separators in a row give a blank screen.
			textSplit = prologueText.Split(new string[]{"@"}, System.StringSplitOptions.None);
			StartCoroutine(Typewriter(showingScreen));
			GlobalManager.gameCompleted = true;
			GlobalManager.globalManager.SendMessage("SaveData", SendMessageOptions.DontRequireReceiver);
		}
		else {
			levelTileA.SetActive(false);
			levelTileB.SetActive(false);
			prologuePanel.SetActive(false);
			resultsPanel.SetActive(true);
			runningAnimation.SetActive(false);
			displayingPrologue = false;
		}
		// The item music and item panel show only when all four conditions hold.
		if (!(GlobalManager.collectableFound && gameWasWon && GlobalManager.collectableToWin != itemEnum.Empty && !GlobalManager.demoModeEnabled)) {
			DisplayItemNotFound();
		}
		else {
			StartCoroutine(DisplayItemFound());
		}
		FadeIn();
	}
	
	public virtual void  Update ()
	{
		if (displayingPrologue) {
			// Scrolls the prologue camera right at 10 units per second; at 60 fps that is about
			// 0.17 units per frame.
			float scrolledX = prologueCamera.transform.position.x + Time.deltaTime * 10;
			Vector3 cameraPosition = prologueCamera.transform.position;
			cameraPosition.x = scrolledX;
			prologueCamera.transform.position = cameraPosition;
		}
		// A Fire1 release drives the prologue taps while the prologue shows; otherwise it starts
		// the fade out, but only once.
		if (Input.GetButtonUp("Fire1")) {
			if (displayingPrologue) {
				TapDetected();
			}
			else {
				if (!doFadeOut) {
					FadeOut();
				}
			}
		}
	}
	
	/// <summary>
	/// The prologue plays the item track even when no item was won.
	/// </summary>
	public virtual void  DisplayItemNotFound ()
	{
		if (displayingPrologue) {
			audioSourceRef.clip = music_Item;
		}
		else {
			audioSourceRef.clip = music_NoItem;
		}
		if (GlobalManager.musicEnabled) {
			audioSourceRef.Play();
		}
		itemFoundGroup.SetActive(false);
	}
	
	public virtual IEnumerator  DisplayItemFound ()
	{
		audioSourceRef.clip = music_Item;
		if (GlobalManager.musicEnabled) {
			audioSourceRef.Play();
		}
		itemFoundGroup.SetActive(true);
		tipGroup.SetActive(false);
		collectableWon = GlobalManager.collectableToWin;
		// Relies on a scene object whose name matches the enum value exactly; that object is moved
		// and scaled onto the item slot.
		GameObject collectableObject = GameObject.Find(collectableWon.ToString());
		collectableObject.transform.position = itemSlot.transform.position;
		collectableObject.transform.localScale = itemSlot.transform.localScale;
		string itemNameText = TextManager.GetText(collectableWon.ToString() + "_NAME");
		string itemDescText = TextManager.GetText(collectableWon.ToString() + "_DESC");
		itemNameLabel.text = string.Empty;
		itemDescLabel.text = string.Empty;
		yield return new WaitForSeconds(2);
		// Wraps a description longer than 50 characters once. The loop walks back from index 50
		// until the character before it is a space. For example, a space at 44 stops the loop at
		// index 45, so the newline goes just after the space. With no space in the first 50
		// characters, the newline goes at index 0.
		int index = 50;
		if (itemDescText.Length > index) {
			while (index > 0) {
				string charBefore = itemDescText.Substring(index - 1, 1);
				if (charBefore == " ") {
					break;
				}
				index--;
			}
			itemDescText = itemDescText.Insert(index, "\n");
		}
		// Running to Length inclusive makes the last Substring the full text; the name types out
		// at 0.005 seconds per character.
		for (int i = 0; i <= itemNameText.Length; i++) {
			itemNameLabel.text = itemNameText.Substring(0, i);
			yield return new WaitForSeconds((float)0.5 / 100);
		}
		for (int j = 0; j <= itemDescText.Length; j++) {
			itemDescLabel.text = itemDescText.Substring(0, j);
			yield return new WaitForSeconds(0.01f);
		}
		// The new item is saved only after the reveal has finished typing.
		GlobalManager.globalManager.SendMessage("SaveNewItem");
	}
	
	public virtual string getFormattedTime (float thetime)
	{
		// For example, 83.456 gives 1 minute, 23 seconds and 456 milliseconds, so the result is
		// "01:23:45".
		int minutes = (int)(thetime / 60);
		int seconds = (int)(thetime % 60);
		// Only the first two digits of the fraction's milliseconds are shown.
		float miliseconds = thetime * 1000;
		miliseconds %= 1000;
		string secondsText = seconds.ToString();
		if (secondsText.Length < 2) {
			secondsText = "0" + secondsText;
		}
		string minuteText = minutes.ToString();
		if (minuteText.Length < 2) {
			minuteText = "0" + minuteText;
		}
		string milisecondsText = miliseconds.ToString("f0");
		// Pads the value to three digits, so the two-character Substring below takes the
		// hundredths and cannot run past the end.
		if (milisecondsText.Length == 2) {
			milisecondsText = "0" + milisecondsText;
		}
		if (milisecondsText.Length < 2) {
			milisecondsText = "00" + milisecondsText;
		}
		milisecondsText = milisecondsText.Substring(0, 2);
		return minuteText + ":" + secondsText + ":" + milisecondsText;
	}
	
	public virtual void  FadeIn ()
	{
		// Clears the curtain from opaque to transparent over 2 seconds after a 0.5 second delay,
		// through setCurtainColor.
		iTween.ValueTo(gameObject, new Hashtable() {
			{
				"delay",
				0.5f
			},
			{
				"from",
				new Color(0f, 0f, 0f, 1f)
			},
			{
				"to",
				new Color(0f, 0f, 0f, 0f)
			},
			{
				"time",
				2
			},
			{
				"easetype",
				"easeOutCubic"
			},
			{
				"onupdatetarget",
				gameObject
			},
			{
				"onupdate",
				"setCurtainColor"
			}
		});
		// Raises the music volume from silence to musicVol over 4 seconds, through setVolume.
		iTween.ValueTo(gameObject, new Hashtable() {
			{
				"from",
				0
			},
			{
				"to",
				musicVol
			},
			{
				"time",
				4
			},
			{
				"onupdatetarget",
				gameObject
			},
			{
				"onupdate",
				"setVolume"
			}
		});
	}
	
	public virtual void  FadeOut ()
	{
		doFadeOut = true;
		// Darkens the curtain back to opaque over 3 seconds; when it finishes, EndFadeOut is
		// called.
		iTween.ValueTo(gameObject, new Hashtable() {
			{
				"from",
				new Color(0f, 0f, 0f, 0f)
			},
			{
				"to",
				new Color(0f, 0f, 0f, 1f)
			},
			{
				"time",
				3
			},
			{
				"easetype",
				"easeOutCubic"
			},
			{
				"oncompletetarget",
				gameObject
			},
			{
				"oncomplete",
				"EndFadeOut"
			},
			{
				"onupdatetarget",
				gameObject
			},
			{
				"onupdate",
				"setCurtainColor"
			}
		});
		// Lowers the volume from its current level to 0 over the same 3 seconds as the curtain.
		iTween.ValueTo(gameObject, new Hashtable() {
			{
				"from",
				audioSourceRef.volume
			},
			{
				"to",
				0
			},
			{
				"time",
				3
			},
			{
				"onupdatetarget",
				gameObject
			},
			{
				"onupdate",
				"setVolume"
			}
		});
	}
	
	public virtual IEnumerator  EndFadeOut ()
	{
		// Holds the black screen for 2 more seconds, then loads the preview scene or the title
		// screen.
		yield return new WaitForSeconds(2);
		if (GlobalManager.doingPreludePreview) {
			Application.LoadLevel("PreludePreview");
		}
		else {
			Application.LoadLevel("TitleScreen");
		}
	}
	
	public virtual void  setVolume (float volSet)
	{
		audioSourceRef.volume = volSet;
	}
	
	public virtual void  setCurtainColor (Color newColor)
	{
		curtainRef.color = newColor;
	}
	
	public virtual void  TapDetected ()
	{
		if (!buttonSkip) {
			buttonSkip = true;
		}
		else {
			showingScreen++;
			buttonSkip = false;
			StartCoroutine(Typewriter(showingScreen));
		}
	}
	
	public virtual IEnumerator  Typewriter (int screen)
	{
		// Once the index passes the last screen, the results panel replaces the prologue.
		if (showingScreen > textSplit.Length - 1) {
			EndPrologue();
			yield break;
		}
		prologueText = textSplit[showingScreen];
		prologueTextObj.text = string.Empty;
		// Each step looks at the character before i. Text from "[" up to its "]" adds no delay or
		// sound, so a bracketed tag appears with the next visible character instead of being
		// typed.
		bool inMarkup = false;
		for (int i = 0; i <= prologueText.Length; i++) {
			// A skip tap shows the whole screen at once.
			if (buttonSkip) {
				prologueTextObj.text = prologueText;
				break;
			}
			if (prologueText.Substring(Mathf.Max(0, i - 1), 1) == "[" && !inMarkup) {
				inMarkup = true;
			}
			else {
				if (inMarkup) {
					if (prologueText.Substring(Mathf.Max(0, i - 1), 1) == "]") {
						inMarkup = false;
					}
				}
				else {
					prologueTextObj.text = prologueText.Substring(0, i);
					// The typing sound plays only for characters that are not spaces.
					if (i > 0 && prologueText.Substring(i - 1, 1) != " ") {
						audio.PlayOneShot(typewriterNoise, 0.7f);
					}
					yield return new WaitForSeconds(0.02F);
				}
			}
		}
		// Typing is done, so one tap now advances, and so does the timeout below.
		buttonSkip = true;
		// Remembers the screen so the 4 second timeout does not advance again if a tap has already
		// moved on.
		int screenCheck = showingScreen;
		yield return new WaitForSeconds(4);
		if (buttonSkip) {
			if (screenCheck == showingScreen) {
				TapDetected();
			}
		}
	}
	
	public virtual void  EndPrologue ()
	{
		prologuePanel.SetActive(false);
		resultsPanel.SetActive(true);
		displayingPrologue = false;
	}
	
	/// <summary>
	/// Names the entry unlocked for difficulty 1, 2 or 3 as entry 2, 3 or 4; any other value leaves
	/// the name empty.
	/// </summary>
	public virtual void  CheckDisplayUnlockDifficulty ()
	{
		if (!GlobalManager.displayEntryUnlock) {
			entryUnlocked.SetActive(false);
			return;
		}
		string entryText = "";
		int difficulty = GlobalManager.difficultyLevel;
		if (difficulty == 1) {
			entryText = "ENTRY 2";
		}
		else {
			if (difficulty == 2) {
				entryText = "ENTRY 3";
			}
			else {
				if (difficulty == 3) {
					entryText = "ENTRY 4";
				}
			}
		}
		entryUnlocked.SetActive(true);
		// For example, difficulty 2 gives " [ ENTRY 3 has been unlocked ]".
		entryUnlocked.GetComponent<UILabel>().text = " [ " + entryText + " has been unlocked ]";
	}
}
