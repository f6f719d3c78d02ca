/*
 * Moves the player between linked doors. Entering a door's trigger shows the "ENTER" prompt and
 * starts ShowDoorPrompt, which polls input every frame until the player leaves or travels. A press
 * calls StartTween, which plays a random door sound, hides the player and fades the curtain to
 * opaque. iTween then calls EndTween, which marks the destination door's spray, places the player
 * at the destination and fades the curtain back. The collider is enabled only while the door is on
 * screen, and the mini-map icon's visibility depends on GlobalManager.difficultyLevel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
using Extensions = UnityScript.Lang.Extensions;

[Serializable]
public class DoorLink : MonoBehaviour
{
	public GameObject roomToTravelTo;
	private GameObject playerCameraRef;
	private GameObject doorPromptRef;
	private UILabel doorPromptText;
	private GameObject playerRef;
	private GameObject curtainRef;
	/// <summary>
	/// Loop condition for ShowDoorPrompt. It is cleared by OnTriggerExit or when travel starts, and
	/// that ends the coroutine.
	/// </summary>
	private bool inFrontOfDoor;
	public AudioClip[] doorSounds;
	public bool canGoToCore = true;
	public Sectors BelongsToSector;
	public Floors BelongsToFloor;
	public bool isCoreRoomDoor;
	private bool hasBeenVisited;
	public GameObject[] roomContents;
	private bool roomFullySearched;
	public GameObject miniMapIcon;
	public GameObject coreRoomBrackets;
	public GameObject visitSpray;
	/// <summary>
	/// Set when the player enters while already holding Up, so that Up must be released before it
	/// can trigger travel.
	/// </summary>
	private bool waitForRelease;

	public virtual void Start()
	{
		playerRef = GameObject.FindWithTag("Player");
		curtainRef = GameObject.FindWithTag("Curtain");
		doorPromptRef = PromptInit.doorPromptRef;
		doorPromptText = doorPromptRef.GetComponent<UILabel>();
		if (visitSpray != null)
		{
			visitSpray.renderer.enabled = false;
		}
		// The collider starts out matching current visibility. OnBecameVisible and
		// OnBecameInvisible keep it in step after that.
		collider.enabled = renderer.isVisible;
		// At difficulty 1 or higher the icon starts hidden. OnTriggerEnter re-activates it only at
		// exactly 1, so at 2 and above it stays off.
		if (GlobalManager.globalManager != null && GlobalManager.difficultyLevel >= 1)
		{
			miniMapIcon.SetActive(false);
		}
	}

	public virtual IEnumerator ShowDoorPrompt()
	{
		inFrontOfDoor = true;
		while (inFrontOfDoor)
		{
			// While Up is still held, this yields here and again at the loop end, so it waits
			// until Up is released.
			if (waitForRelease && PlayerController.instance.CheckVerticalAxis("Up"))
			{
				yield return null;
			}
			else if (waitForRelease && !PlayerController.instance.CheckVerticalAxis("Up"))
			{
				waitForRelease = false;
			}
			else if (!PromptInit.areWeOnMobile && (Input.GetButtonDown("Fire1") || PlayerController.instance.CheckVerticalAxis("Up")) || FingerHandler_Game.fireOneDown)
			{
				// If IsUnPauseReleased is false the press is ignored and the loop keeps polling.
				if (Manager.instance.IsUnPauseReleased())
				{
					StartTween();
					inFrontOfDoor = false;
				}
			}
			yield return null;
		}
	}

	public virtual void OnTriggerEnter(Collider collisionInfo)
	{
		if (collisionInfo.tag == "Player")
		{
			if (PlayerController.instance.CheckVerticalAxis("Up"))
			{
				waitForRelease = true;
			}
			if (GlobalManager.globalManager != null && GlobalManager.difficultyLevel == 1)
			{
				miniMapIcon.SetActive(true);
			}
			// Each entry starts a new coroutine. The earlier one has already stopped, because exit
			// cleared inFrontOfDoor.
			StartCoroutine(ShowDoorPrompt());
			if (doorPromptRef)
			{
				doorPromptRef.SendMessage("Display", TextManager.GetText("ENTER"));
			}
		}
	}

	public virtual void OnTriggerExit(Collider collisionInfo)
	{
		if (collisionInfo.tag == "Player")
		{
			if (waitForRelease)
			{
				waitForRelease = false;
			}
			inFrontOfDoor = false;
			if (doorPromptRef)
			{
				doorPromptRef.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void StartTween()
	{
		// Random.Range with ints excludes the max, so 3 clips give index 0, 1 or 2.
		PlayerController.player.audio.PlayOneShot(doorSounds[UnityEngine.Random.Range(0, Extensions.get_length(doorSounds))], 0.75f);
		playerRef.renderer.enabled = false;
		playerRef.SendMessage("PlayerIsWarping");
		doorPromptRef.SendMessage("HideInstant");
		// When the 0.25s fade finishes, iTween calls EndTween on this object by name, and it calls
		// myUpdateBS on each update.
		iTween.FadeTo(curtainRef, new Hash
		{
			{ "alpha", 1 },
			{ "time", 0.25f },
			{ "easetype", "easeOutCubic" },
			{ "onupdatetarget", gameObject },
			{ "onupdate", "myUpdateBS" },
			{ "oncompletetarget", gameObject },
			{ "oncomplete", "EndTween" }
		});
	}

	public virtual void myUpdateBS()
	{
	}

	public virtual IEnumerator EndTween()
	{
		// Marking and moving happen while the curtain is fully opaque.
		DoDoorMarking();
		playerRef.SendMessage("AnimateCamera");
		// Example: a destination at (10,2,0) gives (10,2,-2.6), then y is forced to -1.26, giving
		// (10,-1.26,-2.6).
		playerRef.transform.position = new Vector3(0.0f, 0.0f, -2.6f) + roomToTravelTo.transform.position;
		Vector3 position = playerRef.transform.position;
		position.y = -1.26f;
		playerRef.transform.position = position;
		iTween.FadeTo(curtainRef, new Hash
		{
			{ "alpha", 0 },
			{ "time", 1 },
			{ "easetype", "easeOutCubic" }
		});
		playerRef.renderer.enabled = true;
		// After a short wait the prompt is shown again, unless Manager.insideHangarFinal.
		// PlayerIsDoneWarping is sent in both cases.
		yield return new WaitForSeconds(0.05f);
		if (!Manager.insideHangarFinal)
		{
			doorPromptRef.SendMessage("Display", TextManager.GetText("ENTER"));
		}
		playerRef.SendMessage("PlayerIsDoneWarping");
	}

	public virtual void DoDoorMarking()
	{
		// Only DoorInRoom doors mark. Null entries are skipped. The scan stops at the first
		// unsearched Searchable, or at an active unpulled Switch or active uncollected
		// Collectable. Searchables are checked whether active or not.
		if (gameObject.tag == "DoorInRoom")
		{
			bool allSearched = true;
			int i = 0;
			for (; i < Extensions.get_length(roomContents); i++)
			{
				GameObject roomObject = roomContents[i];
				if (roomObject == null)
				{
					continue;
				}
				if (roomObject.tag == "Searchable")
				{
					Searchable searchable = roomObject.GetComponent<Searchable>();
					if (!searchable.searchedFully)
					{
						allSearched = false;
						break;
					}
				}
				if (roomObject.tag == "Switch")
				{
					PartCollect partCollect = roomObject.GetComponent<PartCollect>();
					if (!partCollect.switchPulled && roomObject.activeSelf)
					{
						allSearched = false;
						break;
					}
				}
				if (roomObject.tag == "Collectable")
				{
					CollectableCollect collectable = roomObject.GetComponent<CollectableCollect>();
					if (!collectable.collected && roomObject.activeSelf)
					{
						allSearched = false;
						break;
					}
				}
			}
			if (allSearched)
			{
				// Only ever set to true, so once a room counts as fully searched it stays that
				// way.
				roomFullySearched = true;
			}
			// The destination must carry a DoorLink. Core room doors get no spray, and the others
			// need a child named "VisitSpray".
			DoorLink destinationLink = roomToTravelTo.GetComponent<DoorLink>();
			if (!destinationLink.isCoreRoomDoor)
			{
				GameObject destinationSpray = roomToTravelTo.transform.Find("VisitSpray").gameObject;
				exSpriteAnimation sprayAnimation = destinationSpray.GetComponent<exSpriteAnimation>();
				if (roomFullySearched)
				{
					sprayAnimation.Play("DoorFullyVisited");
				}
				else
				{
					sprayAnimation.Play("DoorVisited");
				}
				destinationSpray.renderer.enabled = true;
			}
		}
	}

	public virtual void ShowMiniMapIcon()
	{
		// Icons deactivated by difficulty never get their renderer enabled.
		if (miniMapIcon.activeSelf)
		{
			miniMapIcon.renderer.enabled = true;
		}
	}

	public virtual void ShowCoreRoomBrackets()
	{
		if (coreRoomBrackets != null)
		{
			coreRoomBrackets.SendMessage("DisplayBrackets");
		}
	}

	public virtual void OnBecameVisible()
	{
		collider.enabled = true;
	}

	public virtual void OnBecameInvisible()
	{
		collider.enabled = false;
	}

	public virtual void Main()
	{
	}
}
