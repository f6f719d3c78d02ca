/*
 * Sets up a level when the scene loads. Awake records the play in GlobalManager and copies the
 * inspector flags into static fields that other classes can read. It then publishes this object as
 * Init.init and calls InitSectors, which makes Sector00 and two randomly chosen sectors active and
 * removes the blockers of those sectors. Start then takes one of two branches. Regular levels pair
 * every room door with a random door spawn node in an active sector and keep a single collectable.
 * Endless levels shuffle the floors, prepare the first one, and prepare each higher floor lazily
 * through InitNewFloor.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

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
        BSOD.SetActive(true);
        if (GlobalManager.globalManager)
        {
            GlobalManager.timesPlayed++;
            GlobalManager.timesPlayedTotal++;
            GlobalManager.globalManager.SendMessage("SaveData", SendMessageOptions.DontRequireReceiver);
            if (GlobalManager.demoModeEnabled && fpsDisplay != null)
                fpsDisplay.SetActive(false);
        }

        // The message is sent to this same object, so a component on it must handle SetFakeMobile.
        gameObject.SendMessage("SetFakeMobile", useFakeMobile);
        init = gameObject;
        enableMusic = musicOn;
        fakeMobile = useFakeMobile;
        debugUI = useDebugUI;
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
		// Floors are numbered from 1. Floor n uses floorOrder[n - 1] and, once prepared,
		// elevatorsGenerated[n - 1].
		currentPercievedFloor = 1;
		farthestLevelTravelled = 1;
		doorsInRoom = new UnityScript.Lang.Array();
		doorsInRoom = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("DoorInRoom");
		doorSpawnNodes = new UnityScript.Lang.Array();
		doorSpawnNodes = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("DoorSpawn");
		EstablishFloorOrder();
		PrepareFloor(floorOrder[0]);
		// The player is placed 2.6 units along negative z from the elevator that PrepareFloor just
		// created for floor 1.
		playerRef.transform.position = new Vector3(0f, 0f, -2.6f) + elevatorForPercievedFloor.transform.position;
	}

	/// <summary>
	/// Builds a random order by drawing without replacement. For example, with floors A, B and C,
	/// drawing index 1 takes B and leaves A and C, and the next draws take the rest, giving orders
	/// such as B, C, A. floorInstances is left empty afterwards.
	/// </summary>
	public virtual void EstablishFloorOrder()
	{
		floorOrder = new List<GameObject>();
		floorInstances = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("Floor");
		int length = floorInstances.length;
		for (int i = 0; i < length; i++)
        {
			int index = UnityEngine.Random.Range(0, floorInstances.length);
			object obj = floorInstances[index];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			floorOrder.Add((GameObject)obj);
			floorInstances.RemoveAt(index);
		}
	}

	/// <summary>
	/// Floors above the highest one reached so far are prepared on first arrival. For example,
	/// moving from floor 2 (farthest 2) up by 1 prepares floorOrder[2]. Going back to floors
	/// already visited only selects their stored elevator, which relies on floors having been
	/// prepared one at a time in ascending order.
	/// </summary>
	public virtual void InitNewFloor(int direction)
    {
        currentPercievedFloor += direction;
        print("********* CURRENT FLOOR IS: " + currentPercievedFloor + " ***********");
        if (currentPercievedFloor > farthestLevelTravelled)
        {
            PrepareFloor(floorOrder[currentPercievedFloor - 1]);
            farthestLevelTravelled = currentPercievedFloor;
        }
        else
            elevatorForPercievedFloor = elevatorsGenerated[currentPercievedFloor - 1];
    }

	public virtual void PrepareFloor(GameObject floorToPrep)
	{
		DoorLink doorLink = null;
		List<GameObject> floorNodes = new List<GameObject>();
		for (int i = 0; i < doorSpawnNodes.length; i++)
		{
			object obj = doorSpawnNodes[i];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			GameObject node = (GameObject)obj;
			// Elevator nodes destroyed by earlier calls compare equal to null through Unity's
			// overloaded equality, so they are skipped here.
			if (node == null)
				continue;
			doorLink = node.GetComponent<DoorLink>();
			BelongsToFloor floorMarker = floorToPrep.GetComponent<BelongsToFloor>();
            // A node joins this floor's list when its DoorLink floor matches the BelongsToFloor
            // marker on the floor object.
            if (doorLink.BelongsToFloor == floorMarker.Floor)
            {
				print(floorToPrep);
				floorNodes.Add(node);
			}
		}
		// One matching node is chosen to become the elevator position, and every other node is
		// paired with a room door. This needs at least one matching node.
		int index = UnityEngine.Random.Range(0, floorNodes.Count);
		GameObject elevatorNode = floorNodes[index];
		floorNodes.RemoveAt(index);
		for (int j = 0; j < floorNodes.Count; j++)
		{
			GameObject node = floorNodes[j];
			// Once every room door has been used, the tag search refills the pool, so room doors
			// are shared across floors. A room door keeps only its latest pairing.
			if (doorsInRoom.length == 0)
				doorsInRoom = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("DoorInRoom");
			int roomDoorIndex = UnityEngine.Random.Range(0, doorsInRoom.length);
			DoorLink roomDoorLink = ((GameObject)doorsInRoom[roomDoorIndex]).GetComponent<DoorLink>();
			roomDoorLink.roomToTravelTo = node;
			doorLink = node.GetComponent<DoorLink>();
			// The link is set in both directions, so each room door and node leads to the other.
			doorLink.roomToTravelTo = (GameObject)doorsInRoom[roomDoorIndex];
			doorsInRoom.RemoveAt(roomDoorIndex);
		}
		GameObject elevator = (GameObject)UnityEngine.Object.Instantiate(elevatorDoorPrefab, elevatorNode.transform.position, elevatorNode.transform.rotation);
		elevatorsGenerated.Add(elevator);
		elevatorForPercievedFloor = elevator;
		// The node is replaced by the elevator instance, which takes over its position and
		// rotation.
		UnityEngine.Object.Destroy(elevatorNode);
	}

	public virtual void InitSectors()
	{
		blockers = new UnityScript.Lang.Array();
		blockers = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("Blocker");
		// Three sectors end up active: Sector00, which is always present, plus two draws without
		// replacement from the Sectors enum names.
		int randomSectorCount = 2;
		activeSectors = new UnityScript.Lang.Array();
		UnityScript.Lang.Array sectorNames = new UnityScript.Lang.Array();
		sectorNames = (UnityScript.Lang.Array)Enum.GetNames(typeof(Sectors));
		activeSectors.push("Sector00");
		for (int j = 1; j <= randomSectorCount; j++)
		{
			bool picked = false;
			while (!picked)
			{
				int index = UnityEngine.Random.Range(0, sectorNames.length);
				object drawn = sectorNames[index];
				if (!(drawn is string))
					drawn = RuntimeServices.Coerce(drawn, typeof(string));
				string sectorName = (string)drawn;
				sectorNames.RemoveAt(index);
				// Sector05 is accepted only alongside Sector04. If Sector05 is drawn on the first
				// pick, Sector04 is added too and j++ uses up the second pick, giving Sector00,
				// Sector04 and Sector05. If it is drawn on the second pick without Sector04
				// already active, it is discarded and the loop draws again.
				if (sectorName == "Sector05")
				{
					bool hasSector04 = false;
					for (int k = 0; k < activeSectors.length; k++)
					{
						object entry = activeSectors[k];
						if (!(entry is string))
							entry = RuntimeServices.Coerce(entry, typeof(string));
						string activeSector = (string)entry;
						if (activeSector == "Sector04")
							hasSector04 = true;
					}
					if (hasSector04)
					{
						activeSectors.push(sectorName);
						picked = true;
					}
					else if (randomSectorCount - j > 0)
					{
						print("Sector05 was chosen first, so adding Sector04 as well");
						activeSectors.push("Sector04");
						activeSectors.push(sectorName);
						j++;
						picked = true;
					}
				}
				else if (sectorName != "Sector00")
				{
					activeSectors.push(sectorName);
					picked = true;
				}
			}
		}
		for (int l = 0; l < blockers.length; l++)
		{
			object obj = blockers[l];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			GameObject blockerObject = (GameObject)obj;
			Blocker blocker = null;
			try
			{
				blocker = blockerObject.GetComponent<Blocker>();
			}
			catch (Exception)
			{
			}
			bool sectorClosed = true;
			for (int m = 0; m < activeSectors.length; m++)
			{
				object entry = activeSectors[m];
				if (!(entry is string))
					entry = RuntimeServices.Coerce(entry, typeof(string));
				string activeSector = (string)entry;
				if (blocker.BelongsToSector.ToString() == activeSector)
					sectorClosed = false;
			}
			// Blockers belonging to an active sector are destroyed. Those of inactive sectors stay
			// in place and keep those areas closed.
			if (!sectorClosed)
				UnityEngine.Object.Destroy(blockerObject);
		}
	}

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
			GameObject roomDoor = (GameObject)obj;
			DoorLink doorLink = roomDoor.GetComponent<DoorLink>();
            int nodeIndex;
            nodeIndex = default(int);
            GameObject node = null;
			bool found = false;
			// Nodes are redrawn until one lies in an active sector. A core room door also needs a
			// node whose canGoToCore is set.
			while (!found)
			{
				nodeIndex = UnityEngine.Random.Range(0, doorSpawnNodes.length);
				object drawn = doorSpawnNodes[nodeIndex];
				if (!(drawn is GameObject))
					drawn = RuntimeServices.Coerce(drawn, typeof(GameObject));
				node = (GameObject)drawn;
				DoorLink nodeLink = node.GetComponent<DoorLink>();
				DoorLink roomDoorLink = roomDoor.GetComponent<DoorLink>();
				if (roomDoorLink.isCoreRoomDoor && !nodeLink.canGoToCore)
					continue;
				for (int j = 0; j < activeSectors.length; j++)
				{
					object entry = activeSectors[j];
					if (!(entry is string))
						entry = RuntimeServices.Coerce(entry, typeof(string));
					string activeSector = (string)entry;
					if (nodeLink.BelongsToSector.ToString() == activeSector)
						found = true;
				}
			}
			doorLink.roomToTravelTo = node;
			node.GetComponent<DoorLink>().roomToTravelTo = roomDoor;
			// Removing the paired node means each node is paired with at most one room door.
			doorSpawnNodes.RemoveAt(nodeIndex);
		}
		// Every node left unpaired is destroyed.
		for (int k = 0; k < doorSpawnNodes.length; k++)
		{
			object leftover = doorSpawnNodes[k];
			if (!(leftover is GameObject))
				leftover = RuntimeServices.Coerce(leftover, typeof(GameObject));
			GameObject unusedNode = (GameObject)leftover;
			UnityEngine.Object.Destroy(unusedNode);
		}
		// The node paired with the core room door is swapped for a new instance of
		// coreRoomDoorPrefab at the same position and rotation. The new door and coreRoomDoor are
		// linked to each other, and the old node is destroyed.
		if (coreRoomDoor != null)
		{
			DoorLink coreDoorLink = coreRoomDoor.GetComponent<DoorLink>();
			GameObject roomToTravelTo = coreDoorLink.roomToTravelTo;
			GameObject nodeCoreDoor = (GameObject)UnityEngine.Object.Instantiate(coreRoomDoorPrefab, roomToTravelTo.transform.position, roomToTravelTo.transform.rotation);
			DoorLink nodeCoreDoorLink = nodeCoreDoor.GetComponent<DoorLink>();
			nodeCoreDoorLink.roomToTravelTo = coreRoomDoor;
			nodeCoreDoorLink.isCoreRoomDoor = true;
			coreDoorLink.roomToTravelTo = nodeCoreDoor;
			UnityEngine.Object.Destroy(roomToTravelTo);
		}
	}

	public virtual void InitCollectables()
	{
		collectables = new UnityScript.Lang.Array();
		collectables = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("Collectable");
		for (int i = 0; i < collectables.length; i++)
		{
			object obj = collectables[i];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			GameObject collectable = (GameObject)obj;
			CollectableCollect collectableCollect = collectable.GetComponent<CollectableCollect>();
			bool inActiveSector = false;
			// Collectables with no sector always pass this filter. Those whose sector is inactive
			// are destroyed.
			if (collectableCollect.belongsToASector)
			{
				for (int j = 0; j < activeSectors.length; j++)
				{
					object entry = activeSectors[j];
					if (!(entry is string))
						entry = RuntimeServices.Coerce(entry, typeof(string));
					string activeSector = (string)entry;
					
                    if (collectableCollect.BelongsToSector.ToString() == activeSector)
                    {
						inActiveSector = true;
					}
				}
				if (!inActiveSector)
				{
					UnityEngine.Object.Destroy(collectable);
					// Decrementing i after removal makes the loop revisit the same index, which
					// now holds the next element. For example, removing index 2 shifts the old
					// index 3 into slot 2, and that slot is checked next.
					collectables.RemoveAt(i--);
				}
			}
		}
		// Of the collectables that survive the filter, one random instance is kept and all the
		// others are destroyed.
		if (collectables.Count != 0)
		{
			object chosen = collectables[UnityEngine.Random.Range(0, collectables.length)];
			if (!(chosen is GameObject))
				chosen = RuntimeServices.Coerce(chosen, typeof(GameObject));
			GameObject kept = (GameObject)chosen;
			for (int k = 0; k < collectables.length; k++)
			{
				object other = collectables[k];
				if (!(other is GameObject))
					other = RuntimeServices.Coerce(other, typeof(GameObject));
				GameObject otherCollectable = (GameObject)other;
				if (otherCollectable != kept)
					UnityEngine.Object.Destroy(otherCollectable);
			}
		}
	}

	public virtual void InitSearchablesWithParts()
	{
		UnityScript.Lang.Array candidates = new UnityScript.Lang.Array();
		candidates = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("Searchable");
		UnityScript.Lang.Array picked = new UnityScript.Lang.Array();
		// Five picks need at least five searchables.
		for (int i = 0; i < 5; i++)
		{
			print("Searchables To Consider: " + candidates.length);
			int index = UnityEngine.Random.Range(0, candidates.length);
			// Each index is removed after it is used, so the five picks are distinct searchables.
			picked.push(candidates[index]);
			candidates.RemoveAt(index);
		}
		searchables = new UnityScript.Lang.Array();
		for (int j = 0; j < picked.length; j++)
		{
			object obj = picked[j];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			GameObject searchable = (GameObject)obj;
			searchable.SendMessage("ContainsPart");
		}
	}

	public virtual void InitSwitches()
	{
		UnityScript.Lang.Array switches = new UnityScript.Lang.Array();
		// The tag search returns only active objects, so switches that are already inactive are
		// left out of the draw.
		switches = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("Switch");
		for (int i = 0; i < 5; i++)
		{
			// Five switches are removed from the list so they stay active, and every switch left
			// in the list is turned off.
			int index = UnityEngine.Random.Range(0, switches.length);
			switches.RemoveAt(index);
		}
		for (int j = 0; j < switches.length; j++)
		{
			object obj = switches[j];
			if (!(obj is GameObject))
				obj = RuntimeServices.Coerce(obj, typeof(GameObject));
			GameObject switchObject = (GameObject)obj;
			switchObject.SetActive(false);
		}
	}
}
