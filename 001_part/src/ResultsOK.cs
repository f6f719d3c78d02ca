/*
 * Clicking starts Activate, which asks the results screen to fade out and hides this button 0.1
 * seconds later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ResultsOK : MonoBehaviour
{
	public virtual IEnumerator  Activate ()
	{
		ResultsManager.resultsManager.SendMessage("FadeOut");
		yield return new WaitForSeconds((float)0.1);
		gameObject.SetActive(false);
	}
	
	public virtual void  OnClick ()
	{
		StartCoroutine(Activate());
	}
}
