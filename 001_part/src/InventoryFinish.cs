using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class InventoryFinish : MonoBehaviour {
     

 	public void  OnClick (){
  		InventoryManager.inventoryManager.SendMessage("ConfirmPrompt");
 	}
 } 
