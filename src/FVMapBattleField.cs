/*
 * Stages the on-map picture of a battle at one world point. It lays out battle positions around
 * the parent base and spawns pooled troop groups, ship groups, main ships and minimap icons for
 * the attackers and for one defender group. It then turns per-round data into shots and skill
 * casts. The layout is built lazily by GetBattlePosInfo, which must run before any troop lookup
 * because it sizes curRotate and creates troopRoot and DefendTroop. StartBattleRefresh clears
 * targets, the MapBattleCreate calls build or update units, and EndBattleRefresh issues attacks
 * and sets m_hasCreateBoats, after which create calls only update HP and buffs. LateUpdate watches
 * the parent base's battleID and tears everything down through CleanAllBoats when it drops to
 * zero.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class FVMapBattleField : MonoBehaviour
{

    /// <summary>
    /// Set by GetBattlePosInfo to the pooled layout prefab name. Only the default "BattlePoint"
    /// prefab gets the computed radius written into it.
    /// </summary>
    public string m_prefabName = string.Empty;
    /// <summary>
    /// Set true only by EndBattleRefresh and cleared on spawn, on despawn and by LateUpdate
    /// cleanup. While false, every MapBattleCreate call takes the full creation path and
    /// EndBattleRefresh refreshes ship LODs.
    /// </summary>
    public bool m_hasCreateBoats = false; //是否已经创建了舰队，
    //================================================
    //战斗坐标及随机相关
    //================================================
    public Transform atkTran;
    /// <summary>
    /// One shared transform that is moved to each shown defender ship's defend slot in turn, just
    /// before the ship copies its position and rotation.
    /// </summary>
    public Transform defTran;
    /// <summary>
    /// Parent of every troop group spawned here, attackers and defender alike. HideBattleTroop and
    /// ShowBattleTroop toggle it, and CleanAllBoats destroys it.
    /// </summary>
    public Transform troopRoot;
    public Vector3 posReinforce;//获得增援目标偏移坐标
    /// <summary>
    /// Slot offsets read from the layout's FVMapBasePointPosition. Attackers use them rotated by
    /// their battle position's angle; defenders use them unrotated. Slot 4 is read as the main-ship
    /// center, so at least five entries are needed.
    /// </summary>
    public Vector3[] posOff;//战斗点周围资源点坐标

    public Vector3 posCenterOff;//联盟中心点部队展示站位
    public Vector3 proLPos;//左侧行军部队匹配坐标
    public Vector3 proRPos;//右侧行军部队匹配坐标
    /// <summary>
    /// Sized in GetBattlePosInfo to the number of battle positions; each entry is filled lazily by
    /// GetCurPosByIndex. Its length also caps how many attacking troops GetTroopByTroopId will
    /// create.
    /// </summary>
    public float[] curRotate;//中心坐标4个角度
    /// <summary>
    /// Layout object that picks and occupies battle positions. It is spawned in GetBattlePosInfo
    /// and returned to the pool in CleanAllBoats.
    /// </summary>
    public FVBatllePosAutoCalc battlePoint;//战斗坐标计算

    /// <summary>
    /// Cache from battle position index to the world positions of every slot, filled by
    /// GetCurPosByIndex and cleared by ResetBattlePosInfo.
    /// </summary>
    public Dictionary<int, Vector3[]> IndexToPos;
    /// <summary>
    /// Cache from battle position index to the troop's center point, filled by
    /// GetTroopCenterPosByIndex.
    /// </summary>
    public Dictionary<int, Vector3> IndexToCenterPos;
    /// <summary>
    /// World positions of the defender's ship slots, built by SetDefendPos and reset to null on
    /// spawn. GetDefendPos indexes it directly.
    /// </summary>
    public Vector3[] curDenfendPos;

    /// <summary>
    /// Null means no battle layout exists yet. Every entry point that needs positions checks this
    /// and calls GetBattlePosInfo.
    /// </summary>
    public GameObject BattlePostion;
    public long battleID;
    public int m_towerType;

    //================================================
    //攻击方和防守方部队相关
    //================================================
    public Dictionary<long,int> TroopIDToIndex;
    /// <summary>
    /// Per-troop empty transforms used as ship targets. The troop-to-position map above them is
    /// filled by GetIndexByTroopID and must stay in step with TroopIDToAtkTime.
    /// </summary>
    public Dictionary<long, Transform> TroopIDToAtkTrans;
    /// <summary>
    /// Attacking troop groups keyed by troop ID. Entries are created only through GetTroopByTroopId
    /// with isCreat true and removed by SetTroopDead or CleanAllBoats.
    /// </summary>
    public Dictionary<long, FVTroopGroupHandle> AttackTroopList;
    public List<FoundationControl> AttackFountaionList;

    /// <summary>
    /// Single defender group with troop ID 0. SetTroopDead replaces it rather than leaving it null,
    /// so the field stays set while a layout exists.
    /// </summary>
    public FVTroopGroupHandle DefendTroop;

    /// <summary>
    /// Minimap icon per attacking troop. It is added with the troop group and despawned alongside
    /// it.
    /// </summary>
    public Dictionary<long, MiniMapIconTroop> troopIcon;
    /// <summary>
    /// The parent base component. LateUpdate reads its battleID every frame, so the parent must
    /// carry a ForDemoFakeBase.
    /// </summary>
    public ForDemoFakeBase m_myBase;

    /// <summary>
    /// Gates LateUpdate. It stays false after Awake until OnSpawn runs, so an object that is never
    /// spawned never reacts to battleID changes.
    /// </summary>
    private bool m_isSpawned; //生成期间标识
    /// <summary>
    /// Number of attack orders each troop has received, starting at 0 in GetIndexByTroopID.
    /// EndBattleRefresh uses it to spread attacks evenly.
    /// </summary>
    public Dictionary<long, int> TroopIDToAtkTime;

    //战斗主船技能处理
    public List<FVMotherShipHandle> battleSkillBoats = new List<FVMotherShipHandle>();//进行主船技能的主船列表
    /// <summary>
    /// Seconds elapsed since EndBattleRefresh. UpdateMainShipSkill stops acting once it passes
    /// m_refreshTime.
    /// </summary>
    private float m_t;
    /// <summary>
    /// Set true by GetBattlePosInfo for some base kinds and reset to false only in Awake and
    /// OnSpawn. It decides whether defender ships and main ships are actually spawned and whether
    /// they shoot.
    /// </summary>
    public bool m_isNeedShowDefBoats;//是否需要创建防守base的舰船
    private long m_lastBattleID;//上一帧的战斗ID
    /// <summary>
    /// Length in seconds of the window over which queued main-ship skills are spread (5 from
    /// Awake).
    /// </summary>
    private float m_refreshTime;
    /// <summary>
    /// Countdown to the next main-ship skill cast, always recomputed as m_refreshTime divided by
    /// the current queue length.
    /// </summary>
    private float m_interval;
    /// <summary>
    /// Caps how many attacking troops a single EndBattleRefresh call orders to attack.
    /// </summary>
    public int MAX_ATKNUM_INROUND = 10;//每一帧攻击队伍最大数目
    public bool m_isNeedSetDir;//是否需要进行朝向设置处理，部分战斗点用lookat会有问题
    public bool m_isShowSkillAnimInBattle;//是否在战斗中显示主船技能特效

    /// <summary>
    /// False while HideBattleTroop has hidden the units. Attack, skill and buff visuals are skipped
    /// while it is false, but HP and state still update.
    /// </summary>
    public bool isVisable;
    public bool m_isEnterCity;//是否进入城市
    /// <summary>
    /// Set only by SetPointType. The m_isTower, m_isCity, m_isRelics and m_isWorldBoss flags are
    /// all derived from it.
    /// </summary>
    private int m_pointType;//战斗点类型

    /// <summary>
    /// Last known state of the four relic positions, compared by SetRelicBState to detect newly
    /// woken positions. CleanAllBoats resets it to zeros.
    /// </summary>
    public int[] m_relicBstates;
    /// <summary>
    /// Copied from RelicNPCPoint in GetBattlePosInfo and passed to the relic NPC defender's
    /// shooter.
    /// </summary>
    public int m_relicBIndex;

    /// <summary>
    /// Runs before any spawn. It allocates every lookup table so later calls can use them without
    /// null checks, and registers this field with WorldMapMgr.
    /// </summary>
    void Awake()
    {
        m_refreshTime = 5f;
        m_isSpawned = false;
        m_isNeedShowDefBoats = false;
        m_lastBattleID = 0;
        // Taken from the parent, which LateUpdate and several battle methods dereference without
        // checks.
        m_myBase = transform.parent.GetComponent<ForDemoFakeBase>();

        TroopIDToIndex = new Dictionary<long, int>();
        TroopIDToAtkTrans = new Dictionary<long, Transform>();
        IndexToPos = new Dictionary<int, Vector3[]>();
        IndexToCenterPos = new Dictionary<int, Vector3>();
        TroopIDToAtkTime = new Dictionary<long, int>();

        WorldMapMgr.getInstance().AddToMapFVBattle(this);

        AttackTroopList = new Dictionary<long, FVTroopGroupHandle>();

        troopIcon = new Dictionary<long, MiniMapIconTroop>();

        m_isShowSkillAnimInBattle = false;
        isVisable = true;
        m_isEnterCity = false;
        // Four relic position states; SetRelicBState reads and writes exactly this many.
        m_relicBstates = new int[4];
        m_relicBIndex = 0;
    }

    /// <summary>
    /// The point-type flags below are pure functions of m_pointType. m_isCity and m_isRelics have
    /// empty setters, so assigning to them changes nothing.
    /// </summary>
    public bool m_isTower
    {
        get
        {
            return m_pointType == 4;
        }
    }

    public bool m_isCity 
    {
        get
        {
            return m_pointType == 0;
        }

        set { }
    }

    public bool m_isRelics
    {
        get
        {
            return m_pointType == 18 || m_pointType == 17;
        }
        set { }
    }

    public bool m_isWorldBoss
    {
        get
        {
            return m_pointType == 24 || m_pointType == 27;
        }
    }
    

    /// <summary>
    /// Unregisters this field from WorldMapMgr. It clears the manager's headquater reference only
    /// if that reference points here, so another field's registration is left alone.
    /// </summary>
    public void OnDestroy()
    {
        WorldMapMgr.getInstance().RemoveFromMapFVBattle(this);
        if (WorldMapMgr.getInstance().headquater == this)
        {
            WorldMapMgr.getInstance().headquater = null;
        }
       
    }

    /// <summary>
    /// Paired with OnDespawn. It re-registers this field and resets per-battle flags so a reused
    /// object starts without boats, without defender display and visible. curDenfendPos is nulled
    /// until the next SetDefendPos.
    /// </summary>
    public void OnSpawn()
    {
        WorldMapMgr.getInstance().AddToMapFVBattle(this);
        m_hasCreateBoats = false;
        m_isSpawned = true;
        m_lastBattleID = 0;
        m_isNeedShowDefBoats = false;
        curDenfendPos = null;
        isVisable = true;
    }

    /// <summary>
    /// Tears down all spawned units before clearing flags, because CleanAllBoats still needs the
    /// current tables and objects.
    /// </summary>
    public void OnDespawn()
    {
        WorldMapMgr.getInstance().RemoveFromMapFVBattle(this);
        CleanAllBoats();
        m_hasCreateBoats = false;
        m_isSpawned = false;
        m_isEnterCity = false;
        if (WorldMapMgr.getInstance().headquater == this)
        {
            WorldMapMgr.getInstance().headquater = null;
        }
    }

    /// <summary>
    /// Does nothing until OnSpawn. It mirrors the base's battleID each frame, hides or shows the
    /// base mesh during battle, and destroys battle units once the battle ends.
    /// </summary>
    void LateUpdate()
    {
        if (!m_isSpawned)
            return;

        if (m_myBase.battleID != 0)
        {
            // The mesh is toggled only for base types that FVBattleConfig says should be hidden in
            // battle, and only when its active state actually needs to change.
            if (m_myBase.mesh && m_myBase.mesh.activeSelf && FVBattleConfig.isNeedHideMeshOnBattle(m_myBase.GetType()))
            {
                m_myBase.mesh.SetActive(false);
            }
        }
        else
        {
            if (m_myBase.mesh && !m_myBase.mesh.activeSelf && FVBattleConfig.isNeedHideMeshOnBattle(m_myBase.GetType()))
            {
                m_myBase.mesh.SetActive(true);
            }

            // With no battle running but boats still created, everything is cleaned and the frame
            // ends early, skipping the battleID bookkeeping below until the next frame.
            if (m_hasCreateBoats)
            {
                CleanAllBoats();
                m_hasCreateBoats = false;
                return;
            }
        }

        // Covers the change to battleID 0 when boats were never fully created (m_hasCreateBoats
        // false), so a partly built layout is still torn down.
        if (m_lastBattleID != m_myBase.battleID && m_myBase.battleID == 0)
        {
            CleanAllBoats();
        }
        m_lastBattleID = m_myBase.battleID;
        battleID = m_myBase.battleID;
    }

    /// <summary>
    /// Places a newly started attacking ship group for its march-in. Calls that are not for a new
    /// attacker do nothing. In the new tutorial map battle the group attacks in place; otherwise it
    /// is put at its slot around the march stop point and sent toward its target transform.
    /// </summary>
    public void JudgeBoatGroupMove(long troopid,FVShipGroupHandle boatGroup, Transform targetTrans, int soldierIndex, bool isattacker, bool ismonster, bool isNewTroop,Vector2 inBattlePos,int posIndex)
    {
        if (isNewTroop)
        {
            if (isattacker)
            {
                if(TutorialMgr.getInstance().GetInTutorialMapBattleNew())
                {
                    boatGroup.m_display.StartAttack();
                }
                else
                {
                    // Slot positions are computed around the march stop point, not the battle
                    // position, using the same offsets and angle. The ship therefore starts in
                    // formation at the stop point and travels to the matching slot at its target.
                    Vector3[] curPos = new Vector3[posOff.Length];
                    Vector3 battlePos = new Vector3(inBattlePos.x, 0, inBattlePos.y);
                    // curRotate[posIndex] must already be filled, which MapBattleCreateBoat
                    // ensures by calling GetCurPosByIndex first.
                    SetPosByCenterPos(curPos, battlePos, curRotate[posIndex]);
                    boatGroup.transform.position = curPos[soldierIndex];
                    boatGroup.m_display.SetMoveToTarget(targetTrans, false);
                    boatGroup.m_display.SetMoveAttackPauseState(false);
                    boatGroup.m_display.ForceUpdate();
                }
                
            }
        }
    }

    /// <summary>
    /// Main-ship counterpart of JudgeBoatGroupMove. Here the tutorial case does nothing, leaving
    /// the ship at the slot where it was created.
    /// </summary>
    public void JudgeMotherShipMove(long troopid, FVMotherShipHandle mShip, Transform targetTrans, int pos, bool isattacker, bool ismonster,bool isNewTroop, Vector2 inBattlePos, int posIndex)
    {
        if (isNewTroop)
        {
            if (isattacker)
            {
                if(!TutorialMgr.getInstance().GetInTutorialMapBattleNew())
                {
                    Vector3[] curPos = new Vector3[posOff.Length];
                    Vector3 battlePos = new Vector3(inBattlePos.x, 0, inBattlePos.y);
                    SetPosByCenterPos(curPos, battlePos, curRotate[posIndex]);
                    mShip.transform.position = curPos[pos];
                    mShip.SetMoveToTarget(targetTrans, false);
                }   
            }
        }
    }

    /// <summary>
    /// Undoes everything GetBattlePosInfo and the create calls built: it frees occupied battle
    /// positions, returns the layout, troop groups, icons and defender to the pool, and destroys
    /// the helper transforms. With no layout (BattlePostion null) it returns immediately.
    /// </summary>
    public void CleanAllBoats()
    {
        if (BattlePostion == null)
            return;

        // Restores visibility first, so isVisable is true and troopRoot is shown before units are
        // returned to the pool and the next battle starts.
        ShowBattleTroop();

        // Must run before ResetBattlePosInfo clears TroopIDToIndex; otherwise the layout's
        // occupied positions could not be released.
        foreach(var item in TroopIDToIndex)
        {
            battlePoint.SetPosHasTroop(item.Value, false);
        }
   
        TroopIDToAtkTrans.Clear();
        TroopIDToAtkTime.Clear();

        // Both layout objects go back to the pool. battlePoint keeps its reference, which
        // GetBattlePosInfo overwrites on the next build.
        PoolManager.Despawn(BattlePostion);
        PoolManager.Despawn(battlePoint.gameObject);

        ResetBattlePosInfo();

        // Troop groups are parented under troopRoot, so they are handed back to the pool before
        // troopRoot is destroyed below. Destroy on a parent also destroys its children.
        if(AttackTroopList.Count > 0)
        {
            foreach(var item in AttackTroopList)
            {
                PoolManager.Despawn(item.Value.gameObject);
            }
            AttackTroopList.Clear();
        }

        if(troopIcon.Count > 0)
        {
            foreach(var item in troopIcon)
            {
                 PoolManager.Despawn(item.Value.gameObject);
            }
            troopIcon.Clear();
        }
        
        // The defender is nulled so the next GetBattlePosInfo creates a fresh one under the new
        // troopRoot.
        if (DefendTroop != null)
        {
            PoolManager.Despawn(DefendTroop.gameObject);
            DefendTroop = null;
        }

        // troopRoot is recreated by SetBattlePosInfo the next time a layout is built.
        GameObject.Destroy(troopRoot.gameObject);
        troopRoot = null;

        m_relicBIndex = 0;
        for(int m = 0; m < m_relicBstates.Length; m++)
        { 
            m_relicBstates[m] = 0;
        }

        // For a city point whose base type is 0, the base is cast to ForDemoFakeHeadQuaters. If
        // the city belongs to another player, its city towers are closed.
        if(m_isCity)
        {
            if(m_myBase != null)
            {
                if (m_myBase.GetType() == 0)
                {
                    ForDemoFakeHeadQuaters headQuater = (ForDemoFakeHeadQuaters)m_myBase;
                    if (headQuater != null)
                    {
                        if (headQuater.playerID != RoleMgr.CurrentRole.playerID)
                        {
                            headQuater.CloseAllCityTower();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Drops the layout reference and all position caches and destroys atkTran (with its per-troop
    /// children) and defTran. The next create call therefore rebuilds everything through
    /// GetBattlePosInfo.
    /// </summary>
    public void ResetBattlePosInfo()
    {
        BattlePostion = null;
        TroopIDToIndex.Clear();
        TroopIDToAtkTrans.Clear();
        IndexToPos.Clear();
        IndexToCenterPos.Clear();
        // Destroying atkTran also removes every transform handed out by GetAtkTransByTroopID,
        // which is why that map is cleared just above.
        GameObject.Destroy(atkTran.gameObject);
        atkTran = null;
        GameObject.Destroy(defTran.gameObject);
        defTran = null;
    }

    /// <summary>
    /// Creates or updates one ship group of a troop from battle data. The full path runs when
    /// isStart is set or before the first EndBattleRefresh: it spawns the group, places it at its
    /// slot and applies HP, display data and buffs. Later calls only update HP, and also buffs
    /// while visible. Attackers get a troop group on demand; defender data is dropped when
    /// DefendTroop is missing.
    /// </summary>
    public void MapBattleCreateBoat(long troopID, int soldiertype, long hp,long maxhp, bool isattacker, bool ismonster, bool isStart, long[] disData, long boatCount, int maxLevel, int[] groupBuffs, long[] buffsValues,int troopBuffs, string pName, int icon, int srcPos, int owner = 0, int pos = 0,int srcPosType = 0,int dstPosType = 0,bool isShowInBattleAnim = false,bool isMiss = false,long atkHp = 0)
    {
        // The layout is built on first use, so this method can be the first call of a battle.
        if (BattlePostion == null)
        {
            GetBattlePosInfo();
        }

        // The thousands digit minus one picks the ship type. For example, soldiertype 3105 gives
        // 3105/1000 = 3, 3 % 10 = 3, minus 1 = 2, so slot 2. Digits 1 to 4 map to slots 0 to 3;
        // larger digits use the caller's pos.
        int tempsType = (soldiertype / 1000) % 10 - 1;
        int tempPos = 0;
        if (tempsType < 4)
        {
            tempPos = tempsType;
        }
        else
        {
            tempPos = pos;
        }

        FVTroopGroupHandle troopGroup = null;

        if (isattacker)
        {
            // A troop group is created only for live data (hp above 0). A dead troop's data never
            // spawns a new group; GetTroopByTroopId then returns null and the call ends.
            bool needAttack = hp > 0;
            troopGroup = GetTroopByTroopId(AttackTroopList, troopID, needAttack, owner);
            if (troopGroup == null)
                return;
        }
        else
        {
            // The defender group is never created here; it comes from GetBattlePosInfo or
            // SetTroopDead.
            if(DefendTroop == null)
            {
                return;
            }
            //生成防御目的地和船但是不做移动
            troopGroup = DefendTroop;
        }

        FVShipGroupHandle coldShip = null;
        // Zero or negative HP on the creation path spawns nothing, for attacker and defender
        // alike.
        if (isStart || !m_hasCreateBoats)
        {
            if (hp < 1)
            {
                return;
            }
            troopGroup.SetTroopPlayerInfo(pName, icon, isattacker, owner);
            troopGroup.m_pointType = m_pointType;
            troopGroup.m_towerType = m_towerType;
            if (isattacker)
            {
                coldShip = FVBattleConfig.getBattleBoatGroupByBoatType((UVAnimBoatType)tempsType, isattacker, UVAnimUseType.Normal).GetComponent<FVShipGroupHandle>();
                FVShipGroupDisplay display = coldShip.m_display;
                display.pos = tempPos;
                display.m_isMonster = ismonster;
                display.m_isAttacker = isattacker;

                // An existing ship group in the same slot is removed first, so a repeated start
                // message replaces rather than duplicates it.
                if(troopGroup.GetShipGroupByPos(tempPos) != null)
                {
                    troopGroup.RemoveShipGroupByPos(tempPos);
                }

                troopGroup.SetShipGroupByPos(tempPos, coldShip, hp,atkHp);
                FVShipGroupCombatComponent combat = coldShip.m_combat;
                

                display.InitDisplayData(disData, boatCount);
                combat.setHPAndCnt(hp, maxhp, 0, boatCount);
                // The first sighting of a troop claims a battle position based on its source
                // coordinate; later calls reuse it. GetCurPosByIndex also fills
                // curRotate[indexPos], which the next lines read.
                int indexPos = GetIndexByTroopID(troopID, srcPos);
                Vector3[] curPos = GetCurPosByIndex(indexPos);
                Transform targetTran = GetAtkTransByTroopID(troopID);

                targetTran.position = curPos[tempPos];
                // The target faces the battle position's angle, so the ship created below inherits
                // that heading from targetTran.
                targetTran.rotation = Quaternion.Euler(0, curRotate[indexPos], 0);

                Vector3 centerPos = GetTroopCenterPosByIndex(indexPos);

                troopGroup.SetTroopCenterPos(centerPos, battlePoint.GetBattlePosByIndex(indexPos));
                troopGroup.SetTroopProPos(proLPos,proRPos,curRotate[indexPos],battlePoint.GetBattlePosByIndex(indexPos));

                SetTroopMiniIconPos(troopID, centerPos);

                coldShip.transform.position = targetTran.position;
                coldShip.transform.rotation = targetTran.rotation;
                coldShip.transform.parent = troopGroup.transform;
                coldShip.m_lodSG.isNeedUpdateOnce = true;
                CameraUtils.Instance.ForceUpdateLod(coldShip.m_lodSG);

                troopGroup.SetTroopBuffsShow(troopBuffs);
                coldShip.SetShipGroupBuffs(groupBuffs);
                coldShip.SetBuffsValues(buffsValues);
                coldShip.SetMissShow(isMiss);
                coldShip.m_handle = troopGroup;
                coldShip.m_pos = tempPos;

                // The march-in runs only when isStart is set, because JudgeBoatGroupMove acts only
                // for new troops.
                if (isShowInBattleAnim)
                {
                    Vector2 inBattlePos = GetInBattlePos(srcPos, srcPosType, dstPosType);
                    JudgeBoatGroupMove(troopID, coldShip, targetTran, tempPos, isattacker, ismonster, isStart, inBattlePos,indexPos);
                    troopGroup.SetTroopInfoBarMove(posOff, curRotate[indexPos], posCenterOff);
                }

                // When no defender ships are shown and the point is not a relic, world boss or
                // city, the troop gets a fake target to shoot at.
                if(!m_isNeedShowDefBoats && !IsSpecialPointType())
                {
                    troopGroup.CreateFakeAtkTroop();
                }
            }
            else
            {
                // The defender's center and info positions sit on this field's own position with
                // no rotation.
                Vector3 targetpos = transform.position;
                troopGroup.SetTroopCenterPos(targetpos, transform.position);
                troopGroup.SetTroopProPos(proLPos,proRPos, 0, transform.position);
                // Defender ships are spawned only for kinds that GetBattlePosInfo marked.
                // Otherwise the defender stays an invisible anchor that attackers aim near.
                if (m_isNeedShowDefBoats)
                {
                    coldShip = FVBattleConfig.getBattleBoatGroupByBoatType((UVAnimBoatType)tempsType, isattacker, UVAnimUseType.Normal).GetComponent<FVShipGroupHandle>();
                    FVShipGroupDisplay display = coldShip.m_display;
                    display.pos = tempPos;
                    display.m_isMonster = ismonster;
                    display.m_isAttacker = isattacker;

                    if (troopGroup.GetShipGroupByPos(tempPos) != null)
                    {
                        troopGroup.RemoveShipGroupByPos(tempPos);
                    }

                    troopGroup.SetShipGroupByPos(tempPos, coldShip, hp,atkHp);
                    FVShipGroupCombatComponent combat = coldShip.m_combat;

                    display.InitDisplayData(disData, boatCount);
                    combat.setHPAndCnt(hp, maxhp, 0, boatCount);

                    Transform targetTran = defTran;

                    // Defender ships use the unrotated slots from SetDefendPos. This needs
                    // curDenfendPos to be built, which GetBattlePosInfo does.
                    targetTran.position = GetDefendPos(tempPos);

                    troopGroup.SetTroopCenterPos(transform.position, transform.position);
                    troopGroup.SetTroopProPos(proLPos,proRPos, 0, transform.position);


                    coldShip.transform.position = targetTran.position;
                    coldShip.transform.rotation = targetTran.rotation;
                    coldShip.transform.parent = troopGroup.transform;

                    // Defender ships start attacking at once rather than marching in.
                    display.StartAttack();
                    coldShip.m_lodSG.isNeedUpdateOnce = true;
                    CameraUtils.Instance.ForceUpdateLod(coldShip.m_lodSG);
                    troopGroup.SetTroopBuffsShow(troopBuffs);
                    coldShip.SetShipGroupBuffs(groupBuffs);
                    coldShip.SetBuffsValues(buffsValues);
                    coldShip.SetMissShow(isMiss);
                    coldShip.m_handle = troopGroup;
                    coldShip.m_pos = tempPos;
                }
            }
        }
        else
        {
            // On the update path a missing ship group means nothing was created for this slot, so
            // the update is dropped instead of spawning late.
            if (isattacker || m_isNeedShowDefBoats)
            {
                coldShip = troopGroup.GetShipGroupByPos(tempPos);
                if (coldShip == null)
                {
                    return;
                }
                troopGroup.SetShipGroupCurHp(hp, atkHp,tempPos);
                FVShipGroupCombatComponent combat = coldShip.m_combat;

                combat.setHPAndCnt(hp, maxhp, 0, boatCount);

                // Buff and miss visuals are skipped while hidden, but HP keeps updating so the
                // display is correct when shown again.
                if (isVisable)
                {
                    troopGroup.SetTroopBuffsShow(troopBuffs);
                    coldShip.SetShipGroupBuffs(groupBuffs);
                    coldShip.SetBuffsValues(buffsValues);
                    coldShip.SetMissShow(isMiss);
                }
            }
        }
    }



    /// <summary>
    /// Main-ship counterpart of MapBattleCreateBoat. The slot comes from the troop group through
    /// GetMSPosByMSID after registration, not from the caller's pos directly. On the update path,
    /// when defender ships are not shown, it refreshes the world boss defender's buffs instead.
    /// </summary>
    public void MapBattleCreateMainShip(long troopID,int msID, bool isMaxStar,int pos, long hp,long maxhp, bool isattacker, bool ismonster, bool isStart, int[] groupBuffs, long [] buffsValues, int troopBuff,string pName, int icon, int srcPos,int owner = 0,MainShipEquData equData = default(MainShipEquData),int srcPosType = 0,int dstPosType = 0,bool isShowInBattleAnim = false,bool isMiss = false,long atkHp = 0)
    {
        if(BattlePostion == null)
        {
            GetBattlePosInfo();
        }

        FVTroopGroupHandle troopGroup = null;

        if (isattacker)
        {
            bool needAttack = hp > 0;
            troopGroup = GetTroopByTroopId(AttackTroopList, troopID, needAttack, owner);
            if (troopGroup == null)
                return;
        }
        else
        {
            if (DefendTroop == null)
            {
                return;
            }
            troopGroup = DefendTroop;
        }

        FVMotherShipHandle mShip = null;
        if (isStart || !m_hasCreateBoats)
        {
            troopGroup.SetTroopPlayerInfo(pName, icon, isattacker,owner);
            troopGroup.m_pointType = m_pointType;
            troopGroup.m_towerType = m_towerType;
            int resetpos = 0;
            Transform targetTran = null;
            if (isattacker)
            {
                // Unlike the ship-group path, only attackers need positive HP on the creation
                // path; a defender main ship is created whatever its HP.
                if (hp < 1)
                {
                    return;
                }
                mShip = FVBattleConfig.getBattleMainShip(msID, ismonster, false, isMaxStar).GetComponent<FVMotherShipHandle>();
                mShip.m_troopHandle = troopGroup;
                mShip.m_msID = msID;
                if(troopGroup.GetMSByMSID(msID) != null)
                {
                    troopGroup.RemoveMSByMSID(msID);
                }
                troopGroup.SetMSByMSID(msID, mShip, hp, atkHp, pos);
                // The troop group decides the main ship's slot, and that slot indexes curPos
                // below.
                resetpos = troopGroup.GetMSPosByMSID(msID);

                int indexPos = GetIndexByTroopID(troopID, srcPos);
                Vector3[] curPos = GetCurPosByIndex(indexPos);
                targetTran = GetAtkTransByTroopID(troopID);

                targetTran.position = curPos[resetpos];
                targetTran.rotation = Quaternion.Euler(0, curRotate[indexPos], 0);

                Vector3 centerPos = GetTroopCenterPosByIndex(indexPos);

                troopGroup.SetTroopCenterPos(centerPos, battlePoint.GetBattlePosByIndex(indexPos));
                troopGroup.SetTroopProPos(proLPos, proRPos, curRotate[indexPos], battlePoint.GetBattlePosByIndex(indexPos));

                SetTroopMiniIconPos(troopID, centerPos);

                mShip.transform.position = targetTran.position;
                mShip.transform.rotation = targetTran.rotation;
                mShip.transform.parent = troopGroup.transform;
                mShip.m_lod.isNeedUpdateOnce = true;
                CameraUtils.Instance.ForceUpdateLod(mShip.m_lod);

                if (mShip.m_combat != null)
                {
                    mShip.m_combat.setHPAndCnt(hp, maxhp, 0);
                }

                troopGroup.SetTroopBuffsShow(troopBuff);

                // Slot 4 of the formation is handed to the troop group as the main-ship center.
                troopGroup.SetMainShipCenterPos(curPos[4]);
                mShip.SetMSBuffs(groupBuffs);
                mShip.SetBuffsValues(buffsValues);
                mShip.SetMissShow(isMiss);
                mShip.CreatShipWeapon(equData);

                if (isShowInBattleAnim)
                {
                    Vector2 inBattlePos = GetInBattlePos(srcPos, srcPosType, dstPosType);
                    JudgeMotherShipMove(troopID, mShip,targetTran, resetpos, isattacker, ismonster, isStart, inBattlePos,indexPos);
                    troopGroup.SetTroopInfoBarMove(posOff, curRotate[indexPos], posCenterOff);
                }

                if (!m_isNeedShowDefBoats && !IsSpecialPointType())
                {
                    troopGroup.CreateFakeAtkTroop();
                }
            }
            else
            {
                //生成防御目的地和船但是不做移动
                Vector3 targetpos = transform.position;

                // For relic points the defender's center is raised 2 units above the field
                // position.
                if(m_isRelics)
                {
                    targetpos += new Vector3(0, 2f, 0);
                }
                troopGroup.SetTroopCenterPos(targetpos, transform.position);
                // Without shown defender ships, only the center is set; the defender's visuals
                // come from MapBattleCreateSpecialDefend instead.
                if (m_isNeedShowDefBoats)
                {
                    mShip = FVBattleConfig.getBattleMainShip(msID, ismonster, false, isMaxStar).GetComponent<FVMotherShipHandle>();
                    mShip.m_troopHandle = troopGroup;
                    mShip.m_msID = msID;

                    if (troopGroup.GetMSByMSID(msID) != null)
                    {
                        troopGroup.RemoveMSByMSID(msID);
                    }
                    troopGroup.SetMSByMSID(msID, mShip,hp,atkHp, pos);
                    resetpos = troopGroup.GetMSPosByMSID(msID);

                    targetTran = defTran;
                    targetTran.position = GetDefendPos(resetpos);
                    
                    mShip.transform.position = targetTran.position;
                    mShip.transform.rotation = targetTran.rotation;
                    mShip.transform.parent = troopGroup.transform;
                    mShip.m_lod.isNeedUpdateOnce = true;
                    CameraUtils.Instance.ForceUpdateLod(mShip.m_lod);
                    if (mShip.m_combat != null)
                    {
                        mShip.m_combat.setHPAndCnt(hp, maxhp, 0);
                    }
                    troopGroup.SetTroopBuffsShow(troopBuff);
                    troopGroup.SetMainShipCenterPos(GetDefendPos(4));
                    mShip.SetMSBuffs(groupBuffs);
                    mShip.SetBuffsValues(buffsValues);
                    mShip.SetMissShow(isMiss);
                    mShip.CreatShipWeapon(equData);
                }
            }
        }
        else
        {
            // Updates reach only main ships created earlier. A missing ship ends the call, so late
            // data cannot create one outside the start path.
            if (isattacker || m_isNeedShowDefBoats)
            {
                mShip = troopGroup.GetMSByMSID(msID);
                if (mShip == null)
                {
                    return;
                }

                troopGroup.SetMotherShipCurHp(hp, atkHp, msID);

                if(isVisable)
                {
                    troopGroup.SetTroopBuffsShow(troopBuff);
                    mShip.SetMSBuffs(groupBuffs);
                    mShip.SetBuffsValues(buffsValues);
                    mShip.SetMissShow(isMiss);
                }

                if (mShip.m_combat != null)
                {
                    mShip.m_combat.setHPAndCnt(hp, maxhp, 0);
                }
            }
            else
            {
                // Defender data without shown defender ships may belong to a world boss model,
                // which then takes the buff and miss visuals.
                if (troopGroup.worldBossDefend != null && isVisable)
                {
                    troopGroup.SetTroopBuffsShow(troopBuff);
                    mShip = troopGroup.worldBossDefend;
                    mShip.SetMSBuffs(groupBuffs);
                    mShip.SetBuffsValues(buffsValues);
                    mShip.SetMissShow(isMiss);
                }
            }
        }
    }

    /// <summary>
    /// Spawns the single special defender model for relic centers, relic NPCs and world bosses,
    /// chosen by which component the parent carries. It does nothing without a defender group or
    /// after the first round has finished.
    /// </summary>
    public void MapBattleCreateSpecialDefend()
    {
        if(DefendTroop == null || m_hasCreateBoats)
        {
            return;
        }

        Transform root = transform.parent;

        if (root.GetComponent<RelicCenterPoint>() != null)
        {
            MapBattleCreateRelicsCenterDefend();
        }
        else if (root.GetComponent<RelicNPCPoint>() != null)
        {
            MapBattleCreateRelicsNPCDefend();
        }
        else if (root.GetComponent<WorldBossPoint>() != null || root.GetComponent<BossDarePoint>() != null)
        {
    
            ForDemoFakeBase demoBase = root.GetComponent<ForDemoFakeBase>();
            int bossType = demoBase.GetBossType();
            MapBattleCreateWorldBossCenterDefend(bossType);
        }
    }

    /// <summary>
    /// Spawns the boss prefab for bossType at the defender group's origin and links it both ways
    /// with DefendTroop. If the pool returns nothing, the defender's world boss reference is left
    /// unchanged.
    /// </summary>
    public void MapBattleCreateWorldBossCenterDefend(int bossType)
    {
        string bossPerfabName = FVBattleConfig.GetWorldBossBattlePrefabName(bossType);

        GameObject obj = PoolManager.Spawn(bossPerfabName);
        FVMotherShipHandle mshipHandle = null;
        if (obj != null)
        {
            obj.transform.parent = DefendTroop.transform;
            obj.transform.localPosition = Vector3.zero;
            mshipHandle = obj.GetComponent<FVMotherShipHandle>();
        }

        if (mshipHandle != null)
        {
            if (mshipHandle.m_worldBossHandle != null)
            {
                ForDemoFakeBase parentBase = transform.parent.GetComponent<ForDemoFakeBase>();
                mshipHandle.m_worldBossHandle.myBase = parentBase;
            }
                
            DefendTroop.worldBossDefend = mshipHandle;
            DefendTroop.worldBossDefend.m_troopHandle = DefendTroop;
        }
    }

    /// <summary>
    /// Same guards as MapBattleCreateSpecialDefend, so towers are only placed before the first
    /// round completes.
    /// </summary>
    public void MapBattleCreateCityTowerDefend(int assetid,int pos,Vector3 towerPos)
    {
        if (DefendTroop == null || m_hasCreateBoats)
        {
            return;
        }

        MapBattleCreateSingleCityTowerDefend(assetid, pos, towerPos);
    }

    public void MapBattleCreateSingleCityTowerDefend(int assetid, int pos, Vector3 towerPos)
    {
        // The prefab name uses assetid divided by 1000. For example, assetid 12003 gives
        // "FVDefendBuilding12".
        int assetIDInt = assetid / 1000;

        GameObject obj = PoolManager.Spawn("FVDefendBuilding" + assetIDInt);
        FVMotherShipHandle mshipHandle = null;
        if (obj != null)
        {
            obj.transform.parent = DefendTroop.transform;
            obj.transform.position = towerPos;
            obj.transform.localEulerAngles = Vector3.zero;
            mshipHandle = obj.GetComponent<FVMotherShipHandle>();
        }

        if (mshipHandle != null)
        {
            // pos is 1-based; tower slot 1 goes to cityTowerDefends[0]. The old tower in that slot
            // is cleared first.
            int index = pos - 1;
            mshipHandle.m_troopHandle = DefendTroop;
            DefendTroop.ClearSingleCityTowerDefend(index);
            DefendTroop.cityTowerDefends[index] = mshipHandle;
        }
    }

    /// <summary>
    /// Spawns the relic center defender at the defender group's origin and links it both ways with
    /// DefendTroop.
    /// </summary>
    public void MapBattleCreateRelicsCenterDefend()
    {
        GameObject obj = PoolManager.Spawn("FVRelicsDefend");
        FVMotherShipHandle mshipHandle = null;
        if (obj != null)
        {
            obj.transform.parent = DefendTroop.transform;
            obj.transform.localPosition = Vector3.zero;
            mshipHandle = obj.GetComponent<FVMotherShipHandle>();
        }

        if (mshipHandle != null)
        {
            DefendTroop.relicDefend = mshipHandle;
            DefendTroop.relicDefend.m_troopHandle = DefendTroop;
        }
    }

    public void MapBattleCreateRelicsNPCDefend()
    {
        GameObject obj = PoolManager.Spawn("FVRelicsNPCDefend");
        FVMotherShipHandle mshipHandle = null;
        if (obj != null)
        {
            obj.transform.parent = DefendTroop.transform;
            obj.transform.localPosition = Vector3.zero;
            mshipHandle = obj.GetComponent<FVMotherShipHandle>();
        }

        if (mshipHandle != null)
        {
            // The NPC defender's shooter is told which relic position it represents, taken from
            // m_relicBIndex as set in GetBattlePosInfo.
            mshipHandle.m_relicsShoot.SetNpcAtk(m_relicBIndex);
            DefendTroop.relicDefend = mshipHandle;
            DefendTroop.relicDefend.m_troopHandle = DefendTroop;
        }
    }

    /// <summary>
    /// Computes where a troop marching from srcPos stops in front of this field. The result's y
    /// holds the world z, so callers rebuild a Vector3 as (x, 0, y).
    /// </summary>
    public Vector2 GetInBattlePos(int srcPos,int srcPosType,int dstPosType)
    {
        Vector2 svr = WorldMapConfig.CoordinateToPos(srcPos);
        Vector3 vPos = transform.position;
        Vector2 battlePos = new Vector2(vPos.x, transform.position.z);
        // battlePos goes in as this field's XZ position and is overwritten by reference with the
        // stop point.
        WorldMapMgr.GetMarchStopPosByPointType(ref svr, ref battlePos, true, true, srcPosType, dstPosType);
        return battlePos;
    }

    /// <summary>
    /// Builds the battle layout once per battle. The parent's component selects a layout prefab and
    /// radius, a position object and a battlePoint are spawned at the parent, slot offsets are
    /// read, and the defender group and defend slots are made. The first matching branch wins, and
    /// unmatched parents keep "BattlePoint" with radius 2.5.
    /// </summary>
    public void GetBattlePosInfo()
    {
        m_prefabName = "BattlePoint";
        float maxRadius = 2.5f;
        Transform root = transform.parent;

        // NPC and treasure points keep the default prefab and radius.
        if (root.GetComponent<NPCPoint>() != null)
        {
        }
        else if (root.GetComponent<MonsterPoint>() != null && !(root.name.Contains("EmptyCity")))
        {
            // Monster points whose object name does not contain "EmptyCity", elite bosses and
            // alliance bosses also switch on defender ship display.
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.Monster"), Vector2.zero);
            m_isNeedShowDefBoats = true;
        }
        else if(root.GetComponent<AllianceEliteBossPoint>() != null)
        {
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceEliteBoss"), Vector2.zero);
            m_isNeedShowDefBoats = true;
        }
        else if (root.GetComponent<ForDemoFakeMTower>() != null)
        {
            // m_towerType must already be set when this runs, since it picks the smaller tower
            // layout.
            if (TutorialMgr.getInstance().IsTutorialOffLine() || m_towerType == 3)
            {
                m_prefabName = "BattlePoint_MTower_Small";
            }
            else
            {
                m_prefabName = "BattlePoint_MTower";
            }
        }
        else if (root.GetComponent<ForDemoFakeResources>() != null)
        {
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.Resource"), Vector2.zero);
        }
        else if (root.GetComponent<AllianceBossBattlePoint>() != null || root.GetComponent<AllianceBossPoint>() != null)
        {
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceBoss"), Vector2.zero);
            m_isNeedShowDefBoats = true;
        }
        else if (root.GetComponent<TreasurePoint>() != null)
        {
        }
        else if(root.GetComponent<GveBossPoint>() != null)
        {
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.GveBoss"), Vector2.zero);
        }
        else if(root.GetComponent<AllianceFlagPoint>() != null)
        {
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceFlag"), Vector2.zero);
        }
        else if (root.GetComponent<AllianceFortressPoint>() != null)
        {

            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceFortress"), Vector2.zero);
        }
        else if (root.GetComponent<AllianceResPoint>() != null)
        {

            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceRes"), Vector2.zero);
        }
        else if (root.GetComponent<ForDemoFakeHeadQuaters>() != null)
        {
            // The offline tutorial uses a fixed radius of 1.7 for the city instead of the
            // configured one.
            if (TutorialMgr.getInstance().IsTutorialOffLine())
            {
                maxRadius = 1.7f;
            }
            else
            {
                maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.City"), Vector2.zero);
            }

            m_prefabName = "BattlePoint_City";
        }
        else if (root.GetComponent<RelicCenterPoint>() != null)
        {
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.RelicCenter"), Vector2.zero);
        }
        else if (root.GetComponent<RelicNPCPoint>() != null)
        {
            RelicNPCPoint npcPoint = root.GetComponent<RelicNPCPoint>();
            npcPoint.SetState();
            m_relicBIndex = npcPoint.relicBIndex;
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.RelicNPC"), Vector2.zero);
        }
        else if (root.GetComponent<NPCDepotMPoint>() != null)
        {
            m_prefabName = "BattlePoint";
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotM"), Vector2.zero);
        }
        else if (root.GetComponent<NPCDepotBPoint>() != null)
        {
            m_prefabName = "BattlePoint";
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotB"), Vector2.zero);
            NPCDepotBPoint point = root.GetComponent<NPCDepotBPoint>();
            point.SetState();
        }
        else if (root.GetComponent<NPCDepotBPoint>() != null)
        {
            m_prefabName = "BattlePoint";
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.Invader"), Vector2.zero);
        }
        else if(root.GetComponent<AllianceCSWarPoint>() != null)
        {
            m_prefabName = "BattlePoint_ACSWar";
            maxRadius = FVBattleConfig.GetBattlePointRadiusByPointType(InvokeLua.Instance.GetLuaConst("SA_PositionState.AllianceCSWar"), Vector2.zero);
        }
        else if(root.GetComponent<WorldBossPoint>() != null || root.GetComponent<BossDarePoint>() != null)
        {
            int bossType = root.GetComponent<ForDemoFakeBase>().GetBossType();
            if(bossType == (int)BossType.Small)
            {
                m_prefabName = "BattlePoint_WorldbossSmall";
            }
            else
            {
                m_prefabName = "BattlePoint_WorldbossBig";
            }
        }

       
        // The layout object copies the parent's pose and becomes its child, so slot positions
        // follow the base.
        BattlePostion = PoolManager.Spawn("Base_FVPosition_Map");
        BattlePostion.transform.position = transform.parent.position;
        BattlePostion.transform.rotation = transform.parent.rotation;
        BattlePostion.transform.parent = transform.parent;

        //先获得points的位置，然后计算围绕points的4个船坞的位置
        SetBattlePosInfo();

        // Spawned after SetBattlePosInfo so that troopRoot, posOff and the helper transforms exist
        // before any position is computed.
        battlePoint = PoolManager.Spawn(m_prefabName).GetComponent<FVBatllePosAutoCalc>();

        // Only the generic prefab takes the computed radius; the specialised prefabs keep their
        // own.
        if(m_prefabName == "BattlePoint")
        {
            battlePoint.m_radius[0] = maxRadius;
        }

        battlePoint.transform.position = transform.parent.position;
        battlePoint.transform.rotation = transform.parent.rotation;
        battlePoint.transform.parent = transform.parent;
        battlePoint.CalcAllBattlePos();

        int posCount = battlePoint.GetBattlePosLength();

        // One angle per battle position. Creating this array also sets the maximum number of
        // attacking troops.
        curRotate = new float[posCount];

        // The defender is created before SetDefendPos, because GetMonsterAllShipOff returns zero
        // while DefendTroop is null.
        if(DefendTroop == null)
        {
            CreatDefendTroop();
        }

        SetDefendPos();
    }

    /// <summary>
    /// Reads the reinforcement, center and info-bar offsets and the slot offsets from the layout
    /// object, and creates the atkTran, defTran and troopRoot children. It does nothing without a
    /// layout object, leaving those fields unchanged.
    /// </summary>
    public void SetBattlePosInfo()
    {
        if (BattlePostion != null)
        {
            FVMapBasePointPosition pointPos = BattlePostion.GetComponent<FVMapBasePointPosition>();

            posReinforce = pointPos.GetReinforcePos();
            posCenterOff = pointPos.GetCenterPos();
            proLPos = pointPos.GetProLPos();
            proRPos = pointPos.GetProRPos();
            atkTran = new GameObject().transform;

            atkTran.parent = transform;
            atkTran.name = "atkTran";

            defTran = new GameObject().transform;
            defTran.parent = transform;
            defTran.name = "defTran";

            troopRoot = new GameObject().transform;
            troopRoot.parent = transform;
            troopRoot.name = "troopRoot";

            posOff = pointPos.GetAllPos();
            
        }
    }

    /// <summary>
    /// Looks up an attacking troop group. With isCreat true, an unknown troop gets a pooled group
    /// under troopRoot and a minimap icon, unless every battle position is already taken, in which
    /// case it returns null.
    /// </summary>
    public FVTroopGroupHandle GetTroopByTroopId(Dictionary<long, FVTroopGroupHandle> dic, long troopID, bool isCreat = false, int owner = 2)
    {
        FVTroopGroupHandle temp = null;
        if (dic.TryGetValue(troopID, out temp))
        {
            return temp;
        }

        if (isCreat)
        {
            // curRotate.Length equals the battle position count, so for example a layout with 8
            // positions allows at most 8 attacking groups. curRotate is null until
            // GetBattlePosInfo runs.
            if (dic.Count < curRotate.Length)
            {
                temp = PoolManager.Spawn("FVTroopGroup").GetComponent<FVTroopGroupHandle>();
                temp.transform.parent = troopRoot;
                temp.transform.position = transform.position;
                temp.SetTroopGroupID(troopID);
                temp.battleField = this;
                dic.Add(troopID, temp);
                CreatTroopMiniMapIcon(troopID, owner);
            }
        }

        return temp;
    }

    /// <summary>
    /// Spawns a minimap icon under the minimap manager's troop parent. Its line style comes from
    /// the owner, and it is registered by troop ID; Dictionary.Add throws if that ID already has an
    /// icon.
    /// </summary>
    public void CreatTroopMiniMapIcon(long troopID, int owner)
    {
        GameObject temp = PoolManager.Spawn("MiniMapIconTroop");
        temp.transform.parent = Singleton<MiniMapMgr>.getInstance().miniMapIconTroopParent.transform;
        temp.transform.localScale = Vector3.one;
        temp.transform.localPosition = Vector3.zero;

        MiniMapIconTroop mapIcon = temp.GetComponent<MiniMapIconTroop>();
        Singleton<MiniMapMgr>.Instance.AddAlphaMaterials(mapIcon);
        int type = GetTroopLineTypeByOwner(owner);
        mapIcon.SetTroopLineType(type, false, 0);
        mapIcon.SetIcon();
        troopIcon.Add(troopID, mapIcon);
    }

    /// <summary>
    /// Maps the owner to an icon line type: "Mine" gives 2, "Friendly" gives 0, and every other
    /// owner gives 3.
    /// </summary>
    public int GetTroopLineTypeByOwner(int owner)
    {
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
        {
            return 2;
        }
        else if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly"))
        {
            return 0;
        }

        return 3;
    }

    /// <summary>
    /// Moves the troop's minimap icon to its battle center. Troops without an icon are ignored.
    /// </summary>
    public void SetTroopMiniIconPos(long troopID,Vector3 pos)
    {
        MiniMapIconTroop temp = null;
        if(troopIcon.TryGetValue(troopID,out temp))
        {
            temp.transform.position = pos;
        }
    }

    /// <summary>
    /// Creates the defender group with troop ID 0 at this field's position. troopRoot must already
    /// exist as its parent.
    /// </summary>
    public void CreatDefendTroop()
    {
        DefendTroop = PoolManager.Spawn("FVTroopGroup").GetComponent<FVTroopGroupHandle>();
        DefendTroop.SetTroopGroupID(0);
        DefendTroop.transform.parent = troopRoot;
        DefendTroop.transform.position = transform.position;
        DefendTroop.battleField = this;
    }

    /// <summary>
    /// Reads the base's live battleID, or returns 0 without a base, rather than the copy LateUpdate
    /// stores in battleID.
    /// </summary>
    public long GetBattleID()
    {
        if(m_myBase != null)
        {
            return m_myBase.battleID;
        }
        return 0;
    }

    /// <summary>
    /// Turns one attack record into a shot. For the attacking side it picks a target point on the
    /// defender (or, with isFTEDefend, on another attacking troop) and hands it to the attacker's
    /// main ship or ship group. For the defending side it aims at an attacking troop and fires from
    /// defender ships, main ships or the relic or world boss model.
    /// </summary>
    public void SetMapBattleAttack(long troopID, bool isAttack, int selfPos,int msID, long targetTroopID,int targetPos,int targetMSID,float atkPer,long delHp = 0,bool isFTEDefend = false)
    {
        // Nothing is shown while hidden or after entering the city, so no targets pile up in that
        // state.
        if(!isVisable || m_isEnterCity)
        {
            return;
        }

        FVTroopGroupHandle atkTroop = null;
        FVTroopGroupHandle defTroop = null;
        float radius = 0;
        int defIndex = -1;
        if (isAttack)
        {
            // Lookups here never create groups, so attacks from troops that were never created are
            // dropped.
            atkTroop = GetTroopByTroopId(AttackTroopList, troopID);
            if (isFTEDefend)
            {
                defTroop = GetTroopByTroopId(AttackTroopList, targetTroopID);
            }
            else
            {
                defTroop = DefendTroop;
            }
            
            if (atkTroop == null)
                return;

            if (defTroop == null)
                return;
            // A random point on the target troop is the fallback when no more specific target is
            // found below.
            Vector3 tPos = defTroop.GetRandomTroopTarget(out defIndex,false);
            // Without defender ships there is nothing real to hit. The shot goes to the attacker's
            // fake troop if it has one, otherwise to a point bestRadius from the field center
            // toward the attacker's center, and defIndex -1 marks no specific unit.
            if(!m_isNeedShowDefBoats && !isFTEDefend)
            {
                defIndex = -1;
                //防守方
                if(atkTroop.fakeTroop != null)
                {
                    tPos = atkTroop.fakeTroopPos;
                }
                else
                {
                    tPos = transform.position;
                    float bestRadius = 0;
                    defTroop.GetBeAttackPosRadiusAndHeight(ref bestRadius, ref radius);
                    tPos = GetBeAttackPosByRadius(atkTroop.troopCenterPos, tPos, bestRadius);
                }
            }
            else if (targetMSID > 0)
            {
                FVMotherShipHandle targetMship = defTroop.GetMSByMSID(targetMSID);
                if (targetMship != null)
                {
                    // Shots at a main ship that is still rotating into place are dropped for this
                    // call.
                    if(targetMship.m_move.m_state == FVMotherShipMoveState.FVMS_MOVE_STATE_ROTATE_TO_DIR || targetMship.m_move.m_state == FVMotherShipMoveState.FVMS_MOVE_STATE_ROTATE_TO_POINT)
                    {
                        return;
                    }
                    defIndex = targetMSID;
                    // Main-ship hits aim 0.36 units above its origin with a 0.5 spread radius.
                    tPos = targetMship.transform.position + new Vector3(0, 0.36f, 0);
                    radius = 0.5f;
                }
            }
            else
            {
                FVShipGroupHandle targetBoats = defTroop.GetShipGroupByPos(targetPos);
                if(targetBoats != null)
                {
                    // Ship groups whose display move state is 2 or 3 are not targeted this call.
                    if(targetBoats.m_display.GetShipMoveState() == 3 || targetBoats.m_display.GetShipMoveState() == 2)
                    {
                        return;
                    }

                    defIndex = targetPos;
                    // The display is forced to update first, so m_centerObj reflects the ship's
                    // current position.
                    targetBoats.m_display.ForceUpdate();     
                    tPos = targetBoats.m_display.m_centerObj.position;
                }
               
            }

            // A positive msID means the shooter is a main ship; otherwise selfPos picks the
            // attacker's ship group.
            if (msID > 0)
            {
                FVMotherShipHandle mShip = atkTroop.GetMSByMSID(msID);
                if (mShip != null)
                {
                    // Main ships aim at a height fixed by the point type through GetSpecialPos.
                    tPos = GetSpecialPos(tPos);
                    mShip.m_shoot.AddShootTarget(tPos, delHp, defTroop, defIndex);
                }
            }
            else
            {
                FVShipGroupHandle atkShipGroup = atkTroop.GetShipGroupByPos(selfPos);
                if (atkShipGroup != null)
                {
                    atkShipGroup.m_display.AddShootTarget(tPos, defTroop, atkPer, radius);
                }
            }
        }
        else
        {
            //防守方
            defTroop = GetTroopByTroopId(AttackTroopList, targetTroopID);
            if(defTroop != null)
            {
                // Defender shots follow the same target rules as attacks, without the move-state
                // checks.
                Vector3 tPos = defTroop.GetRandomTroopTarget(out defIndex,false);
                if(targetMSID > 0)
                {
                    FVMotherShipHandle targetMship = defTroop.GetMSByMSID(targetMSID);
                    if(targetMship != null)
                    {
                        tPos = targetMship.transform.position + new Vector3(0, 0.36f, 0);
                        defIndex = targetMSID;
                        radius = 0.5f;
                    }
                }
                else
                {
                    FVShipGroupHandle targetBoats = defTroop.GetShipGroupByPos(targetPos);
                    if (targetBoats != null)
                    {
                        tPos = targetBoats.m_display.m_centerObj.position;
                        defIndex = targetPos;
                    }
                }

                //是否有防守方
                if(m_isNeedShowDefBoats && DefendTroop != null)
                {
                    // Defender slots below 4 are ship groups; higher slots fire only when msID
                    // names a main ship.
                    if (selfPos < 4)
                    {
                        //船型的进攻
                        FVShipGroupHandle defBoat = DefendTroop.GetShipGroupByPos(selfPos);
                        if (defBoat != null && defBoat.m_display != null)
                        {
                            defBoat.m_display.AddShootTarget(tPos, defTroop, atkPer, radius);
                        }
                    }
                    else if (msID > 0)
                    {
                        //主船的进攻
                        FVMotherShipHandle defMS = DefendTroop.GetMSByMSID(msID);
                        if (defMS != null)
                        {
                            defMS.m_shoot.AddShootTarget(tPos, delHp, defTroop, defIndex);
                        }
                    }
                }
                
                // Relic and world boss models shoot from the center and turn toward the target's
                // side, which GetOpenFireAreaID derives from the offset to this field.
                if(m_isRelics)
                {
                    if(DefendTroop != null && DefendTroop.relicDefend != null)
                    {
                        DefendTroop.relicDefend.m_shoot.AddShootTarget(tPos, delHp, defTroop, defIndex);
                        FVRelicsDefendShoot shootSc = DefendTroop.relicDefend.m_relicsShoot;
                        if(shootSc != null)
                        {
                            float offX = tPos.x - transform.position.x;
                            float offY = tPos.z - transform.position.z;
                            int areaID = GetOpenFireAreaID(offX, offY);
                            shootSc.SetAtkArea(areaID);
                        }
                    }
                }
                else if(m_isWorldBoss)
                {
                    if (DefendTroop != null && DefendTroop.worldBossDefend != null)
                    {
                        DefendTroop.worldBossDefend.m_shoot.AddShootTarget(tPos, delHp, defTroop, defIndex);
                        FVWorldBossDefendShoot shootSc = DefendTroop.worldBossDefend.m_worldBossShoot;
                        if (shootSc != null)
                        {
                            float offX = tPos.x - transform.position.x;
                            float offY = tPos.z - transform.position.z;
                            int areaID = GetOpenFireAreaID(offX, offY);
                            shootSc.SetAtkArea(areaID);
                        }
                    }
                }
            }
            else
            {
                return;
            }
        }
    }

    /// <summary>
    /// Splits the plane around the field center by its two diagonals into four areas and returns
    /// the one the offset lies in: 0 toward +x, 1 toward -z, 2 toward -x, 3 toward +z. For example,
    /// (3, 1) gives 0 and (0, -2) gives 1.
    /// </summary>
    public int GetOpenFireAreaID(float offX,float offZ)
    {
        int areaID = 0;
        // isUpLine is true below the line z = x and isDownLine is true right of z = -x. Together
        // they cover all four combinations, so every offset gets exactly one area, with points on
        // a diagonal falling by the strict comparisons.
        bool isUpLine = (offZ < offX);
        bool isDownLine = (-offZ < offX);
        if (isUpLine && isDownLine)
        {
            //0
            areaID = 0;
        }
        else if (isUpLine && !isDownLine)
        {
            //1
            areaID = 1;
        }
        else if (!isUpLine && !isDownLine)
        {
            //2
            areaID = 2;
        }
        else if(!isUpLine)
        {
            if (isDownLine)
            {
                //3
                areaID = 3;
            }
        }
        return areaID;
    }

    /// <summary>
    /// Turns one skill record into a skill target on the casting main ship. It picks caster and
    /// target troops by side, then a point: the fake or radius point when there are no defender
    /// ships, the troop center for center-hitting skills, or else the named main ship or ship
    /// group, with a random point as fallback.
    /// </summary>
    public void SetMapBattleSkill(long troopID, long skillID, bool isAttack, int selfPos, int msID, long targetTroopID, int targetPos,int targetMSID, long delHp,bool isFTEAttack = false,int state = 0)
    {
        if (!isVisable || m_isEnterCity)
        {
            return;
        }

        FVTroopGroupHandle atkTroop = null;
        FVTroopGroupHandle defTroop = null;
        FVMotherShipHandle atkMship = null;
        if (isAttack)
        {
            atkTroop = GetTroopByTroopId(AttackTroopList, troopID);

        }
        else
        {
            atkTroop = DefendTroop;
        }

        if (atkTroop == null)
            return;

        // The defending side can cast only through a world boss model or a named main ship.
        if (!isAttack && atkTroop.worldBossDefend == null && msID == 0)
            return;

        // When the defender casts through a world boss, it always targets an attacking troop.
        bool needAtkWBoss = (!isAttack && atkTroop.worldBossDefend != null);

        // FTE attacks, world boss casts and defender casts all look up the target among attacking
        // troops; a plain attack targets the defender group.
        if (isFTEAttack || needAtkWBoss || !isAttack)
        {
            defTroop = GetTroopByTroopId(AttackTroopList, targetTroopID);
        }
        else
        {
            defTroop = DefendTroop;
        }
          

        // The troop group decides which main ship casts. No caster means nothing is shown.
        atkMship = GetMSCastSkillHandle(atkTroop, isAttack, msID);

        if (atkMship == null)
            return;

        // These two skill IDs are dropped even after a caster is found, before any target is
        // computed.
        if (skillID == 1000500 || skillID == 1000501)
            return;

        if (defTroop == null)
            return;
        int defIndex = -1;
        Vector3 tPos = transform.position;
        // Without defender ships, skills from attackers aim at the fake troop (height adjusted by
        // GetSpecialPos) or at a point bestRadius from the center toward the attacker.
        if (isAttack && !m_isNeedShowDefBoats && !isFTEAttack)
        {
            if (atkTroop.fakeTroop != null)
            {
                Vector3 atkPos = atkTroop.fakeTroopPos;
                atkPos = GetSpecialPos(atkPos);
                tPos = atkPos;
            }
            else
            {
                tPos = transform.position;
                float bestRadius = 0;
                float radius = 0;
                defTroop.GetBeAttackPosRadiusAndHeight(ref bestRadius, ref radius);
                tPos = GetBeAttackPosByRadius(atkTroop.troopCenterPos, tPos, bestRadius);

                // Here the second value from GetBeAttackPosRadiusAndHeight raises the point
                // vertically, whereas SetMapBattleAttack passes it as the shot spread.
                if(radius != 0)
                {
                    tPos = tPos + new Vector3(0, radius, 0);
                }
            }
        }
        else
        {
            // Skill IDs listed in GetIsAtkCenterBySkillID hit the whole troop's center with
            // defIndex -1.
            if (GetIsAtkCenterBySkillID(skillID))
            {
                defIndex = -1;
                tPos = defTroop.troopCenterPos;
            }
            else if(targetMSID > 0)
            {
                FVMotherShipHandle targetMShip = defTroop.GetMSByMSID(targetMSID);
                if (targetMShip != null)
                {
                    defIndex = targetMSID;
                    tPos = targetMShip.transform.position;
                }
                else
                {
                    Vector3 tempPos = defTroop.GetRandomTroopTarget(out defIndex,false);
                    tPos = tempPos;
                }
            }
            else
            {
                FVShipGroupHandle targetBoats = defTroop.GetShipGroupByPos(targetPos);
                if (targetBoats != null)
                {
                    defIndex = targetPos;
                    tPos = targetBoats.m_display.m_centerObj.position;
                }
                else
                {
                    Vector3 tempPos = defTroop.GetRandomTroopTarget(out defIndex,false);
                    tPos = tempPos;
                }
            }
        }

        // The target, state and skill ID are set on the caster's skill component in that order.
        atkMship.m_skill.AddSkillTarget(tPos, delHp, defTroop, defIndex);
        atkMship.m_skill.SetState(state);
        atkMship.m_skill.m_skillID = (int)skillID;//无需判断技能有效性
    }

    /// <summary>
    /// Queues an equipment weapon hit from a main ship. When troopID equals targetTroopID, the
    /// attacking troop is its own target. Unlike the other battle calls, this one is not gated by
    /// visibility or city entry.
    /// </summary>
    public void SetMapBattleEquSkill(long troopID, int msID, bool isAttack,bool isTemp ,long targetTroopID, int targetPos, int targetMSID,long delHp,int[] targetBuffs,int[] selfBuffs)
    {

        FVTroopGroupHandle atkTroop = null;
        FVTroopGroupHandle defTroop = null;
        int defIndex = -1;

        if (isAttack)
        {
            atkTroop = GetTroopByTroopId(AttackTroopList, troopID);
            // For the defender, both IDs are compared as well, so a defender self-target reuses
            // DefendTroop instead of looking it up among attackers.
            if(troopID == targetTroopID)
            {
                defTroop = atkTroop;
            }
            else
            {
                defTroop = DefendTroop;
            }   
        }
        else
        {
            //如果是防守方攻击自己就不用再创建一个防守方了
            atkTroop = DefendTroop;
            if (troopID == targetTroopID)
            {
                defTroop = atkTroop;
            }
            else
            {
                defTroop = GetTroopByTroopId(AttackTroopList, targetTroopID); 
            }
        }

        if (atkTroop == null)
            return;

        FVMotherShipHandle atkMship = atkTroop.GetMSByMSID(msID);
        if (atkMship == null)
            return;

        if (defTroop == null)
            return;

        // Weapons flagged by the main ship as hitting the troop center aim at the target's center
        // with defIndex -1; otherwise the named main ship or ship group is used, falling back to a
        // random point.
        if(atkMship.IsWeaponAtkTroopCenter(isTemp))
        {
            defIndex = -1;
            Vector3 targetPos2 = defTroop.troopCenterPos;
            atkMship.AddEquSkillTarget(isTemp, targetPos2, delHp, defTroop, targetBuffs, selfBuffs, defIndex);
        }
        else if(targetMSID > 0)
        {
            FVMotherShipHandle targetMship = defTroop.GetMSByMSID(targetMSID);
            if (targetMship != null)
            {
                defIndex = targetMSID;
                atkMship.AddEquSkillTarget(isTemp, targetMship.transform.position, delHp, defTroop, targetBuffs, selfBuffs, defIndex);
            }
            else
            {
                Vector3 tempPos = defTroop.GetRandomTroopTarget(out defIndex,false);
                atkMship.AddEquSkillTarget(isTemp, tempPos, delHp, defTroop, targetBuffs, selfBuffs,defIndex);
            }
        }
        else
        {
            FVShipGroupHandle targetBoats = defTroop.GetShipGroupByPos(targetPos);
            if (targetBoats != null)
            {
                defIndex = targetPos;
                atkMship.AddEquSkillTarget(isTemp, targetBoats.m_display.m_centerObj.position, delHp, defTroop, targetBuffs, selfBuffs,defIndex);
            }
            else
            {
                Vector3 tempPos = defTroop.GetRandomTroopTarget(out defIndex,false);
                atkMship.AddEquSkillTarget(isTemp, tempPos, delHp, defTroop, targetBuffs, selfBuffs, defIndex);
            }
        }
    }

    /// <summary>
    /// Delegates the choice of casting main ship to the troop group.
    /// </summary>
    public FVMotherShipHandle GetMSCastSkillHandle(FVTroopGroupHandle troopGroup,bool isAttack,int msID)
    {
        return troopGroup.GetMSCastSkillHandle(isAttack, msID);
    }

    /// <summary>
    /// Forwards a skill cast to the attacker or defender group. It is skipped while hidden, and
    /// passes reduced-effects mode once more than 20 attacking troops are present.
    /// </summary>
    public void SetMSCastSkill(long troopID, long skillID, bool isAttack, int selfPos, int msID)
    {
        if (!isVisable)
        {
            return;
        }

        FVTroopGroupHandle atkTroop = null;
        if (isAttack)
        {
            atkTroop = GetTroopByTroopId(AttackTroopList, troopID);
        }
        else
        {
            atkTroop = DefendTroop;
        }
        if (atkTroop == null)
            return;

        bool rampage = AttackTroopList.Count > 20;
        atkTroop.SetMSCastSkill(skillID, isAttack, msID,rampage);
    }

    /// <summary>
    /// Prepares a new round: it ensures the layout exists, empties the skill queue, clears every
    /// troop's targets and resets the defender's current-HP record.
    /// </summary>
    public void StartBattleRefresh()
    {
        if(BattlePostion == null)
        {
            GetBattlePosInfo();
        }

        battleSkillBoats.Clear();
        if(AttackTroopList.Count > 0)
        {
            // The groups are copied to a list before ClearTroopTarget runs, so the loop does not
            // enumerate AttackTroopList while those calls run.
            List<FVTroopGroupHandle> remains = new List<FVTroopGroupHandle>();
            foreach (var item in AttackTroopList)
            {
                remains.Add(item.Value);
            }

            for (int i = 0; i < remains.Count; i++)
            {
                remains[i].ClearTroopTarget();
            }
            remains.Clear();
        }
     
        if (DefendTroop != null)
        {
            DefendTroop.ClearCurHpInfo();
            DefendTroop.ClearTroopTarget();
        }
    }

    /// <summary>
    /// Ends a round. Each attacking group gets hide mode, possibly an attack order, state and HP
    /// refresh; then the defender is handled, the skill spacing is set and m_hasCreateBoats is
    /// switched on.
    /// </summary>
    public void EndBattleRefresh()
    {
        //当舰队数目超过20 开启降级处理(发送模型时隐藏)
        bool rampage = AttackTroopList.Count > 20;
        // Count is at least 1 here, so dividing by it is safe. Troops missing from
        // TroopIDToAtkTime add 0 to the average and are never ordered to attack.
        if (AttackTroopList.Count > 0)
        {
            List<FVTroopGroupHandle> handleLists = new List<FVTroopGroupHandle>();
            List<long> troopIDKeys = new List<long>();
            float AvgCnt = 0;
            int Count = AttackTroopList.Count;
            foreach(var item in AttackTroopList)
            {
                handleLists.Add(item.Value);
                int t = 0;
                if (TroopIDToAtkTime.TryGetValue(item.Key, out t))
                {
                    AvgCnt += t;
                }
                troopIDKeys.Add(item.Key);
            }
            // The average is taken over all groups. For example, attack counts 2, 3 and 4 give 3,
            // so the troops at 2 and 3 attack this round and the one at 4 waits.
            AvgCnt /= Count;
            int atkNums = 0;
            for (int i = 0; i < handleLists.Count; i++)
            {
                handleLists[i].m_isNeedHide = rampage;
                //每次攻击，保证队伍之间的攻击次数相尽可能相等
                int t = 0;
                // Attack orders stop after MAX_ATKNUM_INROUND troops and are not given while
                // hidden, but state and HP refresh still run for every group.
                if (TroopIDToAtkTime.TryGetValue(troopIDKeys[i], out t) && t <=AvgCnt && atkNums < MAX_ATKNUM_INROUND && isVisable)
                {
                    handleLists[i].SetTroopAttack();
                    TroopIDToAtkTime[troopIDKeys[i]] = TroopIDToAtkTime[troopIDKeys[i]] + 1;
                    atkNums++;
                }
                handleLists[i].SetTroopGroupState();
                handleLists[i].GenHpInfo(); 
                // LODs are refreshed only in the first round, while the ships are still new.
                if(!m_hasCreateBoats)
                {
                    handleLists[i].RefreshShipGroupLod();      
                }     
            }
            handleLists.Clear();
        }

        if (DefendTroop != null)
        {
            DefendTroop.m_isNeedHide = rampage;   
            // The && binds tighter than ||, so special point types always order the defender to
            // attack, even while hidden.
            if(m_isNeedShowDefBoats&& isVisable || IsSpecialPointType())
            {
                DefendTroop.SetTroopAttack();
            }
            DefendTroop.GenHpInfo();     
        }

        // With an empty skill queue the float division gives positive infinity, so
        // UpdateMainShipSkill's countdown never expires.
        m_interval = m_refreshTime / battleSkillBoats.Count;
        m_t = 0;
        //攻击和被攻击都刷新需要时间
        m_hasCreateBoats = true;
    }

    /// <summary>
    /// Spreads queued main-ship skill casts across the m_refreshTime window after EndBattleRefresh.
    /// Each time the countdown drops below zero, the front ship casts and leaves the queue; once
    /// m_t passes the window, nothing more happens until the next EndBattleRefresh.
    /// </summary>
    public void UpdateMainShipSkill()
    {
        if(m_t > m_refreshTime)
        {
            return;
        }
        m_t += Time.deltaTime;
        m_interval -= Time.deltaTime;
        if(m_t <= m_refreshTime)
        {
            if (m_interval < 0)
            {
                // The interval is recomputed from the queue length before the cast removes an
                // entry. With 4 queued ships the first cast comes after 1.25 s, and the next
                // interval is again 5/4 = 1.25 s.
                m_interval = m_refreshTime / battleSkillBoats.Count;
                if (battleSkillBoats.Count > 0)
                {
                    FVMotherShipHandle mShip = battleSkillBoats[0];
                    mShip.m_skill.CastSkill(0);
                    battleSkillBoats.Remove(mShip);
                }
            }
        }
    }

    /// <summary>
    /// Returns the troop's battle position, claiming one on first use. The layout picks the
    /// position nearest the troop's source coordinate, marks it occupied and starts the troop's
    /// attack count at 0.
    /// </summary>
    public int GetIndexByTroopID(long troopID,int srcPos)
    {
        int temp = 0;
        if(TroopIDToIndex.TryGetValue(troopID,out temp))
        {
            return temp;
        }
        Vector2 svr = WorldMapConfig.CoordinateToPos(srcPos);
        battlePoint.SelectBattlePos(new Vector3(svr.x, 0, svr.y));
        temp = battlePoint.m_selectPosIndex;
        battlePoint.SetPosHasTroop(temp, true);
        // Both maps gain the troop together here and lose it together in RemoveTroopFromBattle.
        // Dictionary.Add would throw if TroopIDToAtkTime still held the ID.
        TroopIDToAtkTime.Add(troopID, 0);
        TroopIDToIndex.Add(troopID, temp);
        return temp;
    }

    /// <summary>
    /// Returns the troop's own target transform under atkTran, creating and naming it on first use.
    /// </summary>
    public Transform GetAtkTransByTroopID(long troopID)
    {
        Transform temp = null;
        if(TroopIDToAtkTrans.TryGetValue(troopID,out temp))
        {
            return temp;
        }

        temp = new GameObject().transform;
        temp.parent = atkTran;
        temp.name = "atkTran_" + troopID;

        TroopIDToAtkTrans.Add(troopID, temp);
        return temp;
    }

    /// <summary>
    /// Returns the world positions of every slot at battle position index, computed once and
    /// cached. As a side effect it records the position's angle in curRotate, which callers read
    /// right after.
    /// </summary>
    public Vector3[] GetCurPosByIndex(int index)
    {
        int posSum = posOff.Length;
        Vector3[] temp = null;

        if (IndexToPos.TryGetValue(index,out temp))
        {
            return temp;
        }

        temp = new Vector3[posSum];

        SetPosByCenterPos(temp, battlePoint.GetBattlePosByIndex(index), battlePoint.GetBattleRotateByIndex(index));

        curRotate[index] = battlePoint.GetBattleRotateByIndex(index);

        IndexToPos.Add(index, temp);

        return temp;
    }

    /// <summary>
    /// Returns the troop's center: posCenterOff rotated by the position's angle and added to the
    /// position. For example, an offset of (1,0,0) at 90 degrees around a position (10,0,5) gives
    /// (10,0,4). The result is cached per index.
    /// </summary>
    public Vector3 GetTroopCenterPosByIndex(int index)
    {
        Vector3 temp = Vector3.zero;
        if(IndexToCenterPos.TryGetValue(index,out temp))
        {
            return temp;
        }

        float rotate = battlePoint.GetBattleRotateByIndex(index);

        Vector3 centerPos = battlePoint.GetBattlePosByIndex(index);

        Quaternion quaternion = Quaternion.Euler(0, rotate, 0);

        temp = quaternion * posCenterOff + centerPos;

        IndexToCenterPos.Add(index, temp);
        return temp;
    }

    /// <summary>
    /// Fills newPos with every slot offset rotated about Y by rotate and moved to centerPos. newPos
    /// needs at least posOff.Length entries.
    /// </summary>
    public void SetPosByCenterPos(Vector3[] newPos,Vector3 centerPos,float rotate)
    {
        int posCount = posOff.Length;

        Quaternion quaternion = Quaternion.Euler(0, rotate, 0);

        for (int i = 0; i < posCount; i++)
        {
            newPos[i] = quaternion * posOff[i] + centerPos;
        }
    }

    /// <summary>
    /// Only during the new tutorial map battle, it moves the camera to the tutorial's fake city
    /// coordinate and starts the battle music.
    /// </summary>
    public void SetTutorialZoomToBattle()
    {
        if(TutorialMgr.getInstance().GetInTutorialMapBattleNew())
        {
            Vector2 svr = WorldMapConfig.CoordinateToPos(TutorialConfig.fakeMyCityCoord);
            Vector3 cameraPos = new Vector3(svr.x, 0, svr.y);
            CameraUtils.Instance.MapMoveAndZoomToPos(cameraPos, 50, false, 0.5f, 0.5f);
            SoundManager.PlayBattleBGM();
        }
    }

    /// <summary>
    /// Both fake NPC calls need the base to carry a MonsterPoint whose mesh has MonsterCreateBoats.
    /// </summary>
    public void FakeDestroyNpc()
    {
        MonsterPoint monsterPoint = m_myBase.GetComponent<MonsterPoint>();
        monsterPoint.mesh.GetComponent<MonsterCreateBoats>().SetNpcDestroy();
    }

    /// <summary>
    /// Builds the layout first so the fake attack has battle positions available.
    /// </summary>
    public void FakeAttackNpc()
    {
        if (BattlePostion == null)
        {
            GetBattlePosInfo();
        }
        MonsterPoint monsterPoint = m_myBase.GetComponent<MonsterPoint>();
        monsterPoint.mesh.GetComponent<MonsterCreateBoats>().FakeAttackNpcBig();
    }

    /// <summary>
    /// Ignores isattacker and always returns the origin.
    /// </summary>
    public Vector3 GetMainPos(bool isattacker)
    {
        return Vector3.zero;
    }

    /// <summary>
    /// Flags the parent's LOD controller, if any, to update once.
    /// </summary>
    public void TryToRefreshLodForce()
    {
        LodControlBase lodBase = transform.parent.GetComponent<LodControlBase>();
        if (null != lodBase)
        {
            lodBase.isNeedUpdateOnce = true;
        }
    }

    /// <summary>
    /// Reads curDenfendPos directly, so SetDefendPos must have run since the last OnSpawn.
    /// </summary>
    public Vector3 GetDefendPos(int index)
    {
        return curDenfendPos[index];
    }

    /// <summary>
    /// Returns the monster mesh's ship offset, or zero when the parent is not a monster point, has
    /// no mesh, or no defender group exists yet.
    /// </summary>
    public Vector3 GetMonsterAllShipOff()
    {
        Vector3 offset = Vector3.zero;
        MonsterPoint monsterPoint = transform.parent.GetComponent<MonsterPoint>();
        if (monsterPoint == null || monsterPoint.mesh == null || DefendTroop == null)
            return offset;
        MonsterCreateBoats mBoats = monsterPoint.mesh.GetComponent<MonsterCreateBoats>();
        if (mBoats != null)
        {
            offset = mBoats.GetAllShipOff();
        }

        return offset;
    }

    /// <summary>
    /// Defender slots use the layout offsets unrotated, around this field's position, shifted by
    /// the monster mesh's ship offset.
    /// </summary>
    public void SetDefendPos()
    {
        Vector3 allShipOff = GetMonsterAllShipOff();
        int posCount = posOff.Length;
        curDenfendPos = new Vector3[posCount];
        for (int i = 0; i < posCount; i++)
        {
            curDenfendPos[i] = posOff[i] + transform.position + allShipOff;
        }
    }

    /// <summary>
    /// Frees the troop's battle position and attack count so another troop can claim the slot. It
    /// does not despawn the troop group; SetTroopDead does that.
    /// </summary>
    public void RemoveTroopFromBattle(long troopID)
    {
        int temp = 0;
        if (TroopIDToIndex.TryGetValue(troopID, out temp))
        {
            TroopIDToIndex.Remove(troopID);
            TroopIDToAtkTime.Remove(troopID);
            battlePoint.SetPosHasTroop(temp, false);
        }
    }

    /// <summary>
    /// Static pass-through so callers can classify a skill without a battle field instance.
    /// </summary>
    public static int GetSkillTypeBySkillID(long skillID)
    {
        return FVBattleConfig.GetSkillTypeBySkillID(skillID);
    }

    /// <summary>
    /// Lists the skill IDs that aim at the whole target troop's center instead of a single ship.
    /// </summary>
    public bool GetIsAtkCenterBySkillID(long skillID)
    {
        if (skillID == 1000200 || skillID == 1000201 || skillID == 1000101 || skillID == 1000800 || skillID == 1000801 || skillID == 1000100 || skillID == 1000101 || skillID == 1000400 || skillID == 1000401 || skillID == 1100800 || skillID == 1102000 || skillID == 1103200 || skillID == 1101200 || skillID == 1102400 || skillID == 1002400 || skillID == 1002401 || skillID == 1103600)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// For an attacker, it despawns the troop group and its minimap icon; its battle position stays
    /// occupied. For the defender, it replaces the group with a fresh empty one and rebuilds the
    /// defend slots, so later defender data still has a group to use.
    /// </summary>
    public void SetTroopDead(long troopID,bool isAttack = true)
    {
        if (isAttack)
        {
            FVTroopGroupHandle troop = null;
            if(AttackTroopList.TryGetValue(troopID, out troop))
            {
                AttackTroopList.Remove(troopID);
                PoolManager.Despawn(troop.gameObject);
            }

            MiniMapIconTroop ctroop = null;
            if(troopIcon.TryGetValue(troopID,out ctroop))
            {
                troopIcon.Remove(troopID);
                PoolManager.Despawn(ctroop.gameObject);
            }
        }
        else
        {
            // The new defender is created before SetDefendPos so GetMonsterAllShipOff sees it.
            if (DefendTroop != null)
            {
                PoolManager.Despawn(DefendTroop.gameObject);
                DefendTroop = null;
                CreatDefendTroop();
                SetDefendPos();
            }
        }
    }

    /// <summary>
    /// Sets maximum HP on an existing attacker, which is not created here, or maximum and current
    /// HP on the defender.
    /// </summary>
    public void SetTroopHpInfo(bool isAtK,long troopID,long maxHp,long curHp = 0)
    {
        FVTroopGroupHandle atkTroop = null;
        if(isAtK)
        {
            atkTroop = GetTroopByTroopId(AttackTroopList, troopID, false);
            if(atkTroop != null)
            {
                atkTroop.SetTroopMaxHp(maxHp);
            }
        }
        else
        {
          if(DefendTroop != null)
           {
             atkTroop = DefendTroop;
             atkTroop.SetTroopMaxHp(maxHp);
             atkTroop.SetTroopCurHp(curHp);
           }
        }

        // Before the first round completes, the group also records its starting HP percentage.
        if(!m_hasCreateBoats && atkTroop != null)
        {
            atkTroop.SetTroopHpPerInFirst();
        }
    }

    /// <summary>
    /// Applies the defender's name, icon and owner and recentres it on this field. On special point
    /// types it either spawns the special defender model (isSpecialMonster) or, before the first
    /// round completes, gives every attacker a fake troop.
    /// </summary>
    public void SetDefTroopInfo(string pName, int icon,int owner,bool isSpecialMonster = false)
    {
        if (DefendTroop != null)
        {
            DefendTroop.SetTroopPlayerInfo(pName, icon, false, owner);
            bool rampage = AttackTroopList.Count > 20;
            DefendTroop.m_pointType = m_pointType;
            DefendTroop.m_isNeedHide = rampage;
            DefendTroop.m_towerType = m_towerType;
            Vector3 targetpos = transform.position;
            DefendTroop.SetTroopCenterPos(targetpos, transform.position);
            // MapBattleCreateSpecialDefend itself returns once boats are created, so this only
            // acts before the first round ends.
            if(isSpecialMonster && IsSpecialPointType())
            {
                MapBattleCreateSpecialDefend();
            }

            //这里后加入，需要在攻击start信息之后，所有伪舰队都要生成
            if(!isSpecialMonster && IsSpecialPointType() && !m_hasCreateBoats)
            {
                List<FVTroopGroupHandle> remains = new List<FVTroopGroupHandle>();
                foreach (var item in AttackTroopList)
                {
                    remains.Add(item.Value);
                }

                for (int i = 0; i < remains.Count; i++)
                {
                    remains[i].CreateFakeAtkTroop();
                }
                remains.Clear();
            }

            DefendTroop.SetNameBarVisable();
        }   
    }

    /// <summary>
    /// Sets up one city tower: it prepares the foundation, spawns the tower's defender model at it,
    /// and aims it at the listed attacking troops. If the foundation rejects the tower, it stops
    /// before spawning anything.
    /// </summary>
    public void SetCityTowerInfo(int assetid, int pos, int allDurable, long[] attackTroops)
    {
        Vector3 towerPos;
        bool result = MapBattleCreateCityTowerBase(assetid, pos, allDurable,out towerPos);

        if(result == false)
        {
            return;
        }

        MapBattleCreateCityTowerDefend(assetid,pos, towerPos);
        SetCityTowerDefendAttackTarget(pos, attackTroops);
    }

    /// <summary>
    /// Prepares the city foundation at 1-based slot pos and returns its world position. For another
    /// player's city, the foundation must accept the tower's asset and durability, and its normal
    /// tower is hidden; the player's own city skips that check.
    /// </summary>
    public bool MapBattleCreateCityTowerBase(int assetid, int pos, int allDurable,out Vector3 towerPos)
    {
        // The cast requires the base to be a ForDemoFakeHeadQuaters.
        ForDemoFakeHeadQuaters headQuater = (ForDemoFakeHeadQuaters)m_myBase;
        Island_1P curIsland = headQuater.island.GetComponent<Island_1P>();
        GameObject tower = curIsland.foundations[pos - 1];

        //如果是敌方的城市
        if(headQuater.playerID != RoleMgr.CurrentRole.playerID)
        {
            FoundationControl fc = tower.GetComponent<FoundationControl>();
            bool result = fc.SetBattleTowerInfo(assetid, allDurable);
            if(!result)
            {
                // On failure, towerPos is set to the zero vector (converted from Vector2.zero) so
                // the out parameter is assigned.
                towerPos = Vector2.zero;
                return false;
            }

            fc.ShowCityTower(false);
        }

        towerPos = tower.transform.position;
        return true;
    }

    /// <summary>
    /// Replaces the tower's shot list with one random target per listed attacker that exists here.
    /// Unknown troop IDs are skipped, and each listed attacker also gets a fake troop.
    /// </summary>
    public void SetCityTowerDefendAttackTarget(int pos, long[] attackTroops)
    {
        if(DefendTroop != null && DefendTroop.cityTowerDefends[pos-1] != null)
        {
            List<FVTroopGroupHandle> atkTroops = new List<FVTroopGroupHandle>();

            for(int i = 0,imax = attackTroops.Length;i < imax;i++)
            {
                long troopID = attackTroops[i];
                if (AttackTroopList.ContainsKey(troopID))
                {
                    atkTroops.Add(AttackTroopList[troopID]);
                }
            }
            
            DefendTroop.cityTowerDefends[pos - 1].m_shoot.ClearTargets();

            for (int i = 0; i < atkTroops.Count; i++)
            {
                // -1 is passed as the HP loss for these tower shots.
                long delHp = -1;
                int defIndex;
                Vector3 tPos = atkTroops[i].GetRandomTroopTarget(out defIndex,true);
                DefendTroop.cityTowerDefends[pos - 1].m_shoot.AddShootTarget(tPos, delHp, atkTroops[i], defIndex);
                atkTroops[i].CreateFakeAtkTroop();
            }

            atkTroops.Clear();
        }
    }

    /// <summary>
    /// Hides all units. isVisable turns false only when troopRoot exists, and that flag then blocks
    /// attack and skill visuals. The defender is hidden even without troopRoot.
    /// </summary>
    public void HideBattleTroop()
    {
        if(troopRoot != null)
        {
            isVisable = false;
            Common.SetObjectVisible(troopRoot, false);

            List<FVTroopGroupHandle> atkTroops = new List<FVTroopGroupHandle>();
            foreach(var item in AttackTroopList)
            {
                atkTroops.Add(item.Value);
            }

            for(int i = 0; i < atkTroops.Count; i++)
            {
                atkTroops[i].SetTroopInfoVisable(false);
            }

            atkTroops.Clear();

            if(DefendTroop != null)
            {
                DefendTroop.SetTroopInfoVisable(false);
            }
        }

        if(DefendTroop != null)
        {
            Common.SetObjectVisible(DefendTroop.transform, false);
        }
    }

    /// <summary>
    /// Reverse of HideBattleTroop, also used by CleanAllBoats to restore visibility before
    /// teardown.
    /// </summary>
    public void ShowBattleTroop()
    {
        if (troopRoot != null)
        {
            isVisable = true;
            Common.SetObjectVisible(troopRoot, true);

            List<FVTroopGroupHandle> atkTroops = new List<FVTroopGroupHandle>();
            foreach (var item in AttackTroopList)
            {
                atkTroops.Add(item.Value);
            }

            for (int i = 0; i < atkTroops.Count; i++)
            {
                atkTroops[i].SetTroopInfoVisable(true);
            }

            atkTroops.Clear();

            if (DefendTroop != null)
            {
                DefendTroop.SetTroopInfoVisable(true);
            }
        }

        if(DefendTroop != null)
        {
            Common.SetObjectVisible(DefendTroop.transform, true);
        }
    }

    /// <summary>
    /// Forwards world boss buffs to the defender, if any.
    /// </summary>
    public void SetWorldBossBuffsInfo(int[] buffs)
    {
        if (DefendTroop != null)
        {
            DefendTroop.SetWorldBossTroopBuffs(buffs);
        }
    }

    public void SetRelicsBuffsInfo(int[] buffs)
    {
        if(DefendTroop != null)
        {
            DefendTroop.SetRelicsTroopBuffs(buffs);
        }
    }

    /// <summary>
    /// Entering the city blocks attack and skill visuals in SetMapBattleAttack and
    /// SetMapBattleSkill, and the defender's HP display follows the same flag.
    /// </summary>
    public void SetIsEnterCity(bool isEnterCity)
    {
        m_isEnterCity = isEnterCity;
        if(DefendTroop != null)
        {
            DefendTroop.SetTroopHpVisable(isEnterCity);
        }
    }

    /// <summary>
    /// Shows wake text on the relic defender's model; it does nothing without one.
    /// </summary>
    public void CreateRelicNpcWakeShow(string txt)
    {
        if(DefendTroop != null && DefendTroop.relicDefend != null)
        {
            DefendTroop.relicDefend.m_relicsHandle.CreateRelicNpcWakeShow(txt);
        }
    }

    /// <summary>
    /// Tracks the four relic position states and shows wake text for each position that changes to
    /// the wake state. While slot 0 is still 0, a call only records the states. The comparison
    /// reads four entries of bState and the copy writes bState.Length entries, so bState should
    /// hold exactly four.
    /// </summary>
    public void SetRelicBState(int[] bState)
    {
        if(m_relicBstates[0] == 0)
        {
            for (int i = 0; i < bState.Length; i++)
            {
                m_relicBstates[i] = bState[i];
            }
            return;
        }

        // Only a change to the wake state triggers text. The text comes from a Lua function by
        // position index and stays empty when that function is not available.
        for (int i = 0; i < m_relicBstates.Length; i++)
        {
            if(bState[i] == InvokeLua.Instance.GetLuaConst("SA_RelicBPosState.RELIC_BPOS_WAKE") && m_relicBstates[i] != InvokeLua.Instance.GetLuaConst("SA_RelicBPosState.RELIC_BPOS_WAKE"))
            {
                string str = string.Empty;
                LuaGetRelicNpcWakeContent lua = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetRelicNpcWakeContent>(LuaMessageID.GetRelicNpcWakeContent);
                if(lua != null)
                {
                    str = lua(i);
                }
                CreateRelicNpcWakeShow(str);
            }
        }

        for(int i = 0; i < bState.Length; i++)
        {
            m_relicBstates[i] = bState[i];
        }
    }

    /// <summary>
    /// Must be called before the point-type flags are read, since they all derive from this value.
    /// </summary>
    public void SetPointType(int pointType)
    {
        m_pointType = pointType;
    }

    /// <summary>
    /// Relic, world boss and city points use a single central defender model instead of ordinary
    /// defender ships.
    /// </summary>
    public bool IsSpecialPointType()
    {
        return m_isRelics || m_isWorldBoss || m_isCity;
    }

    /// <summary>
    /// Forces the aim height by point type: towers use 5, or 1.5 when m_towerType is 3; relics use
    /// 1.5; the offline tutorial uses 1. Otherwise the point is unchanged.
    /// </summary>
    public Vector3 GetSpecialPos(Vector3 tPos)
    {
        if (m_isTower)
        {
            float tempHeight = 5f;
            if (m_towerType == 3)
            {
                tempHeight = 1.5f;
            }

            tPos = new Vector3(tPos.x, tempHeight, tPos.z);
        }
        else if (m_isRelics)
        {
            float tempHeight = 1.5f;
            tPos = new Vector3(tPos.x, tempHeight, tPos.z);
        }

        else if (TutorialMgr.getInstance().IsTutorialOffLine())
        {
            float tempHeight = 1;
            tPos = new Vector3(tPos.x, tempHeight, tPos.z);
        }

        return tPos;
    }

    /// <summary>
    /// Returns the point at distance radius from dstPos toward srcPos. For example, src (10,0,0),
    /// dst (0,0,0) and radius 2 give (2,0,0). Equal points normalise to zero and return dstPos.
    /// </summary>
    public Vector3 GetBeAttackPosByRadius(Vector3 srcPos, Vector3 dstPos, float radius)
    {
        Vector3 dir = (srcPos - dstPos).normalized;
        Vector3 tPos = dstPos + dir * radius;
        return tPos;
    }
}
