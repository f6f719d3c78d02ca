/*
 * Runs a repairable hazard. When the player stands in its trigger holding a defense item, pressing
 * Fire2 consumes the item, plays repair effects and switches off its harm components and collider.
 * Trigger callbacks set inFrontOfHazard and the shared PlayerController flag, while Tick, started
 * each time the renderer becomes visible, polls input every frame and starts DestroyHazard. While
 * the player is also at a searchable or collectable, the prompt is held back and shown only once
 * they leave, and a fresh Fire2 release is needed first. AccumulateButtonHold is a separate
 * hold-to-jump path that leaps the player past the hazard.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using Boo.Lang.Runtime;
using System.Collections.Generic;

[System.Serializable]
public class Hazard : MonoBehaviour {

	private GameObject itemPromptRef;
 	private exSpriteFont itemPromptText;
 	private bool inFrontOfHazard;
	
	public AudioClip fixHazardSFX;
	public GameObject fixHazardFX;
	private HazardHarmer hazardHarmer;
	private HazardToxicHarmer hazardToxicHarmer;

	public bool hazardEnabled = true;
	public GameObject hazardAnimChild;
	public GameObject hazardAnimChildDupe;
	public GameObject hazardAudio;
	public GameObject fixAnimChild;
	public GameObject postFixFX;

	private float buttonHoldAmount;
	private float buttonHoldStartTime;
	/// <summary>
	/// Seconds Fire2 must be held before the jump fires.
	/// </summary>
	private float buttonHoldRequired = 1.0f;
	private bool buttonHeldSuccessful;

 	public bool cannotBeJumped;

	/// <summary>
	/// True while the prompt is deferred because the player is also at a searchable or collectable.
	/// </summary>
	private bool watchingSearchable;
	/// <summary>
	/// Blocks repair until Fire2 is released, so the press used on the searchable cannot also
	/// repair.
	/// </summary>
	private bool waitForButtonRelease;
	public GameObject miniMapIcon;

	// Use this for initialization
	public void Start () {
 
  		itemPromptRef =  PromptInit.itemPromptRef ;
  		itemPromptText =  itemPromptRef.GetComponent<exSpriteFont>();
  		hazardHarmer = GetComponentInChildren<HazardHarmer>();
  		hazardToxicHarmer = GetComponentInChildren<HazardToxicHarmer>();
		
  		hazardAnimChild.SetActive(renderer.isVisible);
  		fixAnimChild.SetActive(false);
  		postFixFX.SetActive(false);
		
		if (GlobalManager.globalManager != null){
  			if (GlobalManager.difficultyLevel >= 1){
				miniMapIcon.SetActive(false);
			}
		}

		// Unity fires visibility callbacks only on a change, so a hazard that starts offscreen
		// turns off its animation and audio here.
		if (!gameObject.renderer.isVisible){
			OnBecameInvisible();
		}
	}
	
 
 
	/// <summary>
	/// The loop ends as soon as the renderer is offscreen, and OnBecameVisible starts it again.
	/// </summary>
	public IEnumerator  Tick (){
 		while (renderer.isVisible){
	 		if (watchingSearchable){
	 			if (!PlayerController.inFrontOfSearchable && !PlayerController.inFrontOfCollectable){
	 				watchingSearchable = false;
	 				if (inFrontOfHazard){
	 					// The player has left the searchable but is still here, so the button must
	 					// come up before a press counts.
	 					waitForButtonRelease = true;
 				    	EnablePrompt();
	 				}
	 			}
	 		}
	 		if (Input.GetButtonUp("Fire2") || FingerHandler_Game.fireTwoRelease){
	 			if (waitForButtonRelease){
	 				waitForButtonRelease = false;
	 			}
	 		}
 			if (RuntimeServices.ToBool(Manager.defenseAvailable)){
				if (inFrontOfHazard && hazardEnabled && !PlayerController.inFrontOfCollectable && !waitForButtonRelease){
					// Keyboard or controller input counts only off mobile; on mobile the touch
					// handler's flag is used instead.
					if ((Input.GetButtonDown("Fire2") && !PromptInit.areWeOnMobile) || FingerHandler_Game.fireTwoDown){
						StartCoroutine(DestroyHazard());
					}
				}
			}
			yield return null;
		}
	}
	

	 
	public void AccumulateButtonHold () {
		
		// The flag latches, so after one jump, further calls return at once.
		if (buttonHeldSuccessful) return;
		
		// On the first call it records the start time and moves off zero, so later calls measure
		// elapsed time.
		if (buttonHoldAmount == 0){
			buttonHoldStartTime = Time.time;
			buttonHoldAmount = 0.001f;
			PlayerController.instance.FaceHazard(transform.position);
		}else{
			buttonHoldAmount = Time.time - buttonHoldStartTime;
		}

		if (buttonHoldAmount > buttonHoldRequired && !buttonHeldSuccessful){
	
			buttonHeldSuccessful = true;
			Vector3 jumpToLoc = DetermineJumpToPosition();
			PlayerController.instance.DoHazardJump(jumpToLoc);
			if (itemPromptRef)itemPromptRef.SendMessage("Hide",SendMessageOptions.DontRequireReceiver);
 
		}else{
			// Progress is sent as a fraction of the required hold, e.g. 0.5 s held gives 0.5.
			float clampHoldAmount = buttonHoldAmount/buttonHoldRequired;
			PlayerController.instance.ReadyHazardJump(clampHoldAmount);
		}
	}


 	/// <summary>
 	/// Keeps the player's y and z and lands 3 units beyond the hazard on the far side, e.g. player
 	/// x 10 with hazard x 12 gives 15.
 	/// </summary>
 	public Vector3 DetermineJumpToPosition () {
 		Vector3 jumpPos = PlayerController.player.transform.position;
 		if (PlayerController.player.transform.position.x < transform.position.x){
  			jumpPos.x = transform.position.x + 3;
 		}else{
 			jumpPos.x = transform.position.x - 3;
 		}
 		return jumpPos;
	}
	
	
	
	public IEnumerator  DestroyHazard (){
		
 		AudioSource.PlayClipAtPoint(fixHazardSFX, transform.position, 0.55f);
		PlayerController.instance.FaceHazard(transform.position);
 		PlayerController.instance.UseRepairStart();
      	// Cleared before the 0.2 s wait, so Tick and the trigger handlers cannot start a second
      	// repair or prompt meanwhile.
      	hazardEnabled = false;

 		yield return new WaitForSeconds(0.2f);
 		Manager.manager.SendMessage("RemoveDefenseItem");
 		itemPromptRef.SendMessage("HideInstant");
		inFrontOfHazard = false;
 		PlayerController.inFrontOfHazard = false;
        Instantiate(fixHazardFX, transform.position, Quaternion.Euler(new Vector3(-90,0,0)));
		
		
		// Fades the fire alpha from 1 to 0 over 0.15 s through FadeOutFire, then
		// FadeOutFireComplete turns it off.
		iTween.ValueTo(gameObject, iTween.Hash("from",1,"to",0,"time",0.15f,"onupdatetarget",gameObject,"onupdate","FadeOutFire","oncompletetarget",gameObject,"oncomplete","FadeOutFireComplete"));
		fixAnimChild.SetActive(true);
   	 	postFixFX.SetActive(true);
		hazardAnimChildDupe.GetComponent<exSprite>().enabled = false;
		hazardAnimChildDupe.GetComponent<exSpriteAnimation>().enabled = false;
		hazardAnimChildDupe.renderer.enabled = false;

 		// The steam on fixAnimChild fades over 4 s in the same way.
 		iTween.ValueTo(gameObject, iTween.Hash("delay",0, "from",1,"to",0,"time",4,"onupdatetarget",gameObject,"onupdate","FadeOutSteam","oncompletetarget",gameObject,"oncomplete","FadeOutSteamComplete"));
		hazardAudio.audio.Stop();

		if (hazardToxicHarmer)hazardToxicHarmer.doHarm = false;
		if (hazardHarmer)hazardHarmer.doHarm = false;
		// With the collider off, no further trigger callbacks reach this hazard.
		gameObject.collider.enabled = false;
	}
	
	/// <summary>
	/// Sets the alpha of hazardAnimChild's sprite to the tweened value.
	/// </summary>
	public void  FadeOutFire ( float val  ){
		exSprite fixAnimSprite = hazardAnimChild.GetComponent<exSprite>();
		Color fixAnimColor = fixAnimSprite.color;
		fixAnimColor.a = val;
		fixAnimSprite.color = fixAnimColor;
	}

	public void  FadeOutFireComplete (  ){
		exSprite fixAnimSprite = hazardAnimChild.GetComponent<exSprite>();
		fixAnimSprite.enabled = false;
		exSpriteAnimation fixAnimSpriteAnim = hazardAnimChild.GetComponent<exSpriteAnimation>();
		fixAnimSpriteAnim.enabled = false;
	}


	public void  FadeOutSteam ( float val  ){
		exSprite fixAnimSprite = fixAnimChild.GetComponent<exSprite>();
		Color fixAnimColor = fixAnimSprite.color;
		fixAnimColor.a = val;
		fixAnimSprite.color = fixAnimColor;
	}


	public void  FadeOutSteamComplete (  ){
		
		exSprite fixAnimSprite = fixAnimChild.GetComponent<exSprite>();
		fixAnimSprite.enabled = false;
		
		exSpriteAnimation fixAnimSpriteAnim = fixAnimChild.GetComponent<exSpriteAnimation>();
		fixAnimSpriteAnim.enabled = false;
	}

 
	
	// ==================   ENABLE DISABLE HITBOX =================
	


	public IEnumerator  OnTriggerEnter ( Collider collisionInfo ){
		// The inFrontOfHazard guard keeps repeated entries from running this twice.
		if (collisionInfo.tag == "Player"){
			if (!inFrontOfHazard){
				if (hazardEnabled){
					inFrontOfHazard = true;
					PlayerController.inFrontOfHazard = true;
					yield return new WaitForSeconds(0.1f);

					// After 0.1 s the prompt is deferred if the player is at a searchable without
					// a defense item, or at any collectable; otherwise it shows.
					if ( (PlayerController.inFrontOfSearchable && !RuntimeServices.ToBool(Manager.defenseAvailable)) || PlayerController.inFrontOfCollectable ){
	 					watchingSearchable = true;
	 				}else{
						EnablePrompt();
					}
				}
			}
		}
 	}
 
	public void  OnTriggerStay ( Collider collisionInfo ){
		// Acts only while the player is at a searchable or collectable and not already being
		// watched, rechecking each physics step.
		if (collisionInfo.tag == "Player" && hazardEnabled && PlayerController.inFrontOfSearchable && !watchingSearchable  ||
		collisionInfo.tag == "Player" && hazardEnabled && PlayerController.inFrontOfCollectable && !watchingSearchable ){
		 	if ( (PlayerController.inFrontOfSearchable && !RuntimeServices.ToBool(Manager.defenseAvailable)) || PlayerController.inFrontOfCollectable ){
	 			watchingSearchable = true;
	 		}else{
				EnablePrompt();
			}
		}
 	}
 	
 	
 	
	/// <summary>
	/// Clears both the local and the shared flag so Tick and the player stop treating the hazard as
	/// reachable.
	/// </summary>
	public void OnTriggerExit ( Collider collisionInfo ){
  		if (collisionInfo.tag == "Player"){
  		
    		if (itemPromptRef)itemPromptRef.SendMessage("Hide",SendMessageOptions.DontRequireReceiver);
			inFrontOfHazard = false;
 			PlayerController.inFrontOfHazard = false;
 			
  		}
 	}


	public void  EnablePrompt (  ){
		// Without a defense item no prompt appears.
		if (RuntimeServices.ToBool(Manager.defenseAvailable)){
	 		itemPromptRef.SendMessage("Display",TextManager.GetText("USEREPAIR"));
		}
 	}
 	
 	
	public void OnBecameVisible() {


  		hazardAnimChild.SetActive(true);
  		
  		// A repaired hazard keeps its audio off when it comes back into view.
  		if (hazardEnabled){
 			hazardAudio.SetActive(true);
 		}
     	StartCoroutine(Tick());
     	

 	}
 
	public void OnBecameInvisible() {

  		
  		hazardAnimChild.SetActive(false);
  		
  		if (hazardEnabled){
 			hazardAudio.SetActive(false);
 		}
 		
 	}
 
 }
