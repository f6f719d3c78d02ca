/*
 * Button click handler asking the inventory manager to navigate left.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class InventoryLeft : MonoBehaviour {
     

 	public void  OnClick (){
  		InventoryManager.inventoryManager.SendMessage("NavLeft");
 	}
 }
