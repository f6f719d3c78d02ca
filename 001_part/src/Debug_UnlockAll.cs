/*
 * A click asks the global manager to unlock all items and tilts the button 45 degrees for 0.15
 * seconds as feedback.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Debug_UnlockAll : MonoBehaviour {

	public virtual IEnumerator Activate(){
		GlobalManager.globalManager.SendMessage("UnlockAllItems");
		transform.Rotate(45,0,0);
		yield return new WaitForSeconds(0.15f);
		transform.Rotate(-45,0,0);
	}
	
    public virtual void OnMouseDown (){
		StartCoroutine(Activate());
	}
}
