/*
 * Ends the tutorial through a door. The player's presence in the trigger sets a flag and shows the
 * "ENTER" prompt, and Update polls input while the flag is set. A press plays a random door sound,
 * hides the player, fades the curtain, hides the UI curtain and calls RecordFlurry.EndTutorial.
 * When the fade completes, iTween calls EndTween, which waits and then loads the "Prelude" scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;
using Extensions = UnityScript.Lang.Extensions;

[Serializable]
public class DoorTutorialEnd : MonoBehaviour
{
	private GameObject playerCameraRef;
	private GameObject doorPromptRef;
	private GameObject playerRef;
	private GameObject curtainRef;
	/// <summary>
	/// Set by OnTriggerEnter and cleared by OnTriggerExit or on a press.
	/// </summary>
	private bool inFrontOfDoor;
	public AudioClip[] doorSounds;

	public virtual void Start()
	{
		playerRef = GameObject.FindWithTag("Player");
		curtainRef = GameObject.FindWithTag("Curtain");
		doorPromptRef = PromptInit.doorPromptRef;
	}

	public virtual void Update()
	{
		// The input rule matches DoorLink: fireOneDown counts on any platform, and nothing fires
		// while IsUnPauseReleased is false.
		if (inFrontOfDoor && (!PromptInit.areWeOnMobile && (Input.GetButtonDown("Fire1") || PlayerController.instance.CheckVerticalAxis("Up")) || FingerHandler_Game.fireOneDown) && Manager.instance.IsUnPauseReleased())
		{
			// The flag is cleared before StartTween so later frames cannot start a second tween.
			inFrontOfDoor = false;
			StartTween();
		}
	}

	public virtual void OnTriggerEnter(Collider collisionInfo)
	{
		if (collisionInfo.tag == "Player")
		{
			inFrontOfDoor = true;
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
			inFrontOfDoor = false;
			if (doorPromptRef)
			{
				doorPromptRef.SendMessage("Hide", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	public virtual void StartTween()
	{
		PlayerController.player.audio.PlayOneShot(doorSounds[UnityEngine.Random.Range(0, Extensions.get_length(doorSounds))], 0.75f);
		playerRef.renderer.enabled = false;
		playerRef.SendMessage("PlayerIsWarping");
		doorPromptRef.SendMessage("HideInstant");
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
		CurtainUIGameStart.UICurtain.SendMessage("Hide");
		RecordFlurry.EndTutorial();
	}

	public virtual void myUpdateBS()
	{
	}

	public virtual IEnumerator EndTween()
	{
		// Runs 0.25s after the press, when the fade ends, so the scene loads about 2.75s after the
		// press.
		yield return new WaitForSeconds(2.5f);
		Application.LoadLevel("Prelude");
	}

	public virtual void Main()
	{
	}
}
