/*
 * Shows one difficulty entry on the title screen and keeps its look in step with the global
 * unlocked and selected difficulty levels. CheckToEnable runs on both Start and OnEnable. It
 * either shows the locked, scrambled look with input off, or the playable look with input on.
 * SelectEntry writes the chosen level into GlobalManager. Every entry's Update then drops its own
 * highlight once the shared level no longer matches it, so only one entry stays highlighted.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class EntryButton : MonoBehaviour
{
    public int difficultyLevelRequired;

    public GameObject frameSprite;

    public GameObject entrySprite;

    public GameObject selectedSprite;

    public GameObject scrambleSprite;

    public GameObject labelObj;

    public UIButton buttonRef;

    public UIButtonKeys buttonKeyRef;

    public virtual void Start()
    {
        StartCoroutine(CheckToEnable());
    }

    /// <summary>
    /// Locked when the unlocked level is below this entry's requirement. For example, with
    /// difficultyUnlocked 1, an entry that needs 2 turns into the scramble sprite and ignores
    /// clicks and keys.
    /// </summary>
    public virtual IEnumerator CheckToEnable()
    {
        if (GlobalManager.difficultyUnlocked < difficultyLevelRequired)
        {
            // The locked branch waits 0.01 s before touching the sprites. The unlocked branch
            // applies its changes at once.
            yield return new WaitForSeconds(0.01f);
            selectedSprite.SetActive(false);
            entrySprite.SetActive(false);
            scrambleSprite.SetActive(true);
            labelObj.SetActive(false);
            buttonRef.enabled = false;
            buttonKeyRef.enabled = false;
        }
        else
        {
            if (GlobalManager.difficultyLevel == difficultyLevelRequired)
            {
                selectedSprite.SetActive(true);
                // Restarting the tweens from the beginning makes the highlight animate in again
                // each time the entry is enabled.
                selectedSprite.BroadcastMessage("ResetToBeginning");
                selectedSprite.BroadcastMessage("PlayForward");


                StartCoroutine(TitleScreenFade.instance.UpdateDifficultyDescText(difficultyLevelRequired));
            }
            else
            {
                selectedSprite.SetActive(false);
            }
            entrySprite.SetActive(true);
            scrambleSprite.SetActive(false);
            labelObj.SetActive(true);
            buttonRef.enabled = true;
            buttonKeyRef.enabled = true;
            // Switching to the controller scheme and selecting this button gives keys or gamepad a
            // focused entry to start from.
            UICamera.currentScheme = UICamera.ControlScheme.Controller;
            UICamera.selectedObject = buttonKeyRef.gameObject;
        }
    }

    public virtual void SelectEntry()
    {
        // The level is global, so the Update of every other entry sees the mismatch and hides its
        // own highlight.
        GlobalManager.difficultyLevel = difficultyLevelRequired;
        selectedSprite.SetActive(true);
        StartCoroutine(TitleScreenFade.instance.UpdateDifficultyDescText(difficultyLevelRequired));
    }
    public virtual void Update()
    {
        // Checking activeSelf first means SetActive(false) is only called when the highlight is
        // actually showing.
        if (GlobalManager.difficultyLevel != difficultyLevelRequired && selectedSprite.activeSelf)
        {
            selectedSprite.SetActive(false);
        }
    }
    public virtual void OnEnable()
    {
        StartCoroutine(CheckToEnable());
    }
}
