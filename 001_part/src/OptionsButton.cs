/*
 * Forwards a finger-down on this object to the manager as an "OptionsFadeIn" message, opening the
 * options screen.
 */
using System;
using UnityEngine;

[Serializable]
public class OptionsButton : MonoBehaviour
{
    public GameObject managerRef;

    public virtual void Activate()
    {
        managerRef.SendMessage("OptionsFadeIn");
    }
    public virtual void FingerBegin(Touch touchObj)
    {
        Activate();
    }
}
