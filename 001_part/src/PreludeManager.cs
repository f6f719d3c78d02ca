using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Shows the intro one page at a time. While a page is typing, a tap fills it in at once. A tap
/// after that moves to the next page. Three quick taps, or the Start or Menu button, skip the whole
/// intro. The exit plays a slash and fades the music, then loads the next scene.
/// </summary>
[Serializable]
public class PreludeManager : MonoBehaviour
{
	public UILabel preludeTextObj; //refs the label object that the prelude text will be placed into
	public GameObject tapToContinue; //refs the alert text that appears to let the user transition to the game
	public GameObject preludePanel; //refs the panel that we will rotate to transition out
	
	public string preludeText; //refs the text object that we will show
		
	public AudioClip typewriterNoise; //this is the tick of a typewriter. In reality, we use a pistol sound.
	public GameObject slashSprite; //this is the giant red X that will fill the screen when transitioning out.
	public AudioClip slashSound; //the sound of the devastating slash.
	/// <summary>
	/// Overwritten in Start from the fetched text, so values set in the inspector are never used.
	/// Text without any @ gives a single page.
	/// </summary>
	public string[] textSplit; //the entire prelude is split up into pages so that it doesn't blow out a mobile screen. separated by @ characters.
	
	private bool buttonSkip; //if we trigger this, we're skipping the typewriter effect.
	/// <summary>
	/// Starts at 0 and only ever goes up. Once it passes the last page, Typewriter ends the
	/// prelude.
	/// </summary>
	private int showingScreen; //this keeps track of which page we should be showing in the prelude.
	private List<float> recentTapTimes; //we're actually keeping a log of the last three taps so we can determine whether or not to skip the prelude.
	/// <summary>
	/// Nothing in this class ever clears this once it is set.
	/// </summary>
	private bool endingPrelude; //this block extra inputs.
	private float musicVol; //this is for fading the volume in our out.
	
	//nested Start() in IEnumerator to enable StartCoroutine
	public IEnumerator Start()
	{
		//blank out text objects
		preludeTextObj.text = string.Empty;
		tapToContinue.SetActive(false);
		
		// Waits one frame before fetching the text. recentTapTimes stays null until after this
		// point.
		yield return null;
		
		//needed to make sure PopUpText script can catch correct text
		preludeText = FetchTextToDisplay();
		//split up the prelude based on the location of the @ symbol. It's up to localizers to choose to get rid of @.
		textSplit = preludeText.Split( new char[]{'@'} );
		//fire off the typewriter effect. That coroutine will fire off the bleed on screen the tapToContinue.
		StartCoroutine(Typewriter(showingScreen));
		//initialize this list.
		recentTapTimes = new List<float>();
		//enable fading in of the music track.
		musicVol = audio.volume;
		// musicVol has to be read before this line, because it holds the target volume for FadeIn
		// and the starting volume for FadeOut.
		audio.volume = 0.2f;
		StartCoroutine(FadeIn());
		//disable the slash sprite until it needs to be revealed.
		slashSprite.SetActive(false);
	}

	// Update is called once per frame
	public void Update ()
	{
		if (Input.GetButtonDown("Fire1"))
			TapDetected ();

		// Mobile: Back button
		// Editor: Numpad enter
		if (Input.GetButtonUp("Start"))
			SkipPrelude();

		// the Menu key skips as well
		if (Input.GetKeyDown(KeyCode.Menu))
			SkipPrelude();
	}

	public void SkipPrelude()
	{
		if (endingPrelude) return;
		EndPrelude();
		RecordFlurry.PlayerSkippedPrelude(GlobalManager.timesPlayed);
	}
	
	//this is called by the UIButton object that's layered transparently over the prelude. Since it's a button, this method gets called on click/tap
	//triggers the next screen of the prelude if there is one --- and skips off if there isn't
	public void TapDetected()
	{
		//we're trying to end prelude, block all interaction
		if (endingPrelude) return;
		
		// Update can call this before Start has created the list, so taps in the first frame are
		// dropped.
		if (recentTapTimes == null)
			return;

		//add this tap's time to the log
		recentTapTimes.Add(Time.time);

		//when we detect three taps in quick succession, we usually try to end the prelude.
		if (ThreeRapidTaps()) SkipPrelude();
		
		//this is the rest of the tap and go deal. If we are still on one of the prelude screens, advance to the next one
		//otherwise skip this stuff.
		else if (!buttonSkip)
		{
			// Typewriter watches this same flag. During typing, setting it makes the loop print
			// the whole page and stop. Once typing has finished, Typewriter has already set it, so
			// the next tap takes the else branch and advances.
			buttonSkip = true;
			//pop up the to continue
			tapToContinue.SetActive(true);
			
		}else{
			//jack up the count to the next prelude screen
			showingScreen += 1;
			//toggle this off so that it check again
			buttonSkip = false;
			//remove the to continue prompt so player isn't flapping their fingers wildly --- killer dudes.
			tapToContinue.SetActive(false);
			//that's it! Fire off the typewriter again
			StartCoroutine(Typewriter(showingScreen));
		}
	}
	
