/*
 * Lets the player warp between two hallway nodes. While this node is visible, a coroutine watches
 * for Fire1, a touch press or the vertical direction toward the destination. If the player is in
 * the trigger, it hides the player, tweens the Player-tagged object to the destination and fades
 * in a warp dummy there. EndTween runs when the move finishes; it restores the player and offers
 * travel back the other way.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class HallwayLink : MonoBehaviour {
	
	public GameObject nodeToTravelTo;
	
	//Player hidden shit for new warp method
	
	private GameObject playerCameraRef;
	private GameObject doorPromptRef;
	private exSpriteFont doorPromptText;
	private GameObject playerShadowRef;
	
	private bool inFrontOfHall = false;
	
	private bool travelDirectionIsForward;
	
	private bool disabling;
	
	private Transform tr;
	
	public void  Awake (){
		tr = transform;
	}
	
	// Use this for initialization
	public IEnumerator  Start (){
		
		yield return new WaitForSeconds(1);

		playerCameraRef = GameObject.FindWithTag("Player");
		playerShadowRef = PlayerController.player.transform.Find("Shadow").gameObject;
		doorPromptRef = PromptInit.doorPromptRef;
		doorPromptText = doorPromptRef.GetComponent<exSpriteFont>();
		
		// A destination with a smaller z counts as forward travel, which maps to the Down
		// direction and the matching travel arrow.
		if( tr.position.z > nodeToTravelTo.transform.position.z) travelDirectionIsForward = true;
		
		// The collider is live only while the node is on screen, in step with OnBecameVisible and
		// OnBecameInvisible.
		collider.enabled = renderer.isVisible;
	}
	
	
	public IEnumerator  Tick (){
		// The loop runs once per frame and ends by itself when the node leaves the screen;
		// OnBecameVisible starts it again.
		while(renderer.isVisible){
			bool checkArrowDirection = false;
			if(travelDirectionIsForward) checkArrowDirection = PlayerController.instance.CheckVerticalAxis("Down");
			else checkArrowDirection = PlayerController.instance.CheckVerticalAxis("Up");
			if(Input.GetButtonDown("Fire1") || checkArrowDirection || FingerHandler_Game.fireOneDown){
				// Requiring the player renderer to be enabled also blocks a second warp while one
				// is running, because StartTween hides it.
				if(inFrontOfHall && Manager.instance.IsUnPauseReleased() && PlayerController.player.renderer.enabled) StartTween();
			}
			
			if(inFrontOfHall) PlayerController.instance.UpdateTravelArrowPosition( tr);
			
			yield return null;
		}
	}
	
	
	
	public void  OnTriggerEnter ( Collider collisionInfo ){
		
		if(collisionInfo.tag == "Player"){
			inFrontOfHall = true;
			
			if(!PlayerController.player) return;
			// Start sets the prompt a second after the load.
			if(PlayerController.player.renderer.enabled && doorPromptRef){
				doorPromptRef.SendMessage("Display", TextManager.GetText("TRAVEL"));
				PlayerController.instance.DisplayTravelArrow(travelDirectionIsForward);
			}
		}
	}
	
	public void  OnTriggerExit ( Collider collisionInfo ){
		if(collisionInfo.tag == "Player"){
			inFrontOfHall = false;
			if(doorPromptRef){
				doorPromptRef.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
				PlayerController.instance.HideTravelArrow(travelDirectionIsForward);
			}
		}
	}
	
	public void  StartTween (){
			
		PlayerController.player.renderer.enabled = false;
		playerShadowRef.renderer.enabled = false;
		PlayerController.instance.PlayerIsHallwayWarping();
		
		doorPromptRef.SendMessage("HideInstant");
		
		//Tween Stuffz
		var xTween = nodeToTravelTo.transform.position.x;
		// Only x and z come from the destination node; the moved object keeps its own height.
		var yTween = playerCameraRef.transform.position.y;
		var destination = new Vector3(xTween, yTween, nodeToTravelTo.transform.position.z);
			iTween.MoveTo(playerCameraRef, new Hashtable { { "position", destination }, { "time", 0.55f }, { "easetype", "easeOutCubic" }, { "oncompletetarget", gameObject }, { "oncomplete", "EndTween" } });
			
			
		//Assign new player warp dummy
		PlayerWarpDummy.playerWarpDummy.transform.position = destination;
		
		// The dummy faces the same way as the player: the sign of its x scale is forced while its
		// size is kept.
		if(PlayerController.isFacingRight){
			float xFacing = Mathf.Abs(PlayerWarpDummy.playerWarpDummySprite.scale.x);
			var currentyFacingRight = PlayerWarpDummy.playerWarpDummySprite.scale;
			currentyFacingRight.x = xFacing;
			
			PlayerWarpDummy.playerWarpDummySprite.scale = currentyFacingRight;
		}else{
			float xFacing2 = Mathf.Abs(PlayerWarpDummy.playerWarpDummySprite.scale.x) * -1;
			var currentyFacingLeft = PlayerWarpDummy.playerWarpDummySprite.scale;
			currentyFacingLeft.x = xFacing2;
			
			PlayerWarpDummy.playerWarpDummySprite.scale = currentyFacingLeft;
		}
		
		
		PlayerWarpDummy.playerWarpDummySprite.color = new Color(1, 1, 1, 0);
 
        // Alpha fades from 0 to 0.8 over 0.45 s after a 0.1 s delay, ending together with the 0.55
        // s move; FadeInDummy applies each step.
        iTween.ValueTo(PlayerWarpDummy.playerWarpDummy, new Hashtable { { "from", new Color(1,1,1,0) }, { "to", new Color(1,1,1,0.8f) }, { "delay", 0.1f }, { "time", 0.45f }, { "easetype", "easeOutCubic" }, { "onupdatetarget", gameObject }, { "onupdate", "FadeInDummy" } });
        PlayerWarpDummy.playerWarpDummy.renderer.enabled = true;
       	PlayerWarpDummy.playerWarpDummyShadow.renderer.enabled = true;
	}
	
	
	public void  FadeInDummy ( Color colorTo ){
		
		PlayerWarpDummy.playerWarpDummySprite.color = colorTo;
		
	}
	
	public void  EndTween (){
		
		PlayerWarpDummy.playerWarpDummy.renderer.enabled = false;
		PlayerWarpDummy.playerWarpDummyShadow.renderer.enabled = false;
		
		PlayerController.player.renderer.enabled = true;
		playerShadowRef.renderer.enabled = true;
		
		// On arrival the player sits in the destination's trigger, so travel is offered again with
		// the arrow reversed. This is skipped inside the final hangar or when the prompt is
		// inactive.
		if(!Manager.insideHangarFinal && doorPromptRef.activeSelf){
			doorPromptRef.SendMessage("Display", TextManager.GetText("TRAVEL"));
			PlayerController.instance.DisplayTravelArrow(!travelDirectionIsForward);
		}
		
		PlayerController.instance.PlayerIsDoneWarping();
	}
	
		public void  OnBecameVisible (){
			collider.enabled = true;
			StartCoroutine(Tick());
		}
		 
		public void  OnBecameInvisible (){
			collider.enabled = false;
		}
}
