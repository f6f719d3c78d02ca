/*
 * Stuns the player on entry while doHarm is set; Hazard clears doHarm after repair.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HazardHarmer : MonoBehaviour {

	public bool doHarm = true;

	public void  OnTriggerEnter ( Collider collisionInfo ){
	
		if ( collisionInfo.gameObject.tag == "Player" && doHarm){
			bool doDamageLeft;
			// True when the player is left of the hazard.
			if ( collisionInfo.gameObject.transform.position.x < transform.position.x ){
				doDamageLeft = true;
			}else{
				doDamageLeft = false;
			}
			collisionInfo.gameObject.SendMessage("stunPlayer",doDamageLeft);
		}
	}

}
