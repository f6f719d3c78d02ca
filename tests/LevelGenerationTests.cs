using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityStandIn;
using Xunit;

// JOBS.md 13: level generation (LevelGeneration.Start on an 8 x 20 grid).
public class LevelGenerationTests : GameTest
{
	const int Rows = 8, Columns = 20;

	static GameObject Segment(string exits)
	{
		return Host.MakePrefab("Seg" + exits, go => {
			SegmentInfo info = go.AddComponent<SegmentInfo>();
			info.westExit = exits.Contains('W');
			info.northExit = exits.Contains('N');
			info.eastExit = exits.Contains('E');
			info.southExit = exits.Contains('S');
		});
	}

	static LevelGeneration Generate(string start, params string[] segments)
	{
		LevelGeneration gen = null;
		GameObject hall = Host.MakePrefab("Hall", go => go.tag = "Hallway");
		GameObject startSeg = Segment(start);
		GameObject[] possible = segments.Select(Segment).ToArray();
		GameObject empty = Host.MakePrefab("Empty");
		Host.Build(() => {
			gen = new GameObject("LevelGeneration").AddComponent<LevelGeneration>();
			gen.possibleSegments = possible;
			gen.possibleHallways = new[] { hall };
			gen.emptySeg = empty;
			gen.startSeg = startSeg;
		});
		Host.Frame();
		return gen;
	}

	// Every placed segment sits on its own cell inside the grid, is entered from an earlier
	// neighbour through a pair of facing exits, and each one with a north exit has a hallway.
	static List<SegmentInfo> CheckPlacement(LevelGeneration gen)
	{
		var placed = new List<SegmentInfo>();
		foreach (object o in gen.segmentPositions)
		{
			var entry = (UnityScript.Lang.Array)o;
			SegmentInfo s = ((GameObject)entry[0]).GetComponent<SegmentInfo>();
			Assert.Equal(s.gridYPos, (int)entry[1]);
			Assert.Equal(s.gridXPos, (int)entry[2]);
			Assert.InRange(s.gridYPos, 0, Rows - 1);
			Assert.InRange(s.gridXPos, 0, Columns - 1);
			Assert.Equal(gen.levelGrid[s.gridYPos, s.gridXPos].transform.position, s.transform.position);
			Assert.DoesNotContain(placed, p => p.gridYPos == s.gridYPos && p.gridXPos == s.gridXPos);
			if (placed.Count > 0)
				Assert.Contains(placed, p =>
					p.gridYPos == s.gridYPos && p.gridXPos == s.gridXPos + 1 && p.westExit && s.eastExit ||
					p.gridYPos == s.gridYPos && p.gridXPos == s.gridXPos - 1 && p.eastExit && s.westExit ||
					p.gridYPos == s.gridYPos - 1 && p.gridXPos == s.gridXPos && p.northExit && s.southExit ||
					p.gridYPos == s.gridYPos + 1 && p.gridXPos == s.gridXPos && p.southExit && s.northExit);
			placed.Add(s);
		}
		var halls = GameObject.FindGameObjectsWithTag("Hallway").Select(h => h.transform.position).ToList();
		var north = placed.Where(s => s.northExit).Select(s => s.transform.position).ToList();
		Assert.Equal(north.OrderBy(p => p.x).ThenBy(p => p.z), halls.OrderBy(p => p.x).ThenBy(p => p.z));
		return placed;
	}

	[Fact]
	public void StartSitsInTheMiddleAndCrossroadsFillTheWholeGrid()
	{
		LevelGeneration gen = Generate("WNES", "WNES");
		Assert.Equal("Empty4_10", gen.levelGrid[4, 10].name);
		Assert.Equal(new Vector3(15 * 10, 0, 18 * 4), gen.levelGrid[4, 10].transform.position);
		Assert.Equal(new Vector3(15 * 19, 0, 18 * 7), gen.levelGrid[7, 19].transform.position);
		var start = (GameObject)((UnityScript.Lang.Array)gen.segmentPositions[0])[0];
		Assert.Equal("SegWNES(Clone)", start.name);
		Assert.Equal(gen.levelGrid[4, 10].transform.position, start.transform.position);
		Assert.Equal(Rows * Columns, CheckPlacement(gen).Count);
		Assert.Empty(Host.Errors);
	}

	// Dead ends and corridors stop the growth short of the grid; the rules hold whatever is drawn.
	[Fact]
	public void GrowthThroughDeadEndsKeepsEveryRuleForSeveralSeeds()
	{
		for (int seed = 1; seed <= 6; seed++)
		{
			Host.Reset();
			Host.SetRandomSeed(seed);
			LevelGeneration gen = Generate("WNES", "E", "W", "S", "N", "WE", "NS", "NE", "WS", "WNE");
			int count = CheckPlacement(gen).Count;
			Assert.InRange(count, 5, Rows * Columns);
			Assert.Empty(Host.Errors);
		}
	}

	// A west exit draws from every segment that opens east, and an east exit from every one that
	// opens west, not only the first few.
	[Fact]
	public void SideExitsDrawFromTheirWholeList()
	{
		var drawn = new HashSet<string>();
		for (int seed = 1; seed <= 6; seed++)
		{
			Host.Reset();
			Host.SetRandomSeed(seed);
			drawn.UnionWith(CheckPlacement(Generate("WE", "WE", "W", "E")).Skip(1).Select(s => s.name));
		}
		Assert.Equal(new[] { "SegE(Clone)", "SegW(Clone)", "SegWE(Clone)" }, drawn.OrderBy(n => n));
	}
}
