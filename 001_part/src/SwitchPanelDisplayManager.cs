/// <summary>
/// Colours a set of switch panel displays with dangerColor at start. When Stabilized is called, it
/// switches them to safeColor, holds each display's current animation on its first frame, and plays
/// the OK animation on the primary display. Null entries in displays are skipped.
/// </summary>
[System.Serializable]
public class SwitchPanelDisplayManager : UnityEngine.MonoBehaviour
{
    public virtual void Start()
    {
        for (int i = 0; i < UnityScript.Lang.Extensions.get_length((System.Array) this.displays); i++)
        {
            if (this.displays[i])
            {
                this.displays[i].GetComponent<exSprite>().color = this.dangerColor;
            }
        }
    }

    public virtual void Stabilized()
    {
        int i = 0;
        while (i < UnityScript.Lang.Extensions.get_length((System.Array) this.displays))
        {
            if (this.displays[i])
            {
                this.displays[i].GetComponent<exSprite>().color = this.safeColor;
                var spriteAnimation = this.displays[i].GetComponent<exSpriteAnimation>();
                if (spriteAnimation)
                {
                    var clipName = spriteAnimation.GetCurrentAnimation().name;
                    spriteAnimation.Pause();
                    // Pausing before SetFrame keeps the display on frame 0 instead of letting the
                    // clip play on.
                    spriteAnimation.SetFrame(clipName, 0);
                }
            }

            i++;
        }

        this.primaryDisplay.GetComponent<exSpriteAnimation>().Play("SwitchPanelDisplayOK");
    }

    public virtual void Update()
    {
    }

    public virtual void Pulsate(float amt)
    {
    }

    public UnityEngine.GameObject[] displays;

    public UnityEngine.GameObject primaryDisplay;

    public UnityEngine.Color dangerColor;

    public UnityEngine.Color safeColor;
}
