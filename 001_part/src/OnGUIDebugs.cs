/*
 * Draws immediate-mode debug buttons. They send Kaboom, PartFound and AddDefenseItem to this
 * object, or step Time.timeScale up or down by 5. A scale change is announced through
 * MessageDisplay when one exists.
 */
using UnityEngine;

[System.Serializable]
public class OnGUIDebugs : MonoBehaviour {

	
	public virtual void OnGUI (){

		

		if (GUI.Button(new Rect(Screen.width - 250, 80, 150, 50), "KAboom")) {
            gameObject.SendMessage("Kaboom");
        }

			if (GUI.Button(new Rect(10,70,50,30), "--")) {
			// Decreases only while the scale is not exactly 1: from 11 it goes to 6, then to 1,
			// and stops there.
			if(Time.timeScale != 1){
			Time.timeScale = Time.timeScale - 5;
			 print("TimeScale = " + Time.timeScale);
			 if(MessageDisplay.displayMessage){
			 	MessageDisplay.displayMessage.SendMessage("DisplayMessage", "TimeScale is" + Time.timeScale);
			 }
			}
        }

		if (GUI.Button(new Rect(60,70,50,30), "++")) {
			Time.timeScale += 5;
			 print("TimeScale = " + Time.timeScale);
			 if(MessageDisplay.displayMessage){
			 	MessageDisplay.displayMessage.SendMessage("DisplayMessage", "TimeScale is" + Time.timeScale);
			 }
        }
		if (GUI.Button(new Rect(10,20,50,30), "Part+")) {
            gameObject.SendMessage("PartFound");
        }

		if (GUI.Button(new Rect(60,20,50,30), "Item+")) {
            gameObject.SendMessage("AddDefenseItem");
        }
        
    }
}
