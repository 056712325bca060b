/*
 * Controls level of detail for a pooled boss point. Spawn registers the LOD callback and clears
 * the cached mesh components. Each LodUpdate that runs in camera view uses the new flod to drive
 * the boat creator's view state, the view flag, the battle info panels, the far icon and player
 * info, the boat scale, and a camera menu mask. OnFirstLodUpdate fetches MonsterCreateBoats once
 * per spawn, so LodUpdate can test the cached field. When the point leaves the camera view, the
 * creator's boats are destroyed.
 */
using UnityEngine;

// 联盟boss
public class LodAllianceEliteBoss : LodControlBase
{
    /// <summary>
    /// When flod is below 176, the point, its battle info panels and the menu mask are all turned
    /// off; at 176 or above they are turned on.
    /// </summary>
    public const float k_HideLod = 176f;      // 隐藏距离
    public const float k_AllHideInCity = 310f;
    public const float k_MapMonsterFarLod = 300;                        // 野怪粗略模型距离
    public const float k_MapMonsterMidLod = 200;                        // 野怪大模型距离
    public const float k_ScaleOneHeight = 100f;  // 缩放比例为1时高度
    public const float k_CityBuildingOneHeight = 24f;   // 城建缩放比例为1时高度
    public const float k_MonsterInLodView = 176f;	// 怪物可显示二级高度
    public const float k_NameHideLod = 176f;  // 怪物隐藏名字距离

    AnimLodPlayer m_lodPlayer;
    AllianceEliteBossPoint m_monster;
    public GameObject m_buildingParent;
    MonsterCreateBoats m_monsterCreator;
    NPCBattle m_monsterBattle;
    float m_scale = -1;
    /// <summary>
    /// Set on spawn and cleared by OnFirstLodUpdate, so the creator lookup runs once for each
    /// spawn.
    /// </summary>
    bool m_firstLodUpdate = true;

    void Awake()
    {
        init();

        PoolObject pool = GetComponent<PoolObject>();
        pool.Spawned += OnSpawn;
        pool.Despawned += OnDespawn;

        CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
    }

    public AllianceEliteBossPoint monster
    {
        get
        {
            if (m_monster == null)
            {
                m_monster = gameObject.GetComponent<AllianceEliteBossPoint>();
            }
            return m_monster;
        }
    }

    MonsterCreateBoats monsterCreator
    {
        get
        {
            // Stays null until monster.mesh exists and carries MonsterCreateBoats; a null result
            // is looked up again on the next access.
            if (m_monsterCreator == null
                && monster != null
                && monster.mesh != null)
            {
                m_monsterCreator = monster.mesh.GetComponent<MonsterCreateBoats>();
            }
            return m_monsterCreator;
        }
    }

    NPCBattle npcBattle
    {
        get
        {
            if (m_monsterBattle == null
                && monster != null
                && monster.mesh != null)
            {
                m_monsterBattle = monster.mesh.GetComponent<NPCBattle>();
            }
            return m_monsterBattle;
        }
    }

    public override bool skipLODIntersect
    {
        get
        {
            // Reads the cached fields directly, so it returns false until monster or npcBattle has
            // been fetched at least once.
            if (m_monster != null
                && m_monster.battleID != 0)
            {
                return true;
            }
            else if (m_monsterBattle != null
                && m_monsterBattle.isInit)
            {
                return true;
            }
            return false;
        }
    }

    public void OnSpawn(object sender, System.EventArgs e)
    {
        AddLodUpdateCallback();
        isNeedUpdateOnce = true;
        m_firstLodUpdate = true;
        // Cleared so both components are looked up on this spawn's mesh and not on one from an
        // earlier use.
        m_monsterCreator = null;
        m_monsterBattle = null;
    }

    public void OnDespawn(object sender, System.EventArgs e)
    {
        RemoveLodUpdateCallback();
        this.enabled = false;        
    }

    public AnimLodPlayer LodPlayer
    {
        get
        {
            if (m_lodPlayer == null)
            {
                // Only the direct children of MeshObject are checked, and the first AnimLodPlayer
                // found is kept; if there is none, the search runs again on the next access.
                foreach (Transform tran in MeshObject.transform)
                {
                    m_lodPlayer = tran.GetComponent<AnimLodPlayer>();
                    if (m_lodPlayer != null)
                    {
                        break;
                    }
                }
            }
            return m_lodPlayer;
        }
    }
    

