#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class AndroidControlsOffset : MonoBehaviour
{
    UIAnchor anchorRef;
    
    public virtual void Start() 
    {
        //Save the reference we are currently using for our gameObject
        anchorRef = (UIAnchor)this.gameObject.GetComponent("UIAnchor");

        //Set our offset value
        anchorRef.relativeOffset = new Vector2(0, 0.05f);

        //Enable our Anchor component...
        anchorRef.enabled = true;
    }
    
    public virtual void Main ()
    {
    }

}
