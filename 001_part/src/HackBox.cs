/*
 * Shows a hack prompt while the Player-tagged collider is inside this trigger and hides it when
 * the player leaves. While the player is inside, Fire1, the up arrow or a touch press sends
 * PlayerIsHacking true to the player, and EndHack sends false. The collider is enabled only while
 * the box is on screen.
 */
using UnityEngine;

[System.Serializable]
public class HackBox : MonoBehaviour {

	private bool inFrontOfBox;
	
	private GameObject doorPromptRef;
	private exSpriteFont doorPromptText;
	
	private GameObject playerRef;
	
	public void  Start (){
		playerRef = GameObject.FindWithTag("Player");
		doorPromptRef = PromptInit.doorPromptRef;
		doorPromptText = doorPromptRef.GetComponent<exSpriteFont>();
		
	}
	
	public void  Update (){
		if(inFrontOfBox){
			
			if(Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.UpArrow) || FingerHandler_Game.fireOneDown){
				ActivateHack();
				// The flag is cleared right after activating, so further presses do nothing until
				// the player leaves and re-enters the trigger.
				inFrontOfBox = false;
			}
			
		}
		
	}
	
	public void  OnTriggerEnter ( Collider collisionInfo ){
		
		if(collisionInfo.tag == "Player"){
			inFrontOfBox = true;
			doorPromptRef.SendMessage("Display", TextManager.GetText("HACK"));
		}
	}
	
	public void  OnTriggerExit ( Collider collisionInfo ){
		if(collisionInfo.tag == "Player"){
			inFrontOfBox = false;
			doorPromptRef.SendMessage("Hide");
		}
	}
	
	public void  ActivateHack (){
		playerRef.SendMessage("PlayerIsHacking", true);
		doorPromptRef.SendMessage("Hide");
	}
	
	public void  EndHack (){
		playerRef.SendMessage("PlayerIsHacking", false);
	}
	
	public void  OnBecameVisible (){
		collider.enabled = true;
	}
	
	public void  OnBecameInvisible (){
		collider.enabled = false;
	}
	
}
