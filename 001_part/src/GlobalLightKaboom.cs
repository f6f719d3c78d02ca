/*
 * Start stores this object in a static field, and each Kaboom call adds 0.1 to its light 200
 * times, raising intensity by 20 in one go.
 */
using UnityEngine;

[System.Serializable]
public class GlobalLightKaboom : MonoBehaviour {

	
	static public GameObject glight;
	
	
	
	// Use this for initialization
	public void  Start (){
		glight = gameObject;
	}
	
	static public void  Kaboom (){
		for(var i=0; i<200; i++){
			glight.light.intensity = glight.light.intensity + 0.1f;
			
			}
	}
}
