/*
 * Drives the lod visibility, far-icon state and mesh scale of a pooled map point that carries a
 * ForDemoFakeBase component. Awake hooks the PoolObject spawn and despawn events. Spawning
 * registers the lod callback, re-enables the component and raises isNeedUpdateOnce, so the next
 * LodUpdate runs every branch whether or not a threshold was crossed. Despawning unregisters,
 * disables and drops the cached mesh references, so a reused instance looks them up again.
 * LodUpdate hides the point below 176, switches far icon and player info at 220, and then sets the
 * mesh scale.
 */
using UnityEngine;
using System;


public class LodNPCDepotMPoint : LodControlBase
{
    public const float k_HideLod = 176.0f;
    public const float k_ScaleOneHeight = 47.0f;

    public const float k_CityBuildingOneHeight = 24.0f;
    public const float k_HQfactor_NPC = 5.0f;
    private GameObject m_flagRoot;

    private ForDemoFakeBase m_point;
    private GameObject m_pointMesh;
    private GameObject m_unionIcon;

    /// <summary>
    /// Assumes a PoolObject on the same GameObject; without one the event subscriptions throw.
    /// </summary>
    void Awake()
    {
        init();
        PoolObject po = GetComponent<PoolObject>();
        po.Spawned += OnSpawn;
        po.Despawned += OnDespawn;

        //顺便做一些初始化
        CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
    }

    public void OnSpawn(object sender, EventArgs e)
    {
        AddLodUpdateCallback();
        // Forces the next LodUpdate through all its branches, because the first call after a spawn
        // may not cross any threshold on its own.
        isNeedUpdateOnce = true;
        enabled = true;
    }

    public void OnDespawn(object sender, EventArgs e)
    {
        RemoveLodUpdateCallback();
        enabled = false;
        m_pointMesh = null;
        m_unionIcon = null;
    }

    public GameObject FlagRoot
    {
        get
        {
            if( m_flagRoot == null )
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

    public float k_multiply = 50.0f;

    /// <summary>
    /// Applies a fixed 0.8 scale whatever newLod is, at the end of every enabled LodUpdate.
    /// </summary>
    void ScaleUpdate(LodInfo newLod)
    {
        float s = 0.8f;

        //设置模型大小
        pointMesh.transform.localScale = new Vector3(s, s, s);
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        // OnDespawn clears enabled, so a despawned instance skips all work here.
        if (!enabled)
            return;

        bool LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (LodChanged)
        {
            // Below 176 the point leaves the lod view, and at 176 or above it is shown; for
            // example, flod 180 gives SetInLodView(true).
            if (newLod.flod < k_HideLod)
            {
                SetInLodView(false);
            }
            else
            {
                SetInLodView(true);
            }
        }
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
            // At 220 or above the far icon is turned off and player info is shown, and below 220
            // the reverse. The second argument passes whether this is the forced first update.
            if (newLod.flod >= 220f)
            {
                point.TryToSetFarIcon(false,isNeedUpdateOnce);
                point.SetPlayerInfoVisible(true);
            }
            else
            {
                point.TryToSetFarIcon(true,isNeedUpdateOnce);
                point.SetPlayerInfoVisible(false);
            }
        }
        LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || isNeedUpdateOnce;
        if (LodChanged && point)
        {
        }
        ScaleUpdate(newLod);
        // Cleared only after every check, so all forced branches see the spawn flag on the same
        // call.
        isNeedUpdateOnce = false;
    }
}
