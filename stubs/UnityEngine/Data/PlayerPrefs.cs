// Stand-in for UnityEngine.PlayerPrefs (Unity 4 engine API): kept in a text file outside the
// checkout (PLAYERPREFS_FILE, or LocalApplicationData/UnityStandIn/PlayerPrefs.txt), written on each Set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		// Each value is an int, a float or a string; a getter of another type gives its default.
		static Dictionary<string, object> prefs;
		static string file;

		internal static string DefaultFile()
		{
			string env = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			if (!string.IsNullOrEmpty(env)) return env;
			string dir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
			if (string.IsNullOrEmpty(dir)) dir = Path.GetTempPath();
			return Path.Combine(dir, "UnityStandIn", "PlayerPrefs.txt");
		}

		internal static string FilePath { get { return file ?? DefaultFile(); } }

		internal static void UseFile(string path)
		{
			file = path;
			prefs = null;
		}

		static Dictionary<string, object> Prefs
		{
			get
			{
				if (prefs == null) prefs = Load(FilePath);
				return prefs;
			}
		}

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue;
		}
		public static float GetFloat(string key) { return GetFloat(key, 0f); }
		public static float GetFloat(string key, float defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is float ? (float)v : defaultValue;
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue)
		{
			object v;
			return Prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
		public static void SetFloat(string key, float value) { Prefs[key] = value; Save(); }
		public static void SetString(string key, string value) { Prefs[key] = value ?? ""; Save(); }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static void DeleteAll() { Prefs.Clear(); Save(); }

		// One line a key: type letter (i, f, s), tab, key, tab, value; \ t n r escaped.
		public static void Save()
		{
			string path = FilePath;
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in Prefs)
			{
				string type, text;
				if (kv.Value is int) { type = "i"; text = ((int)kv.Value).ToString(CultureInfo.InvariantCulture); }
				else if (kv.Value is float) { type = "f"; text = ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture); }
				else { type = "s"; text = (string)kv.Value; }
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(text)).Append('\n');
			}
			string temp = path + ".tmp";
			File.WriteAllText(temp, sb.ToString(), new UTF8Encoding(false));
			File.Move(temp, path, true);
		}

		static Dictionary<string, object> Load(string path)
		{
			Dictionary<string, object> d = new Dictionary<string, object>();
			if (!File.Exists(path)) return d;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] parts = line.Split('\t');
				if (parts.Length != 3) continue;
				string key = Unescape(parts[1]), text = Unescape(parts[2]);
				int i;
				float f;
				if (parts[0] == "i" && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) d[key] = i;
				else if (parts[0] == "f" && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) d[key] = f;
				else if (parts[0] == "s") d[key] = text;
			}
			return d;
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					char n = s[++i];
					sb.Append(n == 't' ? '\t' : n == 'n' ? '\n' : n == 'r' ? '\r' : n);
				}
				else sb.Append(c);
			}
			return sb.ToString();
		}
	}
}
