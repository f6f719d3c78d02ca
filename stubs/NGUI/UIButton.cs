// Stand-in for NGUI's UIButton and UIButtonKeys (written from the game's calls): the button tints the
// widget of its target (its own object by default) with its normal, hover or disabled colour.
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = new Color(0.88f, 0.78f, 0.59f, 1f);
	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

	Color normal;
	bool hasNormal;

	// The colour the widget had when the button first touched it.
	public Color defaultColor { get { Widget(); return normal; } set { normal = value; hasNormal = true; } }

	// Takes input: the button is enabled and its collider, if any, is on.
	public bool isEnabled
	{
		get { Collider c = collider; return enabled && (c == null || c.enabled); }
		set
		{
			Collider c = collider;
			if (c != null) c.enabled = value; else enabled = value;
			UpdateColor(value, true);
		}
	}

	// Nothing is drawn, so the colour is set at once either way.
	public void UpdateColor(bool shouldBeEnabled, bool immediate)
	{
		UIWidget w = Widget();
		if (w != null) w.color = shouldBeEnabled ? normal : disabledColor;
	}

	public void OnSelect(bool isSelected)
	{
		if (!isEnabled) return;
		UIWidget w = Widget();
		if (w != null) w.color = isSelected ? hover : normal;
	}

	UIWidget Widget()
	{
		GameObject go = tweenTarget != null ? tweenTarget : gameObject;
		UIWidget w = go.GetComponentInChildren<UIWidget>();
		if (w != null && !hasNormal) { normal = w.color; hasNormal = true; }
		return w;
	}
}

// Marks a button that keyboard or controller navigation can select.
public class UIButtonKeys : MonoBehaviour
{
}
