/*
 * On Awake, sizes this object's sprite to the world-space width and height the camera sees at its
 * near clip plane, by turning viewport corners (0,0) and (1,1) into world points. It then moves
 * the object's x and y to the viewport centre so the sprite covers the view, leaving z unchanged.
 */
using UnityEngine;

[System.Serializable]
public class UIScaleToFit : MonoBehaviour {
	
	
	public Camera cameraToUse;
	
	private exSprite exSprite;
	
	public void  Awake (){
		exSprite = gameObject.GetComponent<exSprite>();
		
		AdjustPlacement();
	}
	
	public void  AdjustPlacement (){
		
		var farRight  = cameraToUse.ViewportToWorldPoint(new Vector3(1.0f, 1.0f, cameraToUse.nearClipPlane));
		var farLeft = cameraToUse.ViewportToWorldPoint(new Vector3(0.0f, 0.0f, cameraToUse.nearClipPlane));
		
		var newWidth = farRight.x - farLeft.x;
		var newHeight = farRight.y - farLeft.y;
		
		exSprite.width = newWidth;
		exSprite.height = newHeight;
		
		var center = cameraToUse.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, cameraToUse.nearClipPlane));
		
		var xPos = center.x;
		var pos = gameObject.transform.position;
		pos.x = xPos;
		gameObject.transform.position = pos;
		
		var yPos = center.y;
		var pos2 = gameObject.transform.position;
		pos2.y = yPos;
		gameObject.transform.position = pos2;
		
	}
	
	public void  OnRenderObject (){
	}
}
