using UnityEngine;


public class Slot : MonoBehaviour
{
	/// <summary>
	/// Drops behave differently for each kind: an inventory slot can give an item back, and a
	/// display slot can add one.
	/// </summary>
	public bool isInventorySlot; // inventory slot = true, disaply slot = false
	public itemEnum item; // refers to the item inside the slot
	public 	GameObject itemObjRef; // stores reference to the image that is on the slot.
	public bool selected;


	/*Enable the drag script on the draggable image*/
	public void Activate (){  // send to script if there is a draggable object in slot
			// A touch on an empty slot has no itemObjRef to drag.
			if (itemObjRef) itemObjRef.SendMessage("EnableDrag"); 
		InventoryManager.inventoryManager.SendMessage("UpdateItemText",item);
		selected = true;
		// only active drag, active the text too

	}
	public void Deactivate (){

		if(isInventorySlot){
			// Double check that we havent picked up an empty object
			if(item != itemEnum.Empty){
			// Drag is turned off first so the object cannot keep following the touch once it is
			// released.
			itemObjRef.SendMessage("DisableDrag"); // make sure were not relase whats not there (for some reason it keeps coming back as active)
			// only disable when we have left the slot
			if(!CheckIfOverlapEmptySlot()){ // This will send gameobject back to inventory
			InventoryManager.inventoryManager.SendMessage("RemoveItem",item);
			item = itemEnum.Empty;
			itemObjRef = null;
			}else{
				// send back to original spot
				itemObjRef.transform.position = transform.position;
			}
			} // End check if emoty
		}else if(itemObjRef){ // a blank display slot has nothing to drop

			// Dropping on an empty inventory slot asks the manager to add the item. Otherwise the
			// object goes back to this slot.
			if(CheckIfOverlapEmptySlot()){
				InventoryManager.inventoryManager.SendMessage("SelectItem",item);
			}else{
				itemObjRef.transform.position = transform.position; // send back do origianl position
			}
			itemObjRef.SendMessage("DisableDrag");
		}

	}

	// Initialization
	public void Start(){
		// hide element
		renderer.enabled = false;
	}
		 

	//check if we are overlapping nidle object when we release item during inventory selection process.
	public bool CheckIfOverlapEmptySlot(){
		bool returnValue = false;
		// use itemObjRef
		// Do spherecast in inventory slot layer, return those objects
		// if we get more than one target(s) still returnt rue
		Collider[] hitColliders = Physics.OverlapSphere(itemObjRef.transform.position, 30);
		foreach (Collider hit in hitColliders) // loop though cast objects
		{
			// Make sure we are talking about Inventory slot tag
			if(hit.gameObject.tag == "InventorySlot"){
				// check scripts on those slots to make sure theyh are really empty
				Slot slotRef = hit.gameObject.GetComponent<Slot>();
				// A hit on this slot also counts, so dropping an inventory item back where it came
				// from keeps it.
				if(slotRef.item == itemEnum.Empty || hit.gameObject == gameObject){
					returnValue = true;
					break;
				}
			}
		}
		return returnValue;
	}


	// MOBILE
	// convet touch object to Touch type so we can get position
	public void FingerBegin(object touchObj){
		Activate();
	} 

	public void FingerEnd(object touchObj){
		Deactivate();
	}

	public void FingerCancel(object touchObj){
		Deactivate();
	}

	public void FingerMove(Touch touchObj){


		// Get position
		// convert to world point

		Vector2 return_touch_position = touchObj.position; // start out with X and Y from touch point
		// convert to world point
		return_touch_position = Camera.main.ScreenToWorldPoint(return_touch_position); // Convert Z as well so we have a 3 vector X,Y,Z thats rgiht in the world not screen space

		//pass to script
		if (itemObjRef) itemObjRef.SendMessage("UpdatePos",return_touch_position);


	}
}
