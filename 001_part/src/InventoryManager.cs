using UnityEngine;
using System.Collections;

public class InventoryManager : MonoBehaviour
{

	public static GameObject inventoryManager;

	public GameObject[] displaySlots;
	public GameObject[] inventorySlots;
	public GameObject[] inventoryConfirmSlots;

	public string[] itemNames; // list of unity object names that match up with enum
	public GameObject[] itemObjects; // array of all items unity objects
	public bool[] itemSelected; // is item selected or not
	private int displaySlotPosition = 0;
	private GameObject curtainRef;
	private float musicVol;

	public Transform camera_Confirm;
	public Transform camera_Inventory;

	// Inventory items available
	private int inventorySlotsAvailable = 3;
	private int inventorySlotsTotal = 3;

	// Counter for page X/X
	public GameObject counterRef;
	public UILabel counterRefText;
	private int pageIndex = 1;
	private int pageTotal;

	private itemEnum itemEnum;

	public UILabel itemNameDisplay;
	public UILabel itemDescDisplay;
	private bool abortTextUpdate;

	//Panels
	public GameObject[] inventoryPanels;
	public GameObject confirmPanel;


	public IEnumerator Start(){

		// Slots reach this manager through this static reference with SendMessage, so it has to be
		// set before any slot is touched.
		inventoryManager = gameObject; // so we can send message to display item text when item is on
		// get fading screen to reveal
		curtainRef = GameObject.FindWithTag("Curtain");
		// The curtain starts shown so the screen stays covered during the one-second wait, then
		// FadeIn reveals it.
		curtainRef.renderer.enabled = true;

		musicVol = Camera.main.audio.volume;
		confirmPanel.SetActive(false);
		GlobalManager.globalManager.SendMessage("UnlockAllItems");
		itemNameDisplay.text = string.Empty;
		itemDescDisplay.text = string.Empty;

		// Fill Item Display area//
		// Get all the item names from item Enum List
		itemNames = System.Enum.GetNames(typeof(itemEnum));

		// Declare item object array for inventory item holders = display slots
		itemObjects = new GameObject[itemNames.Length];
		itemSelected = new bool[itemNames.Length];

		// fill with all item unity object refrences
		for (int i=0; i<itemObjects.Length; i++){
			itemObjects[i] = GameObject.Find(itemNames[i]);
			itemSelected[i] = false;
		}

		// Index 0, the "Empty" entry, takes the first slot of page one and navigation steps by the
		// full slot count, so pages are counted over every entry and every slot.
		float tempItemTotal = itemObjects.Length; // set to <array item length>
		float tempDisplayTotal = displaySlots.Length; // set to <displayslot length>



		// this is rounded with CEIL to nearest whole number
		pageTotal = (int)Mathf.Ceil(tempItemTotal / tempDisplayTotal);

		// Delay to simulate loading
		yield return new WaitForSeconds(1);

		// Put the first x number of items (default 3 - same as display slots) on as startup
		PopulateDisplaySlots(displaySlotPosition); // refresh slots to reflect item view change
		FadeIn();
	}

	public void RefreshDisplay(){
		PopulateDisplaySlots(displaySlotPosition);
	}

