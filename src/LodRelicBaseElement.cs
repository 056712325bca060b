/*
 * Toggles m_isInLodView for a pooled relic element at lod 176. It also reports true from
 * m_needIgnoreInCameraView to the base class.
 */
using UnityEngine;
using System;


public class LodRelicBaseElement : LodControlBase
{
    public const float k_HideLod = 176.0f;


    void Awake()
    {
        // Assumes a PoolObject on this GameObject; without one the subscriptions throw.
        PoolObject po = GetComponent<PoolObject>();
        po.Spawned += OnSpawn;
        po.Despawned += OnDespawn;
    }

    public override bool m_needIgnoreInCameraView
    {
        get
        {
            return true;
        }
    }

    public void OnSpawn(object sender, EventArgs e)
    {
        AddLodUpdateCallback();
    }

    public void OnDespawn(object sender, EventArgs e)
    {
        RemoveLodUpdateCallback();
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        bool LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod);
        if (isNeedUpdateOnce || LodChanged)
        {
            // Strictly above 176 is in view, so exactly 176 counts as hidden, unlike the handlers
            // that use >= 176.
            if (newLod.flod > k_HideLod)
            {
                m_isInLodView = true;
            }
            else
            {
                m_isInLodView = false;
            }
        }

        isNeedUpdateOnce = false;
    }
}
