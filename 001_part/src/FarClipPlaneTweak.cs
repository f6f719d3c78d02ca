/*
 * Changes the main camera's far clip distance while an object tagged Player is inside this
 * trigger, and restores the value saved at Start when the player leaves.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class FarClipPlaneTweak : MonoBehaviour
{
    private float cameraClipOriginal;
    public float farClipAmount = 100;
    public virtual void Start () {
        // The distance saved here is the one restored on exit, so any change made to the camera
        // after Start is lost when the player leaves.
        cameraClipOriginal = Camera.main.farClipPlane;
    }

    public virtual void OnTriggerEnter(Collider collisionInfo)
    {
        // Only colliders tagged Player count; any other object entering the trigger leaves the
        // camera unchanged.
        if (collisionInfo.tag == "Player")
            Camera.main.farClipPlane = farClipAmount;
    }

    public virtual void OnTriggerExit(Collider collisionInfo)
    {
        if (collisionInfo.tag == "Player")
            Camera.main.farClipPlane = cameraClipOriginal;
    }

    public virtual void Main ()
    {
    }

}
