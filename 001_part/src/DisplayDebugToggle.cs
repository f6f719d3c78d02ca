/*
 * A touch switches between the main menu and a debug menu. The whole toggle is disabled unless
 * GlobalManager.debugMode is on. The debug menu starts hidden.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class DisplayDebugToggle : MonoBehaviour {
	public GameObject DebugMenu;
	public GameObject MainMenu;
	private bool showMenu = false;
	
	  public virtual void Start(){
		DebugMenu.SetActive(false);
		if(GlobalManager.debugMode == false){
			gameObject.SetActive(false);
		}
	}
	
	public virtual IEnumerator Activate(){
		if(showMenu){
			showMenu = false;
			DebugMenu.SetActive(false);
			MainMenu.SetActive(true);

		} else {
			showMenu = true;
			MainMenu.SetActive(false);
			DebugMenu.SetActive(true);
			// Opening the menu tilts it by -45 degrees and restores it after 0.05 seconds, so its
			// net rotation is zero.
			DebugMenu.transform.Rotate(-45,0,0);
			yield return new WaitForSeconds(0.05f);
			DebugMenu.transform.Rotate(45,0,0);
		}
	}
	
	    public virtual void FingerBegin (Touch touchObj){
		StartCoroutine(Activate());
	}
}
