/*
 * Places lockers in the level and checks searching by holding Fire2. It covers the prompt, the
 * meter and the hold on the player, part and repair-item finds with their floating result text,
 * and how gloves and the scanner change the time. It also checks that hiding and reshowing a
 * locker leaves its pace alone. Search is the shared step: it walks over, holds the button until
 * the locker is searched fully and counts the frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 16: searching.
public class SearchTests : LevelTest
{
	static GameObject Locker(float x)
	{
		GameObject l = Thing("Locker", "Searchable", x);
		l.AddComponent<Searchable>();
		return l;
	}

	// Walks to the locker and holds Fire2 until the search ends; the frames it took.
	int Search(GameObject locker)
	{
		WalkTo(locker.transform.position.x);
		Host.HoldButton("Fire2");
		int frames = 0;
		// The 300-frame cap stops a search that never finishes from looping forever; the count is
		// then 300.
		while (!locker.GetComponent<Searchable>().searchedFully && frames < 300) { Host.Frame(); frames++; }
		Host.ReleaseButton("Fire2");
		Host.Frame();
		return frames;
	}

	[Fact]
	public void HoldingFire2AtALockerSearchesItAndFindsThePartInside()
	{
		GameObject locker = null;
		BuildLevel(extra: () => locker = Locker(3));
		// ContainsPart marks this locker as holding a part, which the progress label then shows as
		// 1/5.
		locker.SendMessage("ContainsPart");
		WalkTo(3);
		Host.RunSeconds(0.2f);
		Assert.Equal(TextManager.GetText("SEARCH"), Text(itemPrompt));
		Host.HoldButton("Fire2");
		Host.RunSeconds(0.5f);
		Assert.Equal("Search", Clip);
		Assert.False(pc.CanMove());
		Assert.True(pc.searchMeter.localScale.x > 0.1f);
		Assert.Equal("", Text(itemPrompt));
		Assert.True(Host.RunUntil(() => locker.GetComponent<Searchable>().searchedFully, 3));
		Host.ReleaseButton("Fire2");
		Host.Frame();
		Assert.Equal("1/5", Text(partProgress));
		Assert.Equal(1, Manager.searchablesSearched);
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f), locker.renderer.material.color);
		Assert.Equal(0, pc.searchMeter.localScale.x);
		Assert.True(pc.CanMove());
		Assert.Equal("Idle", Clip);
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void ALockerHoldsARepairItemOrNothingAndAnEmptyOneWithNoneLeftForgivesTheNext()
	{
		GameObject[] lockers = new GameObject[4];
		Host.SetRandomSeed(54);   // only the last locker holds an item
		BuildLevel(extra: () => { for (int i = 0; i < 4; i++) lockers[i] = Locker(3 + 3 * i); });
		List<string> found = new List<string>();
		foreach (GameObject l in lockers)
		{
			Search(l);
			List<string> shown = Results();
			found.Add(shown[shown.Count - 1]);
		}
		string item = TextManager.GetText("FOUNDREPAIR"), nothing = TextManager.GetText("FOUND NOTHING");
		// Lockers 1 and 3 come up empty. The item at locker 2 is the forgiveness logged after
		// locker 1 was empty, so with a start of 0 items the count reads 02.
		Assert.Equal(new[] { nothing, item, nothing, item }, found.ToArray());
		Assert.Contains("FORGIVEN!", Host.Log);
		Assert.Equal("02", Text(itemCount));
		// The results text floats up, then goes.
		GameObject text = GameObject.Find("ResultText(Clone)");
		float y = text.transform.position.y;
		Host.RunSeconds(0.5f);
		Assert.True(text.transform.position.y > y);
		Host.RunSeconds(2);
		Assert.Empty(Results());
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void GlovesHalveTheSearchAndTheScannerMakesItInstant()
	{
		BuildLevel(extra: () => BuildGlobalObjects());
		int[] frames = new int[3];
		for (int i = 0; i < 3; i++)
		{
			// Run 0 has neither item, run 1 gloves only and run 2 the scanner only; the same seed
			// and a fresh locker further along keep the runs comparable.
			GlobalManager.itemIsEquipped[(int)itemEnum.Gloves] = i == 1;
			GlobalManager.itemIsEquipped[(int)itemEnum.Scanner] = i == 2;
			Host.SetRandomSeed(5);
			GameObject locker = null;
			Host.Build(() => locker = Locker(3 + 3 * i));
			Host.Frame();
			frames[i] = Search(locker);
		}
		// Gloves must take half the plain frames within one frame; a plain search of 124 frames
		// allows 61 to 63.
		Assert.InRange(frames[1], frames[0] / 2 - 1, frames[0] / 2 + 1);
		Assert.True(frames[0] > 60);
		Assert.InRange(frames[2], 1, 2);
		Assert.Empty(Host.Errors);
	}

	// A locker that leaves the view and comes back searches at the same pace.
	[Fact]
	public void ALockerSeenAgainSearchesAtTheSamePace()
	{
		BuildLevel();
		int[] frames = new int[2];
		for (int i = 0; i < 2; i++)
		{
			Host.SetRandomSeed(5);
			GameObject locker = null;
			Host.Build(() => locker = Locker(3 + 3 * i));
			Host.Frame();
			// Only the second locker is hidden and shown again, one frame each way, before its
			// search.
			if (i == 1) { locker.renderer.enabled = false; Host.Frame(); locker.renderer.enabled = true; Host.Frame(); }
			frames[i] = Search(locker);
		}
		Assert.InRange(frames[1], frames[0] - 1, frames[0] + 1);
		Assert.Empty(Host.Errors);
	}
}
