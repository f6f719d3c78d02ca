/*
 * On Awake, moves the object to a point given as fractions of the camera's viewport at its near
 * clip plane, changing only x and y.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[System.Serializable]
public class UIPosition : MonoBehaviour {

	public Camera cameraToUse;
	public float horizontalPercent;
	public float verticalPercent;
	
		
	public virtual void Awake () {
		
		 AdjustPlacement();
		
	}
	
	public virtual void AdjustPlacement() {
		
		
		// Only the upper bound is clamped, so values over 1 stop at the top or right edge.
		horizontalPercent = Mathf.Min(horizontalPercent, 1f);
		verticalPercent = Mathf.Min(verticalPercent, 1f);

		Vector3 screenCoords = cameraToUse.ViewportToWorldPoint(new Vector3(horizontalPercent, verticalPercent, cameraToUse.nearClipPlane)); 
		
		
		Vector3 position = gameObject.transform.position;
		position.x = screenCoords.x;
		gameObject.transform.position = position;
		position = gameObject.transform.position;
		position.y = screenCoords.y;
		gameObject.transform.position = position;
		
	}


	
	public virtual void OnRenderObject() {
		
	}
}
