using UnityEngine;

/// <summary>
/// On CorePathGate's coreLink: once the gate is open, the player standing at the core and pressing
/// Fire1 or up stabilises the power core, once.
/// </summary>
[System.Serializable]
public class CoreLink : MonoBehaviour {

	bool inFrontOfCore;
	bool coreStabilized;

	public virtual void Update (){
		if(inFrontOfCore && !coreStabilized && (Input.GetButton("Fire1") || PlayerController.instance.CheckVerticalAxis("Up"))){
			coreStabilized = true;
			Manager.manager.SendMessage("PowerCoreStablilized");
		}
	}

	public virtual void OnTriggerEnter ( Collider collisionInfo  ){
		if(collisionInfo.tag=="Player") inFrontOfCore=true;
	}

	public virtual void OnTriggerExit ( Collider collisionInfo  ){
		if(collisionInfo.tag=="Player") inFrontOfCore=false;
	}
}
