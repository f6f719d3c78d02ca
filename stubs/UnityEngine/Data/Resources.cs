// Stand-in for UnityEngine.Resources and UnityEngine.TextAsset (Unity 4 engine API):
// Resources/<path>.txt beside the program.
using System;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string content;

		internal TextAsset(string name, string content) { this.name = name; this.content = content; }

		public string text { get { return content; } }
		public override string ToString() { return content; }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		// Null when there is no such file or the asked type is not a text asset's.
		public static Object Load(string path, Type systemTypeInstance)
		{
			if (!systemTypeInstance.IsAssignableFrom(typeof(TextAsset))) return null;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			if (!File.Exists(file)) return null;
			return new TextAsset(Path.GetFileName(path), File.ReadAllText(file));
		}

		// Nothing is kept that could be unloaded.
		public static void UnloadUnusedAssets() { }
	}
}
