/*
 * Shows or hides a pair of up and down buttons and publishes the prompt object and its active
 * state through static fields, so other code can reach them without a reference.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ElevatorPrompt : MonoBehaviour
{
    /// <summary>
    /// The static fields are shared by every instance, so the last prompt to run Start is the one
    /// this field holds.
    /// </summary>
    [System.NonSerialized]public static GameObject elevatorPrompt;
    public GameObject upButton;
    public GameObject downButton;

    [System.NonSerialized]public static bool isActive;

    public virtual void Start () {
        elevatorPrompt = this.gameObject;
        
        // Begins hidden, which also resets the shared isActive flag to false.
        Deactivate();
    }

    public virtual void Activate()
    {
        upButton.SetActive(true);
        downButton.SetActive(true);

        isActive = true;
    }

    public virtual void Deactivate()
    {
        upButton.SetActive(false);
        downButton.SetActive(false);

        isActive = false;
    }

    // Update is called once per frame
    public virtual void Update () {

    }

    public virtual void Main ()
    {
    }

}
