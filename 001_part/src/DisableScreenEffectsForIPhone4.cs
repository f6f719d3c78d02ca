/*
 * Turns off the referenced colour correction effect at start when the global quality level is low.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class DisableScreenEffectsForIPhone4 : MonoBehaviour
{
    public ColorCorrectionCurves effectScript;
    public virtual void Start () {
        // Checked only once at Start, so a later change to the quality level does not re-enable or
        // disable the effect.
        if (GlobalManager.qualityLevel == qualityLevels.low)
            effectScript.enabled = false;
    }

    public virtual void Main ()
    {
    }

}
