// Stand-in for PlayerPrefsX (written from the game's calls): bools and bool arrays kept in PlayerPrefs,
// a bool as the int 1 or 0, an array as a string of '1' and '0' characters.
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }

	public static bool GetBool(string name) { return PlayerPrefs.GetInt(name) == 1; }

	public static bool GetBool(string name, bool defaultValue)
	{
		return PlayerPrefs.HasKey(name) ? PlayerPrefs.GetInt(name) == 1 : defaultValue;
	}

	public static bool SetBoolArray(string key, bool[] boolArray)
	{
		char[] chars = new char[boolArray.Length];
		for (int i = 0; i < boolArray.Length; i++) chars[i] = boolArray[i] ? '1' : '0';
		PlayerPrefs.SetString(key, new string(chars));
		return true;
	}

	// An empty array when the key is missing.
	public static bool[] GetBoolArray(string key)
	{
		string s = PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : "";
		bool[] r = new bool[s.Length];
		for (int i = 0; i < s.Length; i++) r[i] = s[i] == '1';
		return r;
	}
}
