/*
 * Lets the player pull a switch to collect a part. Trigger enter and exit track whether the player
 * is standing at it and show or hide the item prompt. Update starts CollectPart when the collect
 * input is held there. That sends the pull, found and stabilized messages and then sets
 * switchPulled, which blocks any repeat.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PartCollect : MonoBehaviour {
	
	GameObject PromptRef;
	GameObject playerRef;
	bool inFrontOfPart;
	public bool switchPulled;

	Transform spotlight;
	
	
	public virtual void Start (){ 
	
		playerRef = GameObject.FindWithTag("Player");
		// Reads the prompt PromptInit chose in its Awake, which has run by the time Start is
		// called.
		PromptRef = PromptInit.itemPromptRef;
		spotlight = transform.Find("Spotlight");
	}
	
	public virtual void Update (){ 
		
		// && binds tighter than ||, so the "Fire2" button counts only off mobile, while up on the
		// vertical axis or the held second fire button count on any platform.
		if(!PromptInit.areWeOnMobile && Input.GetButton("Fire2") || (PlayerController.instance.CheckVerticalAxis("Up") || FingerHandler_Game.fireTwoHeld))
			if(inFrontOfPart && !switchPulled)
				StartCoroutine(CollectPart());
		
	}
	
	public virtual void OnTriggerEnter ( Collider collisionInfo  ){ 
		if(collisionInfo.tag=="Player" && !switchPulled){
			inFrontOfPart=true;
			
			if(playerRef.renderer.enabled) PromptRef.SendMessage("Display",TextManager.GetText("PULLSWITCH"));
		}
	} 
	
	public virtual void OnTriggerExit ( Collider collisionInfo  ){ 
		if(collisionInfo.tag=="Player"){ 
			inFrontOfPart=false; 
			PromptRef.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
		} 
	}
	
	/// <summary>
	/// All steps before the wait run in the same frame StartCoroutine is called, so switchPulled is
	/// already true by the next Update.
	/// </summary>
	public virtual IEnumerator CollectPart (){

		
		
		playerRef.SendMessage("PullSwitch");
		
		inFrontOfPart = false;
		Manager.manager.SendMessage("PartFound");
		gameObject.SendMessage("Stabilized");
		
		PromptRef.SendMessage("HideInstant");
		
		switchPulled = true;
		yield return new WaitForSeconds(.7f);
		
	}
	
}