	public void PopulateDisplaySlots(int indexPos){

		// turn off all others
		for (int i = 0; i<itemObjects.Length; i++) {
			// Selected items are skipped so they stay where they sit in the inventory slots
			// instead of being moved away.
			if(itemObjects[i] && !itemSelected[i]) // only do it for ones that are not selected for inventory
				itemObjects[i].transform.position = new Vector3(5000, 0, 0);

		} // End for loop

		// Loop which is always capped to amount of display slots
		// Populate the item display slots
		for (int j= 0; j < displaySlots.Length; j++) { // step the loop to the next spot so it does not overwrite prevous loop
			int itemIndex =  indexPos + j; // itemIndex is used to pick out specific item from itemObjects for PopulateDisplaySlots
			print("itemIndex is "+itemIndex);
			// Limit loop to never extend past last item available
			if (itemIndex <= itemObjects.Length-1 && itemNames[itemIndex] != "Empty" ) {

				Slot slotScript = displaySlots[j].GetComponent<Slot>(); // temp var mostly for readability, for some reason dont use itemObjects[itemIndex] for item property

				// does pull item of display if selected
				if (!itemSelected[itemIndex]) {
					// Locked items stay off screen and the slot's own renderer is left showing
					// instead of an item.
					if (!(bool)GlobalManager.lockStatus[itemObjects[itemIndex].name]) {

						itemObjects[itemIndex].transform.position = displaySlots[j].transform.position; // Put item from itemObjects[] over associated display slot
						itemObjects[itemIndex].transform.localScale =displaySlots[j].transform.localScale;
						displaySlots[j].renderer.enabled = false; // turn off so item does not double up
						// Set item reference
						slotScript.item = (itemEnum)itemIndex; // Refers to enum: itemEnum = list/array index
						// sets first item of slot as being the first thing in list
						slotScript.itemObjRef = itemObjects[itemIndex]; // store reference to script that lives on unity's object

					}else{
						displaySlots[j].renderer.enabled = true;
					}
				}else{
					displaySlots[j].renderer.enabled = false;
				} // If item array -position != null

			} else {
				print ("//change to be blank eventually instead of quesiton mark");
				// Case: Item index is pointing to an empty slot
				Slot slotScript = displaySlots[j].GetComponent<Slot>(); // temp var mostly for readability, for some reason dont use itemObjects[itemIndex] for item property
				displaySlots[j].renderer.enabled = false;
				slotScript.item = itemEnum.Empty; // Refers to enum: itemEnum = list/array index 0
				slotScript.itemObjRef = null; // since theres no item in list dont make a reference it to script

			} // End else

		} // End For



		// update page count every time populateDisplay goes (so we know what page we are on)
		string tempPageIndex = pageIndex.ToString();
		string tempPageTotal = pageTotal.ToString();

		// do index
		if(pageIndex < 10)
			tempPageIndex = "0" + tempPageIndex;

		// total index
		if(pageTotal < 10)
			tempPageTotal = "0" + tempPageTotal;




		counterRefText.text = tempPageIndex+ " / "+ tempPageTotal;

	} // End PopulateDisplaySlots()

	public void NavLeft(){

		// Dont enter scope unless we can go back by 1 page
		if (displaySlotPosition - displaySlots.Length >= 0) {


			displaySlotPosition -= displaySlots.Length; // step back by 1 page
			pageIndex--; // Update page index

			// update item display
			PopulateDisplaySlots(displaySlotPosition);


		}
	}
	public void NavRight(){
		// Dont enter scope unless count is less then # of item in list
		if (displaySlotPosition + displaySlots.Length < itemObjects.Length) {
			pageIndex++; // Update page index
			displaySlotPosition += displaySlots.Length; // step forward by 1

			// update item display
			PopulateDisplaySlots(displaySlotPosition);


		}
	}

	public IEnumerator UpdateItemText(itemEnum item){
		// del text from any previous selectons
		abortTextUpdate = false;
		itemNameDisplay.text = string.Empty;
		itemDescDisplay.text = string.Empty;

		// TAKE ITEM NAME from inventory enum and goto dialog file to grab it with same name
		var tempNameText = TextManager.GetText(itemNames[(int)item]+"_NAME");
		var tempDescText = TextManager.GetText(itemNames[(int)item]+"_DESC");

		//wrap description text
		// Use MS Word approach
		// Find the first space arcoss 55th character
		int charLimit = 55;
		// Wraps the text once: it steps back from character 55 to the nearest space and breaks the
		// line after it. Text of 55 characters or less is left as it is.
		if (tempDescText.Length > charLimit)
		{
			while (charLimit > 0)
			{
				string s = tempDescText.Substring(charLimit - 1, 1);
				if (s == " ")
					break;
				charLimit -= 1;
			}

			// If no space is found, charLimit ends at 0 and the line break is put at the front of
			// the text.
			tempDescText = tempDescText.Insert(charLimit, "\n");
		}

		// Add letter by letter using substring
		for (int i = 0; i <= tempNameText.Length; i++) {
			if (abortTextUpdate)	// abort printing if requested
				break;
			itemNameDisplay.text = tempNameText.Substring(0, i);
			yield return new WaitForSeconds(.005f);
		}

		for (int i = 0; i <= tempDescText.Length; i++) {
			if (abortTextUpdate)	// abort printing if requested
				break;
			itemDescDisplay.text = tempDescText.Substring(0, i);
			yield return new WaitForSeconds(.010f);
		}

	}

