/*
 * Spins an inventory item one degree per frame and, while dragging, moves it to the position given
 * through UpdatePos.
 */
using UnityEngine;
using UnityScript.Lang;


[System.Serializable]
public class InventoryItem : MonoBehaviour{
	

	public itemEnum item;
	private Transform localTransform;
	
	public bool dragging = false;
	private Vector2 updateToPosition;

 
	public void  Start (){
 		localTransform =  transform;
 	}
 
 
	public void  Update (){
 		if (dragging){
			// Z is kept, so only x and y follow the drag.
			localTransform.position = new Vector3(updateToPosition.x, updateToPosition.y, localTransform.position.z );
		}
		localTransform.Rotate(0,0,1);
	}
	
	
	public void  EnableDrag (){
 		dragging = true;
 	}


	public void  DisableDrag () {
 		dragging = false;
 	}


	public void  UpdatePos ( Vector2 newPos ){
 		updateToPosition = newPos;
 	}


	
}