	//this is the brains of deciding if we're real close to continuing so we can just void the rest of the prelude and get into the game
	public bool ThreeRapidTaps()
	{
		//default assumes we can't do the three rapid taps check
		bool allowRapidTapSkip = false;
		
		//this is checking if we're over the three iterations set.
		if (recentTapTimes.Count >= 3)
		{
			//get the references to the tap point to work on. We'll check the 3 most recent taps.
			float a = recentTapTimes[recentTapTimes.Count -3];
			// The list is never trimmed, and only the last three entries are read. Taps at 1.00,
			// 1.15 and 1.30 give gaps of 0.15 and 0.15, both under 0.19, so the prelude skips.
			// Taps at 1.00, 1.20 and 1.30 do not.
			float b = recentTapTimes[recentTapTimes.Count -2];
			float c = recentTapTimes[recentTapTimes.Count -1];
			
			//get the first timer check
			float c1 = b - a;
			//get the second timer check
			float c2 = c - b;
			
			//this is the speed at which you can insert clicks rather than just letting them fly in one after another
			float speed = 0.19F;
			
			//if both time checks are under the min tap speed, allow the rapid tap skip.
			if ((c1 < speed) && (c2 < speed))
			allowRapidTapSkip = true;
		}
		
		
		//tell whatever called this whether we can do a rapid tap skip yet.
		return allowRapidTapSkip;
		
	}
	
	//triggers the dismissal of the prelude. Needed for ai..
	public void EndPrelude()
	{
		// Set first so later taps are ignored and the delayed prompt in Typewriter stays hidden.
		endingPrelude = true;
		tapToContinue.SetActive(false);
		FadeOut();
	}
	
	//this method types the text out to the screen one letter / image display at a time.
	public IEnumerator Typewriter( int screen)
	{
		// A page index past the end means the player tapped after the last page, so this ends the
		// prelude instead of typing.
		if (screen > textSplit.Length - 1)
		{
			EndPrelude();
		}else{
			// The loop runs up to i == Length so Substring(0, i) can reach the whole page.
			// Mathf.Max keeps i = 0 from reading index -1. After a "[", characters are added
			// silently until "]", so a bracketed run appears in a single step.
			preludeText = textSplit[screen];
			//we don't want to show any leftover text, so we clear it out.
			preludeTextObj.text = string.Empty;
			
			//this is an escape flag we'll need so we don't break visible keywords and images
			bool showingWord = false;
			
			//this is checking the character count to see if we've already showed that much text.
			for (int i = 0; i <= preludeText.Length; i++)
			{
				//check if we're skipping with a button tap --- and if we are, it means we blow out all the text
				if (buttonSkip)
				{
					//this is the display of the full text.
					preludeTextObj.text = preludeText;
					
					//advance so that we don't just loop over the same stuff
					break;
				}
				
				//this is where the magic happens. basically, it's looping over each subsequent character one at a time.
				
				//so, first we're checking if we hit a character that we have to close because it's a word.
				//next we check the string altogether. If it's one of our closers, so we set the showingWord to false
				//at the top of the method, we have it set to false even if it detects no closers so that showingWord
				//is set to false even if we don't pick up any closer things in a string.
				if (preludeText.Substring(Mathf.Max(0, (i -1)), 1) == "[" && showingWord == false)
				{
					showingWord = true;
				}
				
				//this is false only when we've hit a "[". So we're looking at a visible / rendered string character combination.
				else if (showingWord == true)
				{
					if (preludeText.Substring(Mathf.Max(0, (i -1)), 1) == "]")
					{
						showingWord = false;				
						// The run shows as soon as it closes, so one that ends the page is shown too.
						preludeTextObj.text = preludeText.Substring(0, i);
					}
				}
				
				//this toggles if we're looking at a simple character, not a simple string or image.
				else{
					//we're printing all the characters out. Show the word, hide it if it's not typed out.
					preludeTextObj.text = preludeText.Substring(0, i);
					
					//play the typewriter tick for every character that isn't a space.
					if (i > 0 && preludeText.Substring(i-1, 1) != " ")
					{
						// No tick at i = 0, where nothing is printed yet, and none for spaces or
						// bracketed runs.
						audio.PlayOneShot(typewriterNoise, 0.7f);
					}

					// At 0.02 s per character, a 200-character page takes at least 4 seconds.
					yield return new WaitForSeconds(0.02f);
					
				}

			}

			//we now set the buttonSkip toggle to prevent repeated typing effect.
			buttonSkip = true;
			
			//and now we wait for a click!
			yield return new WaitForSeconds(1.0F);
			//check if anything has fired off during that time
			if (buttonSkip && !endingPrelude)
				tapToContinue.SetActive(true);
		}
		
	}
	
