using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 23: hack box (and the door prompt it shows, JOBS.md 22).
public class HackBoxTests : PlayedRoundTest
{
	GameObject box, cursor;
	HackBoxManager hack;
	readonly List<HackBoxCircuitSwitch>[] columns = new List<HackBoxCircuitSwitch>[4];

	public HackBoxTests()
	{
		extra = () => {
			box = Obj("HackBox");
			box.transform.position = new Vector3(3, 0, 0);
			box.AddComponent<MeshRenderer>();
			box.AddComponent<BoxCollider>().isTrigger = true;
			box.AddComponent<HackBox>();
			hack = Obj("HackBoxManager").AddComponent<HackBoxManager>();
			List<GameObject>[] lists = new List<GameObject>[4];
			for (int c = 0; c < 4; c++)
			{
				lists[c] = new List<GameObject>();
				columns[c] = new List<HackBoxCircuitSwitch>();
				for (int r = 0; r < 3; r++)
				{
					GameObject s = Obj("Switch" + c + r, hack.gameObject);
					s.transform.position = new Vector3(100 + 2 * c, 2 * r, 0);
					s.AddComponent<Animation>();
					s.AddComponent<BoxCollider>().isTrigger = true;
					columns[c].Add(s.AddComponent<HackBoxCircuitSwitch>());
					lists[c].Add(s);
				}
			}
			hack.columnA = lists[0]; hack.columnB = lists[1]; hack.columnC = lists[2]; hack.columnD = lists[3];
			hack.columnAText = Obj("A").AddComponent<exSpriteFont>();
			hack.columnBText = Obj("B").AddComponent<exSpriteFont>();
			hack.columnCText = Obj("C").AddComponent<exSpriteFont>();
			hack.columnDText = Obj("D").AddComponent<exSpriteFont>();
			cursor = Obj("HackCursor");
			cursor.transform.position = new Vector3(98, 0, 0);
			cursor.AddComponent<Rigidbody>();
			cursor.AddComponent<BoxCollider>();
			cursor.AddComponent<HackBoxCursor>();
		};
	}

	int On(int c) { return columns[c].Count(s => !s.switchedLeft); }

	// The power a column settles at: from 100 up to 190 for a high threat, from 5 up to 100 for a low one.
	float Target(bool high, int c) { return high ? 100 + 90 * On(c) / 3f : 5 + 95 * On(c) / 3f; }

	void Walk(float axis, System.Func<bool> until)
	{
		Host.SetAxis("Horizontal", axis);
		Assert.True(Host.RunUntil(until, 3));
		Host.SetAxis("Horizontal", 0);
	}

	[Fact]
	public void PromptAtTheBoxStartsTheHackAndColumnsFollowTheSwitchesTheCursorThrows()
	{
		Host.SetRandomSeed(7);
		LoadRound();
		UILabel prompt = doorPrompt.GetComponent<UILabel>();
		Walk(1, () => prompt.text != "");
		Assert.Equal(TextManager.GetText("HACK"), prompt.text);
		Assert.True(doorPrompt.GetComponent<UIButton>().enabled);
		Walk(-1, () => prompt.text == "");
		Assert.False(doorPrompt.GetComponent<UIButton>().enabled);
		Walk(1, () => prompt.text != "");
		Host.PressButton("Fire1");
		Host.Frame();
		Assert.False(PlayerController.instance.CanMove());
		Assert.Equal("", prompt.text);

		// Switches set at random (with this seed some on, some off), thrown ones turned right.
		int[] on = Enumerable.Range(0, 4).Select(On).ToArray();
		Assert.Contains(on, n => n > 0 && n < 3);
		Assert.All(columns.SelectMany(c => c).Where(s => !s.switchedLeft), s => Assert.Equal("right", s.animation.Played.Last()));
		bool[] high = { hack.AThreatTypeHigh, hack.BThreatTypeHigh, hack.CThreatTypeHigh, hack.DThreatTypeHigh };
		for (int c = 0; c < 4; c++)
			if (on[c] != 1) Assert.Equal(on[c] > 1, high[c]);   // over half on is high; a tie is a coin flip
		Host.RunSeconds(1.5f);
		Assert.Equal(Target(high[1], 1), hack.BPower, 2);
		Assert.Equal(Target(high[3], 3), hack.DPower, 2);
		Assert.Equal((Mathf.Round(hack.BPower * 10) / 10).ToString(), hack.columnBText.text);

		// The cursor jumps right onto the first column and up to its next switch; Fire1 throws that switch.
		Host.PressKey(KeyCode.RightArrow);
		Host.Frame();
		Assert.Equal(new Vector3(100, 0, 0), cursor.transform.position);
		Host.PressKey(KeyCode.UpArrow);
		Host.Frame();
		Assert.Equal(new Vector3(100, 2, 0), cursor.transform.position);
		HackBoxCircuitSwitch a1 = columns[0][1];
		bool wasLeft = a1.switchedLeft;
		Host.PressButton("Fire1");
		Host.Frame();
		Assert.Equal(!wasLeft, a1.switchedLeft);
		Host.RunSeconds(1.5f);
		Assert.Equal(Target(high[0], 0), hack.APower, 2);

		// A swipe throws a switch once per touch: right throws a left switch, left a right one.
		HackBoxCircuitSwitch c0 = columns[2][0];
		bool left = c0.switchedLeft;
		Host.Finger(c0.gameObject, "FingerBegin", new Vector2(200, 100));
		Host.Finger(c0.gameObject, "FingerMove", new Vector2(left ? 250 : 150, 100));
		Host.Finger(c0.gameObject, "FingerMove", new Vector2(left ? 150 : 250, 100));
		Assert.Equal(!left, c0.switchedLeft);
		Host.Finger(c0.gameObject, "FingerEnd", new Vector2(200, 100));
		Host.RunSeconds(1.5f);
		Assert.Equal(Target(high[2], 2), hack.CPower, 2);
		Assert.Empty(Host.Errors);
	}
}
