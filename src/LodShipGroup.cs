/*
 * Forwards the camera distance to the ship group's display and zoom components on each enabled
 * LodUpdate, leaving visibility and scaling to them. The zoom component is fetched in Awake, while
 * the display component comes only from the serialized reference.
 */
using UnityEngine;
using System;


public class LodShipGroup : LodControlBase {

    public const float k_HideLod = 176f;
    public const float k_AllHideInCity = 310f;

    public ShipGroupZoom m_ShipGroupZoom;
    public FVShipGroupDisplay m_ShipGroupDisplay;

    void Awake()
    {
        m_ShipGroupZoom = GetComponent<ShipGroupZoom>();
        PoolObject thisPool = GetComponent<PoolObject>();
        // Objects without a PoolObject get no spawn or despawn hooks, so this component adds no
        // callback for them.
        if (thisPool != null)
        {
            thisPool.Spawned += OnSpawn;
            thisPool.Despawned += OnDespawn;
        }
        
    }

    public void OnSpawn(System.Object sender, System.EventArgs e)
    {
        AddLodUpdateCallback();
    }

    public void OnDespawn(System.Object sender, System.EventArgs e)
    {
        RemoveLodUpdateCallback();
    }



    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!enabled)
        {
            return;
        }

        // 把距离同步到显示控件
        if (m_ShipGroupDisplay != null)
        {
            m_ShipGroupDisplay.SetFlod(newLod.flod);
        }
        if (m_ShipGroupZoom != null)
        {
            m_ShipGroupZoom.SetFlod(newLod.flod);
        }
    }
}
