/*
 * Drives a map monster's presentation from camera level of detail: visibility, battle name bars,
 * far icon versus player info, boat scale and a camera menu mask. The pool's Spawned event
 * registers the callback, forces one full refresh and drops cached mesh components; Despawned
 * unregisters it and disables the component. Each LodUpdate returns early while the object is
 * outside the camera view. Otherwise it caches MonsterCreateBoats on the first call, then applies
 * thresholds at 176, 150 and 220 and rescales boats. OnCameraViewChanged tears down created boats
 * when the object leaves the view.
 */
using UnityEngine;

public class LodMonster : LodControlBase {
    
    public const float k_HideLod = 150f;
    public const float k_AllHideInCity = 310f;
    
    public const float k_MapMonsterFarLod = 300f;
    public const float k_MapMonsterMidLod = 200f;
    
     //参数
    public const float k_ScaleOneHeight = 100f;
    private AnimLodPlayer m_lodPlayer;

    //缩放参数
    public const float k_CityBuildingOneHeight = 24f;

    public const float k_MonsterInLodView = 176f;
    public const float k_NameHideLod = 176f;

    private MonsterPoint m_monster;
    private float m_scale = -1f;

    public GameObject m_buildingParent = null;

    private MonsterCreateBoats m_monsterCreator = null;
    private NPCBattle m_monsterBattle = null;

    private void Awake() {
        init();
        PoolObject poolObject = GetComponent<PoolObject>();
        poolObject.Spawned += new System.EventHandler(OnSpawn);
        poolObject.Despawned += new System.EventHandler(OnDespawn);
        // Registers height 100 with CameraUtils' distance-to-scale table once per instance when it
        // wakes, not on every spawn.
        CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
    }

    public MonsterPoint monster {
        get {
            // Fetched lazily and cached; OnSpawn does not clear it, so the reference is kept
            // across pool reuse.
            if (m_monster == null) {
                m_monster = gameObject.GetComponent<MonsterPoint>();
            }
            return m_monster;
        }
    }

    private MonsterCreateBoats monsterCreator {
        get {
            // Resolved from the monster's mesh rather than this object; it stays null, and the
            // lookup retries on each read, until both the monster and its mesh exist.
            if (m_monsterCreator == null && monster != null && monster.mesh != null) {
                m_monsterCreator = monster.mesh.GetComponent<MonsterCreateBoats>();
            }
            return m_monsterCreator;
        }
    }

    private NPCBattle npcBattle {
        get {
            if (m_monsterBattle == null && monster != null && monster.mesh != null) {
                m_monsterBattle = monster.mesh.GetComponent<NPCBattle>();
            }
            return m_monsterBattle;
        }
    }

    public override bool skipLODIntersect {
        get {
            // Reads the backing fields directly, so a nonzero battleID counts only after monster
            // has been read once, and an NPCBattle that was never fetched through npcBattle does
            // not count.
            if (m_monster != null && m_monster.battleID != 0) {
                return true;
            }
            if (m_monsterBattle != null && m_monsterBattle.isInit) {
                return true;
            }
            return false;
        }
    }

    private bool m_firstLodUpdate = true;
    public void OnSpawn(object sender, System.EventArgs e) {
        AddLodUpdateCallback();
        isNeedUpdateOnce = true;
        m_firstLodUpdate = true;

        // Dropping the mesh-derived caches makes them be fetched again from the current mesh,
        // lazily or by OnFirstLodUpdate.
        m_monsterCreator = null;
        m_monsterBattle = null;
    }

    public void OnDespawn(object sender, System.EventArgs e) {
        RemoveLodUpdateCallback();
        this.enabled = false;
    }

    public AnimLodPlayer LodPlayer {
        get {
            if (m_lodPlayer == null) {
                // Searches only the direct children of MeshObject and keeps the first
                // AnimLodPlayer found; if none has one, the result stays null and the search
                // repeats on later reads.
                foreach (Transform t in MeshObject.transform) {
                    m_lodPlayer = t.gameObject.GetComponent<AnimLodPlayer>();
                    if (m_lodPlayer != null) {
                        break;
                    }
                }
            }
            return m_lodPlayer;
        }
    }

