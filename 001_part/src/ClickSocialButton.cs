using System;
using UnityEngine;

[Serializable]
public class ClickSocialButton : MonoBehaviour
{
    public socialType socialButton;

    public virtual void OnClick()
    {
        // Each button logs its own Flurry event. Other socialType values record nothing.
        socialType endValue = socialButton;
        if (endValue == socialType.facebook) RecordFlurry.RecordFacebookClick();
        else
        {
            if (endValue == socialType.twitter)
            {
                RecordFlurry.RecordTwitterClick();
            }
            else if (endValue == socialType.gamecenter)
            {
                RecordFlurry.RecordGameCenterClick();
            }
        }
    }
}
