/*
 * Picks the click sound for the start button: the launch sound until some difficulty past 0 is
 * unlocked, and a plain beep after that.
 */
using System;
using UnityEngine;

[Serializable]
public class StartButtonSoundSwap : MonoBehaviour
{
    private UIPlaySound UIplayRef;

    public AudioClip LaunchSound;

    public AudioClip RegularBeep;

    public virtual void Start()
    {
        UIplayRef = gameObject.GetComponent(typeof(UIPlaySound)) as UIPlaySound;
        if (GlobalManager.difficultyUnlocked > 0) UIplayRef.audioClip = RegularBeep;
        else UIplayRef.audioClip = LaunchSound;
    }
}
