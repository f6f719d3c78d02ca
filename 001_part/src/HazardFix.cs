/*
 * Destroys its own game object three seconds after Start, giving it a fixed lifetime.
 */
using UnityEngine;
using System.Collections;
using UnityScript.Lang;
using System.Collections.Generic;

[System.Serializable]
public class HazardFix : MonoBehaviour {
 
		
	public IEnumerator  Start (  ){
		yield return new WaitForSeconds(3);
   		Destroy(gameObject);
   	}


}
