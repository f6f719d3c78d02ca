using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// Sets up a level at start: open sectors, blockers, door pairs, one collectable, and in endless
/// mode a shuffled floor order with elevators.
/// </summary>
[Serializable]
public class Init : MonoBehaviour
{
    [NonSerialized]
    public static GameObject init;

    public UnityScript.Lang.Array parts;

    public GameObject partPrefab;

    public UnityScript.Lang.Array searchables;

    public bool useFakeMobile;

    public bool musicOn;

    public bool useDebugUI;

    [NonSerialized]
    public static bool enableMusic;

    [NonSerialized]
    public static bool fakeMobile;

    [NonSerialized]
    public static bool debugUI;

    public UnityScript.Lang.Array activeSectors;

    public UnityScript.Lang.Array blockers;

    public UnityScript.Lang.Array doorSpawnNodes;

    public UnityScript.Lang.Array doorsInRoom;

    public UnityScript.Lang.Array collectables;

    private GameObject playerRef;

    public GameObject coreRoomDoor;

    public GameObject coreRoomDoorPrefab;

    public bool EndlessModeLevel;

    [NonSerialized]
    public static bool isEndlessMode;

    public bool SafeLevel;

    public UnityScript.Lang.Array floorInstances;

    public List<GameObject> floorOrder;

    public GameObject elevatorDoorPrefab;

    public List<GameObject> elevatorsGenerated;

    [NonSerialized]
    public static int currentPercievedFloor = 1;

    [NonSerialized]
    public static int farthestLevelTravelled;

    [NonSerialized]
    public static GameObject elevatorForPercievedFloor;

    public GameObject fpsDisplay;

    public GameObject BSOD;
    public Init()
    {
        musicOn = true;
        useDebugUI = true;
    }

    public virtual void Awake()
    {
        // The BSOD object is shown only while Awake runs and hidden again after InitSectors.
        BSOD.SetActive(true);
        if (GlobalManager.globalManager)
        {
            GlobalManager.timesPlayed++;
            GlobalManager.timesPlayedTotal++;
            GlobalManager.globalManager.SendMessage("SaveData", SendMessageOptions.DontRequireReceiver);
            if (GlobalManager.demoModeEnabled && fpsDisplay != null)
                fpsDisplay.SetActive(false);
        }

        gameObject.SendMessage("SetFakeMobile", useFakeMobile);
        // Other scripts reach this object through Init.init, so it must be set in Awake before
        // their Start runs.
        init = gameObject;
        enableMusic = musicOn;
        fakeMobile = useFakeMobile;
        debugUI = useDebugUI;
        // Runs in Awake so activeSectors is filled before HazardSpawner.Start reads it.
        InitSectors();
        BSOD.SetActive(false);
        isEndlessMode = EndlessModeLevel;
    }

    public virtual void Start()
    {
        playerRef = GameObject.FindWithTag("Player");
        if (EndlessModeLevel)
            InitEndlessMode();
        else
            InitRegularMode();
    }

	public virtual void InitRegularMode()
	{
		InitDoorPlacement();
		InitCollectables();
        Resources.UnloadUnusedAssets();
	}

	public virtual void InitEndlessMode()
	{
		currentPercievedFloor = 1;
		farthestLevelTravelled = 1;
		doorsInRoom = new UnityScript.Lang.Array();
		doorsInRoom = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("DoorInRoom");
		doorSpawnNodes = new UnityScript.Lang.Array();
		doorSpawnNodes = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("DoorSpawn");
		EstablishFloorOrder();
		PrepareFloor(floorOrder[0]);
		// Puts the player 2.6 units in front of the elevator built for the first floor.
		playerRef.transform.position = new Vector3(0f, 0f, -2.6f) + elevatorForPercievedFloor.transform.position;
	}

	/// <summary>
	/// Draws floors at random without putting them back, so floorOrder is a shuffle of every tagged
	/// floor with no repeats.
	/// </summary>
	public virtual void EstablishFloorOrder()
	{
		floorOrder = new List<GameObject>();
		floorInstances = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("Floor");
		int length = floorInstances.length;
		for (int i = 0; i < length; i++)
        {
			int index = UnityEngine.Random.Range(0, floorInstances.length);
			List<GameObject> list = floorOrder;
			object obj = floorInstances[index];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			list.Add((GameObject)obj);
			floorInstances.RemoveAt(index);
		}
	}

