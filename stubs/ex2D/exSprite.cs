// Stand-in for ex2D's exSprite and exSpriteFont (written from the game's calls). Nothing is drawn: a
// sprite keeps its colour, size and scale; a sprite font keeps its text and top and bottom colours.
using UnityEngine;

public class exSprite : MonoBehaviour
{
	public Color color = Color.white;
	public float width = 1f;
	public float height = 1f;
	public Vector2 scale = new Vector2(1f, 1f);
}

public class exSpriteFont : MonoBehaviour
{
	public string text = "";
	public Color topColor = Color.white;
	public Color botColor = Color.white;
}
