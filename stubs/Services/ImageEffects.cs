// Stand-in for Unity's ColorCorrectionCurves image effect (written from the game's calls): nothing is
// drawn; the game only turns it off.
using UnityEngine;

public class ColorCorrectionCurves : MonoBehaviour
{
}
