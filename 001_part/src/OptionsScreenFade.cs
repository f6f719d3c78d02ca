/*
 * Opens and closes the options screen when OptionsFadeIn or OptionsFadeOut messages arrive from
 * the menu buttons. Each method plays an animation clip on the options group and rotates the UI
 * camera with iTween. Opening tilts the camera to 90° about x over 0.5 s; closing returns it to 0°
 * over 1 s.
 */
using System.Collections;
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class OptionsScreenFade : MonoBehaviour
{
    public GameObject uiCameraRef;

    public GameObject optionsGroup;

    public virtual void Start()
    {
    }

    public virtual void OptionsFadeIn()
    {
        optionsGroup.animation.Play("OptionsIntro");
        // iTween takes its settings as a keyed Hashtable. Hash is a Hashtable type from Boo.Lang.
        Hashtable tweenArgs = new Hash();
        tweenArgs.Add("name", "prompt");
        tweenArgs.Add("rotation", new Vector3(90f, 0f, 0f));
        tweenArgs.Add("time", 0.5f);
        tweenArgs.Add("easetype", "easeOutCubic");
        iTween.RotateTo(uiCameraRef, tweenArgs);
    }

    public virtual void OptionsFadeOut()
    {
        // Both directions use the same tween name, "prompt", so the open and close rotations share
        // one name.
        optionsGroup.animation.Play("OptionsOutro");
        Hashtable tweenArgs = new Hash();
        tweenArgs.Add("name", "prompt");
        tweenArgs.Add("rotation", new Vector3(0f, 0f, 0f));
        tweenArgs.Add("time", 1);
        tweenArgs.Add("easetype", "easeOutCubic");
        iTween.RotateTo(uiCameraRef, tweenArgs);
    }
}
