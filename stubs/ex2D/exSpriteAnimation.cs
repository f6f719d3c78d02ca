// Stand-in for ex2D's exSpriteAnimation (written from the game's calls): keeps which clip plays, at which
// frame, and whether it is paused. Clips are known by name only; no frames are drawn.
using UnityEngine;

public class exSpriteAnimState
{
	public string name;
	public int frame;
	public bool playing;

	public exSpriteAnimState(string name) { this.name = name; }
}

public class exSpriteAnimation : MonoBehaviour
{
	public string defaultAnimation;
	public bool playAutomatically = true;

	exSpriteAnimState current;

	void Start()
	{
		if (playAutomatically && !string.IsNullOrEmpty(defaultAnimation) && current == null) PlayDefault();
	}

	public void Play(string name)
	{
		current = new exSpriteAnimState(name);
		current.playing = true;
	}

	public void PlayDefault() { Play(defaultAnimation); }

	public void Pause() { if (current != null) current.playing = false; }

	// Shows that clip at that frame, not playing.
	public void SetFrame(string name, int index)
	{
		current = new exSpriteAnimState(name);
		current.frame = index;
	}

	// Null before anything played.
	public exSpriteAnimState GetCurrentAnimation() { return current; }
}
