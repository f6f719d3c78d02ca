/*
 * Plays an audio source only while something is inside this object's trigger. Start checks both
 * references and silences the audio, and the trigger callbacks then switch the source on during
 * contact and off on exit.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class AutoDisableAudioSource : MonoBehaviour
{
    //Components
    public AudioSource audioRef;
    public Collider collisionRef;
    
    public virtual void Start()
    {
        // Without both references, Start logs an error and disables this component, and the audio
        // is never silenced here.
        if(audioRef == null || collisionRef == null)
        {
            Debug.LogError("AudioSource and Collision required to auto disable audio source");
            this.enabled = false;
            return;
        }

        // Starts silent, so the sound is heard only once something enters the trigger.
        audioRef.enabled = false;
    }

    /// <summary>
    /// Runs on each physics step while any collider stays inside the trigger, so the source stays
    /// enabled for the whole contact.
    /// </summary>
    public virtual void OnTriggerStay()
    {
        audioRef.enabled = true;
    }

    public virtual void OnTriggerExit()
    {
        audioRef.enabled = false;
    }

    public virtual void Main ()
    {
    }

}