    private void ScaleUpdate(LodInfo newLod) {
        float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        // Example: a table scale of 10 clamps to 8 and becomes 2, while anything at or below 1
        // gives 0.25, so boats always scale between 0.25 and 2.
        scale = Mathf.Clamp(scale, 1f, 8f);
        scale /= 4f;

        if (monsterCreator != null) {
            monsterCreator.SetMonsterBigScale(scale);
        }

        if (npcBattle != null) {
            npcBattle.SetBoatBigScale(scale);
        }
    }

    private void OnFirstLodUpdate() {
        if (m_firstLodUpdate) {
            // The body runs once per spawn and fetches MonsterCreateBoats directly, because
            // LodUpdate reads the m_monsterCreator field rather than the lazy property.
            if (monster != null && monster.mesh != null) {
                m_monsterCreator = monster.mesh.GetComponent<MonsterCreateBoats>();
            }

            m_firstLodUpdate = false;
        }
    }

    protected override void OnCameraViewChanged()
    {
        // Leaving the camera view destroys the created boats and clears m_hasCreateBoat, so the
        // creator no longer records them as created.
        if (!m_isInCameraView && m_monsterCreator != null)
        {
            m_monsterCreator.DestroyBoats();
            m_monsterCreator.m_hasCreateBoat = false;
        }
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        // Nothing is processed while out of view, including the refresh flag; isNeedUpdateOnce
        // stays set until the first in-view call.
        if (!m_isInCameraView) {
            return;
        }
        OnFirstLodUpdate();

        if (m_monsterCreator != null) {
            // Boats count as in LOD view at flod 176 or above. EnterView is called when the
            // creator was not yet in view or a forced refresh is pending, before the new state is
            // stored.
            bool isInView = newLod.flod >= k_MonsterInLodView;
            if (!m_monsterCreator.isInLodView || isNeedUpdateOnce) {
                m_monsterCreator.EnterView();
            }
            m_monsterCreator.isInLodView = isInView;
        }

        // Unlike the minimap icons, the monster is shown at flod 150 or above and hidden below it.
        bool needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (needUpdate) {
            if (newLod.flod < k_HideLod) {
                SetInLodView(false);
            } else {
                SetInLodView(true);
            }
        }

        //名字 army  bar 可见
        needUpdate = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_NameHideLod);
        // Name bars are found through any NPCBattle among this object's children, not the
        // mesh-cached npcBattle. Below 176 both attacker and defender info are hidden, and
        // otherwise both are shown.
        if (needUpdate && gameObject.transform.GetComponentInChildren<NPCBattle>() != null) {
            NPCBattle npcBattle = gameObject.transform.GetComponentInChildren<NPCBattle>();
            if (newLod.flod < k_NameHideLod) {
                if (npcBattle.m_attackerInfo != null) {
                    npcBattle.m_attackerInfo.gameObject.SetActive(false);
                }
                if (npcBattle.m_defenderInfo != null) {
                    npcBattle.m_defenderInfo.gameObject.SetActive(false);
                }

            } else {
                if (npcBattle.m_attackerInfo != null) {
                    npcBattle.m_attackerInfo.gameObject.SetActive(true);
                }
                if (npcBattle.m_defenderInfo != null) {
                    npcBattle.m_defenderInfo.gameObject.SetActive(true);
                }

            }
        }

        //远近
        needUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;
        // At 220 or above the far icon is turned off and player info shown, and below 220 the
        // reverse; isNeedUpdateOnce is passed through to TryToSetFarIcon.
        if (needUpdate) {
            if (newLod.flod >= 220f) {
                monster.TryToSetFarIcon(false, isNeedUpdateOnce);
                monster.SetPlayerInfoVisible(true);
            } else {
                monster.TryToSetFarIcon(true, isNeedUpdateOnce);
                monster.SetPlayerInfoVisible(false);
            }
        }

        // Boat scale is refreshed on every in-view call, not only when a threshold changes.
        ScaleUpdate(newLod);

        // Menu mask 2 follows the 150 visibility threshold and is reapplied on every in-view call.
        if (newLod.flod < k_HideLod) {
            CameraUtils.Instance.RemoveMenuMask(2);
        } else {
            CameraUtils.Instance.AddMenuMask(2);
        }

        isNeedUpdateOnce = false;
    }
}
