/*
 * Clicking this object calls ResetAllAchivements on the shared AchievementManager, then tilts it
 * 45 degrees and back after 0.15 seconds.
 */
using UnityEngine;
using System.Collections;

public class Debug_ResetAchievements : MonoBehaviour {
	
	
	IEnumerator Activate () {
		AchievementManager.instance.ResetAllAchivements ();
		transform.Rotate (45, 0, 0);
		yield return new WaitForSeconds (0.15f);
		transform.Rotate (-45, 0, 0);
	}
	
	public void OnMouseDown () {
		StartCoroutine (Activate ());
	}

    public void Main() { }
}
