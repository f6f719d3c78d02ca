/*
 * Moves this object steadily along +x at 10 world units per second, whatever the frame rate.
 */
using System;
using UnityEngine;

[Serializable]
public class CameraMove : MonoBehaviour
{
    public virtual void Update()
    {
        // Scaling by deltaTime gives a fixed speed; at 60 fps each frame adds about 0.167 units.
        float newX = transform.position.x + Time.deltaTime * 10f;
        Vector3 newPosition = transform.position;
        newPosition.x = newX;
        transform.position = newPosition;
    }
}
