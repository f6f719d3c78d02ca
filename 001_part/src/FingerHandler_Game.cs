/*
 * Turns on-screen button presses into shared input state for gameplay. Buttons call ButtonDown and
 * ButtonUp with a name string, which set static held flags, and coroutines turn fire presses and
 * releases into flags that last a single frame. Update turns the left and right flags into
 * horizontalAxis each frame. Other code reads the static fields, so Start resets them to a known
 * state.
 */
#pragma warning disable 0219,0414,0168
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class FingerHandler_Game : MonoBehaviour
{
    /// <summary>
    /// These statics belong to the class, so each FingerHandler_Game instance reads and writes the
    /// same flags.
    /// </summary>
    [System.NonSerialized]public static GameObject fingerHandler;
    [System.NonSerialized]public static bool fireOneHeld;
    [System.NonSerialized]public static bool fireTwoHeld;
    [System.NonSerialized]public static bool fireOneDown;
    [System.NonSerialized]public static bool fireTwoDown;
    /// <summary>
    /// Per instance, these record that the one-frame down pulse for a held press has already been
    /// sent.
    /// </summary>
    bool fireOneDownCycle;
    bool fireTwoDownCycle;
    [System.NonSerialized]public static bool fireOneRelease;
    [System.NonSerialized]public static bool fireTwoRelease;
    [System.NonSerialized]public static bool upDown;
    [System.NonSerialized]public static bool downDown;
    [System.NonSerialized]public static bool leftDown;
    [System.NonSerialized]public static bool rightDown;
    [System.NonSerialized]public static float horizontalAxis;
    [System.NonSerialized]public static float hVelocity;
    double acceleration = 0.13703f;
    double friction = 0.8993f;

    public virtual void Start () {
        fingerHandler = this.gameObject;
        horizontalAxis = 0;
        leftDown = false;
        rightDown = false;
        fireOneDown = false;
        fireTwoDown = false;
        fireOneHeld = false;
        fireTwoHeld = false;
        fireOneRelease = false;
        fireTwoRelease = false;
        upDown = false;
        downDown = false;
    }


    public virtual void Update()
    {
        HandleHorizontalAxis();
    }

    /// <summary>
    /// hVelocity is cleared at the start of every call, so the result has no memory of past frames:
    /// only right held gives 1, only left held gives -1, and both or neither give 0.
    /// </summary>
    public virtual void HandleHorizontalAxis()
    {
        hVelocity = 0;     
        if (rightDown && !leftDown)
        {
            if (!(hVelocity >= 0)) hVelocity = 0;
            hVelocity = (float)(hVelocity + acceleration);
            hVelocity = 1;
        }
        if (leftDown && !rightDown)
        {
            if (!(hVelocity <= 0)) hVelocity = 0;
            hVelocity = (float)(hVelocity - acceleration);
            hVelocity = -1;
        }

        if (!(hVelocity <= 1)) hVelocity = 1;
        if (!(hVelocity >= -1)) hVelocity = -1;

        // A dead zone that drops any size under 0.11 to zero. Since the value here is always 1, -1
        // or 0, it changes nothing.
        if (!(Mathf.Abs(hVelocity) >= 0.11f))
        {
            hVelocity = 0;
        }

        horizontalAxis = hVelocity;
    }
    
    /// <summary>
    /// One coroutine serves both fire buttons. For a held button whose pulse has not been sent, it
    /// raises the down flag for a single frame and then records in the cycle flag that the pulse
    /// went out.
    /// </summary>
    public virtual IEnumerator HandleButtonDown() 
    {
        while (fireOneHeld && !fireOneDownCycle)
        {
            fireOneDown = true;
            yield return null;
            // If the button is still held after the yield, the cycle flag becomes true and the
            // loop ends, so a held button gives one pulse. If it was released in that frame,
            // ButtonUp has already cleared the held flag, which also ends the loop.
            fireOneDownCycle = fireOneHeld;
            fireOneDown = false;
        }

        while (fireTwoHeld && !fireTwoDownCycle)
        {
            fireTwoDown = true;
            yield return null;
            fireTwoDownCycle = fireTwoHeld;
            fireTwoDown = false;
        }   
    }

    /// <summary>
    /// Release flags last one frame each, but the two loops run in turn. When "all" sets both,
    /// fireOneRelease clears after one frame and fireTwoRelease clears after the second.
    /// </summary>
    public virtual IEnumerator HandleButtonRelease() 
    {
        while (fireOneRelease)
        {
            yield return null;
            fireOneRelease = false;
        }
        while (fireTwoRelease)
        {
            yield return null;
            fireTwoRelease = false;
        }
    }
    
    /// <summary>
    /// Names that match no case are ignored. A fire press sets the held flag before starting the
    /// coroutine, because the coroutine's loop runs only while that flag is true.
    /// </summary>
    public virtual void ButtonDown(string selection)
    {
        switch (selection)
        {
            case "fireOneButton":
                fireOneHeld = true;
                StartCoroutine(HandleButtonDown());
            break;
       
            case "fireTwoButton":
                fireTwoHeld = true;
                StartCoroutine(HandleButtonDown());
            break;

            case "moveLeftButton":
                leftDown = true;
            break;
        
            case "moveRightButton":
                rightDown = true;
            break;

            case "upButton":
                upDown = true;
            break;

            case "downButton":
                downDown = true;
            break;

        }
    }
    
    /// <summary>
    /// Releasing a fire button clears held, down and cycle together, so the next press sends a
    /// fresh one-frame down pulse.
    /// </summary>
    public virtual void ButtonUp(string selection)
    {
        switch (selection)
        {
            case "fireOneButton":
                fireOneHeld = false;
                fireOneDown = false;
                fireOneDownCycle = false;
                fireOneRelease = true;
                StartCoroutine(HandleButtonRelease());
            break;
            case "fireTwoButton":
                fireTwoHeld = false;
                fireTwoDown = false;
                fireTwoDownCycle = false;
                fireTwoRelease = true;
                StartCoroutine(HandleButtonRelease());
            break;
            case "moveLeftButton":
                leftDown = false;
            break;
            case "moveRightButton":
                rightDown = false;
            break;
            
            case "upButton":
                upDown = false;
            break;

            case "downButton":
                downDown = false;
            break;
            
            // Releases everything at once and raises both release flags even for buttons that were
            // not held.
            case "all":
                fireOneHeld = false;
                fireOneDown = false;
                fireOneDownCycle = false;
                fireOneRelease = true;
                fireTwoHeld = false;
                fireTwoDown = false;
                fireTwoDownCycle = false;
                fireTwoRelease = true;
                leftDown = false;
                rightDown = false;
                downDown = false;
                upDown = false;
                StartCoroutine(HandleButtonRelease());
            break;
        }
    }

    public virtual void Main ()
    {
    }

}
