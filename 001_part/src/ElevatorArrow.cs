/*
 * Turns touches on an elevator arrow into button presses. A touch starting sends ButtonDown to the
 * shared finger handler, and a touch ending or being cancelled sends ButtonUp, for either the up
 * or the down button.
 */
using UnityEngine;

[System.Serializable]
public class ElevatorArrow : MonoBehaviour {

	/// <summary>
	/// 1 maps to "upButton" and -1 to "downButton". Any other value makes both Activate and
	/// Deactivate send nothing.
	/// </summary>
	public int direction;

	public virtual void  Activate (){
		
		if(direction == 1){
			FingerHandler_Game.fingerHandler.SendMessage("ButtonDown","upButton");
		}
		else if(direction == -1){
			FingerHandler_Game.fingerHandler.SendMessage("ButtonDown","downButton");
		}
		
	}

	public virtual void  Deactivate (){
		
		if(direction == 1){
			FingerHandler_Game.fingerHandler.SendMessage("ButtonUp","upButton");
		}
		else if(direction == -1){
			FingerHandler_Game.fingerHandler.SendMessage("ButtonUp","downButton");
		}
		
	}

	public virtual void FingerBegin ( object touchObj  ){ Activate(); }
	public virtual void FingerEnd ( object touchObj  ){ Deactivate(); }
	public virtual void FingerCancel ( object touchObj  ){ Deactivate(); }
	
}
