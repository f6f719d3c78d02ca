using System;
using UnityEngine;

// silly enhancement, used in the options screen for deciding which prelude to view.

[Serializable]
public class PreludePreviewer : MonoBehaviour
{
	public int textToView; //old hardcoded references are for suckers.
	public bool isQuitButton; //this is here so that we can change what button does what.
	
	public void OnClick()
	{
		if (isQuitButton == true)
		{ 
			GlobalManager.doingPreludePreview = false;
			Application.LoadLevel("TitleScreen");
		}else{
			GlobalManager.doingPreludePreview = true;
			GlobalManager.preludePreviewNumber = textToView;
			
			// Number 5 opens the Results scene instead of the Prelude scene. The preview flag and
			// number are still set first.
			if (textToView == 5)
				Application.LoadLevel ("Results");
			else 
				Application.LoadLevel("Prelude");
		}
	}
	
}
