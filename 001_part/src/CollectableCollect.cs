/*
 * Lets the player pick up a collectable once while standing in its trigger. Entering shows a
 * prompt; the collect input then hides the child renderers, sends CollectableFound to the manager
 * and sets collected so it cannot repeat. PlayerController.inFrontOfCollectable is a static flag
 * shared with the player code, cleared on exit and on collecting.
 */
using UnityEngine;

public class CollectableCollect : MonoBehaviour
{
	
	
	GameObject PromptRef;

	void Start ()
	{
		playerRef = GameObject.FindWithTag ("Player");
		PromptRef = PromptInit.itemPromptRef;
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		// Desktop buttons are read only off mobile; on mobile FingerHandler_Game.fireTwoDown
		// serves instead.
		if ((PromptInit.areWeOnMobile == false && (Input.GetButtonDown ("Fire2") || Input.GetKeyDown (KeyCode.UpArrow))) || FingerHandler_Game.fireTwoDown == true) {
			if (inFrontOfObj == true) {
				if (collected == false) 
					Collect ();
			}
		}
	}
	
	//information about whether player is close enough
	GameObject playerRef;
	
	bool inFrontOfObj;
	
	public void OnTriggerEnter (Collider collisionInfo)
	{
		if (collisionInfo.tag == "Player" && collected == false) {
			inFrontOfObj = true;	
			
			PlayerController.inFrontOfCollectable = true;
			// No prompt appears while the player's renderer is off.
			if (playerRef.renderer.enabled == true) {
				EnablePrompt ();
			}
		}
	}
	
	public void OnTriggerExit (Collider collisionInfo)
	{
		if (collisionInfo.tag == "Player") {
			PlayerController.inFrontOfCollectable = false;
			inFrontOfObj = false;
			PromptRef.SendMessage ("Hide", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public void EnablePrompt ()
	{
		PromptRef.SendMessage ("Display", TextManager.GetText ("COLLECT"));	
	}


	public bool collected = false;
	
	public void Collect ()
	{
		inFrontOfObj = false;
		PlayerController.inFrontOfCollectable = false;
	
		Component[] targetsChild = this.GetComponentsInChildren (typeof(Renderer));
		foreach (Renderer widget in targetsChild) {
			widget.enabled = false;
		}

		Manager.manager.SendMessage ("CollectableFound");

		PromptRef.SendMessage ("HideInstant");
		collected = true;
		
	}

    public bool belongsToASector = false;
	public Sectors BelongsToSector;
	public Floors BelongsToFloor;
	
	
	void OnBecameVisible ()
	{
		// The collider is on only while some camera sees the object, so the trigger cannot fire
		// off screen.
		collider.enabled = true;
	}

	void OnBecameInvisible ()
	{
		collider.enabled = false;
	}

    public void Main() { }
}
