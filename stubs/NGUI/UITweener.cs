// Stand-in for NGUI's UITweener and TweenRotation (written from the game's calls): an enabled tween
// runs forward from its start to its end over its duration in Update (scaled time), then disables
// itself. ResetToBeginning and PlayForward also arrive as messages sent to the panels that hold them.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;

	float factor;

	public float tweenFactor { get { return factor; } }

	public void ResetToBeginning()
	{
		factor = 0f;
		Sample(0f);
	}

	public void PlayForward()
	{
		enabled = true;
	}

	void Update()
	{
		factor = duration <= 0f ? 1f : Mathf.Min(1f, factor + Time.deltaTime / duration);
		Sample(factor);
		if (factor >= 1f) enabled = false;
	}

	protected abstract void Sample(float t);
}

public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void Sample(float t)
	{
		transform.localEulerAngles = new Vector3(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t, from.z + (to.z - from.z) * t);
	}
}