	//this returns the string to the prelude manager to display.
	public string FetchTextToDisplay()
	{
		string whitenoisestring = null;
		
		// The preview number wins, then demo mode, then difficulty. ToString("00") pads the key, so difficulty 2
		// reads PRELUDETEXT_02, and 4 or more reads PRELUDETEXT_END.
		int levelMax = 4;
		
		//checking for demo mode prelude
		if(GlobalManager.demoModeEnabled)
			whitenoisestring = TextManager.GetText("PRELUDETEXT_00");
		
		//if we're not firing off the final difficulty level, get the next prelude
		else if(GlobalManager.difficultyLevel < levelMax)
			whitenoisestring = TextManager.GetText("PRELUDETEXT_" + GlobalManager.difficultyLevel.ToString("00"));
		else 
			//we are firing off the final prelude
			whitenoisestring = TextManager.GetText("PRELUDETEXT_END");
		
		//are we doing a prelude preview in the options screen?
		if (GlobalManager.doingPreludePreview == true)
			whitenoisestring = TextManager.GetText("PRELUDETEXT_" + GlobalManager.preludePreviewNumber.ToString("00")); 
		
		//return last used prelude
		return whitenoisestring;
		
	}
	
	// this fades in the music track background.
	
	public IEnumerator FadeIn()
	{
		yield return new WaitForSeconds(0.2F);//this is here so that the volume fadein starts after the dude is spawned in.
		
		// With music off, the volume tween still runs but nothing is playing.
		if (GlobalManager.musicEnabled == true)
			audio.Play();
		
		//fade the volume up to the mvol
		iTween.ValueTo
		(
			gameObject,
			new Hashtable()
			{
				{"from",0.2F},
				{"to",musicVol},
				{"time",1},
				{"onupdatetarget",gameObject},
				{"onupdate","setVolume"}
			}
		);
		
	}
	
	//this is called by the volume tweens to apply the current volume.
	public void setVolume(float volSet)
	{
		// iTween calls this by its string name, so renaming it silently stops both volume tweens.
		audio.volume = volSet;
	}
	
	//this is the method that fires off the visual and audible prelude exit
	
	public void FadeOut()
	{	
		// The panel turns in 0.5 s, but the scene only changes when the 4 s volume fade completes
		// and calls EndFadeOut.
		slashSprite.SetActive(true);
		audio.PlayOneShot(slashSound, 1.0F);
	
		//rotate our panel so we can see the prelude one last time as it cuts across the screen. this is just an x rotate.
		iTween.RotateTo
		(
			preludePanel,
			new Hashtable()
			{
				{"X",90},
				{"time",0.5F},
				{"easetype","easeInCubic"}
			}
		);
		
		//fade the background music volume down
		
		iTween.ValueTo
		(
			gameObject,
			new Hashtable()
			{
				{"from",musicVol},
				{"to",0},
				{"time",4},
				{"onupdatetarget",gameObject},
				{"onupdate","setVolume"},
				{"oncompletetarget",gameObject},
				{"oncomplete","EndFadeOut"}
			}
		);

	}
	
	/// <summary>
	/// Called by name from the FadeOut tween. levelToLoad must be set before the loading screen
	/// starts.
	/// </summary>
	public void EndFadeOut()
	{
		if (GlobalManager.doingPreludePreview == true)
			Application.LoadLevel ("PreludePreview");
		else{
			GlobalManager.levelToLoad = "Level";
			Application.LoadLevel("LoadingScreen");
		}
	}
}
