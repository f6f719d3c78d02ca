/*
 * Debug button: a click sends setDirection to the global manager's SetWinCount handler, and each
 * frame the label shows GlobalManager.timesWon.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Debug_SetWins : MonoBehaviour {
	public UILabel displayText;
	public int setDirection; 
	
	  public virtual void Start(){
			
	}
	
	public virtual void Activate(){
		GlobalManager.globalManager.SendMessage("SetWinCount", setDirection);
	}
	
	  public virtual void Update (){
		
		// The label is optional; without it the button still works.
		if(displayText != null){
			displayText.text = ("timesWon: " + GlobalManager.timesWon);
		}
	}

	    public virtual void OnMouseDown (){
		this.Activate();
	}
}
