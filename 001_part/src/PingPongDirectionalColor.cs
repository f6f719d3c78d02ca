/*
 * Pulses this object's light through iTween. TimeIsLow loops the intensity between 0 and 0.41.
 * TimeIsZero stops that, blacks the light out for a second, then runs a faster, brighter loop up
 * to 1.31. setIntensity is the per-step callback for both loops.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class PingPongDirectionalColor : MonoBehaviour {
	
	public virtual void setIntensity ( float intSet  ){
		light.intensity = intSet;
	}
		
	public virtual void TimeIsLow (){
		
		iTween.ValueTo(gameObject, iTween.Hash("from",0,
		                                      "to",.41f,
		                                      "time",.75f,
		                                      "looptype","pingPong",
		                                      "onupdate","setIntensity"));
	}
	
	public virtual IEnumerator TimeIsZero (){
		
		// Stops the low-time loop so its updates do not fight the new one.
		iTween.Stop(gameObject);
		
		light.intensity = 0;
		
		yield return new WaitForSeconds(1);
		
		iTween.ValueTo(gameObject, iTween.Hash("from",0,
		                                      "to",1.31f,
		                                      "time",.55f,
		                                      "looptype","pingPong",
		                                      "onupdate","setIntensity"));
		
		
	}
	
}
