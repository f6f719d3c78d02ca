/*
 * Decides whether to show the rating panel on this scene's start and handles the panel's three
 * buttons. CheckDisplayRating reads launch and win counters from GlobalManager and may raise the
 * panel after one second. Each button handler records stats through RecordFlurry and updates
 * GlobalManager flags. Every handler ends in HideRatingPrompt, which marks the prompt as asked for
 * this session. Declining the prompt disableRatingCount times, or choosing rate or disable once,
 * stops any later checks.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class RatingPrompt : MonoBehaviour
{
    private RatingPrompt instance;

    private string URL;

    /// <summary>
    /// Refusals allowed before the prompt stops being checked. With 2, the second refusal ends
    /// future prompts.
    /// </summary>
    private int disableRatingCount = 2;

    [NonSerialized]
    public static bool displayRating;

    public GameObject ratingPanel;

    public GameObject consoleGroup;

    public GameObject mobileGroup;

    public virtual void Awake()
    {
        instance = this;
        URL = "http://www.gamestudio.example/redshift/storefwdAndroid.html";
    }

    public virtual void Start()
    {
        // The panel starts hidden; only CheckDisplayRating shows it.
        consoleGroup.SetActive(true);
        mobileGroup.SetActive(false);
        ratingPanel.SetActive(false);
        StartCoroutine(CheckDisplayRating());
    }

    public virtual IEnumerator CheckDisplayRating()
    {
        print("ratingAskedThisSession : " + GlobalManager.ratingAskedThisSession);
        if (GlobalManager.disableRating || GlobalManager.ratingRefusedCount >= disableRatingCount)
        {
            yield break;
        }
        displayRating = false;
        // Walks 0, 5, 10… up to launchCount, so the exact-match test holds only when launchCount
        // is a nonzero multiple of 5. With launchCount 10, i reaches 10 and matches. With 7, the
        // loop stops at 5 without a match.
        for (int i = 0; i <= GlobalManager.launchCount; i += 5)
        {
            // && binds tighter than ||, so a fresh win satisfies the test on every pass, whatever
            // the launch count.
            if (i == GlobalManager.launchCount && GlobalManager.launchCount != 0 || GlobalManager.freshWin)
            {
                if (!GlobalManager.ratingAskedThisSession)
                {
                    // A win qualifies only if it is the first; once timesWonTotal passes 1, the
                    // whole check ends.
                    if (GlobalManager.freshWin && GlobalManager.timesWonTotal > 1)
                    {
                        yield break;
                    }
                    // A game that just ended without a win cancels the prompt.
                    if (GlobalManager.freshGameEnd && !GlobalManager.freshWin)
                    {
                        yield break;
                    }
                    displayRating = true;
                }
            }
        }
        if (!displayRating)
        {
            yield break;
        }
        // Waiting one second puts the panel up after the scene has started.
        yield return new WaitForSeconds(1f);
        ratingPanel.SetActive(true);
        ratingPanel.SendMessage("ResetToBeginning");
        ratingPanel.SendMessage("PlayForward");
        GlobalManager.ratingAskedThisSession = true;
    }

    public virtual void DisableRatingPrompt()
    {
        GlobalManager.disableRating = true;
        GlobalManager.globalManager.SendMessage("SaveData");
        HideRatingPrompt();
    }

    public virtual void LaunchRatingURL()
    {
        // The first-prompt result is recorded only while no refusal has been counted.
        if (GlobalManager.ratingRefusedCount == 0)
        {
            RecordFlurry.RecordRatingFirstPromptResult(true);
        }
        RecordFlurry.RecordRatingButtonClick();
        GlobalManager.disableRating = true;
        GlobalManager.globalManager.SendMessage("SaveData");
        HideRatingPrompt();
        Application.OpenURL(URL);
    }
    public virtual void RefuseRatingPrompt()
    {
        if (GlobalManager.ratingRefusedCount == 0)
        {
            RecordFlurry.RecordRatingFirstPromptResult(false);
        }
        // The count lives on GlobalManager. Once it reaches disableRatingCount, CheckDisplayRating
        // exits early.
        GlobalManager.globalManager.SendMessage("IncrementRatingRefuseCount");
        HideRatingPrompt();
    }
    public virtual void HideRatingPrompt()
    {
        // Setting the session flag here stops a prompt that was just dismissed from returning in
        // the same session.
        GlobalManager.ratingAskedThisSession = true;
        ratingPanel.SetActive(false);
        print("ratingAskedThisSession : " + GlobalManager.ratingAskedThisSession);
    }
}
