using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 11: level set-up (Init.Awake/Start, InitSwitches, InitSearchablesWithParts).
public class LevelSetupTests : GameTest
{
	static readonly Sectors[] AllSectors = (Sectors[])System.Enum.GetValues(typeof(Sectors));

	// The Init object as a level holds it: Init with its BSOD screen, and PromptInit (the receiver
	// of SetFakeMobile) with the door and item prompts the doors and collectables read.
	internal static Init MakeInit()
	{
		GameObject go = new GameObject("Init");
		Init init = go.AddComponent<Init>();
		init.BSOD = new GameObject("BSOD");
		PromptInit prompts = go.AddComponent<PromptInit>();
		prompts.doorPrompt = new GameObject("DoorPrompt", typeof(UILabel));
		prompts.itemPrompt = new GameObject("ItemPrompt", typeof(UILabel));
		prompts.mobilePrompts = new List<GameObject>();
		prompts.desktopPrompts = new List<GameObject>();
		return init;
	}

	internal static DoorLink Door(string tag, Sectors sector, bool canGoToCore, float x)
	{
		GameObject go = new GameObject(tag + sector, typeof(MeshRenderer), typeof(BoxCollider));
		go.tag = tag;
		go.transform.position = new Vector3(x, 0, 0);
		DoorLink door = go.AddComponent<DoorLink>();
		door.BelongsToSector = sector;
		door.canGoToCore = canGoToCore;
		return door;
	}

	static List<string> Open(Init init) { return init.activeSectors.Cast<object>().Select(o => (string)o).ToList(); }

	[Fact]
	public void LevelOpensThreeSectorsPairsDoorsWithTheirNodesAndKeepsOneCollectable()
	{
		GameObject corePrefab = Host.MakePrefab("CoreDoor", go => {
			go.AddComponent<MeshRenderer>(); go.AddComponent<BoxCollider>(); go.AddComponent<DoorLink>();
		});
		Init init = null;
		var nodes = new List<DoorLink>();
		var inRoom = new List<DoorLink>();
		Host.Build(() => {
			init = MakeInit();
			init.coreRoomDoorPrefab = corePrefab;
			for (int i = 0; i < 3; i++) inRoom.Add(Door("DoorInRoom", Sectors.Sector00, true, -10 - i));
			inRoom[0].isCoreRoomDoor = true;
			init.coreRoomDoor = inRoom[0].gameObject;
			foreach (Sectors s in AllSectors)
			{
				GameObject b = new GameObject("Blocker" + s);
				b.tag = "Blocker";
				b.AddComponent<Blocker>().BelongsToSector = s;
				// Only Sector00's nodes can reach the core.
				for (int n = 0; n < 2; n++) nodes.Add(Door("DoorSpawn", s, s == Sectors.Sector00, nodes.Count * 10));
				Collectable(s);
			}
		});
		Host.Frame();

		List<string> open = Open(init);
		Assert.Equal(3, open.Distinct().Count());
		Assert.Equal(3, open.Count);
		Assert.Contains("Sector00", open);
		Assert.False(init.BSOD.activeSelf);

		GameObject[] blockers = GameObject.FindGameObjectsWithTag("Blocker");
		Assert.Equal(3, blockers.Length);
		Assert.All(blockers, b => Assert.DoesNotContain(b.GetComponent<Blocker>().BelongsToSector.ToString(), open));

		// The two plain in-room doors: each with its own node of an open sector, linked back.
		GameObject[] left = GameObject.FindGameObjectsWithTag("DoorSpawn");
		Assert.Equal(2, left.Length);
		foreach (DoorLink door in inRoom.Skip(1))
		{
			DoorLink node = door.roomToTravelTo.GetComponent<DoorLink>();
			Assert.Contains(node.gameObject, left);
			Assert.Same(door.gameObject, node.roomToTravelTo);
			Assert.Contains(node.BelongsToSector.ToString(), open);
		}
		Assert.NotSame(inRoom[1].roomToTravelTo, inRoom[2].roomToTravelTo);

		// The core-room door: its node (one that can reach the core) swapped for the core door.
		DoorLink core = inRoom[0].roomToTravelTo.GetComponent<DoorLink>();
		Assert.Equal("CoreDoor(Clone)", core.name);
		Assert.Same(inRoom[0].gameObject, core.roomToTravelTo);
		Assert.True(core.isCoreRoomDoor);
		Assert.Contains(core.transform.position.x, new[] { 0f, 10f });
		Assert.Equal(1, nodes.Count(n => n.canGoToCore && n == null));
		Assert.Equal(10, nodes.Count(n => n == null));

		GameObject[] collectables = GameObject.FindGameObjectsWithTag("Collectable");
		Assert.Single(collectables);
		Assert.Contains(collectables[0].GetComponent<CollectableCollect>().BelongsToSector.ToString(), open);
		Assert.Empty(Host.Errors);
	}

