/*
 * Tests door travel in a built level. Door makes a DoorLink with a sound, a minimap icon child and
 * a visit spray child. BuildDoors places a hallway door, a room door, and a locker and switch
 * listed as the room's contents. Each test walks the player to a door and presses Vertical through
 * the host, then checks the player's position and visibility, the prompt text, and which animation
 * the hallway door's spray shows. Every test ends by asserting the host logged no errors.
 */
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 15: doors and travel.
public class DoorTests : LevelTest
{
	/// <summary>
	/// Filled by BuildDoors inside the level builder, so they only hold objects after it has run.
	/// </summary>
	GameObject hall, room, locker, lever;

	// A door with its minimap icon and visit spray, as DoorLink looks them up.
	static GameObject Door(string name, string tag, float x)
	{
		GameObject d = Thing(name, tag, x, 2);
		DoorLink link = d.AddComponent<DoorLink>();
		link.doorSounds = new[] { Host.MakeClip("door", 1) };
		// The icon and spray are named children so that Spray can find the spray again by
		// transform.Find("VisitSpray").
		link.miniMapIcon = Obj("Icon", null, d);
		link.visitSpray = Obj("VisitSpray", null, d);
		// Spray reads both renderer.enabled and the current exSpriteAnimation, so the spray needs
		// both components.
		link.visitSpray.AddComponent<MeshRenderer>();
		link.visitSpray.AddComponent<exSpriteAnimation>();
		return d;
	}

	// A hallway door node (Sector00, always open) and a room's door, which Init pairs.
	void BuildDoors()
	{
		BuildLevel(extra: () => {
			hall = Door("HallDoor", "DoorSpawn", 4);
			room = Door("RoomDoor", "DoorInRoom", 40);
			locker = Thing("Locker", "Searchable", 45);
			locker.AddComponent<Searchable>();
			lever = Thing("Switch", "Switch", 50);
			lever.AddComponent<PartCollect>();
			// The null slot among the contents still lets every test end with no errors. In the
			// second test the room counts as fully searched once the locker is searchedFully or
			// the switch is inactive.
			room.GetComponent<DoorLink>().roomContents = new[] { locker, lever, null };
		});
	}

	/// <summary>
	/// Up is held for two frames and then released, followed by half a second. The first test shows
	/// that a trip finishes within that half second.
	/// </summary>
	void PressUp()
	{
		Host.SetAxis("Vertical", 1);
		Host.RunFrames(2);
		Host.SetAxis("Vertical", 0);
		Host.RunSeconds(0.5f);
	}

	string Spray(GameObject door)
	{
		GameObject spray = door.transform.Find("VisitSpray").gameObject;
		// Null means the spray is hidden, so no visit mark is shown. Otherwise the name of the
		// playing animation is the mark.
		return spray.renderer.enabled ? spray.GetComponent<exSpriteAnimation>().GetCurrentAnimation().name : null;
	}

