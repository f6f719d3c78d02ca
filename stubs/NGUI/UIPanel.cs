// Stand-in for NGUI's UIPanel (written from the game's calls): keeps the alpha its widgets are drawn with.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float panelAlpha = 1f;

	public float alpha { get { return panelAlpha; } set { panelAlpha = Mathf.Clamp01(value); } }
}
