/*
 * On press down only, sends PauseGame or UnPauseGame to the manager, chosen by pauseGame.
 */
using UnityEngine;

[System.Serializable]
public class Pause : MonoBehaviour {

	public bool pauseGame;
	
	public virtual void OnPress ( bool isDown  ){
		
		if(isDown){
			if(pauseGame) Manager.manager.SendMessage("PauseGame");
			else Manager.manager.SendMessage("UnPauseGame");
		}
	}
	
}
