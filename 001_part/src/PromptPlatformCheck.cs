/*
 * Hides this prompt object on Awake when it doesn't suit the platform: with the manager's
 * fake-mobile flag set, only mobile prompts stay active; otherwise mobile prompts are hidden
 * unless running on iPhone or Android.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[System.Serializable]
public class PromptPlatformCheck : MonoBehaviour {

	bool ignoreAll = false;
	public bool isMobilePrompt = false;
	
	bool areWeOnMobile = false;
	
	public virtual void Awake() {
		
		Init manager = ((Init)GameObject.Find("_Manager").GetComponent(typeof(Init)));
		
		if (manager.useFakeMobile) {
			
			if (!isMobilePrompt) gameObject.SetActive(false);
			
		} else {

			
			RuntimePlatform platform = Application.platform;
			if (platform == RuntimePlatform.IPhonePlayer || platform == RuntimePlatform.Android) {
				areWeOnMobile = true;
			}
			
			if (isMobilePrompt && !areWeOnMobile) {
	
				gameObject.SetActive(false);
				
			}
			
			
		}
		
	}
}
