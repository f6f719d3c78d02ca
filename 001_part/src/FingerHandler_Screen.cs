/*
 * Turns FingerGestures tap events into a static flag, fireOneDown, that other code can poll. A tap
 * only sets a private pending flag. The next Update raises fireOneDown, and the Update after that
 * clears both flags. As a result, fireOneDown stays true for one frame per tap. The handler is
 * subscribed in OnEnable and removed in OnDisable.
 */
using System;
using UnityEngine;

[Serializable]
public class FingerHandler_Screen : MonoBehaviour
{
    [NonSerialized]
    public static GameObject fingerHandler;

    [NonSerialized]
    public static bool fireOneDown;

    private bool fireOneTap;

    public virtual void Start()
    {
        fingerHandler = gameObject;
    }
    public virtual void Update()
    {
        // The first frame after a tap raises fireOneDown. The second frame, with the tap still
        // pending, clears both flags. Any taps that arrive between those frames merge into this
        // one pulse.
        if (fireOneTap && !fireOneDown)
        {
            fireOneDown = true;
        }
        else if (fireOneTap)
        {
            fireOneTap = false;
            fireOneDown = false;
        }
    }
    public virtual void OnEnable()
    {
        FingerGestures.OnFingerTap += new FingerGestures.FingerTapEventHandler(this.FingerGestures_OnFingerTap);
    }

    public virtual void OnDisable()
    {
        FingerGestures.OnFingerTap -= new FingerGestures.FingerTapEventHandler(this.FingerGestures_OnFingerTap);
    }

    public virtual void FingerGestures_OnFingerTap(int fingerIndex, Vector2 fingerPos)
    {
        fireOneTap = true;
    }
}
