/*
 * Drives the level-of-detail display of a pooled map point. Pool spawn and despawn events add or
 * remove the LOD update callback and enable or disable the component. Each LodUpdate compares the
 * old and new LodInfo against fixed flod thresholds to set the view state, the far icon and player
 * info, then rescales the point's mesh. The ForDemoFakeBase on this object and its mesh are looked
 * up lazily and cached. isNeedUpdateOnce is set on spawn and forces every threshold branch to run
 * on the first update after reuse.
 */
using UnityEngine;

// 联盟码头lod
public class LodAllianceDockPoint : LodControlBase
{
    /// <summary>
    /// When flod is below 150 the point leaves LOD view through SetInLodView(false); at 150 or
    /// above it is put back in view.
    /// </summary>
    public const float k_HideLod = 150;
    public const float k_ScaleOneHeight = 47f;  // 缩放比例为1时高度
    public const float k_CityBuildingOneHeight = 24f;   // 城建缩放比例为1时高度
    public const float k_HQfactor_NPC = 5f; // 怪物缩放系数

    GameObject m_flagRoot;
    ForDemoFakeBase m_point;
    GameObject m_pointMesh;
    GameObject m_unionIcon;
    void Awake()
    {
        init();

        PoolObject pool = GetComponent<PoolObject>();
        pool.Spawned += OnSpawn;
        pool.Despawned += OnDespawn;

        CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
    }

    public void OnSpawn(object sender, System.EventArgs e)
    {
        AddLodUpdateCallback();
        isNeedUpdateOnce = true;
        this.enabled = true;
    }

    public void OnDespawn(object sender, System.EventArgs e)
    {
        RemoveLodUpdateCallback();
        this.enabled = false;
        // Cleared so the next spawn reads point.mesh again instead of keeping an object from an
        // earlier use.
        m_pointMesh = null;
        m_unionIcon = null;
    }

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
            // Stays null until point.mesh exists; once found, it is cached until despawn.
            if (m_pointMesh == null 
                && point != null 
                && point.mesh != null)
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
            if (m_unionIcon == null
                && point != null
                && point.mesh != null)
            {
            }
            return m_unionIcon;
        }
    }

	// 根据lod调整比例
	void ScaleUpdate(LodInfo newLod)
	{
		float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
		// The two bounds are equal, so this is always 8, and after dividing by 5 the mesh scale is
		// 1.6 on every axis, whatever the camera returns.
		scale = Mathf.Clamp(scale, 8f, 8f);
		scale /= k_HQfactor_NPC;
		// pointMesh is used without a check, so point.mesh must be set before LodUpdate runs.
		pointMesh.transform.localScale = new Vector3(scale, scale, scale);
		return;
	}

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
		// The component is disabled on despawn, so callbacks that arrive before the next spawn do
		// nothing.
		if (!enabled) {
			return;
		}
        bool lodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (lodChanged)
        {
            if (newLod.flod < k_HideLod)
            {                
                SetInLodView(false);
            }
            else
            {
                SetInLodView(true);
            }
        }

		// Only on the one-time refresh, an NPCPoint mesh on this object, if there is one, is reset
		// to unit scale before ScaleUpdate sets the final scale.
		if (isNeedUpdateOnce) 
		{
			NPCPoint point = base.gameObject.GetComponent<NPCPoint>();
			if (point && point.mesh) 
			{
				point.mesh.transform.localScale = Vector3.one;
			}
		}		

        lodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
        if (lodChanged && point)
        {
            // At flod 250 the far icon is turned off and player info is shown; at flod 180 the far
            // icon is turned on and the info is hidden.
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

        lodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || isNeedUpdateOnce;
        if (lodChanged && point)
        {
        }

		// 调整缩放
		ScaleUpdate(newLod);
		
        // Cleared last so that every check in this call still sees the refresh request.
        isNeedUpdateOnce = false;
    }
}
