/*
 * Tracks on-screen button presses for the inventory screen, using the same pattern as the game
 * handler with its own separate static flags. ButtonDown and ButtonUp take a button name string,
 * set held and direction flags, and start coroutines that make one-frame down and release pulses
 * for the two fire buttons. Only the fire and left and right buttons are handled, and several
 * branches print debug messages.
 */
#pragma warning disable 0219,0414,0168
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class FingerHandler_Inventory : MonoBehaviour
{
    /// <summary>
    /// These statics are separate from FingerHandler_Game's, so pressing a button here does not
    /// change what gameplay code reads.
    /// </summary>
    [System.NonSerialized]public static GameObject fingerHandler;
    [System.NonSerialized]public static bool fireOneHeld;
    [System.NonSerialized]public static bool fireTwoHeld;
    [System.NonSerialized]public static bool fireOneDown;
    [System.NonSerialized]public static bool fireTwoDown;
    bool fireOneDownCycle;
    bool fireTwoDownCycle;
    [System.NonSerialized]public static bool fireOneRelease;
    [System.NonSerialized]public static bool fireTwoRelease;
    [System.NonSerialized]public static bool leftDown;
    [System.NonSerialized]public static bool rightDown;
    [System.NonSerialized]public static float horizontalAxis;
    public GameObject moveLeftButton;
    public GameObject moveRightButton;
    public GameObject fireOneButton;
    public GameObject fireTwoButton;
    public Camera rayCastCamera;

    /// <summary>
    /// Start only stores the object reference. The flags are not reset, so they keep any values
    /// they held before.
    /// </summary>
    public virtual void Start () {
        fingerHandler = this.gameObject;
    }

    public virtual void Update()
    {
        
    }

    public virtual void HandleHorizontalAxis()
    {
    }
    
    /// <summary>
    /// A one-frame down pulse per press: the flag is raised, one frame passes, and then the cycle
    /// flag records whether the button is still held, which ends the loop.
    /// </summary>
    public virtual IEnumerator HandleButtonDown() 
    {
        while (fireOneHeld && !fireOneDownCycle)
        {
            fireOneDown = true;
            print("CHECK DOWN");
            yield return null;
            // After a release in that frame, ButtonUp has cleared both held and cycle, so the loop
            // ends and the next press can pulse again.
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
    /// Each release flag stays true for one frame before being cleared. When both are set, the
    /// second one waits for the first loop to finish and lasts one frame more.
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
    /// Unknown names fall through silently. The held flag must be set before the coroutine starts,
    /// or its loop would not run.
    /// </summary>
    public virtual void ButtonDown(string selection)
    {
        switch (selection)
        {
            case "fireOneButton":
                fireOneHeld = true;
                print("FIRE ONE DOWN");
                StartCoroutine(HandleButtonDown());
            break;
       
            case "fireTwoButton":
                fireTwoHeld = true;
                StartCoroutine(HandleButtonDown());
            break;

            case "moveLeftButton":
                print("MOVE LEFT PRESSED");
                leftDown = true;
            break;
        
            case "moveRightButton":
                print("MOVE RIGHT PRESSED");
                rightDown = true;
            break;

        }
    }
    
    /// <summary>
    /// Clearing held, down and cycle flags together returns a fire button to its unpressed state
    /// before the one-frame release pulse.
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
        }
    }
    
    public virtual void Main ()
    {
    }
}
