using UnityEngine;

/// <summary>
/// The stand-in figure HallwayLink fades in at the far end of a hallway while the player is
/// hidden. Its child "Shadow" is the dummy's shadow.
/// </summary>
[System.Serializable]
public class PlayerWarpDummy : MonoBehaviour {

	[System.NonSerialized]
	public static GameObject playerWarpDummy;
	[System.NonSerialized]
	public static exSprite playerWarpDummySprite;
	[System.NonSerialized]
	public static GameObject playerWarpDummyShadow;

	public void Awake () {
		playerWarpDummy = gameObject;
		playerWarpDummySprite = GetComponent<exSprite>();
		playerWarpDummyShadow = transform.Find("Shadow").gameObject;
	}
}
