/*
 * Handles boss and treasure points. Below flod 150 it marks the object out of lod view so the base
 * class deactivates it, and at 220 it switches between the far icon and the player info. It
 * rescales the point mesh on every update. The mesh comes from GveBossPoint.mesh, falling back to
 * TreasurePoint.mesh, and stays cached until despawn clears it. Awake registers height 47 with the
 * CameraUtils scale dictionary.
 */
using UnityEngine;

public class LodGveBossPoint : LodControlBase
{
	GameObject m_flagRoot = null;
	public GameObject FlagRoot
	{
		get
		{
			if(m_flagRoot == null)
			{
				m_flagRoot = transform.FindChild("MapFlagRoot").gameObject;
			}
			return m_flagRoot;
		}
	}

	GveBossPoint m_point = null;
	public GveBossPoint point
	{
		get
		{
			if(m_point == null)
			{
				m_point = gameObject.GetComponent<GveBossPoint>();
			}
			return m_point;
		}
	}

	TreasurePoint m_TreasurePoint = null;
	public TreasurePoint treasurePoint
	{
		get
		{
			if(m_TreasurePoint == null)
			{
				m_TreasurePoint = gameObject.GetComponent<TreasurePoint>();
			}
			return m_TreasurePoint;
		}
	}

	GameObject m_pointMesh = null;                              // LodUpdate  pointMesh
	GameObject pointMesh
	{
		get
		{
			if(m_pointMesh == null)
			{
				// A GveBossPoint mesh takes precedence; if neither component has a mesh, the field
				// stays null and is retried next time.
				if(point != null && point.mesh != null)
				{
					m_pointMesh = point.mesh;
				}
				else if(treasurePoint != null && treasurePoint.mesh != null)
				{
					m_pointMesh = treasurePoint.mesh;
				}
			}
			return m_pointMesh;
		}
	}

	GameObject m_unionIcon = null;
	GameObject unionIcon
	{
        get
		{
			if(m_unionIcon == null && point != null && point.mesh != null)
			{
				m_unionIcon = null;
			}
			return m_unionIcon;
        }
	}

    public const float k_HideLod = 150f;
	public const float k_ScaleOneHeight = 47f;
	public const float k_CityBuildingOneHeight = 24f;
	public const float k_HQfactor_NPC = 5f;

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

	void ScaleUpdate(LodInfo newLod)
	{
		float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
		scale = Mathf.Clamp(scale, 1f, 8f);
		// The height-24 distance scale is clamped to [1, 8] and divided by 5, giving 0.2 to 1.6;
		// pointMesh must be non-null at this point.
		scale = scale / (k_HQfactor_NPC * 1f);
		pointMesh.transform.localScale = new Vector3(scale, scale, scale);
    }

	public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
	{
		//省略的话， 这个组件会被关闭！
		if (!enabled)
		{
			// Despawn sets enabled to false, so a despawned point skips every step, including
			// clearing isNeedUpdateOnce.
			return;
		}

		//判断是否显示隐藏Mesh，FuncIcon
		bool spriteNeedUpadata = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
		if (spriteNeedUpadata)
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

		// On a forced update, any NPCPoint mesh on the object is reset to unit scale.
		if (isNeedUpdateOnce)
		{
			NPCPoint npcPos = gameObject.GetComponent<NPCPoint>();
			if (npcPos && npcPos.mesh)
			{
				npcPos.mesh.transform.localScale = Vector3.one;
			}
		}

		//显示隐藏城市名称 玩家地块 玩家属性. 
		bool bNeedUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, LodFort.k_MonsterInLodView) || isNeedUpdateOnce;
		// Reuses LodFort.k_MonsterInLodView (220); the block is skipped when there is no
		// GveBossPoint.
		if (bNeedUpdate && point)
		{
			if(newLod.flod >= LodFort.k_MonsterInLodView)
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