	/// <summary>
	/// Direction is added to the floor number, e.g. 1 goes up and -1 goes down.
	/// </summary>
	public virtual void InitNewFloor(int direction)
    {
        currentPercievedFloor += direction;
        print("********* CURRENT FLOOR IS: " + currentPercievedFloor + " ***********");
        // A floor is built only the first time it is reached; going back reuses the elevator
        // stored for it.
        if (currentPercievedFloor > farthestLevelTravelled)
        {
            // Floor numbers start at 1 while lists start at 0, hence the minus one.
            PrepareFloor(floorOrder[currentPercievedFloor - 1]);
            farthestLevelTravelled = currentPercievedFloor;
        }
        else
            elevatorForPercievedFloor = elevatorsGenerated[currentPercievedFloor - 1];
    }

	/// <summary>
	/// Picks one door node on the floor to become the elevator and links each other node to a
	/// random in-room door, using each in-room door once.
	/// </summary>
	public virtual void PrepareFloor(GameObject floorToPrep)
	{
		DoorLink doorLink = null;
		List<GameObject> list = new List<GameObject>();
		for (int i = 0; i < doorSpawnNodes.length; i++)
		{
			object obj = doorSpawnNodes[i];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			GameObject gameObject = (GameObject)obj;
			if (gameObject == null)
				continue;
			doorLink = gameObject.GetComponent<DoorLink>();
			BelongsToFloor component = floorToPrep.GetComponent<BelongsToFloor>();
            if (doorLink.BelongsToFloor == component.Floor)
            {
				print(floorToPrep);
				list.Add(gameObject);
			}
		}
		// Throws if no door node belongs to this floor.
		int index = UnityEngine.Random.Range(0, list.Count);
		GameObject gameObject2 = list[index];
		list.RemoveAt(index);
		for (int j = 0; j < list.Count; j++)
		{
			GameObject gameObject = list[j];
			// When every in-room door is used up the list is filled again, so in-room doors can be
			// shared across floors.
			if (doorsInRoom.length == 0)
				doorsInRoom = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("DoorInRoom");
			int index2 = UnityEngine.Random.Range(0, doorsInRoom.length);
			DoorLink doorLink2 = ((GameObject)doorsInRoom[index2]).GetComponent<DoorLink>();
			doorLink2.roomToTravelTo = gameObject;
			doorLink = gameObject.GetComponent<DoorLink>();
			doorLink.roomToTravelTo = (GameObject)doorsInRoom[index2];
			doorsInRoom.RemoveAt(index2);
		}
		GameObject gameObject3 = (GameObject)UnityEngine.Object.Instantiate(elevatorDoorPrefab, gameObject2.transform.position, gameObject2.transform.rotation);
		elevatorsGenerated.Add(gameObject3);
		elevatorForPercievedFloor = gameObject3;
		UnityEngine.Object.Destroy(gameObject2);
	}

