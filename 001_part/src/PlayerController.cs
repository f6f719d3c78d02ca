using UnityEngine;
using System.Collections;

/// <summary>
/// The player, on the object tagged Player: walks left and right, faces the way it walks and is
/// held still while warping, hacking, searching, jumping or playing a timed clip (switch pull,
/// repair, stun). Its sprite clips play through exSpriteAnimation; facing flips the exSprite.
/// </summary>
[System.Serializable]
public class PlayerController : MonoBehaviour {

	[System.NonSerialized]
	public static GameObject player;
	[System.NonSerialized]
	public static PlayerController instance;
	[System.NonSerialized]
	public static bool inFrontOfSearchable;
	[System.NonSerialized]
	public static bool inFrontOfHazard;
	[System.NonSerialized]
	public static bool inFrontOfCollectable;
	[System.NonSerialized]
	public static float playerToxicity;
	[System.NonSerialized]
	public static int timesStunned;
	// ToxicCounter.DecideToxicFate kills the player when the toxicity is above this at the end.
	[System.NonSerialized]
	public static float lethalToxicityAmount = 30;
	[System.NonSerialized]
	public static bool isFacingRight = true;

	public bool playerIsInRoom;

	public float walkSpeed = 5;
	public float axisThreshold = 0.5f;
	public float knockBackDistance = 2;
	public float stunTime = 1;
	public float pullSwitchTime = 0.7f;
	public float repairTime = 0.6f;
	public float jumpTime = 0.5f;
	public string idleClip = "Idle", walkClip = "Walk", searchClip = "Search", pullSwitchClip = "PullSwitch",
		repairClip = "UseRepair", stunClip = "Stunned", jumpClip = "Jump";
	// The meter's x scale shows the search or jump charge fraction.
	public Transform searchMeter;
	// Forward travel (to a lower z) is the Down arrow, back travel the Up arrow.
	public GameObject travelArrowForward;
	public GameObject travelArrowBack;

	private exSprite sprite;
	private exSpriteAnimation spriteAnim;
	private string currentClip;
	private bool warping;
	private bool hacking;
	private bool searching;
	private bool jumping;
	private bool charging;
	private float heldUntil;

	public void Awake () {
		instance = this;
		player = gameObject;
		inFrontOfSearchable = inFrontOfHazard = inFrontOfCollectable = false;
		playerToxicity = 0;
		timesStunned = 0;
		sprite = GetComponent<exSprite>();
		spriteAnim = GetComponent<exSpriteAnimation>();
		isFacingRight = sprite.scale.x >= 0;
	}

	public bool CanMove () {
		return !warping && !hacking && !searching && !jumping && Time.time >= heldUntil;
	}

	public void Update () {
		if (!CanMove()) return;
		float h = FingerHandler_Game.horizontalAxis != 0 ? FingerHandler_Game.horizontalAxis : Input.GetAxis("Horizontal");
		if (h != 0){
			Face(h > 0);
			Vector3 pos = transform.position;
			pos.x += h * walkSpeed * Time.deltaTime;
			transform.position = pos;
			playAnimation(walkClip);
		}else{
			playAnimation(idleClip);
		}
	}

	public void Face (bool right) {
		isFacingRight = right;
		var scale = sprite.scale;
		scale.x = Mathf.Abs(scale.x) * (right ? 1 : -1);
		sprite.scale = scale;
	}

	public bool CheckVerticalAxis (string direction) {
		if (direction == "Up") return Input.GetAxis("Vertical") > axisThreshold || FingerHandler_Game.upDown;
		if (direction == "Down") return Input.GetAxis("Vertical") < -axisThreshold || FingerHandler_Game.downDown;
		return false;
	}

	/// <summary>
	/// Plays a clip only when it differs from the one playing, so it is not restarted each frame.
	/// </summary>
	public void playAnimation (string clip) {
		if (currentClip == clip) return;
		currentClip = clip;
		spriteAnim.Play(clip);
	}

	// ================== WARPING, HACKING, SWITCHES =================

	public void PlayerIsWarping () { warping = true; }

	public void PlayerIsHallwayWarping () { warping = true; }

	public void PlayerIsDoneWarping () { warping = false; }

	public void PlayerIsHacking (bool isHacking) { hacking = isHacking; }

