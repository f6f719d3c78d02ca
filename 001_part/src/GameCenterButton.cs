/*
 * Opens the platform's achievements screen through Unity's Social API when this object gets a
 * finger-down.
 */
using System;
using UnityEngine;

[Serializable]
public class GameCenterButton : MonoBehaviour
{
    public virtual void Activate()
    {
        Social.ShowAchievementsUI();
    }
    public virtual void FingerBegin(Touch touchObj)
    {
        Activate();
    }
}
