/*
 * Sets the player's PlayerController.playerIsInRoom flag while a collider tagged "Player" is
 * inside this trigger, and clears it when that collider leaves.
 */
using UnityEngine;

public class IsPlayerInRoom : MonoBehaviour
{

	private GameObject playerRef;
	public PlayerController pcScript; // used in checkMini map


	public void Start(){
		// PlayerController.player must already be set when Start runs, because GetComponent is
		// called on it.
		playerRef = PlayerController.player;
		pcScript = playerRef.GetComponent<PlayerController>();
	}
	public void OnTriggerEnter (Collider collisionInfo){
		if(collisionInfo.tag =="Player"){
			pcScript.playerIsInRoom = true;
		}
	}
	
	
	public void OnTriggerExit (Collider collisionInfo){
		if(collisionInfo.tag =="Player"){
			pcScript.playerIsInRoom = false;
		}
	}
}
