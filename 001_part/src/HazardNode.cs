/*
 * Marks an object with the sector it belongs to.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class HazardNode : MonoBehaviour {

	public Sectors BelongsToSector;


}
