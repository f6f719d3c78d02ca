// Stand-in for UnityEngine.Animation and AnimationClip (Unity 4 legacy animation API): nothing moves; what plays is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public float length;
	}

	public class Animation : Behaviour
	{
		// The default clip, played by Play().
		public AnimationClip clip;

		// The name of every animation played, in order.
		[NonSerialized] public readonly List<string> Played = new List<string>();

		public bool Play() { return clip != null && Play(clip.name); }
		public bool Play(string animation) { Played.Add(animation); return true; }
	}
}
