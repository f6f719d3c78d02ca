/*
 * Plays a spark particle burst and sound at random intervals of 4 to 9 seconds, with varied volume
 * and pitch.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class SparkBurstFX : MonoBehaviour
{
    public virtual void Start()
    {
        this.StartCoroutine_Auto(this.SparkWait());
    }

    public virtual IEnumerator SparkWait()
    {
        yield return new WaitForSeconds(Random.Range(4, 10));
        this.DoSparks();
    }

    public virtual void DoSparks()
    {
        // Returning here ends the cycle, since only DoSparks starts the next wait.
        if (Timer.exploded) return;
        this.sparkAudio.volume = Random.Range(0.25f, 0.75f);
        this.sparkAudio.pitch = 1f + Random.Range(-0.25f, 0.25f);
        this.sparkParticles.Play();
        this.sparkAudio.Play();
        this.StartCoroutine_Auto(this.SparkWait());
    }

    public ParticleSystem sparkParticles;

    public AudioSource sparkAudio;
}
