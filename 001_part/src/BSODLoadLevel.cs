using UnityEngine;
using System.Collections;

public class BSODLoadLevel : MonoBehaviour {
	
	//loads level
	public string levelToLoad;
	
	
	// Use this for initialization
	IEnumerator Start () {
		
		// Waits 3 s. A target of TitleScreen is never loaded.
		yield return new WaitForSeconds (3);
		
		
		if (levelToLoad != "TitleScreen") { //a super nasty hack to stop this from immediately screwing things up to the title screen
			Application.LoadLevel (levelToLoad);	
		}
	}

    public void Main() { }
}
