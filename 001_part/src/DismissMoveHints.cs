/*
 * On the first trigger entry, this swings both move hints to x rotation -90 over 0.25 s after a
 * 0.1 s delay, keeping their y and z, and then deactivates them. activated is set before the null
 * check, so if either reference is missing the trigger never tries again. Each tween calls
 * HideEndTween when it completes, so HideEndTween runs twice, and the second call finds both hints
 * already inactive.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DismissMoveHints : MonoBehaviour
{
	public GameObject moveLeftRef;
	public GameObject moveRightRef;
	private bool activated;
	public DismissMoveHints()
	{
	}
	public virtual void OnTriggerEnter()
	{
		if (activated)
		{
			return;
		}
		activated = true;
		float tweenDelay = 0.1f;
		float tweenTime = 0.25f;
		if (moveLeftRef == null || moveRightRef == null)
		{
			return;
		}
		Hashtable leftTweenArgs = new Hashtable();
		leftTweenArgs.Add("rotation", new Vector3(-90, moveLeftRef.transform.eulerAngles.y, moveLeftRef.transform.eulerAngles.z));
		leftTweenArgs.Add("delay", tweenDelay);
		leftTweenArgs.Add("time", tweenTime);
		leftTweenArgs.Add("easetype", "easeOutCubic");
		leftTweenArgs.Add("oncompletetarget", gameObject);
		leftTweenArgs.Add("oncomplete", "HideEndTween");
		iTween.RotateTo(moveLeftRef, leftTweenArgs);
		Hashtable rightTweenArgs = new Hashtable();
		rightTweenArgs.Add("rotation", new Vector3(-90, moveRightRef.transform.eulerAngles.y, moveRightRef.transform.eulerAngles.z));
		rightTweenArgs.Add("delay", tweenDelay);
		rightTweenArgs.Add("time", tweenTime);
		rightTweenArgs.Add("easetype", "easeOutCubic");
		rightTweenArgs.Add("oncompletetarget", gameObject);
		rightTweenArgs.Add("oncomplete", "HideEndTween");
		iTween.RotateTo(moveRightRef, rightTweenArgs);
	}
	public virtual void HideEndTween()
	{
		moveLeftRef.SetActive(false);
		moveRightRef.SetActive(false);
	}
	public virtual void Main()
	{
	}
}
