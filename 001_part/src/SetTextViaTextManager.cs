/*
 * Shows TextManager's lookup of textToSet in this object's UILabel, or in its exSpriteFont if
 * there is no label, after blanking the label for one frame.
 */
using System;
using System.Collections;
using UnityEngine;
using Object=UnityEngine.Object;

[System.Serializable]
public class SetTextViaTextManager : MonoBehaviour {

	public string textToSet = "";
	
	string textPulled;
	
	exSpriteFont exTextRef;
	UILabel textRef;
	
	 
	public virtual IEnumerator Start() {

		textRef = gameObject.GetComponent<UILabel>();
		exTextRef = gameObject.GetComponent<exSpriteFont>();

		if(textRef) textRef.text = string.Empty;

		yield return null;
		
		if(textRef) {

			textPulled = TextManager.GetText(textToSet);
		 	textRef.text = textPulled;

		} else exTextRef.text = TextManager.GetText(textToSet);

	}

	/// <summary>
	/// Before Start runs, textRef is null, so only later re-enables refresh the label.
	/// </summary>
	public virtual void OnEnable() {

		textPulled = TextManager.GetText(textToSet);
		if(textRef) textRef.text = textPulled;

	}
}