    // 根据lod调整比例
    void ScaleUpdate(LodInfo newLod)
    {
        float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        // The value is clamped to 1..8 and then quartered, so the boat scale lies in 0.25..2. For
        // example, a camera scale of 12 gives 8/4 = 2, and 6 gives 1.5.
        scale = Mathf.Clamp(scale, 1f, 8f);
        scale /= 4f;

        if (monsterCreator != null)
        {
            monsterCreator.SetMonsterBigScale(scale);
        }

        if (npcBattle != null)
        {
            npcBattle.SetBoatBigScale(scale);
        }
    }

    /// <summary>
    /// Assigns the field directly instead of using the lazy property, because LodUpdate tests
    /// m_monsterCreator rather than monsterCreator.
    /// </summary>
    void OnFirstLodUpdate()
    {
        if (m_firstLodUpdate)
        {
            if (monster != null && monster.mesh != null)
            {
                m_monsterCreator = monster.mesh.GetComponent<MonsterCreateBoats>();
            }

            m_firstLodUpdate = false;
        }
    }

    override protected void OnCameraViewChanged()
    {
        // When the point leaves camera view, the creator's boats are destroyed and m_hasCreateBoat
        // is cleared to match.
        if (!m_isInCameraView && m_monsterCreator != null)
        {
            m_monsterCreator.DestroyBoats();
            m_monsterCreator.m_hasCreateBoat = false;
        }
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        // Out of view, nothing runs and isNeedUpdateOnce stays set, so the pending refresh takes
        // effect on the first update in view.
        if (!m_isInCameraView)
        {
            return;
        }

        OnFirstLodUpdate();

        if (m_monsterCreator != null)
        {
            // This is true when flod is at least 176, the height from which the monster shows in
            // LOD view.
            bool isLodChanged = newLod.flod >= k_MonsterInLodView;
            // EnterView runs on the refresh and on every update where the stored flag is false.
            // For example, at flod 150 the flag is stored as false, so the next update calls
            // EnterView again.
            if (!m_monsterCreator.isInLodView || isNeedUpdateOnce)
            {
                m_monsterCreator.EnterView();
            }
            m_monsterCreator.isInLodView = isLodChanged;
        }

        bool lodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
        if (lodChanged)
        {            
        }

        lodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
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

        lodChanged = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod);
        // The child search covers this object and its descendants. Below 176 the attacker and
        // defender info objects are hidden, and at 176 or above they are shown, each only if it is
        // assigned.
        if (lodChanged && (transform.GetComponentInChildren<NPCBattle>() != null))
        {
            NPCBattle battleNPC = transform.GetComponentInChildren<NPCBattle>();
            if (newLod.flod < k_HideLod)
            {
                if(battleNPC.m_attackerInfo != null)
                    battleNPC.m_attackerInfo.gameObject.SetActive(false);
                if (battleNPC.m_defenderInfo != null)
                    battleNPC.m_defenderInfo.gameObject.SetActive(false);
            }
            else
            {
                if (battleNPC.m_attackerInfo != null)
                    battleNPC.m_attackerInfo.gameObject.SetActive(true);
                if (battleNPC.m_defenderInfo != null)
                    battleNPC.m_defenderInfo.gameObject.SetActive(true);
            }
        }

        lodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_MapMonsterFarLod) || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_MapMonsterMidLod) || isNeedUpdateOnce;
        if (lodChanged)
        {
        }

		lodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_AllHideInCity) || isNeedUpdateOnce;
        if (lodChanged)
        {
        }

		lodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
        if (lodChanged)
        {
            // monster is used here without a null check, so the AllianceEliteBossPoint component
            // must exist. At flod 250 the far icon is turned off and player info is shown; below
            // 220 the reverse happens.
            if (newLod.flod >= 220f)
            {              
                monster.TryToSetFarIcon(false, isNeedUpdateOnce);
                monster.SetPlayerInfoVisible(true);
            }
            else
            {
                monster.TryToSetFarIcon(true, isNeedUpdateOnce);
                monster.SetPlayerInfoVisible(false);
            }         
        }

		// 调整缩放
		ScaleUpdate(newLod);

        // Unlike the branches above, this runs on every update in view, not only when a threshold
        // changes.
        if (newLod.flod < k_HideLod)
        {
            CameraUtils.Instance.RemoveMenuMask(2);
        }
        else
        {
            CameraUtils.Instance.AddMenuMask(2);
        }

        // Cleared last so that every branch in this call sees the refresh request.
        isNeedUpdateOnce = false;
    }
}
