/*
 * Shows the average frame rate, Mono heap usage and system memory on the UILabel on the same
 * object, refreshed every updateInterval seconds.
 */
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class FramesPerSecond : MonoBehaviour {
	
	public float updateInterval = 0.5f;
	private float accum; // FPS accumulated over the interval
	private int frames;
	private float timeleft;
	private UILabel textField;
	private Manager managerRef;
	
	private UnityScript.Lang.Array searchablesNodes;
	
	public virtual void Start(){
		 timeleft = updateInterval;  
		 textField = (UILabel)this.gameObject.GetComponent(typeof(UILabel));  
	}

	
	public virtual void Update (){
       timeleft -=  Time.deltaTime;
       // This is the rate for one frame, scaled by timeScale; at timeScale 1 and a deltaTime of
       // 0.02 it adds 50.
       accum +=  Time.timeScale/Time.deltaTime;
       frames++;
       
		if (timeleft<=0.0f) {
           // display two fractional digits (f2 format)
	    textField.text = (string.Empty + ( accum/frames).ToString("f2") + "fps" + '\n' + (Profiler.GetMonoUsedSize()).ToString("N0") + " GetMonoUsedSize of " + (SystemInfo.systemMemorySize).ToString("N0") + " systemMemorySize");

	           // Resetting here makes each readout average only the last interval.
	           timeleft = updateInterval;
	            accum = 0.0f;
	            frames = 0;
	    }
	}
	
}
