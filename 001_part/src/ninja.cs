/*
 * Plays a named clip on this object's legacy Animation component.
 */
using UnityEngine;

[System.Serializable]
public class ninja : MonoBehaviour
{
	public ninja()
	{
	}
	public virtual void PlayAnimationClip(string anim)
	{
		animation.Play(anim);
	}
	public virtual void Main()
	{
	}
}
