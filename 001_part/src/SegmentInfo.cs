/// <summary>
/// Stores which of four sides are open, plus the grid position.
/// </summary>
[System.Serializable]
public class SegmentInfo : UnityEngine.MonoBehaviour
{
    public bool westExit;

    public bool northExit;

    public bool eastExit;

    public bool southExit;

    public int gridXPos;

    public int gridYPos;
}
