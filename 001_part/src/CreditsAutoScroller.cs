/*
 * Holds a drag-object reference and scroll state for the credits, with no behaviour of its own.
 */
using System;
using UnityEngine;

[Serializable]
public class CreditsAutoScroller : MonoBehaviour
{
    public UIDragObject dragPanelRef;

    private float scrollExtentPosition;

    private float drag;
}
