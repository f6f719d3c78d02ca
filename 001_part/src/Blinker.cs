/*
 * Makes an NGUI sprite blink by tweening a value between 0 and 1 back and forth. On each tween
 * step the sprite gets either its original colour or fully transparent white.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;
using System.Collections;

[System.Serializable]
public class Blinker : MonoBehaviour
{
    UISprite spriteRef;
    Color origColor;

    public virtual void Start() 
    {
        spriteRef = this.gameObject.GetComponent<UISprite>();
        // Saved before blinking starts, so the first colour read is the one restored on every
        // visible half.
        origColor = spriteRef.color;

        EnableBlink();
    }

    public virtual void SetRenderer(float intSet)
    {
        // With the tween running from 0 to 1 and back, the sprite is shown for roughly the upper
        // half of each sweep and hidden for the lower half.
        if (intSet > 0.5f)
            spriteRef.color = origColor;
        else 
            spriteRef.color = new Color(1, 1, 1, 0);

    }

    public virtual void EnableBlink()
    {
        Hashtable hash = new Hash();
        hash.Add("from", 0);
        hash.Add("to", 1);
        // A 0.09 second sweep in pingPong mode gives one full on and off cycle about every 0.18
        // seconds.
        hash.Add("time", 0.09f);
        hash.Add("looptype", "pingPong");
        hash.Add("onupdate", "SetRenderer");

        iTween.ValueTo(this.gameObject, hash);
    }

    public virtual void Main ()
    {
    }

}
