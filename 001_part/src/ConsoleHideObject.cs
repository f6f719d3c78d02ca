/*
 * Deactivates its own GameObject as soon as it starts.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class ConsoleHideObject : MonoBehaviour
{
    public virtual void Start () {

        this.gameObject.SetActive(false);
    }

    public virtual void Main ()
    {
    }

}
