/*
 * Reports a click on a social button to RecordFlurry, choosing the call by the socialType set on
 * the component.
 */
using System;
using UnityEngine;

[Serializable]
public class ClickSocialButton : MonoBehaviour
{
    public socialType socialButton;

    public virtual void OnClick()
    {
        if (socialButton == socialType.facebook) RecordFlurry.RecordFacebookClick();
        else
        {
            // Any socialType other than these three records nothing.
            if (socialButton == socialType.twitter)
            {
                RecordFlurry.RecordTwitterClick();
            }
            else if (socialButton == socialType.gamecenter)
            {
                RecordFlurry.RecordGameCenterClick();
            }
        }
    }
}
