/*
 * Drives the level-of-detail state of a tower on the world map from the camera's LOD value. The
 * pooled object attaches to the base class's LOD update callback on spawn and detaches on despawn.
 * Each visible LodUpdate compares the old and new LodInfo against fixed flod thresholds (150, 176,
 * 200, 220) and toggles the city building view, the monster boats, the battle name plates, the far
 * icon and a menu mask. isNeedUpdateOnce, set on spawn, forces every threshold branch to run once.
 * Components are found lazily through cached properties.
 */
using UnityEngine;
using System;

public class LodBTower: LodControlBase {
	private AnimLodPlayer m_lodPlayer;
	private ForDemoFakeBTower m_bTower;
	public GameObject m_buildingParent;
	public MapCityBuilding m_mapCityBuilding;
	private MonsterCreateBoats m_monsterCreator;
	private TileObjectControl m_tileObjectControl;
	
	private float m_scale = -1;
	public const float k_HideLod = 176;
	public const float k_AllHideInCity = 310;
	public const float k_MapMonsterFarLod = 300;
	public const float k_MapMonsterMidLod = 200;
	public const float k_ScaleOneHeight = 100;
	public const float k_CityBuildingOneHeight = 24;
	public const float k_HQfactor_Monster = 4;
	public const float k_CityInLodView = 200.0f;
	public const float k_NameHideLod = 150;
	
	private bool m_firstLodUpdate = true;

	private void Awake () {
		init();
		PoolObject po = GetComponent<PoolObject>();
		po.Spawned += OnSpawn;
		po.Despawned += OnDespawn;
		// Adds k_ScaleOneHeight to the CameraUtils distance-to-scale table; ScaleUpdate below
		// reads the 24 entry instead.
		CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
	}


    public TileObjectControl tileObjectControl
    {
        get
        {
            // The lookup runs only once m_buildingParent is assigned; while it is null the
            // property returns null and retries on the next access.
            if (m_tileObjectControl == null && m_buildingParent != null)
            {
                m_tileObjectControl = m_buildingParent.GetComponent<TileObjectControl>();
            }
            return m_tileObjectControl;
        }
    }

	public ForDemoFakeBTower bTower {
		get {
			if (m_bTower == null) {
				m_bTower = gameObject.GetComponent<ForDemoFakeBTower>();
			}
			return m_bTower;
		}
	}

    public MapCityBuilding mapCityBuilding
    {
        get
        {
            if (m_mapCityBuilding == null)
            {
                m_mapCityBuilding = BaseObject.GetComponent<MapCityBuilding>();
            }
            return m_mapCityBuilding;
        }
    }

    public override bool skipLODIntersect
    {
        get
        {
            // Reads the cached field, not the bTower property, so this stays false until bTower
            // has been fetched once; a nonzero battleID skips the LOD intersect test.
            if (m_bTower && m_bTower.battleID != 0)
            {
                return true;
            }

            return false;
        }
    }

    MonsterCreateBoats monsterCreator
    {
        get
        {
            // Needs both the tower and its mesh, and caches only a found component, so a missing
            // one is searched for again on each access.
            if (m_monsterCreator == null && bTower != null && bTower.mesh != null)
            {
                m_monsterCreator = bTower.mesh.GetComponent<MonsterCreateBoats>();
            }
            return m_monsterCreator;
        }
    }

	public void OnSpawn(object sender, System.EventArgs e) {
		AddLodUpdateCallback();
		// Forces every threshold branch in the next visible LodUpdate to run, whether or not the
		// LOD changed.
		isNeedUpdateOnce = true;
		// Cleared so the next access finds MonsterCreateBoats on the mesh of the current spawn.
		m_monsterCreator = null;
	}

	public void OnDespawn(object sender, System.EventArgs e) {
		RemoveLodUpdateCallback();
		enabled = false;
	}

	public AnimLodPlayer LodPlayer
	{
		get{
			if( m_lodPlayer == null)
			{
				// Takes the first direct child of MeshObject that has an AnimLodPlayer; while none
				// exists, the search repeats on each access.
				foreach(Transform dump in MeshObject.transform)
				{
					m_lodPlayer = dump.GetComponent<AnimLodPlayer>();
					if(m_lodPlayer != null)
						break;
				}
			}
			return m_lodPlayer;
		}
	}
	
