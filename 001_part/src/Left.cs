/*
 * Maps press and release of the on-screen left button to ButtonDown and ButtonUp messages for
 * "moveLeftButton" on the finger handler.
 */
using UnityEngine;

[System.Serializable]
public class Left : MonoBehaviour {
	
	float dimAmount;
	UISprite spriteRef;
	
	public Left () { dimAmount = 0.25f; }
	
	public virtual void OnPress ( bool isDown  ){
		
		if(isDown) FingerHandler_Game.fingerHandler.SendMessage("ButtonDown","moveLeftButton");
		else FingerHandler_Game.fingerHandler.SendMessage("ButtonUp","moveLeftButton");
	}
	
}
