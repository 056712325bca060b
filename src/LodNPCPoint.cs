/*
 * Keeps an NPC or treasure map point's lod visibility, far icon, player info and mesh scale in
 * step with the camera lod. Pool spawn registers the lod callback, enables the component and
 * forces one full update. Pool despawn unregisters, disables and forgets the cached mesh. Each
 * enabled LodUpdate checks the 150 and 220 thresholds and finishes by rescaling the mesh from the
 * camera scale for height 24.
 */
using UnityEngine;
using System;

public class LodNPCPoint : LodControlBase
{
    public const float k_HideLod = 150.0f;

    public const float k_ScaleOneHeight = 47.0f;
  
    public const float k_CityBuildingOneHeight = 24.0f;
    public const float k_HQfactor_NPC = 5.0f;

    private GameObject m_flagRoot;
    private NPCPoint m_NPCPoint;
    private TreasurePoint m_TreasurePoint;
    private GameObject m_NPCPointMesh;


    void Awake()
    {
        // Assumes a PoolObject is present; GetComponent returning null would make the
        // subscriptions throw.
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
        isNeedUpdateOnce = true;
        enabled = true;
    }

    public void OnDespawn(object sender, EventArgs e)
    {
        RemoveLodUpdateCallback();
        enabled = false;
        // Clearing the cached mesh makes the next spawn pick the mesh again from NPCPoint or
        // TreasurePoint.
        m_NPCPointMesh = null;
    }

	public GameObject FlagRoot
    {
        get
        {
            if( m_flagRoot == null )
            {
                // Requires a child named MapFlagRoot; otherwise the .gameObject access throws.
                m_flagRoot = transform.FindChild("MapFlagRoot").gameObject;
            }

            return m_flagRoot;
        }
    }

    public NPCPoint npcPoint
    {
        get
        {
            if (m_NPCPoint == null)
            {
                m_NPCPoint = gameObject.GetComponent<NPCPoint>();
            }
            return m_NPCPoint;
        }
    }

    public TreasurePoint treasurePoint
    {
        get
        {
            if (m_TreasurePoint == null)
            {
                m_TreasurePoint = gameObject.GetComponent<TreasurePoint>();
            }
            return m_TreasurePoint;
        }
    }

    /// <summary>
    /// Prefers the NPCPoint mesh and falls back to the TreasurePoint mesh, caching the first
    /// non-null one until OnDespawn. It returns null if neither component has a mesh.
    /// </summary>
    GameObject NPCPointMesh
    {
        get
        {
            if (m_NPCPointMesh == null)
            {
                if (npcPoint != null && npcPoint.mesh != null)
                {
                    m_NPCPointMesh = npcPoint.mesh;
                }
                else if (treasurePoint != null && treasurePoint.mesh != null)
                {
                    m_NPCPointMesh = treasurePoint.mesh;
                }
            }

            return m_NPCPointMesh;
        }
    }

    /// <summary>
    /// Takes the camera scale for height 24, clamps it to 1–8 and divides it by 5, so the mesh
    /// scale ranges from 0.2 to 1.6. For example, a scale of 3 gives 0.6, and any scale of 8 or
    /// more gives 1.6.
    /// </summary>
    void ScaleUpdate(LodInfo newLod)
    {
        float k = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        k = Mathf.Clamp(k, 1.0f, 8.0f);
        k = k / k_HQfactor_NPC;

        //设置模型大小
        NPCPointMesh.transform.localScale = new Vector3(k, k, k);
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!enabled)
            return;
        bool LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (LodChanged)
        {
            // Hidden below 150 and shown at 150 or above; with the spawn flag set, this runs even
            // without a crossing.
            if (newLod.flod < k_HideLod)
            {
                SetInLodView(false);
            }
            else
            {
                SetInLodView(true);
            }
        }
        // On the forced first update the NPCPoint mesh is reset to unit scale. ScaleUpdate at the
        // end of this call then overwrites that scale whenever NPCPointMesh returns the same mesh.
        if ( isNeedUpdateOnce )
        {
            NPCPoint np = gameObject.GetComponent<NPCPoint>();
            if (np && np.mesh)
            {
                np.mesh.transform.localScale = Vector3.one;
            }
        }
        LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
        if (LodChanged && npcPoint)
        {
            // At 220 or above the far icon is off and player info is visible, and below 220 the
            // reverse. Points without an NPCPoint skip this block.
            if (newLod.flod >= 220f)
            {
                npcPoint.TryToSetFarIcon(false,isNeedUpdateOnce);
				npcPoint.SetPlayerInfoVisible(true);
            }
            else
            {
                npcPoint.TryToSetFarIcon(true,isNeedUpdateOnce);
                npcPoint.SetPlayerInfoVisible(false);
            }
        }

        LodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || isNeedUpdateOnce;
        if ( LodChanged && npcPoint )
        {
        }
        ScaleUpdate(newLod);

        isNeedUpdateOnce = false;
    }
}
