/*
 * On click, asks the feedback manager object to run DisplayKeyboard, which collects and sends the
 * feedback.
 */
using UnityEngine;

[System.Serializable]
public class SubmitFeedback : MonoBehaviour {

	public virtual void OnClick (){
		FeedbackManager.feedbackManager.SendMessage("DisplayKeyboard");
	}
}
