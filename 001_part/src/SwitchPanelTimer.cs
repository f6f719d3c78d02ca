/*
 * Mirrors the shared Timer's formatted time onto a label while the panel is on screen. It
 * activates or deactivates the linked switch panels as it becomes visible or invisible.
 */
using UnityEngine;

[System.Serializable]
public class SwitchPanelTimer : MonoBehaviour
{
    public virtual void Update()
    {
        if (this.doUpdate) this.timerText.text = Timer.sharedInstance.ReturnFormattedTime();

        // Checks visibility every frame and repeats the invisible handling, deactivating the
        // panels again whenever the renderer is off screen.
        if (!this.gameObject.renderer.isVisible)
        {
            this.OnBecameInvisible();
        }
    }

    public virtual void OnBecameVisible()
    {
        this.doUpdate = true;
        for (int i = 0; i < UnityScript.Lang.Extensions.get_length(this.switchPanels); i++)
        {
            this.switchPanels[i].SetActive(true);
        }
    }

    public virtual void OnBecameInvisible()
    {
        this.doUpdate = false;
        for (int i = 0; i < UnityScript.Lang.Extensions.get_length(this.switchPanels); i++)
        {
            this.switchPanels[i].SetActive(false);
        }
    }

    public UILabel timerText;

    private bool doUpdate;

    public GameObject[] switchPanels;
}
