/*
 * Switches a group of objects and an optional audio source on or off to follow whether this
 * renderer is visible. When the sound is switched on it can restart from a random sample in the
 * clip.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class FXAutoDisable : MonoBehaviour
{
    public GameObject[] disableObjs;
    public AudioSource audioObj;
    public bool allowRandomAudioPosition;
    public virtual void Start () {
        // Sets the starting state, since the visibility callbacks fire only when visibility
        // changes.
        SetVisible(renderer.isVisible);
    }

    public virtual void SetVisible(bool val)
    {
        for (var i = 0; i < disableObjs.Length; i++)
            disableObjs[i].SetActive(val);
        if (audioObj != null)
        {
            if (val)
            {
                if (allowRandomAudioPosition)
                {
                    // Random.Range with integer bounds leaves out the upper bound, so the start
                    // sample falls anywhere from 0 up to one less than the clip's sample count.
                    audioObj.timeSamples = UnityEngine.Random.Range(0, audioObj.clip.samples);
                }               
            }
            // The source is enabled or disabled as a whole, and its play position changes only
            // when it is switched on.
            audioObj.enabled = val;
        }
    }

    
    public virtual void OnBecameVisible()
    {
        SetVisible(true);
    }

    
    public virtual void OnBecameInvisible()
    {
        SetVisible(false);
    }

    public virtual void Main ()
    {
    }

}
