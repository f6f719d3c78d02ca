/*
 * When the player enters this trigger with partsCollected equal to partsRequired, it opens the
 * core gate, hides the prompt, notifies the manager and disables the DoorLink on this same object,
 * which must have one.
 */
using UnityEngine;

[System.Serializable]
public class HangarCheck : MonoBehaviour {

	private GameObject doorPromptRef;
	public GameObject coreGateRef;
	
	// Use this for initialization
	public void  Start (){
		doorPromptRef = PromptInit.doorPromptRef;
	}
	
	public void  OnTriggerEnter ( Collider collisionInfo ){
		
		if(collisionInfo.tag == "Player" && Manager.partsCollected == Manager.partsRequired){
			coreGateRef.SendMessage("OpenGate");
			doorPromptRef.SendMessage("HideInstant");
				Manager.manager.SendMessage("InHangarAreAllItemsFound");
				DoorLink doorLink = gameObject.GetComponent<DoorLink>();
				doorLink.enabled = false;
		}
		
	}
}