	/// <summary>
	/// Always opens Sector00 plus two random sectors; Sector05 is kept only together with Sector04.
	/// </summary>
	public virtual void InitSectors()
	{
		blockers = new UnityScript.Lang.Array();
		blockers = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("Blocker");
		int num = 2;
		activeSectors = new UnityScript.Lang.Array();
		UnityScript.Lang.Array array = new UnityScript.Lang.Array();
		// Names are removed as they are drawn, so no sector is picked twice.
		array = (UnityScript.Lang.Array)Enum.GetNames(typeof(Sectors));
		activeSectors.push("Sector00");
		for (int j = 1; j <= num; j++)
		{
			bool flag = false;
			while (!flag)
			{
				int index = UnityEngine.Random.Range(0, array.length);
				object obj2 = array[index];
				if (!(obj2 is string))
					obj2 = RuntimeServices.Coerce(obj2, typeof(string));
				string text2 = (string)obj2;
				array.RemoveAt(index);
				if (text2 == "Sector05")
				{
					bool flag2 = false;
					for (int k = 0; k < activeSectors.length; k++)
					{
						object obj3 = activeSectors[k];
						if (!(obj3 is string))
							obj3 = RuntimeServices.Coerce(obj3, typeof(string));
						string text3 = (string)obj3;
						if (text3 == "Sector04")
							flag2 = true;
					}
					if (flag2)
					{
						activeSectors.push(text2);
						flag = true;
					}
					else if (num - j > 0)
					{
						print("Sector05 was chosen first, so adding Sector04 as well");
						activeSectors.push("Sector04");
						activeSectors.push(text2);
						j++;
						flag = true;
					}
				}
				else if (text2 != "Sector00")
				{
					activeSectors.push(text2);
					flag = true;
				}
			}
		}
		for (int l = 0; l < blockers.length; l++)
		{
			object obj4 = blockers[l];
			if (!(obj4 is GameObject))
				obj4 = RuntimeServices.Coerce(obj4, typeof(GameObject));
			GameObject gameObject = (GameObject)obj4;
			Blocker blocker = null;
			try
			{
				blocker = gameObject.GetComponent<Blocker>();
			}
			catch (Exception)
			{
			}
			bool flag3 = true;
			for (int m = 0; m < activeSectors.length; m++)
			{
				object obj5 = activeSectors[m];
				if (!(obj5 is string))
					obj5 = RuntimeServices.Coerce(obj5, typeof(string));
				string text4 = (string)obj5;
				if (((Enum)blocker.BelongsToSector).ToString() == text4)
					flag3 = false;
			}
			// A blocker is destroyed when its sector is active, so blockers remain only around
			// closed sectors.
			if (!flag3)
				UnityEngine.Object.Destroy(gameObject);
		}
	}

	/// <summary>
	/// Pairs each in-room door with a random door node in an active sector, both ways, then removes
	/// the nodes that are left over.
	/// </summary>
	public virtual void InitDoorPlacement()
	{
		doorSpawnNodes = new UnityScript.Lang.Array();
		doorSpawnNodes = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("DoorSpawn");
		doorsInRoom = new UnityScript.Lang.Array();
		doorsInRoom = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("DoorInRoom");
		for (int i = 0; i < doorsInRoom.length; i++)
		{
			object obj = doorsInRoom[i];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			GameObject gameObject = (GameObject)obj;
			DoorLink doorLink = gameObject.GetComponent<DoorLink>();
            int num;
            num = default(int);
            GameObject gameObject2 = null;
			bool flag = false;
			// Keeps drawing until a node in an active sector is found; a core-room door also needs
			// a node that can reach the core.
			while (!flag)
			{
				num = UnityEngine.Random.Range(0, doorSpawnNodes.length);
				object obj2 = doorSpawnNodes[num];
				if (!(obj2 is GameObject))
					obj2 = RuntimeServices.Coerce(obj2, typeof(GameObject));
				gameObject2 = (GameObject)obj2;
				DoorLink doorLink2 = gameObject2.GetComponent<DoorLink>();
				DoorLink doorLink3 = gameObject.GetComponent<DoorLink>();
				if (doorLink3.isCoreRoomDoor && !doorLink2.canGoToCore)
					continue;
				for (int j = 0; j < activeSectors.length; j++)
				{
					object obj3 = activeSectors[j];
					if (!(obj3 is string))
						obj3 = RuntimeServices.Coerce(obj3, typeof(string));
					string text = (string)obj3;
					if (((Enum)doorLink2.BelongsToSector).ToString() == text)
						flag = true;
				}
			}
			doorLink.roomToTravelTo = gameObject2;
			DoorLink doorLink4 = gameObject2.GetComponent<DoorLink>();
			doorLink4.roomToTravelTo = gameObject;
			// The chosen node is taken out so no two in-room doors share it.
			doorSpawnNodes.RemoveAt(num);
		}
		for (int k = 0; k < doorSpawnNodes.length; k++)
		{
			object obj4 = doorSpawnNodes[k];
			if (!(obj4 is GameObject))
				obj4 = RuntimeServices.Coerce(obj4, typeof(GameObject));
			GameObject gameObject3 = (GameObject)obj4;
			UnityEngine.Object.Destroy(gameObject3);
		}
		// Swaps the node paired with the core-room door for a core-door prefab at the same spot
		// and links the two.
		if (coreRoomDoor != null)
		{
			DoorLink doorLink5 = coreRoomDoor.GetComponent<DoorLink>();
			GameObject roomToTravelTo = doorLink5.roomToTravelTo;
			GameObject gameObject4 = (GameObject)UnityEngine.Object.Instantiate(coreRoomDoorPrefab, roomToTravelTo.transform.position, roomToTravelTo.transform.rotation);
			DoorLink doorLink6 = gameObject4.GetComponent<DoorLink>();
			doorLink6.roomToTravelTo = coreRoomDoor;
			doorLink6.isCoreRoomDoor = true;
			doorLink5.roomToTravelTo = gameObject4;
			UnityEngine.Object.Destroy(roomToTravelTo);
		}
	}

