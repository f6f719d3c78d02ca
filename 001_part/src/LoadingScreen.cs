/*
 * After a 0.3-second pause, loads the level named by GlobalManager.levelToLoad.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class LoadingScreen : MonoBehaviour {
	public LoadingScreen()
	{
	}

	public virtual System.Collections.IEnumerator Start ()
	{
	    yield return new WaitForSeconds (0.3f);
	    Application.LoadLevel (GlobalManager.levelToLoad);
	}

	public virtual void Main ()
	{
	}
}
