// Stand-in for NGUI's UIWidget, UISprite and UILabel (written from the game's calls). Nothing is drawn:
// a widget keeps its colour; a label keeps its text and finds the [url=...] link at a point of it.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public GameObject cachedGameObject { get { return gameObject; } }
}

public class UISprite : UIWidget
{
}

public class UILabel : UIWidget
{
	public string text = "";

	// The label is laid out plainly in its own space: one unit per character, one per line, from its
	// origin rightward and downward (y negative); markup ([url=...], [/url], [-], [rrggbb]) takes no
	// room. Gives the link of the character at that world point, or null.
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		if (string.IsNullOrEmpty(text)) return null;
		Vector3 local = transform.InverseTransformPoint(worldPos);
		int column = Mathf.FloorToInt(local.x), line = Mathf.FloorToInt(-local.y);
		if (column < 0 || line < 0) return null;
		int l = 0, c = 0;
		string url = null;
		for (int i = 0; i < text.Length; i++)
		{
			if (text[i] == '[')
			{
				int end = text.IndexOf(']', i);
				string tag = end > i ? text.Substring(i + 1, end - i - 1) : null;
				if (tag != null && (tag.StartsWith("url=") || tag == "/url" || tag == "-" || IsColour(tag)))
				{
					if (tag.StartsWith("url=")) url = tag.Substring(4);
					else if (tag == "/url") url = null;
					i = end;
					continue;
				}
			}
			if (text[i] == '\n') { l++; c = 0; continue; }
			if (l == line && c == column) return url;
			c++;
		}
		return null;
	}

	static bool IsColour(string tag)
	{
		if (tag.Length != 6 && tag.Length != 8) return false;
		foreach (char ch in tag) if (!System.Uri.IsHexDigit(ch)) return false;
		return true;
	}
}
