/*
 * Drives the map-view level-of-detail behaviour of a pooled monster-corps or treasure point. It
 * handles visibility at a camera LOD of 150, the far icon and player info at 220, and battle entry
 * and exit at k_Inbattle, and it rescales the mesh and union icon on every update. Sibling
 * components and meshes are found lazily and cached in fields. The PoolObject spawn and despawn
 * events switch the LOD callback and the component on and off. Spawn also sets m_isNeedUpdateOnce,
 * so the first LodUpdate runs every branch whatever the LOD change; that flag is cleared only at
 * the end of LodUpdate.
 */
using UnityEngine;
using System;

public class LodMonsterCorpsPoint : LodControlBase
{
    /// <summary>
    /// Below this LOD value the point is taken out of the LOD view.
    /// </summary>
    public const float k_HideLod = 150f;
    /// <summary>
    /// Registered with CameraUtils in Awake as a distance-to-scale height.
    /// </summary>
    public const float k_ScaleOneHeight = 47f;
    /// <summary>
    /// Height whose camera scale ScaleUpdate reads.
    /// </summary>
    public const float k_CityBuildingOneHeight = 24f;
    /// <summary>
    /// Divisor applied after the scale is clamped to 1..8, giving a final scale from 0.2 to 1.6.
    /// </summary>
    public const float k_HQfactor_NPC = 5f;

    GameObject m_flagRoot;
    MonsterCorpsPoint m_point;
    TreasurePoint m_TreasurePoint;
    GameObject m_pointMesh;
    GameObject m_unionIcon;

    public GameObject FlagRoot
    {
        get
        {
            if (m_flagRoot == null)
            {
                // FindChild returns null when no MapFlagRoot child exists, and reading .gameObject
                // then throws; the result is cached after the first successful lookup.
                m_flagRoot = transform.FindChild("MapFlagRoot").gameObject;
            }
            return m_flagRoot;
        }
    }

