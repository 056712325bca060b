/*
 * Drives the lod visibility, far icon, player info and mesh scale of a pooled map point with a
 * ForDemoFakeBase component. Spawn registers the lod callback, re-enables the component and forces
 * one full LodUpdate. Despawn unregisters, disables and forgets the cached mesh references.
 * LodUpdate hides the point below 176 and switches the far icon and player info at 220. It ends by
 * setting the point's mesh scale.
 */
using UnityEngine;
using System;


public class LodRelicCenterPoint : LodControlBase
{
    public const float k_HideLod = 176.0f;
    public const float k_ScaleOneHeight = 47.0f;

    public const float k_CityBuildingOneHeight = 24.0f;
    public const float k_HQfactor_NPC = 5.0f;
    private GameObject m_flagRoot;

    private ForDemoFakeBase m_point;
    private GameObject m_pointMesh;
    private GameObject m_unionIcon;


    void Awake()
    {
        init();
        // Assumes a PoolObject is present; a missing one makes the event subscriptions throw.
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
        // Clearing the cached mesh makes the next spawn read point.mesh again.
        m_pointMesh = null;
        m_unionIcon = null;
    }

    public GameObject FlagRoot
    {
        get
        {
            if (m_flagRoot == null)
            {
                // Expects a child named MapFlagRoot; if it is missing, the .gameObject access
                // throws.
                m_flagRoot = transform.FindChild("MapFlagRoot").gameObject;
            }

            return m_flagRoot;
        }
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
    GameObject pointMesh
    {
        get
        {
            if (m_pointMesh == null && point != null && point.mesh != null)
            {
                m_pointMesh = point.mesh;
            }

            return m_pointMesh;

        }
    }
    GameObject unionIcon
    {
        get
        {
            if (m_unionIcon == null && point != null && point.mesh != null)
            {
            }

            return m_unionIcon;

        }
    }

    /// <summary>
    /// Gives the point's mesh a fixed scale of 1.6 on every enabled update, whatever newLod is.
    /// </summary>
    void ScaleUpdate(LodInfo newLod)
    {
        float k = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        k = Mathf.Clamp(k, 1.0f, 8.0f);
        k = k / k_HQfactor_NPC;

        //设置模型大小
        pointMesh.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);
    }
    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!enabled)
            return;

        bool LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (LodChanged)
        {
            // Hidden below 176 and shown at 176 or above; this runs on a crossing or on the forced
            // first update.
            if (newLod.flod < k_HideLod)
            {
                SetInLodView(false);
            }
            else
            {
                SetInLodView(true);
            }
        }
        // On the forced first update only, any NPCPoint mesh on this object is reset to unit scale
        // before ScaleUpdate runs.
        if (isNeedUpdateOnce)
        {
            NPCPoint np = gameObject.GetComponent<NPCPoint>();
            if (np && np.mesh)
            {
                np.mesh.transform.localScale = Vector3.one;
            }
        }
        LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
        if (LodChanged && point)
        {
            // At 220 or above the far icon is off and player info is shown, and below 220 the
            // reverse. The spawn flag is passed so the point knows this is the forced update.
            if (newLod.flod >= 220f)
            {
                point.TryToSetFarIcon(false, isNeedUpdateOnce);
                point.SetPlayerInfoVisible(true);
            }
            else
            {
                point.TryToSetFarIcon(true, isNeedUpdateOnce);
                point.SetPlayerInfoVisible(false);
            }
        }
        LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || isNeedUpdateOnce;
        if (LodChanged && point)
        {
        }
        ScaleUpdate(newLod);
        // Cleared after all checks, so every forced branch runs on the first call after a spawn.
        isNeedUpdateOnce = false;
    }
}
