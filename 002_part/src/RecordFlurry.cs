/*
 * Sends gameplay analytics to Flurry on Android, plus one collectable event forwarded to a scene
 * object through SendMessage. StartFlurry opens the Flurry session and tags it with an identifier
 * kept in PlayerPrefs, so the same user id survives across launches. Each Record, Start or End
 * method builds a fresh string-to-string dictionary, turning numbers and bools into text with
 * ToString, and passes it to FlurryAndroid.logEvent under a fixed or level-based event name. Awake
 * copies an inspector reference into a static field, which FoundCollectable relies on.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RecordFlurry: MonoBehaviour {
	/// <summary>
	/// Static copy of the inspector-assigned object so the static methods can reach it; it stays
	/// null until Awake has run on an instance.
	/// </summary>
	public static GameObject GoogleAnalyticsObject;
	public GameObject GoogleAnalyticsRef;
	static float tutorialStartTime;
	static float tutorialEndTime;
	/// <summary>
	/// Shared by StartRound and EndRound, each of which overwrites it with a new name just before
	/// logging.
	/// </summary>
	static string RoundLogName ;

	void Awake ()
	{
		GoogleAnalyticsObject = GoogleAnalyticsRef;
	}
	public static void StartFlurry()
	{

		// GetString returns an empty string when the key is absent, so a first launch takes the
		// GUID branch below.
		string uuid = PlayerPrefs.GetString("androidUDID");
		if (uuid == null || uuid == string.Empty) {
			// No stored identifier yet, so create a new GUID
			uuid = System.Guid.NewGuid().ToString();
			MonoBehaviour.print("Creating new GUID. androidUDID IS "+uuid);
			// Persisting the GUID makes later launches take the else branch and report the same
			// id, until PlayerPrefs is cleared.
			PlayerPrefs.SetString("androidUDID", uuid);
		}
		else
		{
			MonoBehaviour.print("Found an existing androidUDID: "+uuid);
		}

		// your API key
		FlurryAndroid.onStartSession("YOUR_FLURRY_API_KEY", false, true);
		// Ties all later events in this session to the stored identifier rather than to a device
		// value.
		FlurryAndroid.setUserID(uuid);
	}
	public static void PlayerSkippedPrelude(int count)
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		dict.Add("Skipped Prelude Count", count.ToString());
		FlurryAndroid.logEvent("SkippedPreludeCount", dict);
	}
	public static void StartTutorial()
	{
	}
	public static void EndTutorial()
	{
	}

	public static void RecordQuitTutorial()
	{
	}
	public static void FoundCollectable()
	{
		// SendMessage calls a method named FoundCollectable on the object's components; if no
		// instance has woken, the static field is null and this throws.
		GoogleAnalyticsObject.SendMessage("FoundCollectable");
	}


	
	public static void StartRound(int difficultyLevel, int difficultyLevelAttempt, float timeTillDentonate)
	{
		Dictionary<string, string> dict = new Dictionary<string, string> ();
		dict.Add("Entry Attempt", difficultyLevelAttempt.ToString ());
		dict.Add("Time Till Dentonate", timeTillDentonate.ToString ());
		// The level is part of the event name, so level 3 logs as "StartEntry_3" and each level
		// becomes its own Flurry event.
		RoundLogName = "StartEntry_"+difficultyLevel;
		FlurryAndroid.logEvent(RoundLogName, dict);
	}

	public static void EndRound(int difficultyLevel, int playAttempt, bool wasPlayerSuccessful, int switchesPulled, int defenseItemsFound, int defenseItemsUsed, int defenseItemsRemaining, int timesStunned )
	{
		Dictionary<string, string> dict = new Dictionary<string, string> ();
		dict.Add("Attempt", playAttempt.ToString ());
		dict.Add("Switches Pulled", switchesPulled.ToString());
		dict.Add("Was Player Successful", wasPlayerSuccessful.ToString());
		dict.Add("Defense Items Found", defenseItemsFound.ToString());
		dict.Add("Defense Items Used", defenseItemsUsed.ToString());
		dict.Add("Defense Items Remaining", defenseItemsRemaining.ToString());
		// The timesStunned argument is reported under the key "TimesHurtByFire".
		dict.Add("TimesHurtByFire", timesStunned.ToString());

		// For difficultyLevel 2 the event name is "EndRound_2_Results".
		RoundLogName = "EndRound_"+difficultyLevel+"_Results";
		FlurryAndroid.logEvent(RoundLogName, dict);
	}

	public static void RecordPauseDuringGame(int playAttempt, int switchesPulled, int defenseItemsRemaining, float timeTillDetonate, float timeElapsed)
	{
		Dictionary<string, string> dict = new Dictionary<string, string> ();
		dict.Add("Attempt", playAttempt.ToString ());
		dict.Add("Switches Pulled", switchesPulled.ToString());
		dict.Add("Defense Items Remaining", defenseItemsRemaining.ToString());
		dict.Add("Time Till Dentonate", timeTillDetonate.ToString ());
		dict.Add("Time Elapsed", timeElapsed.ToString ());
		// Derived value: timeTillDetonate 60 and timeElapsed 45.5 log "14.5"; it goes negative if
		// elapsed exceeds the limit.
		dict.Add ("Time Remaining", (timeTillDetonate - timeElapsed).ToString ());
		FlurryAndroid.logEvent("PauseDuringGame", dict);
	}

	public static void RecordQuitRound(int difficultyLevel, int switchesPulled, int defenseItemsRemaining, float timeTillDetonate, float timeElapsed)
	{
		Dictionary<string, string> dict = new Dictionary<string, string> ();
		dict.Add("Switches Pulled", switchesPulled.ToString());
		dict.Add("Defense Items Remaining", defenseItemsRemaining.ToString());
		dict.Add("Time Till Dentonate", timeTillDetonate.ToString ());
		dict.Add("Time Elapsed", timeElapsed.ToString ());
		// Same subtraction as in the pause event, so both events report remaining time on one
		// scale.
		dict.Add ("Time Remaining", (timeTillDetonate - timeElapsed).ToString ());
		FlurryAndroid.logEvent("QuitRound", dict);
	}

	public static void RecordAttemptsForSession(int timesPlayed, int timesPlayedTotal)
	{
		// Per-session count next to the running total, letting the two be compared within one
		// event.
		Dictionary<string, string> dict = new Dictionary<string, string> ();
		dict.Add("Attempts This Session", timesPlayed.ToString());
		dict.Add("Total Attempts", timesPlayedTotal.ToString());
		FlurryAndroid.logEvent("AttemptsForSession", dict);
	}

	public static void RecordGeneralInformation(float versionNumber, int timesWon, int timesWonTotal, int launchCount, int difficultyLevel, int difficultyUnlocked, bool musicEnabled,bool gameCompleted, bool disableRating, bool ratingAskedThisSession, bool adsEnabled )
	{
		Dictionary<string, string> dict = new Dictionary<string, string> ();
		// Floats and bools become text via ToString, so bools log as "True" or "False" and floats
		// follow the device's number format.
		dict.Add("Version", versionNumber.ToString());
		dict.Add("Times Won", timesWon.ToString());
		dict.Add("Times Won Total", timesWonTotal.ToString());
		dict.Add("Launch Count", launchCount.ToString());
		dict.Add("Difficulty Level", difficultyLevel.ToString());
		dict.Add("Difficulty Unlocked", difficultyUnlocked.ToString());
		dict.Add("Music Enabled", musicEnabled.ToString());
		dict.Add("Game Completed", gameCompleted.ToString());
		dict.Add("Rating Disabled", disableRating.ToString());
		dict.Add("Rating Asked This Session", ratingAskedThisSession.ToString());
		dict.Add("Ads Enabled", adsEnabled.ToString());

		// Writes to the Unity console only; the event itself goes out on the next line.
		MonoBehaviour.print("Logging General Info");
		FlurryAndroid.logEvent("GeneralInformation", dict);
	}

	public static void RecordFacebookClick()
	{
	}
	public static void RecordTwitterClick()
	{
	}
	public static void RecordGameCenterClick()
	{
	}
	
	public static void RecordGooglePlayClick()
	{
	}

	public static void RecordRatingButtonClick()
	{
	}
	
	public static void RecordRatingFirstPromptResult(bool result)
	{
		Dictionary<string, string> dict = new Dictionary<string, string> ();
		// Logs the prompt answer as "True" or "False" under a single key.
		dict.Add("Rating Prompt First Result", result.ToString());
		FlurryAndroid.logEvent("RatingFirstPromptResult", dict);
	}
	
	
	
	public static void RecordCreditButtonClick()
	{
	}
	
	public static void RecordRedShiftCreditClick(int launchCount)
	{
	}
	
	public static void RecordViewingDisableAdsItem()
	{
	}
	
	public static void RecordDisableAdsPurchased()
	{
	}
	
	public static void RecordDisplayingAd()
	{
	}

	public static void DidShowTutorialHint()
	{
	}

	public static void RecordAuthCheck()
	{
	}
}
