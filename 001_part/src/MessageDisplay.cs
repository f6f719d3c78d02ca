/*
 * Shows a text message on a panel that flips into view, stays for five seconds, then flips away
 * and is deactivated. Awake stores this object in the static displayMessage field, so other
 * scripts can send it DisplayMessage. Update starts HideMessage once the timer runs out. A new
 * message resets the timer.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class MessageDisplay : MonoBehaviour {
	private bool displayingMessage = false;
	[System.NonSerialized]
	public static GameObject displayMessage;

	private float displayTimeStart;
	public GameObject messageObj;
	private float displayLength = 5;
    public UILabel textRef;
	
	public virtual void  Awake (){
		displayMessage = this.gameObject;
	}

	public virtual void  Start (){
		messageObj.SetActive(false);
	}
	
	public virtual void  Update (){

		if(displayingMessage == true){
			
         // With displayLength 5, a message shown at Time.time 12 is hidden once the time passes
         // 17.
         var displayTimeEnds = displayTimeStart + displayLength;
			if(displayTimeEnds < Time.time){ //Stop Displaying the message
				displayingMessage = false;
				StartCoroutine(HideMessage());
			}
        }
    }
	
	
	 public virtual void DisplayMessage (string message){
		
		messageObj.SetActive(true);
		// The panel starts edge-on at 90 degrees on x, so the tween turns it flat into view.
		messageObj.transform.eulerAngles = new Vector3(90, messageObj.transform.eulerAngles.y, messageObj.transform.eulerAngles.z);
		
		iTween.RotateTo(messageObj, new Hashtable { {"rotation", new Vector3(0, messageObj.transform.eulerAngles.y, messageObj.transform.eulerAngles.z)}, {"time", 0.55f}, {"easetype", "easeOutCubic"} });
		
		displayTimeStart = Time.time;
		displayingMessage = true;
		
		textRef.text = message;
		
	}
	
	 public virtual IEnumerator  HideMessage (){
		
		iTween.RotateTo(messageObj, new Hashtable { {"rotation", new Vector3(-90, messageObj.transform.eulerAngles.y, messageObj.transform.eulerAngles.z)}, {"time", 0.25f}, {"easetype", "easeOutCubic"} });
		 yield return new WaitForSeconds(0.25f);
		
		// A message shown during the wait stays.
		if (displayingMessage) yield break;
		messageObj.SetActive(false);
	
	}
	
}
