/*
 * Tests endless mode. BuildEndless makes an Init with EndlessModeLevel set and an elevator prefab,
 * plus three floors of three door nodes, three in-room doors, the player, the curtain, the
 * elevator prompt with up and down arrows, and the finger handler. After a frame, Init shuffles
 * floorOrder into floorOrder and turns one node of the perceived floor into an elevator, pairing
 * the rest with in-room doors. Ride opens the prompt with Up and then picks a direction; a new
 * elevator is only generated for a floor not reached before. Other tests check the population
 * counter and that a found part adds bomb time.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 12: endless mode (Init with EndlessModeLevel, InitNewFloor, ElevatorLink, ElevatorPrompt,
// ElevatorArrow, PopulationCounter, Timer.AddTime on a part).
public class EndlessModeTests : GameTest
{
	Init init;
	GameObject player, upArrow, downArrow;
	readonly List<GameObject> floors = new List<GameObject>();
	/// <summary>
	/// Nodes can be destroyed by Init. The checks filter them with n != null, which is false for a
	/// destroyed Unity object.
	/// </summary>
	readonly List<DoorLink> nodes = new List<DoorLink>();

	// An endless level: three tagged floors of three door nodes each (floor f at height 10 f),
	// three in-room doors, the player, the curtain, the elevator prompt with its arrows and the
	// finger handler; the elevator prefab is a trigger in front of which the player stands.
	void BuildEndless()
	{
		GameObject elevator = Host.MakePrefab("Elevator", go => {
			go.AddComponent<MeshRenderer>();
			BoxCollider box = go.AddComponent<BoxCollider>();
			box.isTrigger = true;
			// The box is 8 deep, spanning z -4 to 4, so the player standing 2.6 in front of the
			// elevator is inside the trigger.
			box.size = new Vector3(2, 2, 8);
			go.AddComponent<ElevatorLink>().doorSounds = new[] { Host.MakeClip("Ding", 0.5f) };
		});
		Host.Build(() => {
			init = LevelSetupTests.MakeInit();
			init.EndlessModeLevel = true;
			init.elevatorDoorPrefab = elevator;
			init.elevatorsGenerated = new List<GameObject>();
			init.GetComponent<PromptInit>().doorPrompt.AddComponent<PromptDisplay>();
			for (int f = 0; f < 3; f++)
			{
				GameObject floor = new GameObject("Floor" + f);
				floor.tag = "Floor";
				floor.AddComponent<BelongsToFloor>().Floor = (Floors)f;
				floors.Add(floor);
				for (int n = 0; n < 3; n++)
				{
					DoorLink node = LevelSetupTests.Door("DoorSpawn", Sectors.Sector00, true, n * 20);
					// Node n of floor f sits at (20 n, 10 f, 0); for example, the last node of the
					// top floor is at (40, 20, 0).
					node.transform.position = new Vector3(n * 20, f * 10, 0);
					node.BelongsToFloor = (Floors)f;
					nodes.Add(node);
				}
			}
			// The in-room doors sit at x -100, -120 and -140, away from every floor node.
			for (int i = 0; i < 3; i++) LevelSetupTests.Door("DoorInRoom", Sectors.Sector00, true, -100 - 20 * i);
			player = new GameObject("Player", typeof(MeshRenderer), typeof(BoxCollider), typeof(Rigidbody),
				typeof(AudioSource), typeof(exSprite), typeof(exSpriteAnimation));
			player.tag = "Player";
			// The player starts far from everything until Init places it in front of the first
			// elevator.
			player.transform.position = new Vector3(500, 500, 0);
			player.AddComponent<PlayerController>();
			new GameObject("Curtain", typeof(MeshRenderer)).tag = "Curtain";
			ElevatorPrompt prompt = new GameObject("ElevatorPrompt").AddComponent<ElevatorPrompt>();
			prompt.upButton = upArrow = new GameObject("Up");
			// The arrows carry +1 for up and -1 for down.
			upArrow.AddComponent<ElevatorArrow>().direction = 1;
			prompt.downButton = downArrow = new GameObject("Down");
			downArrow.AddComponent<ElevatorArrow>().direction = -1;
			new GameObject("FingerHandler").AddComponent<FingerHandler_Game>();
		});
	}

	void AssertInFrontOf(GameObject elevator)
	{
		Assert.Equal(elevator.transform.position + new Vector3(0, 0, -2.6f), player.transform.position);
	}

	// The elevator is opened with Up, then the floor is changed with Up or Down.
	void Ride(KeyCode direction)
	{
		Host.PressKey(KeyCode.UpArrow);
		Host.RunSeconds(0.2f);
		Assert.True(ElevatorPrompt.isActive);
		Host.PressKey(direction);
		Host.RunSeconds(0.5f);
	}

	[Fact]
	public void FloorsAreShuffledEachGetsAnElevatorAndTheElevatorRidesUpAndBack()
	{
		BuildEndless();
		Host.Frame();
		Assert.True(Init.isEndlessMode);
		Assert.Equal(3, init.floorOrder.Distinct().Count());
		Assert.True(floors.All(init.floorOrder.Contains));

		// Floor one: one node became the elevator, the other two are paired with in-room doors.
		GameObject first = Assert.Single(init.elevatorsGenerated);
		Assert.Same(first, Init.elevatorForPercievedFloor);
		int floor0 = (int)init.floorOrder[0].GetComponent<BelongsToFloor>().Floor;
		Assert.Equal(floor0 * 10, first.transform.position.y);
		AssertInFrontOf(first);
		// Only two of the floor's three nodes remain as doors, because the third became the
		// elevator.
		DoorLink[] onFloor = nodes.Where(n => n != null && (int)n.BelongsToFloor == floor0).ToArray();
		Assert.Equal(2, onFloor.Length);
		Assert.DoesNotContain(onFloor, n => n.transform.position == first.transform.position);
		foreach (DoorLink node in onFloor)
		{
			Assert.Equal("DoorInRoom", node.roomToTravelTo.tag);
			Assert.Same(node.gameObject, node.roomToTravelTo.GetComponent<DoorLink>().roomToTravelTo);
		}
		// Each remaining node is paired with its own in-room door, and the pairing points back
		// both ways.
		Assert.NotSame(onFloor[0].roomToTravelTo, onFloor[1].roomToTravelTo);

		Host.RunFrames(2);
		Ride(KeyCode.UpArrow);
		// Perceived floors count from 1, so one ride up gives floor 2 and a second elevator at the
		// height of floorOrder[1].
		Assert.Equal(2, Init.currentPercievedFloor);
		Assert.Equal(2, init.elevatorsGenerated.Count);
		GameObject second = init.elevatorsGenerated[1];
		Assert.Equal((int)init.floorOrder[1].GetComponent<BelongsToFloor>().Floor * 10, second.transform.position.y);
		AssertInFrontOf(second);
		Assert.False(ElevatorPrompt.isActive);

		Ride(KeyCode.DownArrow);
		Assert.Equal(1, Init.currentPercievedFloor);
		// Going back down reuses the first elevator, so the count stays at 2.
		Assert.Equal(2, init.elevatorsGenerated.Count);
		Assert.Same(first, Init.elevatorForPercievedFloor);
		AssertInFrontOf(first);
		Assert.Empty(Host.Errors);
	}

	// The arrows press and release the finger handler's up/down buttons; down is refused on floor 1.
	[Fact]
	public void ArrowsHoldTheButtonsAndDownIsRefusedOnTheFirstFloor()
	{
		BuildEndless();
		Host.RunFrames(3);
		Host.PressKey(KeyCode.UpArrow);
		Host.RunSeconds(0.2f);
		Host.Finger(downArrow, "FingerBegin", new Vector2(0, 0));
		Assert.True(FingerHandler_Game.downDown);
		Host.RunSeconds(0.5f);
		// Down is refused on floor 1: the floor stays 1, the prompt stays open and no elevator is
		// added.
		Assert.Equal(1, Init.currentPercievedFloor);
		Assert.True(ElevatorPrompt.isActive);
		Assert.Single(init.elevatorsGenerated);
		Host.Finger(downArrow, "FingerCancel", new Vector2(0, 0));
		Assert.False(FingerHandler_Game.downDown);
		Host.Finger(upArrow, "FingerBegin", new Vector2(0, 0));
		Assert.True(FingerHandler_Game.upDown);
		// The up press takes effect within a single frame.
		Host.Frame();
		Assert.Equal(2, Init.currentPercievedFloor);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void PopulationCountsTwoHundredPerSecondOfTheClockUntilCancelled()
	{
		BuildEndless();
		exSpriteFont text = null;
		GameObject counter = null;
		Host.Build(() => {
			GameObject bg = new GameObject("TimerBG", typeof(MeshRenderer));
			GameObject clock = new GameObject("Timer", typeof(MeshRenderer));
			clock.transform.parent = bg.transform;
			Timer timer = clock.AddComponent<Timer>();
			timer.timerText = new GameObject("TimerText").AddComponent<UILabel>();
			timer.timerBG = new GameObject("TimerBackground");
			counter = new GameObject("PopulationCounter");
			text = counter.AddComponent<exSpriteFont>();
			counter.AddComponent<PopulationCounter>();
		});
		Host.RunSeconds(5.1f);
		// After 5.1 seconds at 200 per second the count is 1,000, shown with a thousands
		// separator.
		Assert.Equal("1,000", text.text);
		Assert.Equal(1000, PopulationCounter.populationCount);
		counter.SendMessage("CancelUpdates");
		Host.RunSeconds(2);
		Assert.Equal("1,000", text.text);
		Assert.Empty(Host.Errors);
	}

	// Searchable.CollectPart sends PartFound to the manager; in endless mode the part is time.
	[Fact]
	public void APartAddsTwentySecondsToTheBombTime()
	{
		Host.Build(() => {
			Init endless = LevelSetupTests.MakeInit();
			endless.EndlessModeLevel = true;
			new GameObject("Timer").AddComponent<Timer>();
			new GameObject("Manager").AddComponent<Manager>();
			GameObject p = new GameObject("Player", typeof(AudioSource), typeof(exSprite), typeof(exSpriteAnimation));
			p.AddComponent<PlayerController>();
		});
		float before = Timer.timeTillDetonate;
		Manager.manager.SendMessage("PartFound");
		Assert.Equal(before + 20, Timer.timeTillDetonate);
		// In endless mode the part becomes 20 seconds of time and is not counted as collected.
		Assert.Equal(0, Manager.partsCollected);
		Assert.Empty(Host.Errors);
	}
}
