using System;
using UnityEngine;
using Object=UnityEngine.Object;

[System.Serializable]
public class UILabelURLCheck : MonoBehaviour {

	private UILabel UILabel;
	
	public virtual void Start () {

		UILabel = gameObject.GetComponent<UILabel>();
		
	}
	
	
	public virtual void OnClick() {
		
		// Uses the last NGUI raycast hit as the click point; no link means nothing opens.
		if(UILabel.GetUrlAtPosition(UICamera.lastHit.point) != null) Application.OpenURL(UILabel.GetUrlAtPosition(UICamera.lastHit.point));
		
	}
}
