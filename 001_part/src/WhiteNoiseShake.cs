using System;
using UnityEngine;

[Serializable]
public class WhiteNoiseShake : MonoBehaviour
{
	private Transform cachedTransform;
	private Vector3 origPosition;
	private Vector3 shiftPosition;

	public void Start ()
	{
		// cache our transform.
		cachedTransform = transform;
		
		// store the origin of our x, y, z position.
		origPosition = transform.localPosition;
	}
	
	/// <summary>
	/// Each frame adds a fresh random 0 to 1.1 offset on every axis to the stored origin. The
	/// jitter never accumulates and only moves in the positive direction.
	/// </summary>
	public void Update ()
	{
		// shift a counterpart position based on our x and y, and add the y
		shiftPosition = new Vector3 (origPosition.x+UnityEngine.Random.Range(0, 1.1F), origPosition.y+UnityEngine.Random.Range(0, 1.1F), origPosition.z+UnityEngine.Random.Range(0, 1.1F));
				
		// apply our new shifted position to the local transform. Cool.
		transform.localPosition = shiftPosition;
	}
}
