/*
 * Shows prompt text on the UILabel attached to this object and keeps an optional button enabled
 * only while a prompt is shown. Start clears the label, waits one second, then disables the
 * button. Display stops running iTween tweens, replays the scale tween unless
 * PromptInit.useFakeMobile is set, then sets the text and enables the button. Hide and HideInstant
 * clear the text and disable the button.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class PromptDisplay : MonoBehaviour
{
	UILabel promptText;
	public UIButton buttonRef;
	
	public IEnumerator Start ()
	{
		promptText = gameObject.GetComponent<UILabel>();
		promptText.text = string.Empty;
		yield return new WaitForSeconds(1);
		DisableButton();
	}
	
	public void EnableButton()
	{
		if (buttonRef!=null)
		{
			buttonRef.enabled = true;
			buttonRef.UpdateColor(true, false);
		}
	}
	
	public void DisableButton()
	{
		if (buttonRef!=null)
		{
			buttonRef.enabled = false;
			buttonRef.UpdateColor(false, false);
		}
	}
	
	public void Display( string txt)
	{
		iTween.Stop(gameObject);
		
		// Same text is skipped only when the button is enabled or absent, so repeating a prompt
		// with a disabled button shows it again and re-enables it.
		if(promptText.text == txt) 
			if(buttonRef!=null)
			{	
				if(buttonRef.enabled == true) return;
			}else return;
		
		//reset the tween scale on the object
		if (PromptInit.useFakeMobile == false)
		{
			//reset the display tween on the scale
			gameObject.BroadcastMessage("ResetToBeginning");
			
			//fire off the tween
			gameObject.BroadcastMessage("PlayForward");
			
		}
		
		//display text
		promptText.text = txt;
		//display button
		EnableButton();
	}
	
	public void Hide()
	{
		DisableButton();
		HideEndTween();
	}
	
	public void HideEndTween()
	{
		promptText.text = string.Empty;
	}
	
	public void HideInstant()
	{
		iTween.Stop(gameObject);
		promptText.text = string.Empty;
		DisableButton();
	}
	
	public IEnumerator Typewriter ( string txt) 
	{
		promptText.text = string.Empty;
		// Running to i == Length lets the last Substring show the whole text; an empty string
		// still takes one 0.015 second step.
		for(int i = 0; i <= txt.Length; i++)
		{
			promptText.text = txt.Substring(0,i);
			yield return new WaitForSeconds(0.015F);	
		}
	}
	
}
