/*
 * Chooses between desktop and mobile prompts when the scene wakes. It publishes the chosen door
 * and item prompts in static fields for other scripts to read, and destroys every object in the
 * unused prompt list.
 */
using UnityEngine;

[System.Serializable]
public class PromptInit : MonoBehaviour {

	public static PromptInit instance;

	public System.Collections.Generic.List<GameObject> mobilePrompts;
	public System.Collections.Generic.List<GameObject> desktopPrompts;

	public static bool useFakeMobile;
	public static bool areWeOnMobile;

	public GameObject doorPrompt;
	public GameObject doorPromptMobile;

	public GameObject itemPrompt;
	public GameObject itemPromptMobile;

	public static GameObject doorPromptRef;
	public static GameObject itemPromptRef;

	public virtual void  Awake (){

		instance = this;

		// Reset on every Awake, so the mobile branch below is taken only when useFakeMobile is
		// set.
		areWeOnMobile = false;

		if(areWeOnMobile || useFakeMobile){
		
			doorPromptRef = doorPromptMobile;
			itemPromptRef = itemPromptMobile;
			
			for(int i=0; i<desktopPrompts.Count; i++){
				Destroy(desktopPrompts[i]);
			}
		}
		else{
			doorPromptRef = doorPrompt;
			itemPromptRef = itemPrompt;

			for(int i=0; i<mobilePrompts.Count; i++){
				Destroy(mobilePrompts[i]);
			}
		}
	}

	/// <summary>
	/// A static flag, so it affects the prompt choice only on the next Awake.
	/// </summary>
	public virtual void  SetFakeMobile ( bool val  ){ useFakeMobile = val; }

}
