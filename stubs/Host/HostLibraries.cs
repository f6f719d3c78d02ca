// Stand-in host (not Unity's API): the device's and NGUI's part for the library stand-ins — finger taps
// and touches, UI presses and clicks — and the reset of the libraries' and services' state.
using System;
using UnityEngine;

namespace UnityStandIn
{
	public static partial class Host
	{
		// A tap of finger 0 at that screen position, to every FingerGestures.OnFingerTap handler.
		public static void Tap(Vector2 position) { FingerGestures.RaiseTap(0, position); }

		// "FingerBegin", "FingerMove", "FingerEnd" or "FingerCancel" with a Touch of finger 0 at that
		// screen position, to the touched object.
		public static void Finger(GameObject target, string message, Vector2 position)
		{
			TouchPhase phase;
			switch (message)
			{
				case "FingerBegin": phase = TouchPhase.Began; break;
				case "FingerMove": phase = TouchPhase.Moved; break;
				case "FingerEnd": phase = TouchPhase.Ended; break;
				case "FingerCancel": phase = TouchPhase.Canceled; break;
				default: throw new ArgumentException("not a finger message: " + message);
			}
			Touch touch = new Touch();
			touch.fingerId = 0;
			touch.position = position;
			touch.phase = phase;
			target.SendMessage(message, touch, SendMessageOptions.DontRequireReceiver);
		}

		// NGUI's press (down) or release on a UI object at its position: OnPress(down) to it and to
		// UICamera.genericEventHandler. An object whose collider is off is not hit.
		public static void UIPress(GameObject target, bool down)
		{
			if (!Hit(target, target.transform.position)) return;
			UICamera.Notify(target, "OnPress", down);
		}

		// NGUI's click on a UI object at a world point: OnPress(true), OnPress(false), OnClick, with
		// UICamera.lastHit at that point.
		public static void UIClick(GameObject target, Vector3 point)
		{
			if (!Hit(target, point)) return;
			UICamera.Notify(target, "OnPress", true);
			UICamera.Notify(target, "OnPress", false);
			UICamera.Notify(target, "OnClick", null);
		}

		public static void UIClick(GameObject target) { UIClick(target, target.transform.position); }

		static bool Hit(GameObject target, Vector3 point)
		{
			Collider c = target.collider;
			if (c != null && !c.enabled)
			{
				Say("[NGUI] " + target.name + " is not hit: its collider is off");
				return false;
			}
			RaycastHit hit = new RaycastHit();
			hit.point = point;
			hit.collider = c;
			UICamera.lastHit = hit;
			return true;
		}

		static partial void ResetLibraries()
		{
			FingerGestures.ClearHandlers();
			UICamera.ResetStatics();
			FlurryAndroid.Clear();
			GameCircle.Clear();
			AGSAchievementsClient.OverlaysShown = 0;
			GoogleAnalyticsTracker.Events.Clear();
		}
	}
}
