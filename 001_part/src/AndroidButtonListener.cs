#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Has no behaviour, because Start and Update are both empty.
/// </summary>
[System.Serializable]
public class AndroidButtonListener : MonoBehaviour
{
    // Use this for initialization
    public virtual void Start () {
        
    }

    // Update is called once per frame
    public virtual void Update () {


    }

    public virtual void Main ()
    {
    }

}
