/*
 * Lets the player, while standing in this door's trigger, open an elevator prompt and then ride up
 * or down one floor. Entering plays a random door sound, hides the player and activates the shared
 * ElevatorPrompt. A later up or down press asks Init to set up the new floor and fades the curtain
 * in, after which EndTween moves the player to that floor's elevator and fades the curtain out.
 * DoDoorMarking separately checks the linked room's contents to mark its door as visited or fully
 * searched.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ElevatorLink: MonoBehaviour {
	
	public GameObject elevatorToTravelTo;
	
	
	private GameObject playerCameraRef;
	private GameObject doorPromptRef;
	private exSpriteFont doorPromptText;
	
	private GameObject playerRef;
	private GameObject curtainRef;
	
	/// <summary>
	/// Set and cleared by the trigger callbacks for the Player tag, and Update reads input only
	/// while it is true.
	/// </summary>
	private bool inFrontOfDoor;
	
	public AudioClip[] doorSounds;

    // These are used to decide when certain music is played.
    public bool canGoToCore = true;
    public Sectors BelongsToSector;
    public Floors BelongsToFloor;
    public bool isCoreRoomDoor;
 
    // Keep track of if the room links to here has been visited.
    private bool hasBeenVisited = false;

    // Has this room been searched (just need to spray out stromethane)
    public GameObject[] roomContents;
    // Different way to see if an elevator room has been explored.
    private bool roomFullySearched = false;
	
	public void Start () 
	{
		playerRef = GameObject.FindWithTag("Player");
		curtainRef = GameObject.FindWithTag("Curtain");
		
		// PromptInit.doorPromptRef must already be set when Start runs, or GetComponent is called
		// on a null reference.
		doorPromptRef = PromptInit.doorPromptRef;
		doorPromptText = doorPromptRef.GetComponent<exSpriteFont>();

	}
	
	public void Update () 
	{
		if (inFrontOfDoor) {
			// While the elevator prompt is open, up and down pick a direction; otherwise Fire1 or
			// up opens the prompt.
			if (ElevatorPrompt.isActive) {
				if (Input.GetKeyDown(KeyCode.UpArrow) || FingerHandler_Game.upDown) {
					
					// Cleared before the ride starts so later frames ignore input until the player
					// enters a trigger again.
					inFrontOfDoor = false;
					Init.init.SendMessage("InitNewFloor", 1);
					StartTween();
							
				} 
				else if (Input.GetKeyDown(KeyCode.DownArrow) || FingerHandler_Game.downDown) {
	                // Going down is refused on perceived floor 1 or lower, which leaves the prompt
	                // open; up has no limit here.
	                if (Init.currentPercievedFloor > 1)
	                {
	                    inFrontOfDoor = false;
	                    Init.init.SendMessage("InitNewFloor", -1);
	                    StartTween();
	                }
					
				}
			}
			else {
				
				if (Input.GetButtonDown("Fire1") || Input.GetKeyDown(KeyCode.UpArrow) || FingerHandler_Game.fireOneDown)
				{
					
					StartCoroutine(EnterElevator());
				}
			}
		}
		
		
	}
	
	
	
	public void OnTriggerEnter(Collider  collisionInfo)
	{

		if (collisionInfo.tag == "Player")
		{
				
			inFrontOfDoor = true;
			if (doorPromptRef) doorPromptRef.SendMessage("Display", TextManager.GetText("ENTER"));
		}
	}
	
	public void OnTriggerExit (Collider collisionInfo)
	{
		if (collisionInfo.tag == "Player")
		{
			
			
			inFrontOfDoor = false;
		
			if (doorPromptRef) doorPromptRef.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
		}
	}
	
	public IEnumerator EnterElevator()
	{
	
		// The integer Random.Range excludes its upper bound, so three clips give index 0, 1 or 2;
		// an empty array would throw.
		PlayerController.player.audio.PlayOneShot(doorSounds[Random.Range(0, doorSounds.Length)], 0.75f);
		playerRef.renderer.enabled = false;
		playerRef.SendMessage("PlayerIsWarping");
		doorPromptRef.SendMessage("HideInstant");
		
		yield return new WaitForSeconds(0.05f);
		
		ElevatorPrompt.elevatorPrompt.SendMessage("Activate");
		
		yield break;
	}
	
	
	
	public void StartTween () 
	{
		ElevatorPrompt.elevatorPrompt.SendMessage("Deactivate");
		
	
		// Fades the curtain to full alpha over a quarter second, then iTween calls EndTween on
		// this object by name, so renaming EndTween breaks the ride.
		iTween.FadeTo(curtainRef, iTween.Hash("alpha", 1, "time", 0.25f, 
									 "easetype", "easeOutCubic", 
			 							"onupdatetarget", gameObject, "onupdate", "myUpdateBS",
			 							"oncompletetarget", gameObject, "oncomplete", "EndTween" ));
	}
	
	public void myUpdateBS () 
	{
			
	}	
	
	public IEnumerator EndTween () 
	{
		
		// Reads the elevator for the perceived floor after InitNewFloor was sent, and places the
		// player offset by -2.6 on z from it.
		playerRef.transform.position = new Vector3(0,0,-2.6f) + Init.elevatorForPercievedFloor.transform.position;
		
		iTween.FadeTo(curtainRef, iTween.Hash("alpha", 0, "time", 1, "easetype", "easeOutCubic"));

		playerRef.renderer.enabled = true;
		
		// PlayerIsDoneWarping is sent 0.05 seconds after the player becomes visible again.
		yield return new WaitForSeconds(0.05f);
		
		playerRef.SendMessage("PlayerIsDoneWarping");
	}

    public void DoDoorMarking()
    {
    
		    // Only doors tagged DoorInRoom are marked; any other door leaves everything unchanged.
		    if (this.gameObject.tag == "DoorInRoom") {

                // Work out if all the searchables have been searched in the room.

                bool tempFullySearched = true;
                // Stops at the first unfinished item. A switch or collectable on an inactive
                // object never counts as unfinished, other tags are skipped, and an empty array
                // leaves the room fully searched.
                for (int i = 0; i < roomContents.Length; i++)
                {
                    GameObject tempObj = roomContents[i];
                    if (tempObj.tag == "Searchable")
                    {
                        // These are just to make my Boolean code neater.
                        Searchable tempSearch = tempObj.GetComponent<Searchable>();
                        if (!tempSearch.searchedFully)
                        {
                            tempFullySearched = false;
                            break;
                        }

                    }
                    if (tempObj.tag == "Switch")
                    {
                        // These are just to keep my Boolean code neater.
                        PartCollect tempPart = tempObj.GetComponent<PartCollect>();
                        if ((!tempPart.switchPulled) && tempObj.activeSelf)
                        {
                            tempFullySearched = false;
                            break;
                        }

                    }
                    if (tempObj.tag == "Collectable")
                    {
                        // These are just to keep my Boolean code neater.
                        CollectableCollect tempColl = tempObj.GetComponent<CollectableCollect>();
                        if ((!tempColl.collected) && tempObj.activeSelf)
                        {
                            tempFullySearched = false;
                            break;
                        }

                    }
                }
                // roomFullySearched is only ever set to true here, never reset, so a room stays
                // marked once finished.
                if (tempFullySearched) roomFullySearched = true;

                // Is this is an explored room, then apply the transparency graphic to it.
                DoorLink tempDoor = elevatorToTravelTo.GetComponent<DoorLink>();
                // Reads a DoorLink component on the target object, and core room doors get no
                // spray graphic.
                if (!tempDoor.isCoreRoomDoor)
                {
                    GameObject myChild = elevatorToTravelTo.transform.Find("VisitSpray").gameObject;
                    exSpriteAnimation refToAnim = myChild.GetComponent<exSpriteAnimation>();
                    if (roomFullySearched) refToAnim.Play("DoorFullyVisited");
                    else refToAnim.Play("DoorVisited");

                    myChild.renderer.enabled = true;
                }
            
            }
    }
	
}
