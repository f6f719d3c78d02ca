// Stand-in for NGUI's UIPlaySound, UIAnchor and UIDragObject (written from the game's calls).
using UnityEngine;

// Plays its clip, once on Play() or on a click of its object, through an AudioSource on the object.
public class UIPlaySound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;

	public void Play()
	{
		if (audioClip == null) return;
		AudioSource source = GetComponent<AudioSource>();
		if (source == null) source = gameObject.AddComponent<AudioSource>();
		source.PlayOneShot(audioClip, volume);
	}

	void OnClick() { Play(); }
}

// Keeps its object at a side of the camera's view (uiCamera, else the main camera), moved by
// relativeOffset in fractions of the view; the object's own z stays.
public class UIAnchor : MonoBehaviour
{
	public enum Side { BottomLeft, Left, TopLeft, Top, TopRight, Right, BottomRight, Bottom, Center }

	public Camera uiCamera;
	public Side side = Side.Center;
	public Vector2 relativeOffset = new Vector2(0f, 0f);

	void Update()
	{
		Camera cam = uiCamera != null ? uiCamera : Camera.main;
		if (cam == null) return;
		float x = side == Side.BottomLeft || side == Side.Left || side == Side.TopLeft ? 0f
			: side == Side.TopRight || side == Side.Right || side == Side.BottomRight ? 1f : 0.5f;
		float y = side == Side.BottomLeft || side == Side.Bottom || side == Side.BottomRight ? 0f
			: side == Side.TopLeft || side == Side.Top || side == Side.TopRight ? 1f : 0.5f;
		Vector3 p = cam.ViewportToWorldPoint(new Vector3(x + relativeOffset.x, y + relativeOffset.y, 0f));
		p.z = transform.position.z;
		transform.position = p;
	}
}

// Named by the game only as a field's type.
public class UIDragObject : MonoBehaviour
{
}
