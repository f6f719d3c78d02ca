/*
 * Builds toxicity while the player is inside the trigger and stuns them on exit.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HazardToxicHarmer : MonoBehaviour {

	public bool doHarm = true;

	private float timeEntered;
	private float timeRequiredToStun = 2.0f;
	private bool doStun = false;

	public void  OnTriggerEnter ( Collider collisionInfo ){
	
		if ( collisionInfo.gameObject.tag == "Player" && doHarm){
 			// Adds 0.1 toxicity on each call until exit or until doHarm is cleared.
 			InvokeRepeating("AddToxicity",0f,0.01f);
 			timeEntered = Time.time;
 		}
	}


	public void  OnTriggerStay ( Collider collisionInfo ){
	
		if ( collisionInfo.gameObject.tag == "Player" && doHarm){
 			ToxicCounter.toxicCounter.SendMessage("DisplayToxicCounter");
 			doStun = true;
 		}
 		
	}



	public void  OnTriggerExit ( Collider collisionInfo ){
	
		if ( collisionInfo.gameObject.tag == "Player" && doHarm){

			float timeTakenToExit = Time.time - timeEntered;
			// A stun needs at least one stay callback and more than 0.25 s inside.
			if (doStun && timeTakenToExit > 0.25f){
 				collisionInfo.gameObject.SendMessage("toxicStunPlayer");
 			}

 			CancelInvoke("AddToxicity");
 		}
	}

	public void  AddToxicity (){
		PlayerController.instance.AddToxicity(0.1f);
		// Lets a hazard repaired while the player is inside stop the repeating call.
		if (!doHarm)CancelInvoke("AddToxicity");
 	}
}
