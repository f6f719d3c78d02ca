/*
 * Flashes the UISprite on this object between white and colorToUse in a looping pingpong tween
 * until StopFlash stops the tweens and restores white.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class RepairItemBGFlash : MonoBehaviour
{
	private UISprite bgart;
	public Color colorToUse;
	private bool isFlashing;
	
	public void Start ()
	{
		bgart = gameObject.GetComponent("UISprite") as UISprite;
	}
	
	public void DoFlash ()
	{
		// Calls made while a flash is running are ignored, so only one looping tween runs at a
		// time.
		if (isFlashing) return;
		isFlashing = true;
		
		iTween.ValueTo
		(
			gameObject,
			new Hashtable()
			{
				{"from",Color.white},
				{"to",colorToUse},
				{"time",0.35F},
				{"easetype","linear"},
				{"looptype","pingpong"},
				{"onupdatetarget",gameObject},
				{"onupdate","ChangeColor"}
			}
		);
	}

	public void ChangeColor( Color amt)
	{
		bgart.color = amt;
	}
	
	public void StopFlash()
	{
		//check for flash
		if (!isFlashing) return;
		isFlashing = false;
		
		//stop the tweens only if flashing
		iTween.Stop(gameObject);
		
		//ensure normal color
		bgart.color = Color.white;
	}
}
