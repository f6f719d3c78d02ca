/*
 * Shows the global quality level as a label and toggles it when clicked. Activate switches high to
 * low, and switches any other level to high. It then asks the GlobalManager object to save and
 * refreshes the label. So clicks only move between LOW and HIGH; MIDDLE can appear only if the
 * level was already middle.
 */
using System;
using UnityEngine;

[Serializable]
public class QualityToggle : MonoBehaviour
{
    public UILabel textRef;

    public virtual void Start()
    {
        UpdateText();
    }

    public virtual void UpdateText()
    {
        string newText = null;
        qualityLevels currentLevel = GlobalManager.qualityLevel;
        // A level other than low, middle or high leaves newText null, and that null is assigned to
        // the label.
        if (currentLevel == qualityLevels.low)
            newText = "LOW";
        else
        {
            if (currentLevel == qualityLevels.middle)
            {
                newText = "MIDDLE";
            }
            else
            {
                if (currentLevel == qualityLevels.high)
                {
                    newText = "HIGH";
                }
            }
        }
        textRef.text = newText;
    }

    public virtual void Activate()
    {
        // From middle, one click goes to high, and the next click goes to low.
        if (GlobalManager.qualityLevel == qualityLevels.high) GlobalManager.qualityLevel = qualityLevels.low;
        else GlobalManager.qualityLevel = qualityLevels.high;
        GlobalManager.globalManager.SendMessage("SaveData");
        UpdateText();
    }

    public virtual void OnClick()
    {
        Activate();
    }
}
