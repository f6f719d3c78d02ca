/*
 * Maps press and release of the on-screen right button to ButtonDown and ButtonUp messages for
 * "moveRightButton" on the finger handler.
 */
using UnityEngine;

[System.Serializable]
public class Right : MonoBehaviour{
	
	float dimAmount;
	exSprite spriteRef;
	
	public Right () { dimAmount = 0.45f; }
	
	public virtual void OnPress ( bool isDown  ){
		
		if(isDown) FingerHandler_Game.fingerHandler.SendMessage("ButtonDown","moveRightButton");
		else FingerHandler_Game.fingerHandler.SendMessage("ButtonUp","moveRightButton");
		
	}
	
}
