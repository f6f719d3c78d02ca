/*
 * Handles the in-game feedback form. On Start it hides the feedback menu button and shows it again
 * only if a request to the feedback server succeeds. A click elsewhere starts DisplayKeyboard,
 * which waits for the touch keyboard to close, stores the typed text and calls SubmitFeedback.
 * That method shows the thank-you animation and posts the text with a system-info summary.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class FeedbackManager : MonoBehaviour {

	/// <summary>
	/// Set in Start so other scripts can reach this object by SendMessage without holding a
	/// reference.
	/// </summary>
	public static GameObject feedbackManager;

	public GameObject feedbackThankYou;

	string feedbackText;
	/// <summary>
	/// Used both as the keyboard placeholder and as the "nothing entered" marker that
	/// SubmitFeedback rejects.
	/// </summary>
	string defaultfeedbackExText = "ENTER FEEDBACK DETAILS";
	TouchScreenKeyboard keyboard;

	public GameObject feedbackMenuButton;

	public virtual void Start (){
	
		feedbackManager = gameObject;
		
		StartCoroutine(Activate());
		
		feedbackThankYou.SetActive(false);
		
	}

	/// <summary>
	/// Hides the menu button first, so it stays hidden while the request is pending and stays
	/// hidden for good if the request reports an error.
	/// </summary>
	public virtual IEnumerator Activate (){
		
		feedbackMenuButton.SetActive(false);
		
		string url = "http://www.game-feedback.example/redshift/connectiontest.txt";
		WWW www = new WWW(url);
		
		yield return www;
		
		if(string.IsNullOrEmpty(www.error)) feedbackMenuButton.SetActive(true);
	}

	public virtual void SubmitFeedback (){
		
		// Placeholder or empty text is dropped silently, with no thank-you and no request.
		if(feedbackText != defaultfeedbackExText && feedbackText != string.Empty) {
			
			DisplayThankYou();
			
			string theDescription = string.Empty;
			
			if (feedbackText != defaultfeedbackExText)
				theDescription += feedbackText;
			
			string systemInformation = GatherSystemInfo();

			print("Sending feedback to server");
			
			WWWForm form = new WWWForm();
			form.AddField("id", "FEEDBACK_APP_ID");
			form.AddField("feedback", theDescription);
			form.AddField("systeminfo", systemInformation);	
			
			string url = "http://www.game-feedback.example/redshift/feedback.php";		
			WWW download = new WWW(url, form);
			// Resetting to the placeholder makes a second SubmitFeedback with no new input fail
			// the check above.
			feedbackText = defaultfeedbackExText;
			
		}

	}
	
	public virtual void DisplayThankYou (){
		feedbackThankYou.SetActive(true);
		feedbackThankYou.SendMessage("ResetToBeginning");
		feedbackThankYou.SendMessage("PlayForward");
	}
	
	public virtual string GatherSystemInfo (){
		
		// Starts as null, but string concatenation treats null as empty, so the result begins with
		// the version line.
		string systemInformation = null;
		systemInformation += "REDSHIFT VERSION " + GlobalManager.versionNumber + "\n"; 
		systemInformation += "deviceName: " + SystemInfo.deviceName + "\n\n"; 
		systemInformation += "deviceModel: " + SystemInfo.deviceModel + "\n"; 
		systemInformation += "deviceType: " + SystemInfo.deviceType + "\n";
		systemInformation += SystemInfo.operatingSystem + "\n";
		systemInformation += "processorType: " + SystemInfo.processorType + "\n";
		systemInformation += "systemMemorySize: " + SystemInfo.systemMemorySize + "\n";
		systemInformation += "graphicsDeviceName: " + SystemInfo.graphicsDeviceName + "\n";
		systemInformation += "graphicsMemorySize: " + SystemInfo.graphicsMemorySize + "\n";
		systemInformation += "graphicsPixelFillrate: " + SystemInfo.graphicsPixelFillrate + "\n";
		
		return systemInformation;
	}

	/// <summary>
	/// Returns at once if a keyboard is already showing, so two clicks cannot open two keyboards.
	/// Otherwise it polls once per frame until the user closes it.
	/// </summary>
	public virtual IEnumerator DisplayKeyboard (){

		if(TouchScreenKeyboard.visible) yield break;

		string toDisplay = null;

		keyboard = TouchScreenKeyboard.Open(toDisplay, TouchScreenKeyboardType.Default, true, true, false, false, defaultfeedbackExText);

		while(!keyboard.done) yield return null;
		feedbackText = keyboard.text;
		SubmitFeedback();
	}
	
	public virtual void WatchKeyboard (){
		
		print("WATCHING KEYBOARD");
		
		if(keyboard.done) feedbackText = keyboard.text;
		
	}
	
	/// <summary>
	/// Wraps text at most 45 characters per line by walking back from each boundary to the nearest
	/// space and inserting a newline after it. For example, with a space at index 40, i stops at 41
	/// and "\n" goes there.
	/// </summary>
	public virtual string FormatfeedbackExText ( string text  ){
		
    	print("text length is " + text.Length);

    	int printLimit = 45;

    	for (int x = 0; x < text.Length ; x += printLimit){

			if(text.Length > x + printLimit )
			{
				int i = printLimit + x;
		        for(; i > 0; i--)
		        {
		        	System.String c = text.Substring(i - 1,1);
		        	
		            if (c == " "){
		                break;
		            }
		        }
				text = text.Insert(i ,"\n");
			}
    	}
    	
    	return text;
	}
}
