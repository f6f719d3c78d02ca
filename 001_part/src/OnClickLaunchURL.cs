/*
 * Opens the stored URL through the platform when the object receives an OnClick message.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class OnClickLaunchURL : MonoBehaviour
{
    public string URL;
    public virtual void OnClick(){
        Application.OpenURL(URL);
    }

    public virtual void Main ()
    {
    }

}
