/*
 * Stores one serialized on or off flag for each iPhone generation, using the enum's integer value
 * as the list index. Lookups and writes first pad the list with false entries, so reading a device
 * that was never set gives false.
 */
#pragma warning disable 0219,0414,0168
using System;
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class DisableObjectOniOSDevice : MonoBehaviour
{
    /// <summary>
    /// Serialized so the per-device choices saved with the object survive, even though the list
    /// itself is private.
    /// </summary>
    [SerializeField]
    List<bool> devicesToDisable = new List<bool>();
    
    // Use this for initialization
    public virtual void Start () {
    }

    /// <summary>
    /// Grows the list up to and including index. For example, with 3 entries and index 5, entries
    /// 3, 4 and 5 are added as false, giving 6.
    /// </summary>
    void PadList(int index)
    {
        if(index >= devicesToDisable.Count)
        {
            for(int i=devicesToDisable.Count; i<=index; i++)
                devicesToDisable.Add(false);
        }
    }
    
    /// <summary>
    /// A get can change the stored list, since padding runs before the read.
    /// </summary>
    public virtual bool GetDevice(iPhoneGeneration device)
    {
        int deviceIndex = (int)device;
        PadList(deviceIndex);
        return devicesToDisable[deviceIndex];
    }
    
    public virtual void SetDevice(iPhoneGeneration device, bool value)
    {
        int deviceIndex = (int)device;
        PadList(deviceIndex);
        devicesToDisable[deviceIndex] = value;
    }
    
    public virtual void Main ()
    {
    }

}
