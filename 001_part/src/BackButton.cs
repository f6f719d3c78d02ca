/*
 * Forwards a finger-down on this object to the manager as an "OptionsFadeOut" message, closing the
 * options screen.
 */
using System;
using UnityEngine;

[Serializable]
public class BackButton : MonoBehaviour
{
    public GameObject managerRef;

    public virtual void Activate()
    {
        managerRef.SendMessage("OptionsFadeOut");
    }
    public virtual void FingerBegin(Touch touchObj)
    {
        Activate();
    }
}
