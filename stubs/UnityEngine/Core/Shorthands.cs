// Stand-in for the Unity 4 component shorthands of UnityEngine.Component and GameObject (renderer, audio, ...).
namespace UnityEngine
{
	public partial class Component
	{
		public Renderer renderer { get { return ownerObject.renderer; } }
		public AudioSource audio { get { return ownerObject.audio; } }
		public Collider collider { get { return ownerObject.collider; } }
		public Camera camera { get { return ownerObject.camera; } }
		public Light light { get { return ownerObject.light; } }
		public Animation animation { get { return ownerObject.animation; } }
		public Rigidbody rigidbody { get { return ownerObject.rigidbody; } }
	}

	public sealed partial class GameObject
	{
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	}
}
