/*
 * Hides the override UI object when the scene starts.
 */
using UnityEngine;

[System.Serializable]
public class TutorialManager : MonoBehaviour
{
	public GameObject overrideUI;
	public TutorialManager()
	{
	}
	public virtual void Start()
	{
		overrideUI.SetActive(false);
	}
	public virtual void Main()
	{
	}
}
