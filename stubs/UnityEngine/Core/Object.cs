// Stand-in for UnityEngine.Object (Unity 4 engine API): the null rule, Destroy, Instantiate, finds.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal int instanceId = ++nextId;
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public int GetInstanceID() { return instanceId; }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return ReferenceEquals(this, o) || (o == null && destroyed); }
		public override int GetHashCode() { return instanceId; }
		public override string ToString() { return destroyed ? "null" : name + " (" + GetType().FullName + ")"; }

		// Destroy acts at the end of the frame.
		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.ScheduleDestroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if (ReferenceEquals(go, null) && target is Component) go = ((Component)target).gameObject;
			if (!IsNull(go)) go.transform.root.gameObject.keepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return Engine.Instantiate(original, null, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		// Active scene objects only; the array is of the asked type.
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = Engine.FindObjects(type);
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}
	}
}
