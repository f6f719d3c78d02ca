/*
 * Keeps two track segments leapfrogging so a moving camera always has scenery ahead. Each segment
 * carries hidden BookEndL and BookEndR markers. When the main camera enters this segment's
 * trigger, the twin segment jumps forward, and its left bookend lines up with this segment's right
 * bookend.
 */
using System;
using UnityEngine;

[Serializable]
public class ScrollingScreenTrigger : MonoBehaviour
{
    public GameObject twinBrother;

    private GameObject twinBookEndL;

    private GameObject bookEndR;

    private float newPos;

    private float lOffset;

    public virtual void Start()
    {
        bookEndR = transform.Find("BookEndR").gameObject;
        GameObject bookEndL = transform.Find("BookEndL").gameObject;
        bookEndL.renderer.enabled = false;
        bookEndR.renderer.enabled = false;
        twinBookEndL = twinBrother.transform.Find("BookEndL").gameObject;
        // Distance from the twin's pivot to the left edge of its left bookend. For example, a twin
        // at x = 0 whose BookEndL bounds start at −20 gives lOffset = 20.
        lOffset = twinBrother.transform.position.x - twinBookEndL.renderer.bounds.min.x;
    }

    public virtual void OnTriggerEnter(Collider collisionInfo)
    {
        // Only a collider tagged MainCamera triggers the move.
        if (collisionInfo.tag == "MainCamera")
        {
            newPos = bookEndR.renderer.bounds.max.x;
            // Adding the offset puts the twin's left edge on this right edge. With BookEndR max x
            // = 100 and lOffset = 20, the twin moves to x = 120, so its left edge sits at 100.
            newPos += lOffset;
            Vector3 twinPosition = twinBrother.transform.position;
            twinPosition.x = newPos;
            twinBrother.transform.position = twinPosition;
        }
    }
}
