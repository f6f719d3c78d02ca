/*
 * Forwards a finger-down on this object to the manager as a "PressedStart" message.
 */
using System;
using UnityEngine;

[Serializable]
public class StartTap : MonoBehaviour
{
    public GameObject managerRef;

    public virtual void Activate()
    {
        managerRef.SendMessage("PressedStart");
    }

    public virtual void FingerBegin(System.Object touchObj)
    {
        Activate();
    }
}
