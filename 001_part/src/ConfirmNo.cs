/*
 * Button click handler asking the inventory manager to cancel the pending selection.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class ConfirmNo : MonoBehaviour {
     

 	public void  OnClick (){
  		InventoryManager.inventoryManager.SendMessage("Cancel");
 	}
 } 
