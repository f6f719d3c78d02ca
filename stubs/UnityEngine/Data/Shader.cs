// Stand-in for UnityEngine.Shader (Unity 4 engine API): named shaders and global colours.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Shader : Object
	{
		static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
		internal static readonly Dictionary<string, Color> globalColors = new Dictionary<string, Color>();

		Shader(string name) { this.name = name; }

		public static Shader Find(string name)
		{
			Shader s;
			if (!shaders.TryGetValue(name, out s)) shaders[name] = s = new Shader(name);
			return s;
		}

		public static void SetGlobalColor(string propertyName, Color color) { globalColors[propertyName] = color; }
		// Black (all zero) when never set.
		public static Color GetGlobalColor(string propertyName)
		{
			Color c;
			return globalColors.TryGetValue(propertyName, out c) ? c : new Color(0f, 0f, 0f, 0f);
		}
	}
}
