/*
 * Shows "ON" or "OFF" for the global music setting and flips that setting when clicked. Activate
 * sends the new value to the GlobalManager object and tells TitleScreenFade to start or stop its
 * music. It then refreshes the label from GlobalManager.musicEnabled.
 */
using System;
using UnityEngine;

[Serializable]
public class MusicToggleButton : MonoBehaviour
{
    public UILabel textRef;

    public virtual void Start()
    {
        UpdateText();
    }

    public virtual void UpdateText()
    {
        string newText = null;
        if (GlobalManager.musicEnabled) newText = "ON";
        else newText = "OFF";
        textRef.text = newText;
    }
    public virtual void Activate()
    {
        if (GlobalManager.musicEnabled)
        {
            // SendMessage runs the receiver at once, so musicEnabled is expected to hold the new
            // value by the time UpdateText reads it.
            GlobalManager.globalManager.SendMessage("ToggleMusic", false);
            TitleScreenFade.instance.DisableMusic();
        }
        else
        {
            GlobalManager.globalManager.SendMessage("ToggleMusic", true);
            TitleScreenFade.instance.EnableMusic();
        }
        UpdateText();
    }

    public virtual void OnClick()
    {
        Activate();
    }
}
