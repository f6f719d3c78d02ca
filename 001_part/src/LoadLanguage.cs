#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class LoadLanguage : MonoBehaviour
{
    public virtual void Start () {

        //Called with a string to load language from
        //For now we're just gonna load English, as we only use English

        TextManager.LoadLanguage("English");
    }

    public virtual void Main ()
    {
    }

}