	[Fact]
	public void UpAtADoorTravelsBehindTheCurtainToItsRoomsDoorWhichShowsThePrompt()
	{
		BuildDoors();
		Assert.Same(room, hall.GetComponent<DoorLink>().roomToTravelTo);
		Assert.Same(hall, room.GetComponent<DoorLink>().roomToTravelTo);
		WalkTo(4);
		Assert.Equal(TextManager.GetText("ENTER"), Text(doorPrompt));
		Host.SetAxis("Vertical", 1);
		Host.RunFrames(2);
		Host.SetAxis("Vertical", 0);
		// Right after the press the player is hidden and cannot move; the move itself shows up
		// only after the half second.
		Assert.False(player.renderer.enabled);
		Assert.False(pc.CanMove());
		Host.RunSeconds(0.5f);
		// Arrival puts the player at the room door's x of 40.
		Assert.Equal(new Vector3(40, -1.26f, -2.6f), player.transform.position);
		Assert.True(player.renderer.enabled);
		Assert.True(pc.CanMove());
		Assert.Equal(TextManager.GetText("ENTER"), Text(doorPrompt));
		// The room door gets no mark; only the hallway door is marked, and only on the way back
		// out.
		Assert.Null(Spray(room));

		PressUp();
		Assert.Equal(new Vector3(4, -1.26f, -2.6f), player.transform.position);
		Assert.Equal("DoorVisited", Spray(hall));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UpHeldOnEntryWaitsForAReleaseAndTheRoomIsFullySearchedOnceNothingIsLeftInIt()
	{
		BuildDoors();
		// Up is already held on arrival at the door. The z stays 0 until the axis has gone back to
		// 0 for a frame and is pressed again.
		Host.SetAxis("Vertical", 1);
		WalkTo(4);
		Host.RunSeconds(0.5f);
		Assert.Equal(0, player.transform.position.z);
		Host.SetAxis("Vertical", 0);
		Host.Frame();
		PressUp();
		Assert.Equal(40, X, 2);

		// Each trip out of the room marks its hallway door; once fully searched it stays so.
		System.Action[] changes = {
			() => { },
			() => locker.GetComponent<Searchable>().searchedFully = true,
			() => lever.SetActive(false),
			() => { locker.GetComponent<Searchable>().searchedFully = false; lever.SetActive(true); },
		};
		// Case trace: nothing changed gives DoorVisited. The locker searched with the switch still
		// active gives DoorVisited. The switch also off gives DoorFullyVisited. Both restored
		// still gives DoorFullyVisited, because the mark does not go back.
		string[] marks = { "DoorVisited", "DoorVisited", "DoorFullyVisited", "DoorFullyVisited" };
		for (int i = 0; i < changes.Length; i++)
		{
			changes[i]();
			// The first press leaves the room for the hallway door. The second press returns to
			// the room for the next case.
			PressUp();
			Assert.Equal(marks[i], Spray(hall));
			PressUp();
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AHallwayMovesThePlayerWhileItsDummyFadesInThere()
	{
		GameObject dummy = null;
		BuildLevel(extra: () => {
			GameObject hallway = Thing("Hallway", null, 4, 2);
			hallway.AddComponent<HallwayLink>().nodeToTravelTo = Obj("HallNode", null, null, 10, -10);
			dummy = Obj("PlayerWarpDummy");
			dummy.AddComponent<MeshRenderer>().enabled = false;
			dummy.AddComponent<exSprite>();
			dummy.AddComponent<PlayerWarpDummy>();
			Obj("Shadow", null, dummy).AddComponent<MeshRenderer>().enabled = false;
		});
		Host.RunSeconds(1);
		WalkTo(4);
		Assert.Equal(TextManager.GetText("TRAVEL"), Text(doorPrompt));
		Assert.True(pc.travelArrowForward.activeSelf);
		// A hallway is taken with down, not up.
		Host.SetAxis("Vertical", -1);
		Host.RunSeconds(0.3f);
		Host.SetAxis("Vertical", 0);
		Assert.False(player.renderer.enabled);
		Assert.False(player.transform.Find("Shadow").renderer.enabled);
		Assert.True(dummy.renderer.enabled);
		Assert.Equal(new Vector3(10, 0, -10), dummy.transform.position);
		// Mid-trip the dummy is already at the destination and partly faded in, while the player
		// and its shadow are hidden.
		Assert.InRange(dummy.GetComponent<exSprite>().color.a, 0.1f, 0.79f);
		Host.RunSeconds(0.4f);
		Assert.Equal(new Vector3(10, 0, -10), player.transform.position);
		Assert.True(player.renderer.enabled);
		Assert.False(dummy.renderer.enabled);
		Assert.True(pc.travelArrowBack.activeSelf);
		Assert.True(pc.CanMove());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheTutorialEndDoorLoadsThePrelude()
	{
		GameObject ui = null;
		BuildLevel(extra: () => {
			Thing("TutorialEnd", null, 4, 2).AddComponent<DoorTutorialEnd>().doorSounds = new[] { Host.MakeClip("door", 1) };
			ui = Obj("UICurtain");
			ui.AddComponent<UISprite>();
			ui.AddComponent<CurtainUIGameStart>().UICamera = GameObject.Find("UICamera").camera;
		});
		// After two seconds the UI curtain sprite is off; using the door turns it back on.
		Host.RunSeconds(2);
		Assert.False(ui.GetComponent<UISprite>().enabled);
		WalkTo(4);
		Assert.Equal(TextManager.GetText("ENTER"), Text(doorPrompt));
		Host.SetAxis("Vertical", 1);
		Host.RunSeconds(0.5f);
		Assert.True(ui.GetComponent<UISprite>().enabled);
		Assert.False(player.renderer.enabled);
		// The door's load request leaves Prelude as the host's MissingScene; the wait allows up to
		// 3 seconds.
		Assert.True(Host.RunUntil(() => Host.MissingScene != null, 3));
		Assert.Equal("Prelude", Host.MissingScene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void RoomAreasMarkThePlayerInsideWidenTheViewAndUncoverTheMinimap()
	{
		GameObject blocker = null;
		BuildLevel(extra: () => {
			GameObject area = Obj("RoomArea", null, null, 5);
			Box(area, 4);
			area.AddComponent<IsPlayerInRoom>();
			area.AddComponent<FarClipPlaneTweak>().farClipAmount = 30;
			blocker = Obj("MiniMapBlocker", null, Obj("Sector01"), 5);
			blocker.AddComponent<MeshRenderer>();
			Box(blocker, 4);
			blocker.AddComponent<MiniMapBlocker>();
			GameObject mark = Obj("PlayerMiniMap", null, player);
			Box(mark, 1, 1, 1, false);
			// The minimap mark is a non-trigger box with a rigidbody, which lets it register
			// inside the blocker's box.
			mark.AddComponent<Rigidbody>();
		});
		Assert.False(blocker.renderer.enabled);
		WalkTo(5);
		Assert.True(pc.playerIsInRoom);
		Assert.Equal(30, Camera.main.farClipPlane);
		Assert.True(blocker.renderer.enabled);
		WalkTo(-2);
		Assert.False(pc.playerIsInRoom);
		// Leaving the area restores a far clip of 1000, but the blocker stays shown, so uncovering
		// the minimap is one-way.
		Assert.Equal(1000, Camera.main.farClipPlane);
		Assert.True(blocker.renderer.enabled);
		Assert.Empty(Host.Errors);
	}
}
