/*
 * Flickers this object's exSprite alpha randomly between 0.6 and 1 each frame while it is on
 * screen. It starts a Tick coroutine when the object becomes visible and ends the loop when it
 * becomes invisible.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class SwitchPanelDisplayFlicker : MonoBehaviour
{
    public virtual void Start()
    {
        this.display = this.gameObject.GetComponent<exSprite>();
    }

    public virtual IEnumerator Tick()
    {
        while (this.doAnim)
        {
            var alpha = UnityEngine.Random.Range(0.6f, 1f);
            Color displayColor = this.display.color;
            displayColor.a = alpha;
            this.display.color = displayColor;
            yield return null;
        }
    }

    public virtual void OnBecameVisible()
    {
        this.doAnim = true;

        this.StartCoroutine_Auto(this.Tick());
    }

    public virtual void OnBecameInvisible()
    {
        // Tick stops at its next check, which happens once a frame.
        this.doAnim = false;
    }

    private exSprite display;

    private bool doAnim;
}
