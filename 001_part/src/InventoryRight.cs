/*
 * Button click handler asking the inventory manager to navigate right.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class InventoryRight : MonoBehaviour {
 
 	public void  OnClick (){
  		InventoryManager.inventoryManager.SendMessage("NavRight");
 	}
 }
