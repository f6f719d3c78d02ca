/*
 * Keeps a minimap marker hidden until it is revealed. It appears the first time the object named
 * "PlayerMiniMap" enters its trigger while its parent is active, or when DisplayBrackets is
 * called.
 */
using UnityEngine;

[System.Serializable]
public class MiniMapBlocker : MonoBehaviour {

	GameObject playerMiniMap;
	bool isDisplaying;

	public virtual void Start (){
		renderer.enabled = false;
	}

	public virtual void OnTriggerEnter ( Collider collisionInfo  ){
		if(transform.parent.gameObject.activeSelf)
		if(collisionInfo.name == "PlayerMiniMap" && !isDisplaying){
			isDisplaying = true;
			renderer.enabled = true;
		}
	}

	public virtual void DisplayBrackets (){
		isDisplaying = true;
		renderer.enabled = true;
	}

}
