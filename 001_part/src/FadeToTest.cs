/*
 * Starts an iTween fade on its own object that moves alpha toward 1 over one second and repeats
 * forever back and forth.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;
using System.Collections;

[System.Serializable]
public class FadeToTest : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start () {
        Hashtable hash = new Hash();
        hash.Add("alpha", 1);
        hash.Add("time", 1);
        // pingPong makes the fade run back to the starting alpha after each pass and then forward
        // again, without end.
        hash.Add("looptype", "pingPong");
        hash.Add("easetype", "easeOutCubic");

        iTween.FadeTo(this.gameObject, hash);
    }

    // Update is called once per frame
    public virtual void Update () {
    }

    public virtual void Main ()
    {
    }

}
