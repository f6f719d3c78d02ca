// Stand-in host API (not Unity's): the engine components' part of reset, and sound assets for tests.
using UnityEngine;

namespace UnityStandIn
{
	public static partial class Host
	{
		static partial void ResetComponents()
		{
			AudioListener.Reset();
			AudioSource.PlayedAtPoint.Clear();
			Physics.Reset();
			Renderer.Reset();
		}

		// A sound asset of that length (44100 samples a second).
		public static AudioClip MakeClip(string name, float lengthSeconds)
		{
			return new AudioClip(name, (int)System.Math.Round(lengthSeconds * 44100f), 44100);
		}
	}
}
