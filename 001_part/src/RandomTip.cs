/*
 * After one frame, shows a random tip in the label, using TextManager to look up its text. An
 * empty tipIDs array logs an error and shows nothing.
 */
using System;
using UnityEngine;
using Boo.Lang;

[Serializable]
public class RandomTip : MonoBehaviour {
	public string[] tipIDs;
	public UILabel textRef;

	public RandomTip()
	{
	}

	public virtual System.Collections.IEnumerator Start ()
	{
	    if (tipIDs.Length == 0) {
	        Debug.LogError("Length ==0");
	        yield break;
	    }
	    yield return null;
	    var textID = tipIDs[UnityEngine.Random.Range(0, tipIDs.Length)];
	    textRef.text = TextManager.GetText(textID);
	}

	public virtual void Main ()
	{
	}
}
