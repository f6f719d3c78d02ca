/*
 * Shows or hides a separate object to match whether this object's renderer is visible to a camera,
 * using the engine's visibility callbacks.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class AutoDisableObject : MonoBehaviour
{
    public GameObject disableObj;
    public virtual void Start() 
    {
        // With no renderer on this object, the component turns itself off.
        if (gameObject.renderer == null)
        {
            enabled = false;
        }
        else if (!gameObject.renderer.isVisible)
        {
            // Visibility callbacks fire only on changes, so an object that starts unseen is hidden
            // here by hand.
            OnBecameInvisible();
        }
    }

    //Called when the object becomes visible to a camera. 
    public virtual void OnBecameVisible ()
    {
        disableObj.SetActive(true);
    }


    public virtual void OnBecameInvisible ()
    {
        disableObj.SetActive(false);
    }

    public virtual void Main ()
    {
    }

}
