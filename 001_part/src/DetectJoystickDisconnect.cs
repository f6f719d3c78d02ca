/*
 * Logs joystick information on a timer: every second it compares the number of connected joysticks
 * with the count taken at Start and logs a warning banner when fewer are present. Every ten
 * seconds, after a two second delay, it lists each joystick name along with the raw horizontal
 * axis.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class DetectJoystickDisconnect : MonoBehaviour
{
    int startedControllerCount;
    
    public virtual void Awake () {

    }

    public virtual void Start () {

        // The listing begins two seconds in and repeats every ten seconds, while the count check
        // begins at once and repeats every second.
        InvokeRepeating("ListConnectedControllers", 2.0f, 10f);
        InvokeRepeating("CheckConnectedControllers", 0, 1.0f);

        // This baseline is taken only once, so a controller plugged in later raises the count
        // without moving the threshold.
        startedControllerCount = Input.GetJoystickNames().Length;
    }

    public virtual void CheckConnectedControllers ()
    {
        // The baseline is never lowered, so once a controller is gone the banner is logged again
        // every second until the count gets back to the baseline.
        if(Input.GetJoystickNames().Length < startedControllerCount)
        {
            Debug.Log("****************** *****************************************************");
            Debug.Log("****************** *****************************************************");
            Debug.Log("Controller count gone below comfortable threshold");
            Debug.Log("****************** *****************************************************");
            Debug.Log("****************** *****************************************************");
        }

    }

	public virtual void ListConnectedControllers () {
        
        Debug.Log("CONTROLLER LISTING *****************************************************");

        var myNames = Input.GetJoystickNames();
        
        for(var i = 0; i < myNames.Length; i++)
        {
            Debug.Log("Input #" + i + " is listed as: " + myNames[i]);
            // The axis is not tied to joystick i, so the same reading is logged once for each
            // listed controller.
            Debug.Log("Raw Horizontal Axis is currently: " + Input.GetAxisRaw("Horizontal"));
        }
        
        Debug.Log("****************** *****************************************************");
	}

    public virtual void Main ()
    {
    }

}
