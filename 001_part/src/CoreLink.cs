using UnityEngine;

/// <summary>
/// On CorePathGate's coreLink: once the gate is open, the core is the final switch. The player
/// standing at it is prompted, and Fire2 on desktop, up or the held fire-two button stabilises the
/// power core, once.
/// </summary>
[System.Serializable]
public class CoreLink : MonoBehaviour {

	bool inFrontOfCore;
	bool coreStabilized;

	public virtual void Update (){
		if(!PromptInit.areWeOnMobile && Input.GetButton("Fire2") || (PlayerController.instance.CheckVerticalAxis("Up") || FingerHandler_Game.fireTwoHeld))
			if(inFrontOfCore && !coreStabilized){
				coreStabilized = true;
				PromptInit.itemPromptRef.SendMessage("HideInstant");
				Manager.manager.SendMessage("PowerCoreStablilized");
			}
	}

	public virtual void OnTriggerEnter ( Collider collisionInfo  ){
		if(collisionInfo.tag=="Player" && !coreStabilized){
			inFrontOfCore=true;
			PromptInit.itemPromptRef.SendMessage("Display",TextManager.GetText("PULLSWITCH"));
		}
	}

	public virtual void OnTriggerExit ( Collider collisionInfo  ){
		if(collisionInfo.tag=="Player"){
			inFrontOfCore=false;
			PromptInit.itemPromptRef.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
		}
	}
}
