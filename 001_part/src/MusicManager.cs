/*
 * Drives the player's music track. Start notes its set volume, rewinds it, then plays and fades it
 * in over 2.5 seconds through setVolume when music is enabled. Otherwise it only sets the volume
 * to 1. Update fires the camera climax rumble once, when playback passes a sample position.
 */
using UnityEngine;

[System.Serializable]
public class MusicManager : MonoBehaviour {

	float musicVol;

	bool onDevice;

	bool songClimax;

	public virtual void Start (){

		musicVol = PlayerController.player.audio.volume;
		PlayerController.player.audio.time = 0;
		PlayerController.player.audio.volume=0;

		// Because this is set true, each music check below reduces to GlobalManager.musicEnabled.
		onDevice = true;

		if((GlobalManager.musicEnabled && onDevice) || (Init.enableMusic && GlobalManager.musicEnabled)){

			PlayerController.player.audio.Play();
			iTween.ValueTo(gameObject, iTween.Hash("from",0,
			                                      "to",musicVol,
			                                      "time",2.5f,
			                                      "onupdatetarget",gameObject,
			                                      "onupdate","setVolume"));
		}
		else{
			PlayerController.player.audio.volume = 1;
		}

	}

	public virtual void  Update (){

		// The songClimax flag makes the rumble fire only once per run, even though the sample
		// position stays above the threshold.
		if(PlayerController.player.audio.timeSamples>7524518 && !songClimax){
			songClimax = true;
			CameraShake.cameraRef.SendMessage("DoClimaxRumble");
		}
	}


	public virtual void  setVolume ( float volSet  ){
		PlayerController.player.audio.volume = volSet;
	}

	public virtual void PauseMusic (){
		if((GlobalManager.musicEnabled && onDevice) || (Init.enableMusic && GlobalManager.musicEnabled)){
			PlayerController.player.audio.Pause();
		}
	}

	public virtual void UnPauseMusic (){
		if((GlobalManager.musicEnabled && onDevice) || (Init.enableMusic && GlobalManager.musicEnabled)){
			PlayerController.player.audio.Play();
		}
	}

}
