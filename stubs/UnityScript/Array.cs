// Stand-in for UnityScript.Lang.Array and UnityScript.Lang.Extensions (UnityScript runtime):
// a growable list of objects.
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

namespace UnityScript.Lang
{
	public class Array : IEnumerable
	{
		readonly List<object> items;

		public Array() { items = new List<object>(); }
		// n empty slots.
		public Array(int capacity) { items = new List<object>(new object[capacity]); }
		public Array(params object[] items) { this.items = new List<object>(items); }

		public static explicit operator Array(System.Array a)
		{
			Array r = new Array();
			foreach (object o in a) r.items.Add(o);
			return r;
		}

		public int length { get { return items.Count; } }
		public int Count { get { return items.Count; } }

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		// Adds at the end; gives the new length.
		public int push(object value) { items.Add(value); return items.Count; }
		public void RemoveAt(int index) { items.RemoveAt(index); }

		// A typed array of the items; empty slots become the type's default.
		public System.Array ToBuiltin(Type type)
		{
			System.Array a = System.Array.CreateInstance(type, items.Count);
			for (int i = 0; i < items.Count; i++)
				if (items[i] != null) a.SetValue(RuntimeServices.Coerce(items[i], type), i);
			return a;
		}

		public IEnumerator GetEnumerator() { return items.GetEnumerator(); }

		public override string ToString()
		{
			List<string> parts = new List<string>();
			foreach (object o in items) parts.Add(o == null ? "" : RuntimeServices.Text(o));
			return string.Join(",", parts);
		}
	}

	public static class Extensions
	{
		public static int get_length(System.Array a) { return a.Length; }
	}
}
