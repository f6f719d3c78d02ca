using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class RepairItemTextFlash : MonoBehaviour
{
	public Color useColor;
	public Color collectedColor;
	private bool isFlashing;
	UILabel textRef;
	Color origColor;
	
	public void Start ()
	{
		textRef = gameObject.GetComponent("UILabel") as UILabel;
		// Taken only once, in Start. Both flashes return to this colour.
		origColor = textRef.color;
	}
	
	/// <summary>
	/// A 0.015 s pingpong over 0.5 s gives about 33 half-cycles.
	/// </summary>
	public IEnumerator CollectedItemFlash ()
	{
		iTween.Stop(gameObject);
		
		// flash it in and out really quick.
		iTween.ValueTo
		(
			gameObject,
			new Hashtable()
			{
				{"from",0},
				{"to",1},
				{"time",0.015F},
				{"easetype","linear"},
				{"looptype","pingpong"},
				{"onupdatetarget",gameObject},
				{"onupdate","ChangeColorCollected"}
			}
		);
	
		// we wait half a second, then stop and reset to original
		yield return new WaitForSeconds(0.5F);
		
		// The loop never ends on its own, so it has to be stopped here and the colour restored.
		iTween.Stop(gameObject);
		textRef.color = origColor;
	}
	
	/// <summary>
	/// Runs once, from useColor back to origColor over 0.15 s, without looping. It first stops any
	/// running flash.
	/// </summary>
	public void UsedItemFlash ()
	{
		iTween.Stop(gameObject);
			
			// flash it in and out
			iTween.ValueTo
			(
				gameObject,
				new Hashtable()
				{
					{"from",0},
					{"to",1},
					{"time",0.15F},
					{"easetype","linear"},
					{"onupdatetarget",gameObject},
					{"onupdate","ChangeColorUsed"}
				}
			);
	}
	
	public void ChangeColorCollected (float amt)
	{
		//fade the color
		textRef.color = Color.Lerp(origColor, collectedColor, amt);
	}
	
	public void ChangeColorUsed (float amt)
	{
		//fade the color back
		textRef.color = Color.Lerp(useColor, origColor, amt);
	}
}
