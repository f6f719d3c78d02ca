/*
 * Forwards presses on the second fire button to the finger handler. A press sends ButtonDown only
 * while the UIButton is enabled, and anything else sends ButtonUp.
 */
using UnityEngine;

[System.Serializable]
public class Fire2 : MonoBehaviour {
	
	UIButton buttonRef;
	
	public virtual void Awake (){ buttonRef = gameObject.GetComponent<UIButton>(); }

	public virtual void OnPress ( bool isDown  ){
		
		// A press on a disabled button falls into the else branch and reports a release.
		if(isDown && buttonRef.isEnabled) FingerHandler_Game.fingerHandler.SendMessage("ButtonDown","fireTwoButton");
		else FingerHandler_Game.fingerHandler.SendMessage("ButtonUp","fireTwoButton");
	
	}
	
}
