/*
 * A two-state switch that toggles when Fire1 is pressed while an object named HackCursor is inside
 * its trigger, or when a finger drags far enough sideways. Each toggle plays the left or right
 * animation, flips switchedLeft and has the static hack manager object recompute its levels. The
 * manager counts a switch as on when switchedLeft is false.
 */
using UnityEngine;

[System.Serializable]
public class HackBoxCircuitSwitch : MonoBehaviour {

	public bool switchedLeft = true;
	
	public bool inFrontOfSwitch;
	
	public bool switchThrown;
	
	private Vector2 initFingerPos;
	private Vector2 currentFingerPos;
	private float distanceDifference;
	private float distanceThres = 40;
	
	// Use this for initialization
	public void  Start (){
	}
	
	// Update is called once per frame
	public void  Update (){
		if(inFrontOfSwitch){
			if(Input.GetButtonDown("Fire1")){
				ToggleSwitch();
			}
		}

	}
	
	public void  OnTriggerEnter ( Collider collisionInfo ){
		
		if(collisionInfo.gameObject.name == "HackCursor"){
			
			inFrontOfSwitch = true;
		}
	}
	
	public void  OnTriggerExit ( Collider collisionInfo ){
		if(collisionInfo.gameObject.name == "HackCursor"){
			
			inFrontOfSwitch = false;
		}
	}
	
	public void  ToggleSwitch (){
	
		if(switchedLeft){
			animation.Play("right");
			switchedLeft = false;
		}else{
			animation.Play("left");
			switchedLeft = true;
		}
		
		switchThrown = true;
		
		HackBoxManager.hackManagerObj.SendMessage("RecalculateLevels");
		
	}
	
	public void  CheckDistance (){
	
		distanceDifference = currentFingerPos.x - initFingerPos.x;
		
			
		// A drag must pass 40 along x. From x 100 to 150 gives 50, which throws a left switch to
		// the right; from 150 to 100 gives -50, which throws a right switch to the left.
		// switchThrown then blocks further toggles until the finger ends or is cancelled, so one
		// drag flips the switch at most once.
		if(distanceDifference > distanceThres && switchThrown == false && switchedLeft == true) ToggleSwitch();
		else if(distanceDifference < (distanceThres * -1) && switchThrown == false && switchedLeft == false) ToggleSwitch();
			
	}
	
	public void  FingerBegin ( Touch touchObj ){
		initFingerPos = touchObj.position;
	
	}
	
	public void  FingerMove ( Touch touchObj ){
	
		currentFingerPos = touchObj.position;
		
		CheckDistance();
		
	}
	
	public void  FingerEnd ( object touchObj ){
	
		switchThrown = false;
	
	}


	public void  FingerCancel ( object touchObj ){
		
		switchThrown = false;
	
	}
}