    public MonsterCorpsPoint point
    {
        get
        {
            if (m_point == null)
            {
                m_point = gameObject.GetComponent<MonsterCorpsPoint>();
            }
            return m_point;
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

    GameObject pointMesh
    {
        get
        {
            if (m_pointMesh == null)
            {
                // The MonsterCorpsPoint mesh wins over the TreasurePoint one. If neither has a
                // mesh, the field stays null and the lookup is retried on the next read.
                if(point != null &&point.mesh != null)
                {
                    m_pointMesh = point.mesh;
                }
                else if (treasurePoint != null && treasurePoint.mesh != null)
                {
                    m_pointMesh = treasurePoint.mesh;
                }
            }
            return m_pointMesh;
        }
    }

    GameObject unionIcon
    {
        get
        {
            // Set only when a MonsterCorpsPoint with a mesh is present; the GameObject comes from
            // that point's UnionIcon.
            if (m_unionIcon == null && point != null&&point.mesh != null)
            {
                m_unionIcon = point.icon.gameObject;
            }
            return m_unionIcon;
        }
    }

    void Awake()
    {
        init();
        
        // A PoolObject component on the same GameObject is required, otherwise the subscriptions
        // below throw.
        PoolObject po = GetComponent<PoolObject>();
        po.Spawned += new EventHandler(OnSpawn);
        po.Despawned += new EventHandler(OnDespawn);

        CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
    }

    public void OnSpawn(object sender, EventArgs e)
    {
        // Re-registers the LOD callback on each spawn and forces one full LodUpdate pass.
        AddLodUpdateCallback();

        m_isNeedUpdateOnce = true;

        enabled = true;
    }

    public void OnDespawn(object sender, EventArgs e)
    {
        RemoveLodUpdateCallback();

        enabled = false;

        // Clearing the cached mesh and icon makes the next spawn look them up again.
        m_pointMesh = null;
        m_unionIcon = null;
    }
    
    void ScaleUpdate(LodInfo newLod)
    {
        // Example: a camera scale of 12 clamps to 8 and becomes 1.6, while 0.5 clamps to 1 and
        // becomes 0.2.
        float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        scale = Mathf.Clamp(scale, 1f, 8f);
        scale /= k_HQfactor_NPC;

        if (pointMesh != null)
        {
            pointMesh.transform.localScale = new Vector3(scale, scale, scale);
        }
        if (unionIcon != null && pointMesh != null)
        {
            unionIcon.transform.localScale = new Vector3(scale, scale, scale);
            // The icon sits 2 units times scale above the mesh, so at scale 1.6 it is raised by
            // 3.2.
            unionIcon.transform.localPosition = pointMesh.transform.localPosition + new Vector3(0f, 2f, 0f) * scale;
        }
        if (m_battleCreatorMap != null)
        {
            m_battleCreatorMap.TryToSetPrimaryBoatScale(scale);
        }
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        // The component is disabled between despawn and spawn, so LOD changes are ignored while it
        // is pooled.
        if (!enabled)
        {
            return;
        }
        
        // Each branch runs only when the LOD crosses that branch's threshold between oldLod and
        // newLod, or on the first update after spawn.
        bool needsUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || m_isNeedUpdateOnce;
        if (needsUpdate)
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

        //refresh scale
        if (m_isNeedUpdateOnce)
        {
            // This local NPCPoint shadows the point property inside this block only.
            NPCPoint point = gameObject.GetComponent<NPCPoint>();
            //因为是池化对象，出生时重置其缩放倍数位1
            if (point && point.mesh)
            {
                point.mesh.transform.localScale = Vector3.one;
            }
        }

        needsUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || m_isNeedUpdateOnce;
        if (needsUpdate)
        {
            if (point)
            {
                // At or above 220, TryToSetFarIcon gets false and player info is shown; below 220
                // it gets true and player info is hidden. The forced-update flag is passed through
                // as the second argument.
                if (newLod.flod >= 220f)
                {
                    point.TryToSetFarIcon(false, m_isNeedUpdateOnce);
                    point.SetPlayerInfoVisible(true);
                }
                else
                {
                    point.TryToSetFarIcon(true, m_isNeedUpdateOnce);
                    point.SetPlayerInfoVisible(false);
                }
            }
        }

        //hud
        needsUpdate = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || m_isNeedUpdateOnce;
        if (needsUpdate)
        {
            // Battle handling is skipped for points whose battleID is 0.
            if (point && point.battleID != 0)
            {
                if (newLod.flod >= k_Inbattle)
                {
                    //use m_battleCreator instead of battleID compare.because sometime ,the primaryboat's battleID will be zero
                    if (WorldMapMgr.getInstance().headquater == m_battleCreator && MainCameraController.Instance.menuState != MenuState.Entering)
                    {
                        LuaMessageMgr.SendMessage("EnterBattle", string.Empty + point.battleID + '\u0001' + m_battleCreatorMap.m_isMeInThisBattle);
                        WorldMapMgr.getInstance().m_enterBattleNow = m_battleCreatorMap;
                        SoundManager.PlayBattleBGM();
                        if (m_battleCreatorMap != null)
                        {
                            m_battleCreatorMap.SetBattleHudInfo();
                            m_battleCreatorMap.TryToSetCustomAvater();
                            m_battleCreatorMap.RefreshMapBattleHp();
                        }
                    }
                }
                else
                {
                    // Quitting happens only when the battle recorded as entered belongs to this
                    // point, so another point dropping below the threshold leaves the music and
                    // battle state alone.
                    if (WorldMapMgr.getInstance().m_enterBattleNow == m_battleCreatorMap)
                    {
                        SoundManager.StopBattleBGM();
                        LuaMessageMgr.SendMessage("QuitBattle", string.Empty);
                        WorldMapMgr.getInstance().m_enterBattleNow = null;
                    }
                }
            }
        }

        // Scale is refreshed on every enabled update, not only when a threshold is crossed.
        ScaleUpdate(newLod);
        // The flag is cleared last so that every branch above has seen it.
        m_isNeedUpdateOnce = false;
    }
}
