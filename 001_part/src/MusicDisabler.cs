/*
 * Stops an audio source at start when music is turned off in the global settings, falling back to
 * an AudioSource on the same object if none is assigned.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class MusicDisabler : MonoBehaviour
{
    public AudioSource audioToDisable;
    
    public virtual void Start() 
    {
        CheckIfShouldDisable();
    }

    public virtual void CheckIfShouldDisable ()
    {
        // With music enabled, nothing is looked up or stopped.
        if (GlobalManager.musicEnabled) return;

        // The assigned source wins, and the component lookup runs only when none was set.
        if (audioToDisable == null) audioToDisable = gameObject.GetComponent<AudioSource>();
        if (audioToDisable != null)
            audioToDisable.Stop();
        else
            Debug.LogError("MusicDisabler can't find AudioSource to disable");
    }

    public virtual void Main ()
    {
    }

}
