/*
 * Marks a spawn point with the sector it belongs to.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class FXSpawnNode : MonoBehaviour
{
    public Sectors BelongsToSector;

    public virtual void Main ()
    {
    }

}
