/*
 * Scales this object so it exactly covers the camera's view at a set distance. Start projects the
 * bottom left and top right viewport corners into world space and uses their difference as the x
 * and y scale, with goDepth as the z scale.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class FitQuadToCamera : MonoBehaviour
{
    public Camera cameraRef;
    public float cameraOffset = 5;
    public float distance = 10;
    public float goDepth = 4;
    public Vector3 v3ViewPort;
    public Vector3 v3BottomLeft;
    public Vector3 v3TopRight;

    public virtual void Start()
    {
        // Compensate for half the quad's depth
        distance -= (goDepth * 0.5f);

        // Viewport (0,0) is the bottom left of the view and (1,1) the top right. The z value is
        // the distance from the camera, already reduced by half of goDepth, so 10 with a depth of
        // 4 becomes 8.
        v3ViewPort.Set(0, 0, distance);
        v3BottomLeft = cameraRef.ViewportToWorldPoint(v3ViewPort);

        v3ViewPort.Set(1, 1, distance);
        v3TopRight = cameraRef.ViewportToWorldPoint(v3ViewPort);

        // Multiplying by -1 turns bottom left minus top right into the view's width and height.
        // For example, a perspective camera with a 60 degree vertical field of view looking
        // straight along z at distance 8 gives a height of about 9.24.
        transform.localScale = new Vector3(((v3BottomLeft.x - v3TopRight.x) * -1), ((v3BottomLeft.y - v3TopRight.y) * -1), goDepth);
    }

    public virtual void Main ()
    {
    }

}
