/*
 * Moves the cursor one step per arrow key press. It casts a ray from its position in that
 * direction and jumps to the position of the nearest collider hit; with no hit it stays put.
 */
using UnityEngine;

[System.Serializable]
public class HackBoxCursor : MonoBehaviour {

	// Use this for initialization
	public void  Start (){
	
	}
	
	// Update is called once per frame
	public void  Update (){
		
		if(Input.GetKeyDown(KeyCode.LeftArrow)){
			AttemptMove(Vector3.left);
		}else if(Input.GetKeyDown(KeyCode.RightArrow)){
			AttemptMove(Vector3.right);
		}else if(Input.GetKeyDown(KeyCode.UpArrow)){
			AttemptMove(Vector3.up);
		}else if(Input.GetKeyDown(KeyCode.DownArrow)){
			AttemptMove(Vector3.down);
		}
	
	}
	
	public void  AttemptMove ( Vector3 dir ){
		RaycastHit hit;
		if (Physics.Raycast(transform.position, dir, out hit)) {
    		transform.position = hit.transform.position;
		}
	}
}