	public void SelectItem(itemEnum item){

		// if item is blank do nothing
		if(itemObjects[(int)item] == false) 
			return;

		// only add if we have item slots available
		if(inventorySlotsAvailable>0 && ! itemSelected[(int)item] && ! (bool)GlobalManager.lockStatus[itemObjects[(int)item].name]){


			int emptyAvailableSlot = 0;
			Slot bslot = null;
			// Get first available slot in inventory av
			for (int i=0; i<inventorySlots.Length; i++) {
				// check if slot is empty and asign to temporary position
				// Loop through all inventory slots, return the one thats empty (not the next available object)
				// pick out slot from list
				bslot = inventorySlots[i].GetComponent<Slot>();
				if(bslot.item == itemEnum.Empty){
					// if we pick this, bail out
					emptyAvailableSlot = i;
					break;
				}
			}
			// This writes to the last slot looked at. It is the empty slot only when the loop
			// broke on it; the inventorySlotsAvailable check is what makes one expected.
			bslot.item = item;
			bslot.itemObjRef = itemObjects[(int)item];

			itemSelected[(int)item] = true;
			// move item to position indicated in inventorySlots
			itemObjects[(int)item].transform.position = inventorySlots[emptyAvailableSlot].transform.position; // Put item from itemObjects[] over associated display slot
			itemObjects[(int)item].transform.localScale = inventorySlots[emptyAvailableSlot].transform.localScale; // Put item from itemObjects[] over associated display slot

			// This counter, not a scan of the slots, limits how many items can be picked, which is
			// three.
			inventorySlotsAvailable--;
		}
	}

	public void RemoveItem(itemEnum item){
		itemSelected[(int)item] = false;
		itemObjects[(int)item].transform.position = new Vector3(5000, 0,0);

		inventorySlotsAvailable++;
		PopulateDisplaySlots(displaySlotPosition); // refresh slots to reflect item view chang

		itemNameDisplay.text = string.Empty; // clear item display so selected items dont show when removed
		itemDescDisplay.text = string.Empty; // clear item display so selected items dont show when removed
		// Any typing coroutine still running stops on its next step and does not fill the cleared
		// labels again.
		abortTextUpdate = true;

	}

	public void ConfirmPrompt(){
		confirmPanel.SetActive(true);


		// Confirm slots are matched to inventory slots by index, so both arrays need the same
		// order and length.
		for(int i =0; i < inventorySlots.Length; i++){
			Slot slotRef = inventorySlots[i].GetComponent<Slot>();

			// move to new locaton
			if(slotRef.itemObjRef)
				slotRef.itemObjRef.transform.position = inventoryConfirmSlots[i].transform.position;

			// Make reference to itemobjref so we can switch positions
			Slot cSlotRef = inventoryConfirmSlots[i].GetComponent<Slot>();
			// Keeps the reference so Cancel can put each object back into its matching inventory
			// slot.
			cSlotRef.itemObjRef = slotRef.itemObjRef;


		}

	}

	public void Cancel(){
		confirmPanel.SetActive(false);
		// reset slots to inventory slots
		for(int i =0; i < inventoryConfirmSlots.Length; i++){
			Slot slotRef = inventoryConfirmSlots[i].GetComponent<Slot>();

			// move to new locaton
			if(slotRef.itemObjRef)
				slotRef.itemObjRef.transform.position = inventorySlots[i].transform.position;
		}


	}


	// Take all selected items and store them for the game
	public void FinalizeSelection(){
		// Transfer selected item array to Global Manager so Set scripts can read it.

		// The array itemSelect is false for item who are not selected and true for those youi are...
		// This is what needs to be stored
		GlobalManager.itemIsEquipped = itemSelected;
		// Fade to black


		GameObject curtainObject = curtainRef;		
		// Fades the curtain in over three seconds. EndFadeOut then adds two more seconds before
		// the scene loads.
		iTween.FadeTo(curtainObject,iTween.Hash("alpha",1,"time",3,"easetype","easeOutCubic",
		                                        "oncompletetarget",gameObject,"oncomplete","EndFadeOut"));


		// Reduce music volume to 0
		GameObject musicObject = gameObject;		
		// iTween passes each tweened value to setVolume, so the music fades out with the curtain.
		iTween.ValueTo(musicObject,iTween.Hash("from",Camera.main.audio.volume,"to",0,"time",3,
		                                       "onupdatetarget",gameObject,"onupdate","setVolume"));





	}

	public void setVolume(float volSet){
		Camera.main.audio.volume = volSet;
	}


	// Efffects
	public void FadeIn(){
		//start alpha wtih 1 and go to zero

		curtainRef.renderer.enabled = true;
		// Really need this slight pause to make it nice and smooth otherwise there is stuttering and the popping on the bottom
		iTween.FadeTo(curtainRef, iTween.Hash("delay",.5f,"alpha",0, "time",2,"easetype","easeOutCubic"));

	}
	public void FadeOut(){

	}

	/// <summary>
	/// This is started as a coroutine by the iTween oncomplete callback.
	/// </summary>
	public IEnumerator EndFadeOut(){ // completly restarts
		yield return new WaitForSeconds(2);
		Application.LoadLevel("LoadingScreen");
	}
}
