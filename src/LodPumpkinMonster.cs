/*
 * Drives the lod visibility, far icon, player info and level or HP label scale of a pooled map
 * point with a ForDemoFakeBase component. Spawn registers the lod callback, re-enables the
 * component and forces one full update. Despawn unregisters, disables and drops the cached mesh
 * references. LodUpdate hides the point below 176 and switches the far icon at 220. It then
 * rescales the level number and the HP info on every enabled call.
 */
using UnityEngine;
using System;


public class LodPumpkinMonster : LodControlBase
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
        // Assumes a PoolObject is present; a missing one makes the subscriptions throw.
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
        // Dropping the cached mesh lets a reused instance read point.mesh again after its next
        // spawn.
        m_pointMesh = null;
        m_unionIcon = null;
    }

    public GameObject FlagRoot
    {
        get
        {
            if (m_flagRoot == null)
            {
                // Requires a child named MapFlagRoot; otherwise the .gameObject access throws.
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

    public float k_multiply = 50.0f;

    /// <summary>
    /// Runs on every enabled update, setting the level number scale and fixing the HP info scale at
    /// (2, 2, 1).
    /// </summary>
    void ScaleUpdate(LodInfo newLod)
    {
        point.SetLevelNumberScale();
        point.SetMapHPInfoScale(new Vector3(2f, 2f, 1f));
    }
    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!enabled)
            return;

        bool LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (LodChanged)
        {
            // Below 176 the point is hidden, and at 176 or above it is shown.
            if (newLod.flod < k_HideLod)
            {
                SetInLodView(false);
            }
            else
            {
                SetInLodView(true);
            }
        }
        // Only on the forced first update is the NPCPoint mesh reset to unit scale, if such a
        // component and mesh exist.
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
            // reverse; the second argument passes the spawn flag.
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
        // Reset after all checks so every forced branch runs on the first call after a spawn.
        isNeedUpdateOnce = false;
    }
}
