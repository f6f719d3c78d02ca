// Stand-in for UnityEngine.Camera (Unity 4 engine API): one plain orthographic mapping centred on the camera.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public RenderTexture targetTexture;

		// The first enabled camera on an active object tagged "MainCamera".
		public static Camera main
		{
			get
			{
				foreach (Camera c in (Camera[])FindObjectsOfType(typeof(Camera)))
					if (c.enabled && c.gameObject.tag == "MainCamera") return c;
				return null;
			}
		}

		// Viewport (0.5, 0.5) is the camera's position; the view is 2*orthographicSize high and as wide as
		// the screen's aspect makes it; z is the distance in front of the camera.
		public Vector3 ViewportToWorldPoint(Vector3 p)
		{
			float h = 2f * orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - 0.5f) * w, c.y + (p.y - 0.5f) * h, c.z + p.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return ViewportToWorldPoint(new Vector3(p.x / Screen.width, p.y / Screen.height, p.z));
		}
	}
}
