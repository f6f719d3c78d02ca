// Stand-in for UnityEngine.GameObject (Unity 4 engine API).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed partial class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene;        // false for prefabs and their parts
		internal bool keepOnLoad;     // DontDestroyOnLoad
		bool selfActive = true;
		Transform cachedTransform;

		/// <summary>
		/// Any string can be assigned here with no check, whereas Unity throws when the tag is not
		/// defined in its tag list.
		/// </summary>
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, new Type[0]) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			inScene = Engine.prefabDepth == 0;
			cachedTransform = (Transform)Engine.AttachComponent(this, typeof(Transform));
			if (inScene) Engine.sceneObjects.Add(this);
			foreach (Type t in components) AddComponent(t);
		}

		// Made by Instantiate: no life until the copy is complete.
		internal GameObject(string name, bool inScene, bool active)
		{
			this.name = name;
			this.inScene = inScene;
			selfActive = active;
			cachedTransform = (Transform)Engine.AttachComponent(this, typeof(Transform));
			if (inScene) Engine.sceneObjects.Add(this);
		}

		public Transform transform { get { return cachedTransform; } }
		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy
		{
			get
			{
				for (Transform t = cachedTransform; t != null; t = t.parentTransform)
					if (!t.gameObject.selfActive) return false;
				return true;
			}
		}

		public void SetActive(bool value)
		{
			if (selfActive == value || destroyed) return;
			selfActive = value;
			Engine.Refresh(this);
		}


		// Components
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public Component GetComponent(string type)
		{
			foreach (Component c in components)
				for (Type t = c.GetType(); t != null; t = t.BaseType)
					if (t.Name == type && !c.destroyed) return c;
			return null;
		}
		public T[] GetComponents<T>() where T : Component
		{
			List<T> r = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) r.Add((T)c);
			return r.ToArray();
		}

		public Component GetComponentInChildren(Type type)
		{
			if (!activeInHierarchy) return null;
			Component c = GetComponent(type);
			if (c != null) return c;
			foreach (Transform child in cachedTransform.children.ToArray())
			{
				c = child.gameObject.GetComponentInChildren(type);
				if (c != null) return c;
			}
			return null;
		}
		public T GetComponentInChildren<T>() where T : Component { return (T)GetComponentInChildren(typeof(T)); }

		// Active ones only, as Unity gives by default; the array is of the asked type.
		public Component[] GetComponentsInChildren(Type type)
		{
			List<Component> r = new List<Component>();
			CollectInChildren(type, r);
			Array a = Array.CreateInstance(type, r.Count);
			for (int i = 0; i < r.Count; i++) a.SetValue(r[i], i);
			return (Component[])a;
		}
		public T[] GetComponentsInChildren<T>() where T : Component { return (T[])GetComponentsInChildren(typeof(T)); }
		void CollectInChildren(Type type, List<Component> r)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) r.Add(c);
			foreach (Transform child in cachedTransform.children) child.gameObject.CollectInChildren(type, r);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			Component c = Engine.AttachComponent(this, type);
			Engine.Wake(c);
			return c;
		}
		public Component AddComponent(string className)
		{
			Type t = Engine.FindType(className);
			if (t == null) { Engine.LogError("AddComponent: class " + className + " not found"); return null; }
			return AddComponent(t);
		}

		// Messages
		public void SendMessage(string methodName) { Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { Engine.SendMessage(this, methodName, null, false, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { Engine.SendMessage(this, methodName, value, true, options); }
		public void BroadcastMessage(string methodName) { Engine.BroadcastMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { Engine.BroadcastMessage(this, methodName, parameter, true, SendMessageOptions.RequireReceiver); }

		// Finds: active scene objects only.
		public static GameObject Find(string name)
		{
			if (name.Contains("/"))
			{
				string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
				foreach (GameObject go in Engine.ActiveSceneObjects())
					if (go.transform.parentTransform == null && go.name == parts[0])
					{
						Transform t = go.transform.Find(parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in Engine.ActiveSceneObjects()) if (go.name == name) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag)
		{
			// In this stub a tag that is not defined matches no object, so the result is null,
			// unlike Unity, which throws for an undefined tag.
			foreach (GameObject go in Engine.ActiveSceneObjects()) if (go.tag == tag) return go;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> r = new List<GameObject>();
			// In this stub a tag that is not defined gives an empty array, unlike Unity, which
			// throws for an undefined tag.
			foreach (GameObject go in Engine.ActiveSceneObjects()) if (go.tag == tag) r.Add(go);
			return r.ToArray();
		}
	}
}
