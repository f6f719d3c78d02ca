// Stand-in for FingerGestures (written from the game's calls): the static tap event. The host raises
// taps (Host.Tap) and sends the FingerBegin/Move/End/Cancel messages to touched objects (Host.Finger).
using UnityEngine;

public static class FingerGestures
{
	public delegate void FingerTapEventHandler(int fingerIndex, Vector2 fingerPos);

	public static event FingerTapEventHandler OnFingerTap;

	internal static void RaiseTap(int fingerIndex, Vector2 fingerPos)
	{
		FingerTapEventHandler handlers = OnFingerTap;
		if (handlers != null) handlers(fingerIndex, fingerPos);
	}

	internal static void ClearHandlers() { OnFingerTap = null; }
}
