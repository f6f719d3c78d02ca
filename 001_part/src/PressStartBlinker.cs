/*
 * Makes a "press start" object blink by moving it between its starting position and y = 40,
 * changing every 0.5 s. The first Update starts the coroutine once. The blink loop keeps running
 * while the component is enabled.
 */
using System.Collections;
using System;
using UnityEngine;

[Serializable]
public class PressStartBlinker : MonoBehaviour
{
    private Vector3 originalPos;

    private bool blinkOn;

    public virtual void Awake()
    {
        // The home position is captured in Awake, before any Update can move the object.
        originalPos = transform.position;
    }

    public virtual void Update()
    {
        // The flag limits the blink to a single coroutine instead of starting a new one every
        // frame.
        if (!blinkOn)
        {
            StartCoroutine(DoBlink());
            blinkOn = true;
        }
    }

    public virtual IEnumerator DoBlink()
    {
        float waitTime = 0.5f;
        while (enabled)
        {
            transform.position = originalPos;
            yield return new WaitForSeconds(waitTime);
            Vector3 hiddenPosition = transform.position;
            // Hiding works by moving the object to y = 40 rather than turning its renderer off.
            // The x and z values stay the same.
            hiddenPosition.y = 40;
            transform.position = hiddenPosition;
            yield return new WaitForSeconds(waitTime);
        }
    }
}
