/*
 * Swaps a fort point between its full fort and a far icon, shows or hides the fort mesh and its
 * name text, and rescales both on every update. The FortPoint component and its fortMesh and txt
 * objects are found lazily and cached. Despawn clears the mesh caches, restores fort visibility
 * and disables the component; spawn re-registers it with a forced update.
 */
using UnityEngine;

public class LodFort : LodControlBase
{	
	public const float k_CityNameScaleOneHeight = 30f;
	public const float maxScale = 2.0f;
	public const float minScale = 1.0f;
	public const float maxRangeScale = 2.5f;
	public const float minRangeScale = 0.75f; 	 
	
	public const float k_hide_fort_flod = 176f;

	public const float k_FortNameHideLod = 300.0f;
	public const float k_AllHideInCity = 310f;

	public const float k_MapMonsterFarLod = 300.0f;
	public const float k_MapMonsterMidLod = 200.0f;
	public const float k_ScaleOneHeight = 100.0f;
	public const float k_CityBuildingOneHeight = 24f;
	public const float k_MonsterInLodView = 220.0f;
	public const float k_NameHideLod = 150.0f;
	private bool m_isFirstEnterBattle = false;

	FortPoint m_monster = null;
	public FortPoint monster
	{
		get
		{
			if(m_monster == null)
			{
				m_monster = gameObject.GetComponent<FortPoint>();
			}
			return m_monster;
		}
	}

	GameObject m_fortPointMesh = null;
	GameObject fortPointMesh
	{
		get
		{
			if(m_fortPointMesh == null && monster!=null && monster.fortMesh!=null)
			{
				m_fortPointMesh = monster.fortMesh;
			}
			return m_fortPointMesh;
		}
	}

	GameObject m_fortPointTxtMesh = null;

	GameObject fortPointTxtMesh
	{
		get
		{
			if(m_fortPointTxtMesh == null && monster!=null && monster.txt!=null)
			{
				m_fortPointTxtMesh = monster.txt;
			}
			return m_fortPointTxtMesh;
		}
	}
	
	public GameObject m_buildingParent = null; //主城UGUI建筑实例化到的地方
	
	void Awake()
	{
		init();
		PoolObject poolObj = GetComponent<PoolObject>();
		poolObj.Spawned += OnSpawn;
		poolObj.Despawned += OnDespawn;
		m_isFirstEnterBattle = false;
	}
	
	public override bool skipLODIntersect
	{
		get
		{
			// Reads the cached field, so it stays false until monster has been looked up once; a
			// fort in battle skips the lod circle test.
			if(m_monster != null && m_monster.battleID != 0)
			{
				return true;
			}
			return false;
		}
	}
	
	float m_scale = -1.0f;
	
	private bool m_firstLodUpdate = true;
	
	public void OnSpawn(System.Object sender, System.EventArgs e)
	{
		AddLodUpdateCallback();
		isNeedUpdateOnce = true;
	}
	
	public void OnDespawn(System.Object sender, System.EventArgs e)
	{
		RemoveLodUpdateCallback();

		monster.SetFortVisable(true);//消失时复原资源点资源。可以重用	

		enabled = false;
		m_isFirstEnterBattle = false;

		m_fortPointMesh = null;
		m_fortPointTxtMesh = null;
	}

	void ScaleUpdate(LodInfo newLod)
	{
		float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight) * 1.25f;//延用城内用法
		// Mesh scale is the height-24 distance scale times 1.25, clamped to [2.2, 4.5] and divided
		// by 4, so it stays within 0.55 to 1.125; a dictionary value of 2 gives 0.625.
		scale = Mathf.Clamp(scale, 2.2f, 4.5f);
		scale = scale / 4f;
		if (fortPointMesh != null)
		{
			fortPointMesh.transform.localScale = new Vector3(scale, scale, scale);
		}
			
		if (fortPointTxtMesh != null)
		{
			scale = CameraUtils.Instance.GetScaleFromDic(k_CityNameScaleOneHeight);
			// The name text uses half the height-30 distance scale, clamped to [0.75, 2.5]; a
			// value of 6 yields 2.5.
			scale = scale * (1f / 2f);
			scale = Mathf.Clamp(scale, minRangeScale, maxRangeScale);
			fortPointTxtMesh.transform.localScale = new Vector3(scale, scale, scale);
		}
	}
	
	public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
	{
		// The base class calls LodUpdate out of view only when m_alwaysUpdateLod is set, so this
		// guard matters on that path; it returns before isNeedUpdateOnce is cleared.
		if(!m_isInCameraView) return;
		bool bNeedUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_AllHideInCity) || isNeedUpdateOnce;
		bNeedUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_MonsterInLodView) || isNeedUpdateOnce;
		// At or above 220 the far icon is turned off, player info is shown and the fort is hidden;
		// below 220 each of these is reversed.
		if(bNeedUpdate || m_isFirstEnterBattle)
		{
			if(newLod.flod >= k_MonsterInLodView)
			{
				monster.TryToSetFarIcon(false, isNeedUpdateOnce);
				monster.SetPlayerInfoVisible(true);
				monster.SetFortVisable(false);
			}
			else
			{
				monster.TryToSetFarIcon(true, isNeedUpdateOnce);
				monster.SetPlayerInfoVisible(false);
				monster.SetFortVisable(true);
			}
			m_isFirstEnterBattle = false;
		}

		bool bNameShow = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_hide_fort_flod) || isNeedUpdateOnce;
		bool bFortNameShow = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_FortNameHideLod) || isNeedUpdateOnce;
		if (bNameShow || bFortNameShow)
		{
			if (newLod.flod <= k_hide_fort_flod)
			{
				if(fortPointMesh != null)
				{
					fortPointMesh.SetActive(false);
				}
			}
			else
			{
				if(fortPointMesh != null)
				{
					fortPointMesh.SetActive(true);
				}
			}
			
			// Text shows only for flod in (176, 300]: at 250 both mesh and text show, at 320 only
			// the mesh shows, and at 170 both are hidden.
			if (newLod.flod <= k_hide_fort_flod || newLod.flod > k_FortNameHideLod)
			{
				if(fortPointTxtMesh != null)
				{
					fortPointTxtMesh.SetActive(false);
				}
			}
			else
			{
				if(fortPointTxtMesh != null)
				{
					fortPointTxtMesh.SetActive(true);
				}
			}
		}

		ScaleUpdate(newLod);
		isNeedUpdateOnce = false;
	}
}
