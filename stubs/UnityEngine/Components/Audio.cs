// Stand-in for UnityEngine.AudioSource, AudioClip and AudioListener (Unity 4 engine API): nothing is heard; play is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public readonly int samples, frequency;

		// Made by the host (UnityStandIn.Host.MakeClip).
		internal AudioClip(string name, int samples, int frequency)
		{
			this.name = name;
			this.samples = samples;
			this.frequency = frequency;
		}

		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
	}

	public class AudioListener : Behaviour
	{
		static bool paused;
		static float heldAt, pausedFor;

		// Pausing stops the clock every AudioSource plays by.
		public static bool pause
		{
			get { return paused; }
			set
			{
				if (value == paused) return;
				if (value) heldAt = Clock; else pausedFor = Time.realtimeSinceStartup - heldAt;
				paused = value;
			}
		}

		// Real time with the paused stretches left out.
		internal static float Clock { get { return paused ? heldAt : Time.realtimeSinceStartup - pausedFor; } }

		internal static void Reset() { paused = false; heldAt = 0f; pausedFor = Time.realtimeSinceStartup; }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		float pitchValue = 1f;
		bool looping;
		[NonSerialized] bool playing;
		[NonSerialized] float position, startedAt;

		// Every clip played here, by Play or PlayOneShot, in order.
		[NonSerialized] public readonly List<AudioClip> Played = new List<AudioClip>();
		// Every clip PlayClipAtPoint played, in order.
		public static readonly List<AudioClip> PlayedAtPoint = new List<AudioClip>();

		// Playing time runs on the audio clock at pitch speed; a clip not looping stops at its end.
		public float time
		{
			get
			{
				if (!playing) return position;
				float t = position + (AudioListener.Clock - startedAt) * pitchValue;
				float len = clip == null ? 0f : clip.length;
				if (len <= 0f) return t;
				if (looping) return t % len;
				if (t < len) return t;
				playing = false;
				position = 0f;
				return 0f;
			}
			set { position = value; startedAt = AudioListener.Clock; }
		}

		public int timeSamples
		{
			get { return clip == null ? 0 : (int)(time * clip.frequency); }
			set { time = clip == null || clip.frequency == 0 ? 0f : (float)value / clip.frequency; }
		}

		public float pitch { get { return pitchValue; } set { Hold(); pitchValue = value; } }
		public bool loop { get { return looping; } set { Hold(); looping = value; } }

		public bool isPlaying
		{
			get { float t = time; return playing && enabled && gameObject.activeInHierarchy; }   // reading time ends a finished clip
		}

		// Takes the position reached so far as the new starting point.
		void Hold() { float t = time; position = t; startedAt = AudioListener.Clock; }

		// From the paused or set position; from the start when already playing.
		public void Play()
		{
			float t = time;
			position = playing ? 0f : t;
			startedAt = AudioListener.Clock;
			playing = true;
			Played.Add(clip);
		}

		public void Pause() { Hold(); playing = false; }

		public void Stop() { playing = false; position = 0f; }

		public void PlayOneShot(AudioClip clip, float volumeScale) { Played.Add(clip); }

		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { PlayedAtPoint.Add(clip); }
	}
}
