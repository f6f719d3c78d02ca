using System;
using UnityEngine;

[Serializable]
public class RandomizeAudioPlayback : MonoBehaviour
{
	/// <summary>
	/// Without a clip there is nothing to offset. Otherwise playback starts anywhere between 0 and
	/// the clip's length.
	/// </summary>
	public void Start ()
	{
		// start the clip at a random point so identical sources don't play in sync.
		if (audio.clip != null)
			audio.time = UnityEngine.Random.Range(0, audio.clip.length);
	}
}
