/*
 * Handles invader points built on a ForDemoFakeBase component. Below flod 176 it marks the object
 * out of lod view so the base class deactivates it, and at flod 220 it switches the point between
 * its far icon and its player info. On every update it sets the level number scale and a fixed 2x2
 * HP info scale. Pool spawn re-registers and re-enables the component with a forced update;
 * despawn unregisters it, disables it and clears the cached mesh.
 */
using UnityEngine;

public class LodInvaderPoint : LodControlBase
{
    GameObject m_flagRoot = null;
    public GameObject FlagRoot
    {
        get
        {
            if (m_flagRoot == null)
            {
                m_flagRoot = transform.FindChild("MapFlagRoot").gameObject;
            }
            return m_flagRoot;
        }
    }

    ForDemoFakeBase m_point = null;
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

    GameObject m_pointMesh = null;                              // LodUpdate  pointMesh
    GameObject pointMesh
    {
        get
        {
            // Cached only once a mesh is found; otherwise the lookup is repeated on the next
            // access.
            if (m_pointMesh == null && point != null && point.mesh != null)
            {
                m_pointMesh = point.mesh;
            }
            return m_pointMesh;
        }
    }

    GameObject m_unionIcon = null;
    GameObject unionIcon
    {
        get
        {
            if (m_unionIcon == null && point != null && point.mesh != null)
            {
                m_unionIcon = null;
            }
            return m_unionIcon;
        }
    }

    public const float k_HideLod = 176f;
    public const float k_ScaleOneHeight = 47f;
    public const float k_CityBuildingOneHeight = 24f;
    public const float k_HQfactor_NPC = 5f;
    public float k_multiply = 50;

    void Awake()
    {
        init();
        PoolObject poolObj = GetComponent<PoolObject>();
        poolObj.Spawned += OnSpawn;
        poolObj.Despawned += OnDespawn;
        //CityBuildingGenerator不delete的话.
        CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
    }

    public void OnSpawn(System.Object sender, System.EventArgs e)
    {
        AddLodUpdateCallback();
        isNeedUpdateOnce = true;
        enabled = true;
    }

    public void OnDespawn(System.Object sender, System.EventArgs e)
    {
        RemoveLodUpdateCallback();
        enabled = false;

        //点消失时要清空 .OnSpawn时是否需要重新赋值
        m_pointMesh = null;
        m_unionIcon = null;
    }

    /// <summary>
    /// Calls through point without a null check, so a ForDemoFakeBase must be present whenever
    /// LodUpdate reaches this step.
    /// </summary>
    void ScaleUpdate(LodInfo newLod)
    {
        //靠近缩小/原来
        point.SetLevelNumberScale();
        point.SetMapHPInfoScale(new Vector3(2f, 2f, 1f));
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        //省略的话， 这个组件会被关闭！
        if (!enabled)
        {
            // Returning here also leaves isNeedUpdateOnce set for the next enabled update.
            return;
        }

        //判断是否显示隐藏Mesh，FuncIcon
        bool spriteNeedUpadata = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (spriteNeedUpadata)
        {
            // Only flod strictly below 176 hides the point; exactly 176 keeps it in lod view.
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
            // A forced update resets any NPCPoint mesh to unit scale.
            NPCPoint npcPos = gameObject.GetComponent<NPCPoint>();
            if (npcPos && npcPos.mesh)
            {
                npcPos.mesh.transform.localScale = Vector3.one;
            }
        }

        //显示隐藏城市名称 玩家地块 玩家属性. 
        bool bNeedUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, LodFort.k_MonsterInLodView) || isNeedUpdateOnce;
        if (bNeedUpdate && point)
        {
            // Uses LodFort's 220 threshold: at or above it the far icon is turned off and player
            // info is shown, and below it the reverse happens.
            if (newLod.flod >= LodFort.k_MonsterInLodView)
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

        bNeedUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || isNeedUpdateOnce;

        ScaleUpdate(newLod);
        isNeedUpdateOnce = false;
    }
}
