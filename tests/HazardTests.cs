/*
 * Drives hazards in levels built by BuildLevel: repairing fires against the repair-item count, the
 * fire's stun and knock-back, gas toxicity with its counter panel, the toxicity verdict after the
 * win, and where the spawner places hazards. Each test steers the player through Host input and
 * time. It then reads the player's position X, the animation Clip, the static PlayerController
 * counters and UI texts, and ends by asserting that no errors were logged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 17: hazards.
public class HazardTests : LevelTest
{
	[Fact]
	public void ARepairItemFixesAHazardAndTheCounterFlashesAtZero()
	{
		GameObject[] fires = new GameObject[3];
		// Two repair items, shown as "02", face fires at x 10, 20 and 30, so the third fire
		// outlasts them.
		BuildLevel(2, () => { for (int i = 0; i < 3; i++) fires[i] = Hazard(10 + 10 * i); });
		Assert.Equal("02", Text(itemCount));
		string[] counts = { "01", "00" };
		// The first repair uses the Fire2 button and the second the on-screen button, so the count
		// reads 01 and then 00.
		for (int i = 0; i < 2; i++)
		{
			WalkTo(fires[i].transform.position.x - 2.5f);
			Host.RunSeconds(0.2f);
			Assert.Equal(TextManager.GetText("USEREPAIR"), Text(itemPrompt));
			if (i == 0) Host.PressButton("Fire2");
			else
			{
				// A tap released within its frame, then a press: the press still counts.
				Host.UIPress(fire2Button, true); Host.UIPress(fire2Button, false); Host.Frame();
				Host.UIPress(fire2Button, true); Host.Frame(); Host.UIPress(fire2Button, false);
			}
			Host.RunSeconds(0.1f);
			Assert.Equal("UseRepair", Clip);
			Host.RunSeconds(0.3f);
			Assert.Equal(counts[i], Text(itemCount));
			Assert.Equal("", Text(itemPrompt));
			Assert.False(fires[i].collider.enabled);
			UISprite bg = itemCount.transform.parent.GetComponent<UISprite>();
			bool flashed = false;
			// Over 30 frames, only the repair that empties the count (the second one) tints the
			// counter's background.
			for (int f = 0; f < 30; f++) { Host.Frame(); flashed |= bg.color != Color.white; }
			Assert.Equal(i == 1, flashed);
		}
		// The fixed fires burn no more; with no repair item left the third one cannot be fixed.
		WalkTo(fires[2].transform.position.x - 2.5f);
		// Walking to 27.5 crosses both fixed fires without a stun, since each repair disabled its
		// fire's collider.
		Assert.Equal(0, PlayerController.timesStunned);
		Host.RunSeconds(0.2f);
		Assert.Equal("", Text(itemPrompt));
		// With the count at 00, neither the key nor the on-screen button repairs the fire.
		Host.PressButton("Fire2");
		Host.UIPress(fire2Button, true);
		Host.RunSeconds(0.5f);
		Assert.True(fires[2].collider.enabled);
		Assert.Equal("00", Text(itemCount));
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void FireStunsAndKnocksThePlayerBack()
	{
		BuildLevel(extra: () => Hazard(5));
		Host.SetAxis("Horizontal", 1);
		Assert.True(Host.RunUntil(() => PlayerController.timesStunned == 1, 2));
		float hitAt = X;
		Host.RunSeconds(0.5f);
		// Half a second after the hit, the player is held 2 units back from where the fire struck.
		Assert.Equal(hitAt - 2, X, 1);
		Assert.Equal("Stunned", Clip);
		Host.RunSeconds(0.4f);
		Assert.Equal(hitAt - 2, X, 1);
		Host.RunSeconds(0.3f);
		// Horizontal is still held at 1, so once the stun ends, between 0.9 and 1.2 s, the player
		// walks on.
		Assert.True(X > hitAt - 2);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GasRaisesToxicityShowsTheCounterAndStunsOnTheWayOut()
	{
		GameObject counter = null;
		BuildLevel(extra: () => { Hazard(5, true); counter = ToxicCounterObj(); });
		GameObject panel = counter.GetComponent<ToxicCounter>().toxicCounterRef;
		Host.RunSeconds(0.5f);
		Assert.False(panel.activeSelf);
		Host.SetAxis("Horizontal", 1);
		Host.RunUntil(() => PlayerController.playerToxicity > 1, 2);
		Assert.True(panel.activeSelf);
		// The label still reads 0.9 on the frame when toxicity first passes 1.
		Assert.StartsWith("TOXICITY: 0.9", panel.GetComponentInChildren<UILabel>().text);
		Assert.True(Host.RunUntil(() => PlayerController.timesStunned == 1, 1));
		float toxicity = PlayerController.playerToxicity;
		Assert.InRange(toxicity, 2, 3);
		Host.RunSeconds(0.5f);
		// Toxicity stops rising during the stun.
		Assert.Equal(toxicity, PlayerController.playerToxicity);
		Assert.Equal("Stunned", Clip);
		Host.RunSeconds(3.5f);
		Assert.False(panel.activeSelf);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void AfterTheWinToxicityAboveTheLethalAmountKills()
	{
		GameObject counter = null;
		BuildLevel(extra: () => counter = ToxicCounterObj());
		// A value of 30 survives and 30.5 dies, so only an amount above 30 kills, and the verdict
		// lands between 6.9 and 7.1 s.
		foreach (float toxicity in new[] { 30f, 30.5f })
		{
			PlayerController.playerToxicity = toxicity;
			player.SendMessage("PlayerIsWarping");
			pc.playAnimation("FinalSwitch");
			counter.SendMessage("DecideToxicFate");
			Assert.Equal("TOXICITY: " + toxicity, counter.GetComponent<ToxicCounter>().textRef.text);
			Host.RunSeconds(6.9f);
			Assert.Equal("FinalSwitch", Clip);
			Host.RunSeconds(0.2f);
			Assert.Equal(toxicity > 30 ? "FinalSwitchDeath" : "FinalSwitch", Clip);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void HazardsSpawnOnlyOnNodesOfOpenSectorsAndNotOnOneAnother()
	{
		List<GameObject> nodes = new List<GameObject>();
		HazardSpawner.hazardsToSpawn = 6;
		BuildLevel(extra: () => {
			for (int s = 0; s < 6; s++)
			{
				// There is one node per sector, 20 apart along z so each hazard's node can be
				// found by its z, and 40 wide so hazards land within x -20 to 20.
				GameObject node = Obj("Node" + s, "HazardSpawner", null, 0, 20 * s);
				Box(node, 40, 1, 1, false);
				node.AddComponent<HazardNode>().BelongsToSector = (Sectors)s;
				nodes.Add(node);
			}
			GameObject spawner = Obj("HazardSpawner");
			spawner.AddComponent<HazardSpawner>().possibleHazards = new[] {
				Host.MakePrefab("Hazard", p => { p.tag = "Hazard"; Box(p, 1, 1, 1, false); }) };
		});
		Assert.True(Host.RunUntil(() => GameObject.FindGameObjectsWithTag("Hazard").Length == 6, 5));
		// Waiting longer proves that no more than six hazards spawn.
		Host.RunSeconds(0.5f);
		GameObject[] hazards = GameObject.FindGameObjectsWithTag("Hazard");
		Assert.Equal(6, hazards.Length);
		List<string> open = new List<string>();
		foreach (object s in init.activeSectors) open.Add((string)s);
		foreach (GameObject h in hazards)
		{
			Vector3 p = h.transform.position;
			GameObject node = nodes.Find(n => n.transform.position.z == p.z);
			Assert.Contains(node.GetComponent<HazardNode>().BelongsToSector.ToString(), open);
			Assert.InRange(p.x, -20, 20);
			foreach (GameObject other in hazards)
				if (other != h) Assert.True(Vector3.Distance(p, other.transform.position) > 4.5f);
		}
		Assert.Empty(Host.Errors);
	}
}
