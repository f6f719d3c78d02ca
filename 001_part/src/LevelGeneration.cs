/*
 * Builds a random level on an 8-row by 20-column grid of empty placeholder tiles, growing outward
 * from a start segment in the middle. Start lays out the grid, sorts the segment prefabs by which
 * sides have exits and places the start segment. It then calls ProcessSegments until no new
 * segments appear, and each pass fills every free neighbouring cell that an exit of the previous
 * pass's segments points to. segmentPositions is both the occupancy record that CheckPos reads and
 * the list that ConnectHallways walks at the end.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class LevelGeneration : MonoBehaviour {
	public GameObject[] possibleSegments;
	public GameObject[] possibleHallways;
	public GameObject emptySeg;
	public GameObject startSeg;
	/// <summary>
	/// Indexed as [row, column]. Each cell holds the empty placeholder whose position a new segment
	/// copies.
	/// </summary>
	public GameObject[,] levelGrid;
	/// <summary>
	/// These hold indices into possibleSegments, not prefabs, for segments with an exit on the
	/// named side. segwExitWE holds the segments that have both a west and an east exit.
	/// </summary>
	public Array segwExitW;
	public Array segwExitN;
	public Array segwExitE;
	public Array segwExitS;
	public Array segwExitWE;
	    /// <summary>
	    /// Row and column of the segment being processed. CountExits and UpdateGridXY overwrite
	    /// them for each segment, and the exit branches read them.
	    /// </summary>
	    private int gridXPos;
	    private int gridYPos;
	/// <summary>
	/// The frontier: segments placed in the previous pass whose exits have not been followed yet.
	/// </summary>
	public Array segsToProcess;
	/// <summary>
	/// Each entry is a three-element Array holding the segment, its row and its column.
	/// </summary>
	public Array segmentPositions;
	    private int gridHeight;
	    private int gridWidth;

	public LevelGeneration()
	{
		gridHeight = 8;
		gridWidth = 20;
	}

	public virtual void Start ()
	{
	        EstablishGrid();
	        SortSegTypes();
	        segmentPositions = new Array();
	        // 8/2 and 20/2 put the start segment at row 4, column 10.
	        gridYPos = (int)Mathf.Floor((float)(gridHeight/2));
	        gridXPos = (int)Mathf.Floor((float)(gridWidth/2));
	        var startSegSpawned = (GameObject)UnityEngine.Object.Instantiate(startSeg,levelGrid[gridYPos,gridXPos].transform.position,Quaternion.Euler(new Vector3(-90,180,0)));
	        var startSegInfo = startSegSpawned.GetComponent<SegmentInfo>();
	        startSegInfo.gridYPos = gridYPos;
	        startSegInfo.gridXPos = gridXPos;
	        segmentPositions.push(new Array(startSegSpawned,gridYPos,gridXPos));
	        segsToProcess = new Array();
	        segsToProcess.push(startSegSpawned);
	        int i = 0;
	        // The loop ends because each pass only places segments into empty in-bounds cells, and
	        // there are 160 of them. A pass that places nothing leaves the frontier empty.
	        while (segsToProcess.length > 0) {
	            ProcessSegments();
	            i = i + 1;
	        }
	        ConnectHallways();
	}

	public virtual void ProcessSegments ()
	{
	        Array newSegsToProcess = null;
	        newSegsToProcess = new Array();
	        foreach (object segObject in segsToProcess) {
	            GameObject currentSeg = (GameObject)segObject;
	            Array activeExits;
	                activeExits = new Array();
	                // Besides listing the exits, this call moves gridYPos and gridXPos to the
	                // segment's cell, and the neighbour offsets below are based on that cell.
	                activeExits = CountExits(currentSeg);
	            UpdateGridXY(currentSeg);
	            foreach (object exitObject in activeExits) {
	                string exitName = (string)exitObject;
	                    float randomSeg;
	                    GameObject segPrefab;
	                    SegmentInfo segSpawnedInfo;
	                    // A west exit needs a neighbour with an east exit one column lower. The
	                    // other branches work the same way: north pairs with south at row plus
	                    // one, east with west at column plus one, and south with north at row
	                    // minus one.
	                    if (exitName == "westExit") {
                            if (CheckPos(gridYPos, gridXPos - 1)) {
                                randomSeg = UnityEngine.Random.Range(0, segwExitE.length);
                                randomSeg = UnityEngine.Random.Range(0, segwExitE.length);
                                segPrefab = possibleSegments[RuntimeServices.UnboxInt32((segwExitE[(int)randomSeg]))];
                                GameObject segSpawned = (GameObject)UnityEngine.Object.Instantiate(segPrefab,levelGrid[gridYPos,gridXPos - 1].transform.position,Quaternion.Euler(new Vector3(-90,180,0)));
                                // The new segment is queued for the next pass, not this one, so
                                // the frontier advances one ring at a time.
                                newSegsToProcess.push(segSpawned);
                                segSpawnedInfo = segSpawned.GetComponent<SegmentInfo>();
                                segSpawnedInfo.gridYPos = gridYPos;
                                segSpawnedInfo.gridXPos = gridXPos - 1;
                                // The segment is recorded at once so that CheckPos treats this
                                // cell as taken for the rest of the pass, which stops two exits
                                // from filling the same cell.
                                segmentPositions.push(new Array(segSpawned,segSpawnedInfo.gridYPos,segSpawnedInfo.gridXPos));
				            }

                        }
                        else if (exitName == "northExit") {
                            if (CheckPos(gridYPos + 1, gridXPos)) {
                                randomSeg = UnityEngine.Random.Range(0, segwExitS.length);
                                segPrefab = possibleSegments[RuntimeServices.UnboxInt32((segwExitS[(int)randomSeg]))];
                                GameObject segSpawned = (GameObject)UnityEngine.Object.Instantiate(segPrefab,levelGrid[gridYPos + 1,gridXPos].transform.position,Quaternion.Euler(new Vector3(-90,180,0)));
                                newSegsToProcess.push(segSpawned);
                                segSpawnedInfo = segSpawned.GetComponent<SegmentInfo>();
                                segSpawnedInfo.gridYPos = gridYPos + 1;
                                segSpawnedInfo.gridXPos = gridXPos;
                                segmentPositions.push(new Array(segSpawned,segSpawnedInfo.gridYPos,segSpawnedInfo.gridXPos));
				            }

                        }
                        else if (exitName == "eastExit") {
                            if (CheckPos(gridYPos, gridXPos + 1)) {
                                randomSeg = UnityEngine.Random.Range(0, segwExitW.length);
                                randomSeg = UnityEngine.Random.Range(0, segwExitW.length);
                                segPrefab = possibleSegments[RuntimeServices.UnboxInt32((segwExitW[(int)randomSeg]))];
                                GameObject segSpawned = (GameObject)UnityEngine.Object.Instantiate(segPrefab,levelGrid[gridYPos,gridXPos + 1].transform.position,Quaternion.Euler(new Vector3(-90,180,0)));
                                newSegsToProcess.push(segSpawned);
                                segSpawnedInfo = segSpawned.GetComponent<SegmentInfo>();
                                segSpawnedInfo.gridYPos = gridYPos;
                                segSpawnedInfo.gridXPos = gridXPos + 1;
                                segmentPositions.push(new Array(segSpawned,segSpawnedInfo.gridYPos,segSpawnedInfo.gridXPos));
				            }

                        }
                        else if (exitName == "southExit") {
                            if (CheckPos(gridYPos - 1, gridXPos)) {
                                randomSeg = UnityEngine.Random.Range(0, segwExitN.length);
                                segPrefab = possibleSegments[RuntimeServices.UnboxInt32((segwExitN[(int)randomSeg]))];
                                GameObject segSpawned = (GameObject)UnityEngine.Object.Instantiate(segPrefab,levelGrid[gridYPos - 1,gridXPos].transform.position,Quaternion.Euler(new Vector3(-90,180,0)));
                                newSegsToProcess.push(segSpawned);
                                segSpawnedInfo = segSpawned.GetComponent<SegmentInfo>();
                                segSpawnedInfo.gridYPos = gridYPos - 1;
                                segSpawnedInfo.gridXPos = gridXPos;
                                segmentPositions.push(new Array(segSpawned,segSpawnedInfo.gridYPos,segSpawnedInfo.gridXPos));
                            }

                        }
	            }
	        }
	        segsToProcess = newSegsToProcess;
	}

	public virtual void Update ()
	{
	}

	/// <summary>
	/// Returns false when the cell is already recorded in segmentPositions or lies outside rows 0-7
	/// or columns 0-19. For example, (4, -1) fails the column test even though no segment is
	/// recorded there.
	/// </summary>
	public virtual bool CheckPos (int yPos, int xPos)
	{
	        bool connectable = true;
	        foreach (object segPosObject in segmentPositions) {
	            Array segPosPair = (Array)segPosObject;
	                // Index 1 is the row and index 2 is the column, matching the order in which
	                // entries are pushed.
	                if (RuntimeServices.EqualityOperator(yPos, segPosPair[1]) && RuntimeServices.EqualityOperator(xPos, segPosPair[2])) {
	                    connectable = false;
	                    break;
				    }
	        }
	        if ((yPos < 0) || (yPos >= gridHeight)) {
                connectable = false;
            }
	        if ((xPos < 0) || (xPos >= gridWidth)) {
                connectable = false;
            }
            return connectable;
	}

	public virtual Array CountExits (GameObject segPassed)
	{
	        Array exitionLocations = null;
	        exitionLocations = new Array();
	        var currentSegInfo = segPassed.GetComponent<SegmentInfo>();
	        if (currentSegInfo.westExit) {
                exitionLocations.push("westExit");
            }
	        if (currentSegInfo.northExit) {
                exitionLocations.push("northExit");
            }
	        if (currentSegInfo.eastExit) {
                exitionLocations.push("eastExit");
            }
	        if (currentSegInfo.southExit) {
                exitionLocations.push("southExit");
            }
	        // Side effect: this moves the shared grid position to the segment's cell.
	        gridYPos = currentSegInfo.gridYPos;
	        gridXPos = currentSegInfo.gridXPos;
	        return exitionLocations;
	}

	public virtual void UpdateGridXY (GameObject segPassed)
	{
	        var gridInfo = segPassed.GetComponent<SegmentInfo>();
	        // Sets the same values that CountExits already set; ProcessSegments calls this right
	        // after CountExits.
	        gridYPos = gridInfo.gridYPos;
	        gridXPos = gridInfo.gridXPos;
	}

	public virtual void SortSegTypes ()
	{
	        segwExitW = new Array();
	        segwExitN = new Array();
	        segwExitE = new Array();
	        segwExitS = new Array();
	        segwExitWE = new Array();
	        int i = 0;
	        while (i < possibleSegments.Length) {
	                SegmentInfo segInfo = null;
	                segInfo = possibleSegments[i].GetComponent<SegmentInfo>();
	                // A segment with several exits goes into several lists. The index i is stored
	                // so that ProcessSegments can look the prefab up in possibleSegments.
	                if (segInfo.westExit) {
	                    segwExitW.push(i);
				    }
	                if (segInfo.eastExit) {
	                    segwExitE.push(i);
				    }
	                if (segInfo.northExit) {
	                    segwExitN.push(i);
				    }
	                if (segInfo.southExit) {
	                    segwExitS.push(i);
				    }
	                if (segInfo.westExit && segInfo.eastExit) {
	                    segwExitWE.push(i);
				    }
	            i++;
	        }
	        
	        print(((("segwExitW: "+segwExitW.length)+" contains: ")+segwExitW));
	        print(((("segwExitE: "+segwExitE.length)+" contains: ")+segwExitE));
	        print(((("segwExitN: "+segwExitN.length)+" contains: ")+segwExitN));
	        print(((("segwExitS: "+segwExitS.length)+" contains: ")+segwExitS));
	        print(((("segwExitWE: "+segwExitWE.length)+" contains: ")+segwExitWE));
	}

	public virtual void EstablishGrid ()
	{
	        // Rows come first, to match the [row, column] indexing used everywhere else.
	        levelGrid = (GameObject[,])(System.Array.CreateInstance(typeof(GameObject),gridHeight,gridWidth));
	        float tileYLength = 7;
	        float tileXLength = 15;
	        float rowPadding = 11;
	        float rowIndex = 0;
	        int j = 0;
	        while (j < gridHeight) {
	            rowIndex = j;
	            // Rows step 18 units along world z (7 for the tile plus 11 padding) and columns
	            // step 15 units along x. So row 3, column 4 sits at (60, 0, 54).
	            float yPos = ((rowIndex * tileYLength) + (rowIndex * rowPadding));
	            int i = 0;
	            while (i < gridWidth) {
	                    float xPos = (tileXLength * i);
	                    Vector3 tilePos = new Vector3(xPos,0,yPos);
	                    var generatedEmptySeg = (GameObject)UnityEngine.Object.Instantiate(emptySeg,tilePos,Quaternion.Euler(new Vector3(-90,180,0)));
	                    generatedEmptySeg.name = (((("Empty"+j)+"_")+i));
	                    levelGrid[j,i] = generatedEmptySeg;
	                i++;
	            }
	            j++;
	        }
	}

	public virtual void ConnectHallways ()
	{
	        // Places one randomly chosen hallway prefab on the cell of each recorded segment that
	        // has a north exit, whether or not a segment was placed to its north.
	        foreach (object segPosObject in segmentPositions) {
	            Array segPosPair = (Array)segPosObject;
	                GameObject currentSeg = (GameObject)segPosPair[0];
	                SegmentInfo currentSegInfo = currentSeg.GetComponent<SegmentInfo>();
	                if (currentSegInfo.northExit) {
	                    GameObject newHall = possibleHallways[UnityEngine.Random.Range(0, possibleHallways.Length)];
	                    UnityEngine.Object.Instantiate(newHall,levelGrid[RuntimeServices.UnboxInt32((segPosPair[1])),RuntimeServices.UnboxInt32((segPosPair[2]))].transform.position,Quaternion.Euler(new Vector3(-90,180,0)));
	                }
	        }
	}

	public virtual void Main ()
	{
	}
}
