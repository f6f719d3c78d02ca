/*
 * Collects the hazard spawn nodes that lie in the currently active sectors, then places a fixed
 * number of hazards on them. Start reads the active sector names from the Init component on
 * Init.init. Init fills that list in its Awake, which for objects loaded with the scene runs
 * before this Start. Start stores the matching nodes in hazardSpawnNodes and then launches the
 * SpawnHazards coroutine. The coroutine spreads its spawning over several frames. It moves each
 * new hazard to a fresh random node until no other hazard or blocker lies within a radius of 4
 * units.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class HazardSpawner : MonoBehaviour
{
    public UnityScript.Lang.Array hazardSpawnNodes;

    public GameObject[] possibleHazards;

    public int spawnCount;

    [NonSerialized]
    public static int hazardsToSpawn = 10;

    public virtual void Start()
    {
        if (GlobalManager.debugMode)
            print("HazardSpawner Start()");
        hazardSpawnNodes = new UnityScript.Lang.Array();
        UnityScript.Lang.Array spawnerObjects = new UnityScript.Lang.Array();
        spawnerObjects = (UnityScript.Lang.Array)GameObject.FindGameObjectsWithTag("HazardSpawner");
        UnityScript.Lang.Array activeSectors = Init.init.GetComponent<Init>().activeSectors;
        UnityScript.Lang.Array activeNodes = new UnityScript.Lang.Array();
        // Each tagged object must carry a HazardNode component. Its sector enum value is compared
        // with the active sector strings by name.
        for (int nodeIndex = 0; nodeIndex < spawnerObjects.length; nodeIndex++)
        {
            object nodeEntry = spawnerObjects[nodeIndex];
            if (!(nodeEntry is GameObject))
                nodeEntry = RuntimeServices.Coerce(nodeEntry, typeof(GameObject));
            GameObject node = (GameObject)nodeEntry;
            HazardNode hazardNode = node.GetComponent<HazardNode>();
            string nodeSector = hazardNode.BelongsToSector.ToString();
            for (int i = 0; i < activeSectors.length; i++)
            {
                object sectorEntry = activeSectors[i];
                if (!(sectorEntry is string))
                    sectorEntry = RuntimeServices.Coerce(sectorEntry, typeof(string));
                string activeSector = (string)sectorEntry;
                // A node is added once for each active sector name it matches, so the spawn list
                // holds nodes from active sectors only.
                if (nodeSector == activeSector)
                    activeNodes.push(node);
            }
        }

        hazardSpawnNodes = activeNodes;
        StartCoroutine(SpawnHazards());
    }

    /// <summary>
    /// This runs hazardsToSpawn times, which is 10 unless another class changes the static. Every
    /// hazard is built from possibleHazards[0], so any other prefab entries are never chosen here.
    /// </summary>
    public virtual IEnumerator SpawnHazards()
    {
        if (GlobalManager.debugMode)
            print("HazardSpawner SpawnHazards()");
        for (int spawnIndex = 0; spawnIndex < HazardSpawner.hazardsToSpawn; spawnIndex++)
        {
            // The integer overload of Random.Range excludes its upper bound, so the index always
            // falls in 0 to length-1.
            GameObject spawnNode = hazardSpawnNodes[UnityEngine.Random.Range(0, hazardSpawnNodes.length)] as GameObject;
            GameObject hazardPrefab = possibleHazards[0];
            Vector3 boundsMin = spawnNode.collider.bounds.min;
            Vector3 boundsMax = spawnNode.collider.bounds.max;
            // The x coordinate is drawn between the node collider's bounds, y is fixed at 0, and z
            // is the node's own z. For example, bounds running from x = -3 to x = 5 on a node at z
            // = 12 give a point such as (1.7, 0, 12).
            Vector3 spawnPosition = new Vector3(UnityEngine.Random.Range(boundsMin.x, boundsMax.x), 0f, spawnNode.transform.position.z);
            GameObject spawnedHazard = (GameObject)UnityEngine.Object.Instantiate(hazardPrefab, spawnPosition, Quaternion.identity);
            // The current spawnCount value is appended after an underscore so that clones get
            // distinct names. For example, a count of 7 gives a name ending in "_7".
            spawnedHazard.name = spawnedHazard.name + "_" + spawnCount;
            Collider[] overlaps = null;
            int retries = 0;
            bool placed = false;
            while (!placed)
            {
                bool overlapping = false;
                Debug.DrawRay(spawnPosition + new Vector3(0f, 0f, -2.5f), new Vector3(0f, 10f, 0f), Color.yellow, 2f);
                Debug.DrawRay(spawnPosition + new Vector3(0f, 0f, -2.5f), new Vector3(0f, 5f, 0f), Color.magenta, 100f);
                // Anything within 4 units of the candidate point is checked. The hazard that was
                // just created is ignored, so it cannot block its own placement.
                overlaps = Physics.OverlapSphere(spawnPosition, 4f);
                for (int overlapIndex = 0; overlapIndex < overlaps.Length; overlapIndex++)
                {
                    Collider overlapCollider = overlaps[overlapIndex];
                    if (overlapCollider.gameObject.tag == "Hazard" || overlapCollider.gameObject.tag == "Blocker")
                        if (overlapCollider.gameObject != spawnedHazard)
                            overlapping = true;
                }

                // The coroutine yields for 0.01 seconds on every placement attempt, so the
                // spawning is spread over frames instead of blocking one.
                yield return new WaitForSeconds(0.01f);

                // spawnCount grows on every attempt, including retries, so the suffixes given to
                // later hazards can skip numbers.
                spawnCount = spawnCount + 1;
                if (!overlapping)
                {
                    Debug.DrawRay(spawnPosition, new Vector3(0f, 10f, 0f), Color.green, 100f);
                    placed = true;
                }
                else
                {
                    Debug.DrawRay(spawnPosition, new Vector3(0f, 15f, -4f), Color.red, 100f);
                    retries++;
                    spawnNode = hazardSpawnNodes[UnityEngine.Random.Range(0, hazardSpawnNodes.length)] as GameObject;
                    boundsMin = spawnNode.collider.bounds.min;
                    boundsMax = spawnNode.collider.bounds.max;
                    spawnPosition = new Vector3(UnityEngine.Random.Range(boundsMin.x, boundsMax.x), 0f, spawnNode.transform.position.z);
                    spawnedHazard.transform.position = spawnPosition;
                }
            }
        }
    }
}
