/*
 * Sends QuitRound to the manager when its button is clicked.
 */
using UnityEngine;

[System.Serializable]
public class Quit : MonoBehaviour {
	
	public virtual void Activate (){ Manager.manager.SendMessage("QuitRound"); }
	
	public virtual void OnClick (){ Activate(); }
	
}
