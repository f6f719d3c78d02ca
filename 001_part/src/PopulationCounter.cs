/*
 * Shows a population figure that grows with elapsed time. Every second, starting one second in, it
 * computes the count from Timer.time, stores it in a shared static and writes it as grouped digits
 * into a sprite font.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PopulationCounter : MonoBehaviour
{
    private exSpriteFont exText;

    [System.NonSerialized]public static int populationCount;

    public virtual void Start () {
        populationCount = 0;

        exText = this.gameObject.GetComponent<exSpriteFont>();

        // First update after one second, then one every second until CancelUpdates is called.
        InvokeRepeating("UpdatePopulation", 1, 1);
    }

    public virtual void UpdatePopulation()
    {
        // For example, Timer.time 12.6 rounds to 13 and gives 2600, shown as 2,600 under an
        // English culture. Mathf.RoundToInt rounds halves to even, so 2.5 gives 2.
        populationCount = (Mathf.RoundToInt(Timer.time) * 200);
        exText.text = populationCount.ToString("N0");
    }

    public virtual void CancelUpdates()
    {
        // Cancels every pending Invoke on this component, not just the population update.
        CancelInvoke();
    }

    public virtual void Main ()
    {
    }

}
