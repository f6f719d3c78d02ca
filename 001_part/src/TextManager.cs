/*
 * Keeps one static table of translated strings read from a gettext-style text asset under
 * Resources/Languages, and looks keys up in it. LoadLanguage creates the singleton component if
 * needed, clears the table, and pairs each msgid line with the msgstr line that follows it; a null
 * name drops the table. GetText returns the key itself when nothing matches.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using Object=UnityEngine.Object;

[System.Serializable]
public class TextManager : MonoBehaviour {

	[NonSerialized]
	public static TextManager instance = null;
	
	[NonSerialized]
	public static Hashtable textTable;
	
	[NonSerialized]
	public static bool useDesktopString;
	
	public static TextManager Instance() {

		if (instance == null) {

			GameObject go = new GameObject("Default TextManager");
			instance = (TextManager)go.AddComponent(typeof(TextManager));
		}

		return instance;

	}

	public static TextManager GetInstance() {

		return TextManager.Instance();


	}

	public static bool LoadLanguage(string filename) {

		int retVal = 1;


		GetInstance();        
				

		if (filename == null) {
			
			Debug.Log("[TextManager] loading default language.");
			TextManager.textTable = null;
			retVal = 0;
			
			
		} else {

			string full_filename = ("Languages/"+filename);
			TextAsset textasset = (TextAsset)(Resources.Load(full_filename, typeof(TextAsset)));

			
			if (textasset == null) {
			

				Debug.Log("[TextManager] "+full_filename+" file not found.");
				retVal = 0;

			} else {

				Debug.Log("[TextManager] loading: "+full_filename);

				if (TextManager.textTable == null) {
					TextManager.textTable = new Hashtable();
				}
				TextManager.textTable.Clear();
				StringReader sr = new System.IO.StringReader(textasset.text);
				
				string msgid = null;
				string msgstr = null;
				string line;
				
				line = sr.ReadLine();
				while (line != null) {
					if (line.StartsWith("msgid \"")) {
						// For the line msgid "PLAY" (length 12), this takes 4 characters from
						// index 7, giving PLAY without the closing quote.
						msgid = line.Substring(7, line.Length - 8);
					} else if (line.StartsWith("msgstr \"")) {
						msgstr = line.Substring(8, line.Length - 9);
						// Literal backslash-n sequences become real newlines.
						msgstr = msgstr.Replace("\\n", System.Environment.NewLine);
					}          
					if (msgid != null && msgstr != null) {
						// A repeated msgid makes Hashtable.Add throw, which ends the load.
						TextManager.textTable.Add(msgid, msgstr);
						msgstr = msgid = null;
					}
					line = sr.ReadLine();
				}
				
				sr.Close();
				retVal = 1;
			}
		}
		
		return retVal != 0;
	}

	public static string GetText(string key) {

		// This is forced true on each call, so only Init.fakeMobile decides whether a _DESKTOP
		// variant is preferred.
		useDesktopString = true;

		if (key != null && TextManager.textTable != null) {

			if (useDesktopString && !Init.fakeMobile && TextManager.textTable.ContainsKey(key+"_DESKTOP")) {

				key += "_DESKTOP";
				
			}
			
			if (TextManager.textTable.ContainsKey(key)) {
				string txt = (string)TextManager.textTable[key];

				// An empty translation falls back to the key.
				if (txt.Length > 0) {
					key = txt;
				}
			}

		}
		
		return key;
		

	}
}
