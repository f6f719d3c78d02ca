/*
 * Shows a toxicity readout panel that swings in on request and hides itself 3 s after the last
 * request. At the ending it freezes the readout and decides whether the player dies.
 * DisplayToxicCounter and HideToxicCounter tween the panel's x rotation between 0 and 90 or -90.
 * hideActive marks a hide in progress, and HideEndTween deactivates the panel when the hide
 * finishes. endGame, set by the ending methods, stops Update from refreshing the text or hiding
 * the panel.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ToxicCounter : MonoBehaviour
{
	/// <summary>
	/// Set in Start to this object so other code can reach it.
	/// </summary>
	[System.NonSerialized]
	public static GameObject toxicCounter;
	public UILabel textRef;
	private float timeEntered;
	/// <summary>
	/// Seconds the panel stays after the latest DisplayToxicCounter call; the constructor sets it
	/// to 3.
	/// </summary>
	private float displayLength;
	private bool hideActive;
	private bool endGame;
	public GameObject toxicCounterRef;
	public ToxicCounter()
	{
		displayLength = 3;
	}
	public virtual void Start()
	{
		toxicCounter = gameObject;
		HideToxicCounter();
	}
	public virtual void Update()
	{
		if (toxicCounterRef.activeSelf && !(endGame))
		{
			// The text rounds to two decimals: 0.4567 becomes Round(45.67) = 46, then 0.46.
			textRef.text = "TOXICITY: " + Mathf.Round(PlayerController.playerToxicity * 100) / 100;
		}
		// hideActive stays true after a hide finishes, so this fires once per display, not every
		// frame.
		if (!(Time.time - timeEntered <= displayLength) && !hideActive && !endGame)
		{
			HideToxicCounter();
		}
	}
	public virtual void DisplayToxicCounter()
	{
		// Every call restarts the 3 s timer, even when the panel is already showing.
		timeEntered = Time.time;
		// A hide still turning the panel away is turned back.
		if (toxicCounterRef.activeSelf && !hideActive)
		{
			return;
		}
		hideActive = false;
		iTween.Stop(toxicCounterRef);
		toxicCounterRef.SetActive(true);
		transform.eulerAngles = new Vector3(90, transform.eulerAngles.y, transform.eulerAngles.z);
		Hashtable rotateArgs = new Hashtable();
		rotateArgs.Add("name", "prompt");
		rotateArgs.Add("rotation", new Vector3(0, transform.eulerAngles.y, transform.eulerAngles.z));
		rotateArgs.Add("time", 0.35f);
		rotateArgs.Add("easetype", "easeOutCubic");
		iTween.RotateTo(toxicCounterRef, rotateArgs);
	}
	public virtual void DisplayToxicCounterEnding()
	{
		endGame = true;
		DisplayToxicCounter();
	}
	public virtual IEnumerator DecideToxicFate()
	{
		// Freezes the readout, then after 7 s plays the death animation only if toxicity is above
		// the lethal amount; a value exactly equal survives.
		endGame = true;
		textRef.text = "TOXICITY: " + Mathf.Round(PlayerController.playerToxicity * 100) / 100;
		yield return new WaitForSeconds(7);
		if (!(PlayerController.playerToxicity <= PlayerController.lethalToxicityAmount))
		{
			PlayerController.instance.playAnimation("FinalSwitchDeath");
		}
	}
	public virtual void HideToxicCounter()
	{
		hideActive = true;
		iTween.Stop(toxicCounterRef);
		Hashtable rotateArgs = new Hashtable();
		rotateArgs.Add("name", "prompt");
		rotateArgs.Add("rotation", new Vector3(-90, transform.eulerAngles.y, transform.eulerAngles.z));
		rotateArgs.Add("time", 0.25f);
		rotateArgs.Add("easetype", "easeOutCubic");
		// HideEndTween deactivates the panel only when the swing-out completes; a
		// DisplayToxicCounter call in between stops the tween first.
		rotateArgs.Add("oncompletetarget", gameObject);
		rotateArgs.Add("oncomplete", "HideEndTween");
		iTween.RotateTo(toxicCounterRef, rotateArgs);
	}
	public virtual void HideEndTween()
	{
		toxicCounterRef.SetActive(false);
	}
	public virtual void Main()
	{
	}
}
