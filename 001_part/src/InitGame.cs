/*
 * Sets the frame rate, fullscreen and tint, then picks the first scene from the launch count.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class InitGame : MonoBehaviour {


	public void  Start (  ){
 		Application.targetFrameRate = 60;
		Screen.fullScreen = true; 
		
		Shader.SetGlobalColor("_GlobalTint", Color.white);
		
		print("LaunchCount : "+GlobalManager.launchCount);
		
		bool displayCredit = false;
		// Steps by 5 from 0, so displayCredit is true only for multiples of 5, e.g. 10 hits at i =
		// 10, but 7 never does.
		for (int i = 0; i <= GlobalManager.launchCount ;i+=5){
			if (i == GlobalManager.launchCount){
				displayCredit=true;
			}
		}
		print("DisplayCredit? "+displayCredit);
		
		if (GlobalManager.launchCount == 0 || displayCredit) {
			Application.LoadLevel("CreditIntro"); 
		}else{
			Application.LoadLevel("TitleScreen"); 
		}
		GlobalManager.globalManager.SendMessage("IncrementLaunchCount");
	}
	
	
 }
