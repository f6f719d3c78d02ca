/*
 * Places effect objects along tagged spawn nodes that belong to the active sectors and shows them
 * over time. It also drops a small recycled set of ceiling rubble above the player. Start filters
 * the nodes and then InitFXObjects builds a pool of hidden effects, and SpawnFX reveals one pooled
 * effect per call until the pool is empty. StartIntervalRubbleFX must run before
 * SpawnCeilingRubble, because it creates the three-object list that call cycles through.
 * StopSpawns sets a single flag that both repeating paths check, so they keep being invoked but do
 * nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using Array = UnityScript.Lang.Array;

[Serializable]
public class FXSpawner : MonoBehaviour {
	/// <summary>
	/// Holds the nodes whose sector matched. A node is added once for each matching active-sector
	/// entry, so repeated entries make that node likelier to be picked.
	/// </summary>
	public Array fxSpawnNodes;
	public GameObject[] possibleFX;
	public GameObject ceilingRubbleFX;
	[NonSerialized]
	public static GameObject fxSpawner;
	public bool stopSpawning;
	    /// <summary>
	    /// Keeps counting across every InitFXObjects call, so each pooled effect gets a distinct
	    /// number on the end of its name.
	    /// </summary>
	    int counter = 0;
	public List<GameObject> ceilingRubbleCache;
	    /// <summary>
	    /// Hidden effects that have not been shown yet. SpawnFX removes each one it activates, so
	    /// an effect is shown at most once.
	    /// </summary>
	    List<GameObject> spawnedFXCache;
	public int FXSpawnCount;

	public FXSpawner()
	{
	}

	public virtual void Start ()
	{
	    if(GlobalManager.debugMode)
	        print("FX Spawner Start()");
	        fxSpawner = gameObject;
	        fxSpawnNodes = new Array();
	        Array allFXSpawnNodes = new Array();
	        allFXSpawnNodes = (Array)(System.Array)(GameObject.FindGameObjectsWithTag("FXSpawner"));
	        var init = Init.init.GetComponent<Init>();
	        Array activeSectors = init.activeSectors;
	        Array matchingNodes =  new Array();
	        int i = 0;
	        while (i < allFXSpawnNodes.length) {
	                GameObject fxSpawnNode = (GameObject)allFXSpawnNodes[i];
	                var fxSpawnNodeInfoString = fxSpawnNode.GetComponent<FXSpawnNode>().BelongsToSector.ToString();
	                int j = 0;
	                while (j < activeSectors.length) {
	                    if (RuntimeServices.EqualityOperator(fxSpawnNodeInfoString, activeSectors[j])) {
	                        matchingNodes.push(fxSpawnNode);
				        }
	                j++;
	                }
	            i++;
	        }
	        fxSpawnNodes = matchingNodes;
	        if (GlobalManager.qualityLevel == qualityLevels.low) {
	            // This is integer division. A count of 10 becomes 3, and a count of 2 becomes 0,
	            // which leaves the pool empty.
	            FXSpawnCount /= 3;
	            print("FXPSAWN COUNT IS NOW "+FXSpawnCount);
	        }
	        InitFXObjects();
	}

	public virtual void InitFXObjects ()
	{
	    if(GlobalManager.debugMode)
	        print("FX Spawner InitFXObjects()");
	        spawnedFXCache = new List<GameObject>();
	        int j = 0;
	        // fxSpawnNodes needs at least one matching node whenever FXSpawnCount is above zero,
	        // because a node is picked from it by index on every pass.
	        while (j < FXSpawnCount) {
	            	counter++;
	                GameObject fxSpawnNode = (GameObject)fxSpawnNodes[UnityEngine.Random.Range(0, fxSpawnNodes.length)];
	                Vector3 fxSpawnNodeMin = fxSpawnNode.collider.bounds.min;
	                Vector3 fxSpawnNodeMax = fxSpawnNode.collider.bounds.max;
	                // Only x is randomized, across the width of the node's collider. y and z come
	                // from the node's own position, so the effects line up along the node.
	                var fxXSpawnPos = UnityEngine.Random.Range(fxSpawnNodeMin.x, fxSpawnNodeMax.x);
	                var fxYSpawnPos = fxSpawnNode.transform.position.y;
	                Vector3 fxSpawnPos = new Vector3(fxXSpawnPos,fxYSpawnPos,fxSpawnNode.transform.position.z);
	                var fxToBeSpawned = possibleFX[UnityEngine.Random.Range(0, possibleFX.Length)];
	                var fxSpawned = (GameObject)UnityEngine.Object.Instantiate(fxToBeSpawned,fxSpawnPos,Quaternion.Euler(new Vector3(90,180,-90)));
	                fxSpawned.name+= counter.ToString();
	                // The integer overload gives a tilt from -45 to 44 degrees about x, added on
	                // top of the fixed base rotation.
	                fxSpawned.transform.Rotate(UnityEngine.Random.Range(-45,45), 0,0);
	                fxSpawned.SetActive(false);
	                spawnedFXCache.Add(fxSpawned);
	                j++;
	        }
	}

	public virtual void SpawnFX ()
	{
	        // If there aren't enough inactive FX we
            // return and just wait until it's possible
            if (spawnedFXCache.Count == 0)
                return;
        
            int randomFX = UnityEngine.Random.Range(0,spawnedFXCache.Count);
            spawnedFXCache[randomFX].SetActive(true);
            // Remove it from our cache so we won't reuse it
            spawnedFXCache.RemoveAt(randomFX);
	}

	public virtual void SpawnCeilingRubble ()
	{
	        if (stopSpawning) return;
	        GameObject sectorStopSpawn = null;
	        var playerPosition = PlayerController.player.transform.position;
	        RaycastHit[] raycastHitArray = null;
	        // Casts up to 100 units from the player along this spawner's up axis to find the
	        // FXSpawner-tagged node overhead. If several tagged nodes are hit, the last one in the
	        // hit array wins.
	        raycastHitArray = Physics.RaycastAll(playerPosition,transform.up,100);
	        int hitIndex = 0;
	        while (hitIndex < raycastHitArray.Length) {
	            if (raycastHitArray[hitIndex].transform.gameObject.tag == "FXSpawner") {
	                sectorStopSpawn = raycastHitArray[hitIndex].transform.gameObject;
		        }
	        hitIndex++;
	        }
	        // If no tagged node is above the player, no rubble falls on this tick.
	        if (!(sectorStopSpawn)) return;
	        UnityEngine.Vector3 fxSpawnNodeMin = sectorStopSpawn.collider.bounds.min;
	        UnityEngine.Vector3 fxSpawnNodeMax = sectorStopSpawn.collider.bounds.max;
	        var fxXSpawnPos = UnityEngine.Random.Range(fxSpawnNodeMin.x, fxSpawnNodeMax.x);
	        var fxYSpawnPos = sectorStopSpawn.transform.position.y;
	        Vector3 fxSpawnPos = new Vector3(fxXSpawnPos,fxYSpawnPos,sectorStopSpawn.transform.position.z);
	        // Places the rubble 4 units above the node and shifts it by up to 1 unit either way in
	        // z.
	        fxSpawnPos.y+= 4;
	        fxSpawnPos.z += UnityEngine.Random.Range(-1f, 1f);
	        // Round robin: the front object is reused and moved to the back. With three objects,
	        // each one comes round again every third call, which is about every 6 seconds.
	        GameObject nextObj = ceilingRubbleCache[0];
	        ceilingRubbleCache.RemoveAt(0);
	        ceilingRubbleCache.Add(nextObj);
	        nextObj.transform.position = fxSpawnPos;
	        nextObj.transform.Rotate(0,180,0);
	        nextObj.SendMessage("Activate");
	}

	public virtual void StartIntervalStickySpawnFX ()
	{
	        // The first call comes after 2 seconds and then one follows every second. Setting
	        // stopSpawning only turns each call into a no-op.
	        InvokeRepeating("IntervalSpawnFX",2,1);
	}

	public virtual void IntervalSpawnFX ()
	{
	        if(!stopSpawning)
	    		SpawnFX();
	}

	public virtual void StopSpawns ()
	{
	        stopSpawning = true;
	}

	public virtual void StartIntervalRubbleFX ()
	{
	        ceilingRubbleCache = new List<GameObject>();
	        int j = 0;
	        while (j < 3) {
	            {
	                // Parked at (99,99,99) until SpawnCeilingRubble moves it into place.
	                GameObject fart = (GameObject)UnityEngine.Object.Instantiate(ceilingRubbleFX,new Vector3(99,99,99),Quaternion.Euler(new Vector3(0,180,0)));
	                fart.name = ("Fart"+j);
	                ceilingRubbleCache.Add(fart);
	                j=j + 1;
	            }
	        }
	        InvokeRepeating("SpawnCeilingRubble",1,2);
	}

	public virtual void Main ()
	{
	}
}
