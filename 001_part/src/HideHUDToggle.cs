/*
 * Debug click toggle that fades the listed UI panels almost fully out and back in. While the
 * panels are hidden, it also hides its own sprite and shows the pause-time button. The object is
 * disabled when debug mode is off.
 */
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class HideHUDToggle : MonoBehaviour {
	public UIPanel[] panelsToHide;
	private bool hidingHUD = false;
	private UISprite spriteRef;
	public GameObject pauseTimeButton;
	private int i = 0;
	
	  public virtual void Start(){
		spriteRef = (UISprite)this.gameObject.GetComponent(typeof(UISprite));
		pauseTimeButton.SetActive(false);
		if(GlobalManager.debugMode == false){
			gameObject.SetActive(false);
		}
	}

   public virtual void OnClick (){
		if(hidingHUD == true){
			// Null panel entries are skipped in both directions.
			for(i = 0; i < panelsToHide.Length; i++){
				if(panelsToHide[i] != null){
					panelsToHide[i].alpha = 1;
				}
			}
			spriteRef.enabled = true;
			pauseTimeButton.SetActive(false);
			hidingHUD = false;
		} else {
			for(i = 0; i < panelsToHide.Length; i++){
				if(panelsToHide[i] != null){
					panelsToHide[i].alpha = 0.01f;
				}
			}
			spriteRef.enabled = false;
			pauseTimeButton.SetActive(true);
			hidingHUD = true;
		}
	}
}
