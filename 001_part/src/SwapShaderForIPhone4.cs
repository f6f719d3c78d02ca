/*
 * Holds only a debug toggle; its Awake does nothing.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[System.Serializable]
public class SwapShaderForIPhone4 : MonoBehaviour {

	public bool doDebug = false;

	public virtual void Awake() {
		
	}
}
