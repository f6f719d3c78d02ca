/*
 * A click asks the global manager to unlock one random item, with the same 0.15 second tilt as
 * feedback.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Debug_UnlockRandom : MonoBehaviour {
	
	public virtual IEnumerator Activate(){
		GlobalManager.globalManager.SendMessage("UnlockRandomItem");
		transform.Rotate(45,0,0);
		yield return new WaitForSeconds(0.15f);
		transform.Rotate(-45,0,0);
	}

    public virtual void OnMouseDown (){
		StartCoroutine(Activate());
	}
}
