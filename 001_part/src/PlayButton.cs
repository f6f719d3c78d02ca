/*
 * Forwards a finger-down on this object to the manager as a "BeginGame" message.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayButton : MonoBehaviour
{
    public GameObject managerRef;

    public virtual void Activate()
    {
        managerRef.SendMessage("BeginGame");
    }
    public virtual void FingerBegin(object touchObj)
    {
        Activate();
    }
}
