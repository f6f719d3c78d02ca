/*
 * A click pauses by setting Time.timeScale to zero. The next click restores the scale captured in
 * Start.
 */
using UnityEngine;

[System.Serializable]
public class PauseTime : MonoBehaviour {
	private bool isPaused;
	private float originalTimeScale;
	
	  public virtual void Start(){
		originalTimeScale = Time.timeScale;
	}

	    public virtual void OnClick (){
		if(isPaused == true){
			Time.timeScale = originalTimeScale;
			isPaused = false;
		} else {
			Time.timeScale = 0;
			isPaused = true;
		}
	}
	
}
