using UnityEngine;
using System.Collections;

/// <summary>
/// When the player first enters the trigger, flips both move hints out and then turns them off.
/// </summary>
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
		// Acts only once; activated is set before the null check, so a missing reference also
		// disables it for good.
		if (activated)
		{
			return;
		}
		activated = true;
		float f2 = 0.1f;
		float f3 = 0.25f;
		if (moveLeftRef == null || moveRightRef == null)
		{
			return;
		}
		GameObject gameObject4 = moveLeftRef;
		Hashtable hashtable5 = new Hashtable();
		hashtable5.Add("rotation", new Vector3(-90, moveLeftRef.transform.eulerAngles.y, moveLeftRef.transform.eulerAngles.z));
		hashtable5.Add("delay", f2);
		hashtable5.Add("time", f3);
		hashtable5.Add("easetype", "easeOutCubic");
		hashtable5.Add("oncompletetarget", gameObject);
		hashtable5.Add("oncomplete", "HideEndTween");
		iTween.RotateTo(gameObject4, hashtable5);
		GameObject gameObject5 = moveRightRef;
		Hashtable hashtable11 = new Hashtable();
		hashtable11.Add("rotation", new Vector3(-90, moveRightRef.transform.eulerAngles.y, moveRightRef.transform.eulerAngles.z));
		hashtable11.Add("delay", f2);
		hashtable11.Add("time", f3);
		hashtable11.Add("easetype", "easeOutCubic");
		hashtable11.Add("oncompletetarget", gameObject);
		hashtable11.Add("oncomplete", "HideEndTween");
		iTween.RotateTo(gameObject5, hashtable11);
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
