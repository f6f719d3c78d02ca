/*
 * Tests the inventory scene by building it, stepping frames and sending finger and UI events
 * through Host, then reading InventoryManager's labels, selection flags and item positions. Build
 * builds the global objects in their own pass and frame, then the scene, and assigns every slot,
 * panel and label to the manager inside the same build, before the next frame. The three scene
 * tests wait 1.1 seconds after Build before their first check. The last test skips Build and
 * checks the static press, hold and release flags of FingerHandler_Inventory.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 10: inventory.
public class InventoryTests : GameTest
{
	/// <summary>
	/// Array indexes match the slot names, so display[0] is "Display0" and sits leftmost in its
	/// row.
	/// </summary>
	GameObject[] display = new GameObject[4], inventory = new GameObject[3], confirm = new GameObject[3];
	GameObject finish, yes, no, left, right, confirmPanel;
	InventoryManager im;
	AudioSource music;

	// The inventory scene: the persistent global object, the curtain, the music camera (one world unit a
	// screen pixel, so a screen point is that world point), four display slots, three inventory slots
	// (tagged InventorySlot) and three confirm slots, the page and text labels, the buttons and one
	// object per item, named as the item.
	void Build()
	{
		// The global objects get their own build and frame before the scene is built.
		Host.Build(() => BuildGlobalObjects());
		Host.Frame();
		Host.Build(() => {
			GameObject curtain = new GameObject("Curtain");
			curtain.tag = "Curtain";
			curtain.AddComponent<MeshRenderer>();
			GameObject cam = new GameObject("Camera");
			cam.tag = "MainCamera";
			// With its centre at y 384 and a half-height of 384, the view spans y 0 to 768, which
			// contains the slot rows at y 600, 350 and 100.
			cam.transform.position = new Vector3(512, 384, 0);
			cam.AddComponent<Camera>().orthographicSize = 384;
			music = cam.AddComponent<AudioSource>();
			// The volume starts above zero so the first test can see the fade bring it down to 0.
			music.volume = 0.8f;
			confirmPanel = new GameObject("ConfirmPanel");
			// Slots are 200 apart from x 100, so the display row sits at x 100, 300, 500 and 700.
			for (int i = 0; i < 4; i++) display[i] = MakeSlot("Display" + i, new Vector3(100 + 200 * i, 600, 0), false, null);
			for (int i = 0; i < 3; i++) inventory[i] = MakeSlot("Inventory" + i, new Vector3(100 + 200 * i, 350, 0), true, null);
			// The confirm slots are children of confirmPanel, so they are shown and hidden along
			// with it.
			for (int i = 0; i < 3; i++) confirm[i] = MakeSlot("Confirm" + i, new Vector3(100 + 200 * i, 100, 0), false, confirmPanel.transform);
			yes = MakeButton<ConfirmYes>("Yes", confirmPanel.transform);
			no = MakeButton<ConfirmNo>("No", confirmPanel.transform);
			finish = MakeButton<InventoryFinish>("Finish", null);
			left = MakeButton<InventoryLeft>("Left", null);
			right = MakeButton<InventoryRight>("Right", null);
			// Each object is named after its item, which is how At finds it later.
			foreach (string name in System.Enum.GetNames(typeof(itemEnum)))
				if (name != "Empty") new GameObject(name).AddComponent<InventoryItem>();
			im = new GameObject("InventoryManager").AddComponent<InventoryManager>();
			im.displaySlots = display;
			im.inventorySlots = inventory;
			im.inventoryConfirmSlots = confirm;
			im.confirmPanel = confirmPanel;
			im.counterRefText = new GameObject("Counter").AddComponent<UILabel>();
			im.itemNameDisplay = new GameObject("ItemName").AddComponent<UILabel>();
			im.itemDescDisplay = new GameObject("ItemDesc").AddComponent<UILabel>();
		});
		Host.Frame();
	}

	static GameObject MakeSlot(string name, Vector3 at, bool isInventory, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = at;
		go.AddComponent<MeshRenderer>();
		// The 80-by-80 collider is the drop area, so a drag must end within 40 units of a slot's
		// centre to land on it.
		go.AddComponent<BoxCollider>().size = new Vector3(80, 80, 1);
		go.AddComponent<Slot>().isInventorySlot = isInventory;
		// Only inventory slots carry the InventorySlot tag.
		if (isInventory) go.tag = "InventorySlot";
		return go;
	}

	static GameObject MakeButton<T>(string name, Transform parent) where T : MonoBehaviour
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.AddComponent<T>();
		return go;
	}

	/// <summary>
	/// Comparing this with a slot's position shows which slot holds an item. An x of 5000 marks an
	/// item that is held away from every slot.
	/// </summary>
	static Vector3 At(string item) { return GameObject.Find(item).transform.position; }

	// Touch the slot, drag to the point (the item follows in the next frame) and let go.
	static void Drag(GameObject slot, Vector3 to)
	{
		Host.Finger(slot, "FingerBegin", slot.transform.position);
		Host.Finger(slot, "FingerMove", to);
		Host.Frame();
		Host.Finger(slot, "FingerEnd", to);
	}

	[Fact]
	public void PicksDraggedInAreConfirmedAndEquippedThenTheLoadingScreenLoadsAfterTheFade()
	{
		Build();
		Host.RunSeconds(1.1f);
		// Page one of three, with the Watch on the second shelf because display[0] holds the blank
		// shelf.
		Assert.Equal("01 / 03", im.counterRefText.text);
		Assert.Equal(display[1].transform.position, At("Watch"));

		Host.Finger(display[0], "FingerBegin", display[0].transform.position);   // the blank shelf, by mistake
		Host.Finger(display[0], "FingerEnd", display[0].transform.position);
		// One second lets the typed name and description finish.
		Host.RunSeconds(1);
		Assert.Equal("EMPTY", im.itemNameDisplay.text);
		Assert.Equal("NOTHING ON THIS SHELF.", im.itemDescDisplay.text);
		Assert.Equal("01 / 03", im.counterRefText.text);
		// Touching the blank shelf selects no item and leaves the page as it was.
		Assert.DoesNotContain(true, im.itemSelected);

		Drag(display[1], inventory[1].transform.position);
		Assert.Equal(inventory[0].transform.position, At("Watch"));   // the first empty inventory slot
		Host.RunSeconds(1);
		Assert.Equal("WATCH", im.itemNameDisplay.text);
		Assert.Equal("SHOWS A COUNTDOWN ON SCREEN.", im.itemDescDisplay.text);

		// Finish opens the confirm panel and moves the picks onto the confirm slots. No closes the
		// panel and puts them back on their inventory slots.
		Host.UIClick(finish);
		Assert.True(confirmPanel.activeSelf);
		Assert.Equal(confirm[0].transform.position, At("Watch"));
		Host.UIClick(no);
		Assert.False(confirmPanel.activeSelf);
		Assert.Equal(inventory[0].transform.position, At("Watch"));

		Host.UIClick(finish);
		Host.UIClick(yes);
		// Nothing loads within 4.5 seconds of Yes, and the LoadingScreen request must come within
		// one second after that.
		Host.RunSeconds(4.5f);
		Assert.Null(Host.MissingScene);
		Assert.True(Host.RunUntil(() => Host.MissingScene != null, 1));
		Assert.Equal("LoadingScreen", Host.MissingScene);
		// Of the ten entries, only the second (the Watch, the only pick) is marked equipped.
		Assert.Equal(new[] { false, true, false, false, false, false, false, false, false, false }, GlobalManager.itemIsEquipped);
		// The music fades from 0.8 to 0, checked to three decimals.
		Assert.Equal(0f, music.volume, 3);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PagesShowOnlyUnlockedItemsAndStopAtEitherEnd()
	{
		Build();
		GlobalManager.lockStatus["Gloves"] = true;   // locked while the screen loads (its Start unlocks all)
		Host.RunSeconds(1.1f);
		Assert.Equal(display[1].transform.position, At("Watch"));
		// Locked, the Gloves are held at x 5000 instead of on display[2].
		Assert.Equal(5000f, At("Gloves").x);
		Assert.True(display[2].renderer.enabled);    // the slot's own look instead of the locked item
		Assert.False(display[1].renderer.enabled);

		// Left on the first page leaves the counter unchanged.
		Host.UIClick(left);
		Assert.Equal("01 / 03", im.counterRefText.text);
		Host.UIClick(right);
		Assert.Equal("02 / 03", im.counterRefText.text);
		// On page two the Watch is moved away and the Detector takes display[0].
		Assert.Equal(5000f, At("Watch").x);
		Assert.Equal(display[0].transform.position, At("Detector"));
		// Two more presses reach page three, and the counter then stops at 03 / 03.
		Host.UIClick(right);
		Host.UIClick(right);
		Assert.Equal("03 / 03", im.counterRefText.text);
		Assert.Equal(display[1].transform.position, At("Badge"));
		// The last page leaves its third display slot empty.
		Assert.Equal(itemEnum.Empty, display[2].GetComponent<Slot>().item);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AtMostThreePicksAndADroppedPickGoesBackToItsSlot()
	{
		Build();
		Host.RunSeconds(1.1f);
		// (900, 100) lies outside every slot's collider, so the drop hits no slot.
		Vector3 away = new Vector3(900, 100, 0);
		Drag(display[1], away);                      // dropped nowhere: back on its display slot
		Assert.Equal(display[1].transform.position, At("Watch"));
		Assert.False(im.itemSelected[(int)itemEnum.Watch]);

		// Starting at i = 1 skips the blank shelf, so the three inventory slots take the items
		// from display[1] to display[3].
		for (int i = 1; i < 4; i++) Drag(display[i], inventory[i - 1].transform.position);
		// Page two puts the Detector on display[0].
		Host.UIClick(right);
		Drag(display[0], inventory[0].transform.position);   // a fourth pick onto a full slot
		Assert.Equal(display[0].transform.position, At("Detector"));
		Assert.False(im.itemSelected[(int)itemEnum.Detector]);

		Drag(inventory[1], inventory[1].transform.position); // back on its own inventory slot: kept
		// With nothing locked in this test, display[2]'s item was the Gloves, now in inventory[1].
		Assert.Equal(inventory[1].transform.position, At("Gloves"));
		Assert.True(im.itemSelected[(int)itemEnum.Gloves]);
		Drag(inventory[1], away);                    // dragged out: given back, the slot emptied
		Assert.False(im.itemSelected[(int)itemEnum.Gloves]);
		Assert.Equal(itemEnum.Empty, inventory[1].GetComponent<Slot>().item);
		Assert.Equal("", im.itemNameDisplay.text);
		Host.RunSeconds(1);
		Assert.Equal("", im.itemNameDisplay.text);   // the typing was stopped

		// With one slot freed, the Detector is accepted where the fourth pick was refused before.
		Drag(display[0], inventory[1].transform.position);
		Assert.Equal(inventory[1].transform.position, At("Detector"));
		Assert.True(im.itemSelected[(int)itemEnum.Detector]);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheInventoryFingerHandlerReportsAPressAndAReleaseForOneFrameEach()
	{
		GameObject handler = null;
		// Without the scene, only the handler is built, and the test then reads its static flags.
		Host.Build(() => { handler = new GameObject("FingerHandler"); handler.AddComponent<FingerHandler_Inventory>(); });
		Host.Frame();
		// The static fingerHandler reference is the object built above, which is later sent
		// messages directly.
		FingerHandler_Inventory.fingerHandler.SendMessage("ButtonDown", "fireOneButton");
		// Down is true in the frame of the press and cleared by the next frame, while Held stays
		// true.
		Assert.True(FingerHandler_Inventory.fireOneDown);
		Host.Frame();
		Assert.False(FingerHandler_Inventory.fireOneDown);
		Assert.True(FingerHandler_Inventory.fireOneHeld);
		FingerHandler_Inventory.fingerHandler.SendMessage("ButtonDown", "fireOneButton");
		Assert.False(FingerHandler_Inventory.fireOneDown);   // no repeat while held
		handler.SendMessage("ButtonUp", "fireOneButton");
		Assert.True(FingerHandler_Inventory.fireOneRelease);
		Assert.False(FingerHandler_Inventory.fireOneHeld);
		Host.Frame();
		Assert.False(FingerHandler_Inventory.fireOneRelease);
		// A press and release inside one frame, followed by a frame, must leave no state that
		// blocks the next press.
		handler.SendMessage("ButtonDown", "fireOneButton");   // a tap within one frame,
		handler.SendMessage("ButtonUp", "fireOneButton");
		Host.Frame();
		handler.SendMessage("ButtonDown", "fireOneButton");   // then a press that still counts
		Assert.True(FingerHandler_Inventory.fireOneDown);
		// Flags are kept per button name. leftDown clears on release in the same frame, without
		// waiting for the next one.
		handler.SendMessage("ButtonDown", "moveLeftButton");
		Assert.True(FingerHandler_Inventory.leftDown);
		handler.SendMessage("ButtonUp", "moveLeftButton");
		Assert.False(FingerHandler_Inventory.leftDown);
		Assert.Empty(Host.Errors);
	}
}