	/// <summary>
	/// Plays the main camera's arrival animation after a door, where the camera has one.
	/// </summary>
	public void AnimateCamera () {
		Animation camAnim = Camera.main.animation;
		if (camAnim) camAnim.Play();
	}

	public void PullSwitch () { Hold(pullSwitchClip, pullSwitchTime); }

	private void Hold (string clip, float time) {
		heldUntil = Time.time + time;
		playAnimation(clip);
	}

	// ================== SEARCHING =================

	/// <summary>
	/// Plays the search clip for as long as the search lasts, then goes back to idle.
	/// </summary>
	public IEnumerator DoSearch () {
		searching = true;
		playAnimation(searchClip);
		while (searching) yield return null;
		playAnimation(idleClip);
	}

	public void EndSearch () {
		searching = false;
		ResetSearchBar();
	}

	public void UpdateSearchBar (float fraction) {
		Vector3 scale = searchMeter.localScale;
		scale.x = fraction;
		searchMeter.localScale = scale;
	}

	public void ResetSearchBar () { UpdateSearchBar(0); }

	// ================== HAZARDS =================

	public void UseRepairStart () { Hold(repairClip, repairTime); }

	public void FaceHazard (Vector3 hazardPosition) { Face(hazardPosition.x > transform.position.x); }

	/// <summary>
	/// Fire: knocked away from the hazard and stunned a moment.
	/// </summary>
	public void stunPlayer (bool hazardIsToTheRight) {
		Stun();
		float knockX = transform.position.x + (hazardIsToTheRight ? -knockBackDistance : knockBackDistance);
		iTween.MoveTo(gameObject, iTween.Hash("x", knockX, "time", 0.3f, "easetype", "easeOutCubic"));
	}

	/// <summary>
	/// Gas: stunned a moment where it stands.
	/// </summary>
	public void toxicStunPlayer () { Stun(); }

	private void Stun () {
		timesStunned++;
		Hold(stunClip, stunTime);
	}

	public void AddToxicity (float amount) { playerToxicity += amount; }

	/// <summary>
	/// Holding Fire1 (or the fire-one button) inside a jumpable hazard's trigger charges its jump
	/// each frame; letting go or leaving clears the charge shown.
	/// </summary>
	public void OnTriggerStay (Collider other) {
		Hazard hazard = other.GetComponent<Hazard>();
		if (!hazard || hazard.cannotBeJumped || !CanMove()) return;
		if (Input.GetButton("Fire1") || FingerHandler_Game.fireOneHeld) hazard.AccumulateButtonHold();
		else if (charging) ClearCharge();
	}

	public void OnTriggerExit (Collider other) {
		if (charging && other.GetComponent<Hazard>()) ClearCharge();
	}

	private void ClearCharge () {
		charging = false;
		ResetSearchBar();
	}

	public void ReadyHazardJump (float fraction) {
		charging = true;
		UpdateSearchBar(fraction);
	}

	/// <summary>
	/// Jumps to the landing point; the collider is off in the air so the hazard it clears does
	/// not harm it. Controls come back on landing.
	/// </summary>
	public void DoHazardJump (Vector3 landAt) {
		ClearCharge();
		jumping = true;
		collider.enabled = false;
		playAnimation(jumpClip);
		iTween.MoveTo(gameObject, iTween.Hash("position", landAt, "time", jumpTime, "easetype", "easeOutCubic", "oncomplete", "LandHazardJump"));
	}

	public void LandHazardJump () {
		jumping = false;
		collider.enabled = true;
	}

	// ================== TRAVEL ARROWS =================

	private GameObject TravelArrow (bool forward) { return forward ? travelArrowForward : travelArrowBack; }

	public void DisplayTravelArrow (bool forward) { TravelArrow(forward).SetActive(true); }

	public void HideTravelArrow (bool forward) { TravelArrow(forward).SetActive(false); }

	/// <summary>
	/// Keeps the arrows over the link while the player stands at it.
	/// </summary>
	public void UpdateTravelArrowPosition (Transform link) {
		foreach (GameObject arrow in new GameObject[] { travelArrowForward, travelArrowBack }){
			Vector3 pos = arrow.transform.position;
			pos.x = link.position.x;
			arrow.transform.position = pos;
		}
	}
}
