/*
 * Keeps a pooled map point's lod visibility and HP info scale in step with the camera lod. Spawn
 * registers the lod callback, enables the component and forces one full update; despawn
 * unregisters the callback and disables the component.
 */
using UnityEngine;
using System;


public class LodPumpkinClown : LodControlBase
{
    public const float k_HideLod = 176.0f;
    public const float k_ScaleOneHeight = 47.0f;

    public const float k_CityBuildingOneHeight = 24.0f;
    public const float k_HQfactor_NPC = 5.0f;
    private GameObject m_flagRoot;

    private ForDemoFakeBase m_point;

    void Awake()
    {
        init();
        // Assumes a PoolObject on this GameObject; the subscriptions throw without one.
        PoolObject po = GetComponent<PoolObject>();
        po.Spawned += OnSpawn;
        po.Despawned += OnDespawn;

        //顺便做一些初始化
        CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
    }

    public void OnSpawn(object sender, EventArgs e)
    {
        AddLodUpdateCallback();
        isNeedUpdateOnce = true;
        enabled = true;
    }

    public void OnDespawn(object sender, EventArgs e)
    {
        RemoveLodUpdateCallback();
        enabled = false;
    }

    public ForDemoFakeBase point
    {
        get
        {
            if (m_point == null)
            {
                m_point = gameObject.GetComponent<ForDemoFakeBase>();
            }
            return m_point;
        }
    }

    public float k_multiply = 50.0f;

    /// <summary>
    /// Sets the HP info scale to (2, 2, 1) on every enabled update, independent of newLod.
    /// </summary>
    void ScaleUpdate(LodInfo newLod)
    {
        point.SetMapHPInfoScale(new Vector3(2f,2f,1f));
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!enabled)
            return;

        bool LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (LodChanged)
        {
            // Hidden below 176 and shown at 176 or above. With the spawn flag set, this runs even
            // without a threshold crossing.
            if (newLod.flod < k_HideLod)
            {
                SetInLodView(false);
            }
            else
            {
                SetInLodView(true);
            }
        }
        ScaleUpdate(newLod);
        // Cleared last so the forced branch above sees the spawn flag.
        isNeedUpdateOnce = false;
    }
}