	/// <summary>
	/// Removes collectables in closed sectors, then keeps one at random from the rest.
	/// </summary>
	public virtual void InitCollectables()
	{
		collectables = new UnityScript.Lang.Array();
		collectables = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("Collectable");
		for (int i = 0; i < collectables.length; i++)
		{
			object obj = collectables[i];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			GameObject gameObject = (GameObject)obj;
			CollectableCollect collectableCollect = gameObject.GetComponent<CollectableCollect>();
			bool flag = false;
			if (collectableCollect.belongsToASector)
			{
				for (int j = 0; j < activeSectors.length; j++)
				{
					object obj2 = activeSectors[j];
					if (!(obj2 is string))
						obj2 = RuntimeServices.Coerce(obj2, typeof(string));
					string text = (string)obj2;
					
                    if (((Enum)collectableCollect.BelongsToSector).ToString() == text)
                    {
						flag = true;
					}
				}
				if (!flag)
				{
					UnityEngine.Object.Destroy(gameObject);
					collectables.RemoveAt(i--);
				}
			}
		}
		if (collectables.Count != 0)
		{
			object obj3 = collectables[UnityEngine.Random.Range(0, collectables.length)];
			if (!(obj3 is GameObject))
				obj3 = RuntimeServices.Coerce(obj3, typeof(GameObject));
			GameObject gameObject2 = (GameObject)obj3;
			for (int k = 0; k < collectables.length; k++)
			{
				object obj4 = collectables[k];
				if (!(obj4 is GameObject))
					obj4 = RuntimeServices.Coerce(obj4, typeof(GameObject));
				GameObject gameObject3 = (GameObject)obj4;
				if (gameObject3 != gameObject2)
					UnityEngine.Object.Destroy(gameObject3);
			}
		}
	}

	public virtual void InitSearchablesWithParts()
	{
		UnityScript.Lang.Array array = new UnityScript.Lang.Array();
		array = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("Searchable");
		UnityScript.Lang.Array array2 = new UnityScript.Lang.Array();
		// Five picks need at least five searchables.
		for (int i = 0; i < 5; i++)
		{
			print("Searchables To Consider: " + array.length);
			int index = UnityEngine.Random.Range(0, array.length);
			array2.push(array[index]);
			array.RemoveAt(index);
		}
		searchables = new UnityScript.Lang.Array();
		for (int j = 0; j < array2.length; j++)
		{
			object obj = array2[j];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			GameObject gameObject = (GameObject)obj;
			gameObject.SendMessage("ContainsPart");
		}
	}

	public virtual void InitSwitches()
	{
		UnityScript.Lang.Array array = new UnityScript.Lang.Array();
		array = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("Switch");
		for (int i = 0; i < 5; i++)
		{
			// Five switches are removed from the list so they stay active, and every switch left
			// in the list is turned off.
			int index = UnityEngine.Random.Range(0, array.length);
			array.RemoveAt(index);
		}
		for (int j = 0; j < array.length; j++)
		{
			object obj = array[j];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			GameObject gameObject = (GameObject)obj;
			gameObject.SetActive(false);
		}
	}
}
