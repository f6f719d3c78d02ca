/*
 * Jitters the camera's rotation each frame in one of three modes, checked in priority order: a
 * decaying climax rumble, an ever-growing shake, and a short small rumble that can repeat after
 * random gaps. shakeActive is static, so any script can read it, and while it is true new climax
 * and small rumbles are refused.
 */
using UnityEngine;
using System.Collections;

public class CameraShake : MonoBehaviour {
	
	public float shakeAmount = 0.05f;
	public static bool shakeActive = false;
	bool smallRumbleActive = false;
	float smallRumbleStart;
	float smallRumbleLength = 3;
	
	public static GameObject cameraRef;
	bool doRandomRumbles;
	
	bool doClimaxRumble;
	float climaxStart;
	
	void Start () {
		cameraRef = gameObject;
		shakeActive = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (doClimaxRumble) {
			// Amplitude falls linearly from 4.5 degrees to 0 over 4.5 seconds, e.g. 1.5 seconds in
			// each axis gets 0 to 3 degrees.
			float curLength = 4.5f - (Time.time - climaxStart);
			if (curLength > 0) {
				transform.eulerAngles = new Vector3 (Random.Range (0, curLength), Random.Range (0, curLength), Random.Range (0, curLength));
			} else {
				transform.eulerAngles = new Vector3 (0, 0, 0);
				doClimaxRumble = false;
			}
		} else if (shakeActive == true) {
			transform.eulerAngles = new Vector3 (Random.Range (0, shakeAmount), Random.Range (0, shakeAmount), Random.Range (0, shakeAmount));
			// Grows per frame, not per second, so the rate depends on frame rate, and StopShake
			// leaves the grown value in place.
			shakeAmount+=0.001f;
		} else if (smallRumbleActive) {
			float end = smallRumbleStart + smallRumbleLength;
			if (Time.time > end) {
				// The coroutine clears smallRumbleActive before its first yield, so this branch
				// starts only one coroutine.
				StartCoroutine (ResetSmallRumble ());
			} else {
				transform.eulerAngles = new Vector3 (Random.Range (0, 0.2f), Random.Range (0, 0.2f), Random.Range (0, 0.2f));
			}
		}
	}
	
	public void DoClimaxRumble () {
		if (shakeActive) return;
		doClimaxRumble = true;
		climaxStart = Time.time;
	}
	
	public void TurnOnRandomRumble () {
		doRandomRumbles = true;
		BeginSmallRumble ();
	}
	
	public void TurnOffRandomRumble () {
		doRandomRumbles = false;
	}
	
	public void BeginSmallRumble () {
		if (shakeActive) return;
		smallRumbleActive = true;
		smallRumbleStart = Time.time;
		
	}
	
	IEnumerator ResetSmallRumble () {
		smallRumbleActive = false;
		transform.eulerAngles = new Vector3 (0, 0, 0);
		// The int overload of Random.Range excludes the maximum, giving a pause of 0 to 29 whole
		// seconds before the next rumble.
		yield return new WaitForSeconds (Random.Range (0, 30));
		if (doRandomRumbles == true) {
			BeginSmallRumble ();
		}
	}
	
	public void BeginShake () {
		
		TurnOffRandomRumble ();
		shakeActive = true;
		transform.eulerAngles = new Vector3 (0, 0, 0); 
	}
	
	public void StopShake () {
		shakeActive = false;
		transform.eulerAngles = new Vector3 (0, 0, 0); 
	}

    public void Main() { }
}
