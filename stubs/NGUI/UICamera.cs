// Stand-in for NGUI's UICamera (written from the game's calls): the statics of NGUI's input handling.
// The host's UI presses and clicks (Host.UIPress/UIClick) come through Notify.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ControlScheme { Mouse, Touch, Controller }

	// Where the last press hit.
	public static RaycastHit lastHit;
	public static ControlScheme currentScheme = ControlScheme.Mouse;
	// Gets a copy of every event sent through Notify.
	public static GameObject genericEventHandler;

	static GameObject selected;

	// Selecting an object sends OnSelect(false) to the one selected before and OnSelect(true) to it.
	public static GameObject selectedObject
	{
		get { return selected; }
		set
		{
			if (selected == value) return;
			GameObject old = selected;
			selected = value;
			if (old != null) Notify(old, "OnSelect", false);
			if (value != null) Notify(value, "OnSelect", true);
		}
	}

	public static void Notify(GameObject go, string funcName, object param)
	{
		Send(go, funcName, param);
		if (genericEventHandler != go) Send(genericEventHandler, funcName, param);
	}

	static void Send(GameObject go, string funcName, object param)
	{
		if (go == null) return;
		if (param == null) go.SendMessage(funcName, SendMessageOptions.DontRequireReceiver);
		else go.SendMessage(funcName, param, SendMessageOptions.DontRequireReceiver);
	}

	internal static void ResetStatics()
	{
		lastHit = new RaycastHit();
		currentScheme = ControlScheme.Mouse;
		genericEventHandler = null;
		selected = null;
	}
}