	void ScaleUpdate(LodInfo newLod)
	{
        float scale;
        if (tileObjectControl != null)
        {
            // Building scale: the table value is clamped to 1..8, then mapped by 1.5*s - 0.5 and
            // clamped to 1..12; e.g. s = 4 gives 5.5, and s = 8 gives 11.5.
            scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
            scale = Mathf.Clamp(scale, 1.0f, 8f);
            scale = Mathf.Clamp((scale * 1.5f) - 0.5f, 1.0f, 12f);
            tileObjectControl.SetScale(scale, false);
        }
        float monsterScale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        monsterScale = Mathf.Clamp(monsterScale, 1.0f, 8f);
        // Monster scale is the same clamped value divided by 4, so it spans 0.25..2; e.g. s = 6
        // gives 1.5.
        monsterScale /= k_HQfactor_Monster;
        if (monsterCreator != null)
            monsterCreator.SetMonsterBigScale(monsterScale);
	}
	
	void OnFirstLodUpdate()
	{
		if (m_firstLodUpdate) {
			// Runs only on the first visible update of this component and replaces any
			// inspector-assigned m_mapCityBuilding with the one on BaseObject.
			m_mapCityBuilding = BaseObject.GetComponent<MapCityBuilding>();
			m_firstLodUpdate = false;
		}
	}
	
	public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
	{
		// While the tower is off camera nothing is updated and isNeedUpdateOnce stays set, so the
		// forced refresh happens on the first visible update.
		if (!m_isInCameraView)
		{
			return;
		}
		else
		{
			OnFirstLodUpdate();
		}
        if (m_mapCityBuilding != null)
        {
			bool inLodView = newLod.flod >= k_CityInLodView;
			if(inLodView)
			{
				// EnterView fires only on entry into the band at 200 and above, or on a forced
				// update, not on every update inside that band.
				if(!m_mapCityBuilding.isInLodView || isNeedUpdateOnce)
				{
					m_mapCityBuilding.EnterView();
				}
			}
			m_mapCityBuilding.isInLodView = inLodView;
        }

        bool needUpdateMonster = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
        if (needUpdateMonster)
        {
            // Below 220 the monster boat group is hidden. At 220 and above it is shown and the big
            // monster is hidden. The forced-update state is passed through to the call.
            if (newLod.flod < 220f)
            {
                if (monsterCreator != null)
                {
                    monsterCreator.SetGroupActive(false, isNeedUpdateOnce);
                }
            }
            else
            {
                if (monsterCreator != null)
                {
                    monsterCreator.SetGroupActive(true, isNeedUpdateOnce);
                    monsterCreator.TryToSetMonsterBigVisible(false);
                }
            }
        }

		bool isLodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (isLodChanged)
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

        isLodChanged = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_NameHideLod);
        // The info objects of a child NPCBattle are hidden below 150 and shown from 150 up; each
        // one is null-checked separately.
        if (isLodChanged && transform.GetComponentInChildren<NPCBattle>() != null)
        {
            NPCBattle battle = transform.GetComponentInChildren<NPCBattle>();
            if (newLod.flod < k_NameHideLod)
            {
                if (battle.m_attackerInfo != null)
                     battle.m_attackerInfo.gameObject.SetActive(false);
                if (battle.m_defenderInfo != null)
                     battle.m_defenderInfo.gameObject.SetActive(false);
            }
            else {
                if (battle.m_attackerInfo != null)
                     battle.m_attackerInfo.gameObject.SetActive(true);
                if (battle.m_defenderInfo != null)
                     battle.m_defenderInfo.gameObject.SetActive(true);
            }
        }

		isLodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
		if (isLodChanged)
		{
			// From 220 up the far icon is off and the player info is shown; below 220 it is the
			// reverse.
			if (newLod.flod >= 220f)
			{
				bTower.TryToSetFarIcon(false, isNeedUpdateOnce);
                bTower.SetPlayerInfoVisible(true);
			}
			else
			{
				bTower.TryToSetFarIcon(true, isNeedUpdateOnce);
                bTower.SetPlayerInfoVisible(false);
			}
		}

        ScaleUpdate(newLod);
		// mask
		if (newLod.flod < k_HideLod) {
			CameraUtils.Instance.RemoveMenuMask(2);
		} else {
			CameraUtils.Instance.AddMenuMask(2);
		}
		// Cleared last so that every block above sees the forced state in the same pass.
		isNeedUpdateOnce = false;
	}
}
