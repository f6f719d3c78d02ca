/*
 * Outside debug mode, destroys or deactivates its object, as deleteObject chooses. Nothing happens
 * if there is no global manager.
 */
using UnityEngine;

[System.Serializable]
public class NoDebugDisabler : MonoBehaviour {
	public bool deleteObject;
	  public virtual void Start(){
    	
		if(GlobalManager.globalManager != null && GlobalManager.debugMode == false){
			if(deleteObject == true){
				Destroy(gameObject);
			} else {
				gameObject.SetActive(false);
			}
		}
	}

	
}
