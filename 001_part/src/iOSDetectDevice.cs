/*
 * A component with no behaviour beyond an empty Main.
 */
using UnityEngine;

[System.Serializable]
public class iOSDetectDevice : MonoBehaviour
{
	public iOSDetectDevice()
	{
	}
	public virtual void Main()
	{
	}
}