	// The mended slip: Sector05 drawn first brings Sector04, drawn last without Sector04 it is
	// put back for another draw, and it is never opened twice.
	[Fact]
	public void Sector05NeverOpensWithoutSector04AndNoSectorOpensTwice()
	{
		int with05 = 0;
		for (int seed = 1; seed <= 60; seed++)
		{
			Host.SetRandomSeed(seed);
			Init init = null;
			Host.Build(() => init = MakeInit());
			List<string> open = Open(init);
			Assert.True(open.Count == 3 && open.Distinct().Count() == 3 && open[0] == "Sector00", "seed " + seed + ": " + init.activeSectors);
			if (open.Contains("Sector05")) { with05++; Assert.Contains("Sector04", open); }
			Object.Destroy(init.gameObject);
			Host.Frame();
		}
		Assert.InRange(with05, 1, 59);
		Assert.Empty(Host.Errors);
	}

	// The kept collectable is drawn from those left in open sectors (the mended slip: the draw
	// used to include the ones just destroyed, leaving none).
	[Fact]
	public void OneCollectableIsLeftFromAnOpenSectorWhateverTheDraw()
	{
		for (int seed = 1; seed <= 20; seed++)
		{
			Host.Reset();
			Host.SetRandomSeed(seed);
			Init init = null;
			Host.Build(() => {
				init = MakeInit();
				foreach (Sectors s in AllSectors)
				{
					Collectable(s);
				}
			});
			Host.Frame();
			GameObject[] left = GameObject.FindGameObjectsWithTag("Collectable");
			Assert.True(left.Length == 1, "seed " + seed + ": " + left.Length + " left");
			Assert.Contains(left[0].GetComponent<CollectableCollect>().BelongsToSector.ToString(), Open(init));
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void InitSwitchesLeavesFiveOnAndInitSearchablesWithPartsHidesFiveParts()
	{
		Init init = null;
		var switches = new List<GameObject>();
		var searchables = new List<Searchable>();
		Host.Build(() => {
			init = MakeInit();
			for (int i = 0; i < 8; i++)
			{
				GameObject sw = new GameObject("Switch" + i);
				sw.tag = "Switch";
				switches.Add(sw);
				GameObject s = new GameObject("Searchable" + i, typeof(MeshRenderer), typeof(BoxCollider));
				s.tag = "Searchable";
				searchables.Add(s.AddComponent<Searchable>());
			}
		});
		init.gameObject.SendMessage("InitSwitches");
		init.gameObject.SendMessage("InitSearchablesWithParts");
		Assert.Equal(5, switches.Count(s => s.activeSelf));
		var containsPart = typeof(Searchable).GetField("containsPart", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
		Assert.Equal(5, searchables.Count(s => (bool)containsPart.GetValue(s)));
		Assert.Empty(Host.Errors);
	}

	// A collectable of that sector, tagged as Init looks it up.
	static void Collectable(Sectors s)
	{
		GameObject c = new GameObject("Collectable" + s, typeof(BoxCollider));
		c.tag = "Collectable";
		CollectableCollect cc = c.AddComponent<CollectableCollect>();
		cc.belongsToASector = true;
		cc.BelongsToSector = s;
	}
}
