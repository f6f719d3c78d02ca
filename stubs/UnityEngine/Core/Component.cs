// Stand-in for UnityEngine.Component and UnityEngine.Behaviour (Unity 4 engine API).
using System;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject ownerObject;

		public GameObject gameObject { get { return ownerObject; } }
		public Transform transform { get { return ownerObject.transform; } }
		public override string name { get { return ownerObject.name; } set { ownerObject.name = value; } }
		public string tag { get { return ownerObject.tag; } set { ownerObject.tag = value; } }

		public T GetComponent<T>() where T : Component { return ownerObject.GetComponent<T>(); }
		public T[] GetComponents<T>() where T : Component { return ownerObject.GetComponents<T>(); }
		public Component GetComponentInChildren(Type type) { return ownerObject.GetComponentInChildren(type); }
		public T GetComponentInChildren<T>() where T : Component { return ownerObject.GetComponentInChildren<T>(); }
		public Component[] GetComponentsInChildren(Type type) { return ownerObject.GetComponentsInChildren(type); }
		public T[] GetComponentsInChildren<T>() where T : Component { return ownerObject.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { ownerObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { ownerObject.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { ownerObject.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { ownerObject.SendMessage(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledFlag = true;

		public bool enabled
		{
			get { return enabledFlag; }
			set
			{
				if (enabledFlag == value) return;
				enabledFlag = value;
				if (!destroyed && ownerObject != null) Engine.RefreshBehaviour(this);
			}
		}
	}

	public enum SendMessageOptions { RequireReceiver = 0, DontRequireReceiver = 1 }
}
