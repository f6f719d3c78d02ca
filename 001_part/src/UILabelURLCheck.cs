/*
 * When clicked, opens in the browser any URL the label has at the last UI hit point; the label is
 * cached in Start.
 */
using System;
using UnityEngine;
using Object=UnityEngine.Object;

[System.Serializable]
public class UILabelURLCheck : MonoBehaviour {

	private UILabel labelRef;
	
	public virtual void Start () {

		labelRef = gameObject.GetComponent<UILabel>();
		
	}
	
	
	public virtual void OnClick() {
		
		if(labelRef.GetUrlAtPosition(UICamera.lastHit.point) != null) Application.OpenURL(labelRef.GetUrlAtPosition(UICamera.lastHit.point));
		
	}
}
