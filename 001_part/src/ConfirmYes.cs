/*
 * Button click handler asking the inventory manager to finalize the current selection.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ConfirmYes : MonoBehaviour {
     

 	public void  OnClick (){
  		InventoryManager.inventoryManager.SendMessage("FinalizeSelection");
 	}
 }
