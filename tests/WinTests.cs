/*
 * Tests for the end of a round build a level with five switch panels, the hangar door and the
 * gated core link, then walk the player along it through the LevelTest helpers. They check the
 * part counter, prompts, the gate and the Results load. The hangar opens the core path only once
 * all five parts are collected; the core's switch then stops the timer, plays the final animation
 * and ends the game.
 */
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 18: parts and the win.
public class WinTests : LevelTest
{
	/// <summary>
	/// Filled by BuildRound; switch i is built with 2 + 3 * i, the same number later given to
	/// WalkTo.
	/// </summary>
	GameObject[] switches = new GameObject[5];
	GameObject hangar, gate, core;
	/// <summary>
	/// A one-unit clip made per test instance; Stings counts how often the player's audio played
	/// it.
	/// </summary>
	AudioClip sting = Host.MakeClip("sting", 1);

	// Five switch panels, the hangar door, the gate with its path and core link, and what the
	// ending reaches: timer, core, tint, ambiance and toxicity counter.
	void BuildRound()
	{
		BuildLevel(extra: () => {
			manager.switchPullSting = sting;
			for (int i = 0; i < 5; i++)
			{
				switches[i] = Thing("Switch", "Switch", 2 + 3 * i);
				switches[i].AddComponent<PartCollect>();
				SwitchPanelDisplayManager panel = switches[i].AddComponent<SwitchPanelDisplayManager>();
				panel.primaryDisplay = Obj("Display", null, switches[i]);
				panel.primaryDisplay.AddComponent<exSprite>();
				panel.primaryDisplay.AddComponent<exSpriteAnimation>().defaultAnimation = "SwitchPanelDisplayDanger";
				panel.displays = new[] { panel.primaryDisplay };
				panel.safeColor = Color.green;
			}
			// Hangar at 17 and core link at 21, past the last switch at 14; the core is expected
			// inactive until the gate opens.
			hangar = Thing("HangarDoor", null, 17, 2);
			DoorLink door = hangar.AddComponent<DoorLink>();
			door.roomToTravelTo = Obj("HangarInside", null, null, 60);
			gate = Obj("CorePathGate");
			CorePathGate g = gate.AddComponent<CorePathGate>();
			g.leftDoor = Obj("LeftDoor", null, gate);
			g.rightDoor = Obj("RightDoor", null, gate);
			g.corePathRef = Obj("CorePath", null, gate);
			g.coreLink = core = Thing("CoreLink", null, 21, 2);
			core.AddComponent<CoreLink>();
			hangar.AddComponent<HangarCheck>().coreGateRef = gate;

			GameObject timer = Obj("Timer", null, Obj("TimerBG"));
			Timer t = timer.AddComponent<Timer>();
			t.timerBG = Obj("TimerBack");
			t.timerText = Obj("TimerText", null, timer).AddComponent<UILabel>();
			Obj("CoreContainer");
			Obj("CoreSpinSound").AddComponent<AudioSource>().gameObject.AddComponent<CoreSpinSound>();
			Obj("GlobalTint").AddComponent<GlobalTintManager>();
			Obj("CoreAmbiance").AddComponent<AudioSource>().gameObject.AddComponent<CoreAmbiance>();
			ToxicCounterObj();
		});
	}

	/// <summary>
	/// Counts plays of this exact clip object on the player's audio source.
	/// </summary>
	int Stings { get { return player.audio.Played.Count(c => c == sting); } }

	[Fact]
	public void FiveSwitchesOpenTheHangarGateAndTheCoreWinsTheRoundThenResultsLoad()
	{
		BuildRound();
		Assert.Equal("0/5", Text(partProgress));
		Assert.False(core.activeSelf);
		for (int i = 0; i < 5; i++)
		{
			// Each Fire2 pull advances the counter by one, turns the display green and switches it
			// to the OK animation.
			WalkTo(2 + 3 * i);
			Assert.Equal(TextManager.GetText("PULLSWITCH"), Text(itemPrompt));
			Host.PressButton("Fire2");
			Host.RunSeconds(0.8f);
			Assert.Equal((i + 1) + "/5", Text(partProgress));
			Assert.Equal(Color.green, switches[i].GetComponentInChildren<exSprite>().color);
			Assert.Equal("SwitchPanelDisplayOK", switches[i].GetComponentInChildren<exSpriteAnimation>().GetCurrentAnimation().name);
		}
		Assert.Equal(TextManager.GetText("GETTOHANGAR"), Text(message));
		// With all five parts, reaching the hangar opens the gate, shows the core, hides the part
		// counter and disables the door link.
		WalkTo(17);
		Assert.True(core.activeSelf);
		Assert.True(CorePathGate.isGateOpen);
		Assert.True(Manager.insideHangarFinal);
		Assert.False(partProgress.transform.parent.gameObject.activeSelf);
		Assert.False(hangar.GetComponent<DoorLink>().enabled);

		WalkTo(21);
		Assert.Equal(TextManager.GetText("PULLSWITCH"), Text(itemPrompt));
		int stings = Stings;
		// Press, hold, release and press again: the count must rise by exactly one, so the second
		// press does not pull the switch twice.
		Host.UIPress(fire2Button, true);   // the touch button that the prompt enables
		Host.RunSeconds(0.5f);
		Host.UIPress(fire2Button, false);
		Host.UIPress(fire2Button, true);
		Host.RunSeconds(0.5f);
		Assert.Equal(stings + 1, Stings);
		Assert.Equal("", Text(itemPrompt));
		// After the pull the round is frozen: timer stopped, final animation on, player unable to
		// move.
		Assert.True(Timer.timestop);
		Assert.Equal("FinalSwitch", Clip);
		Assert.False(pc.CanMove());
		Assert.True(GlobalManager.freshGameEnd);
		Assert.True(Host.RunUntil(() => Host.MissingScene != null, 14));
		Assert.Equal("Results", Host.MissingScene);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void TheHangarOpensNothingWithoutEveryPart()
	{
		BuildRound();
		for (int i = 0; i < 4; i++)
		{
			WalkTo(2 + 3 * i);
			// These switches are pulled by holding Vertical up for 0.8 seconds instead of Fire2.
			Host.SetAxis("Vertical", 1);
			Host.RunSeconds(0.8f);
			Host.SetAxis("Vertical", 0);
		}
		Assert.Equal("4/5", Text(partProgress));
		Assert.Equal("", Text(message));
		WalkTo(17);
		Host.RunSeconds(0.5f);
		Assert.False(core.activeSelf);
		Assert.False(Manager.insideHangarFinal);
		// The hangar stays an ordinary door: its link is enabled and shows the ENTER prompt.
		Assert.True(hangar.GetComponent<DoorLink>().enabled);
		Assert.Equal(TextManager.GetText("ENTER"), Text(doorPrompt));
		Assert.Empty(Host.Errors);
	}
}
