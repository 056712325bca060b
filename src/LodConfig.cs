/*
 * Switches a set of GameObjects on when the new flod rises above this entry's lod and off
 * otherwise, but only on a forced update or when CameraUtils.IsLodChanged reports a change.
 */
using UnityEngine;
using System;

[Serializable]
public class LodConfig
{
    public float lod;
    public GameObject[] objs;

    public void LodUpdate(LodInfo oldLod, LodInfo newLod, bool forceUpdate = false)
    {
        if (objs == null || objs.Length == 0)
        {
            return;
        }

        bool change = CameraUtils.Instance.IsLodChanged(oldLod, newLod, lod);
        if (forceUpdate || change)
        {
            // The test is strict, so a flod exactly equal to lod hides the objects.
            bool visible = newLod.flod > lod;
            for (int i = 0, len = objs.Length; i < len; i++)
            {
                GameObject go = objs[i];
                if (go != null)
                {
                    GameUtils.TrySetAcitve(go, visible);
                }
            }
        }
    }
}
