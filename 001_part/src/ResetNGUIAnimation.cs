/*
 * On Awake, rewinds the assigned rotation tween to its start and disables it so it stays idle.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[System.Serializable]
public class ResetNGUIAnimation : MonoBehaviour {

	public TweenRotation tweenRef;
	
	public virtual void Awake() {
		
		tweenRef.ResetToBeginning();
		
		tweenRef.enabled = false;
		
	}
}
