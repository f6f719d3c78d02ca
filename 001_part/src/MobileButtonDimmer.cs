/*
 * Mirrors a prompt's visibility on a mobile button sprite. Every frame it shows the sprite at full
 * white while the prompt renders and dims it to dark grey otherwise.
 */
using UnityEngine;

[System.Serializable]
public class MobileButtonDimmer : MonoBehaviour {

	public GameObject promptToMime;
	exSprite spriteRef;

	public virtual void Start (){
		spriteRef = gameObject.GetComponent<exSprite>();
	}

	public virtual void  Update (){

		if(promptToMime.renderer.enabled){
			spriteRef.color = new Color(1,1,1);
		}
		else{
			spriteRef.color = new Color(0.2f,0.2f,0.2f);
		}

	}

}
