/*
 * Marks a game object with the floor it belongs to.
 */
using UnityEngine;

	[System.Serializable]
	public class BelongsToFloor : MonoBehaviour{
		
		public Floors Floor;
		
	}
