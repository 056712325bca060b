/*
 * Builds and tears down the naval battle scene shown on a world-map point, and feeds the battle
 * HUD that goes with it. SetBattleID or any lazy caller runs GetBattlePosInfo, which spawns a
 * pooled layout prefab, reads its slot offsets, turns them for the battle direction when asked and
 * moves them to world space. Between StartMapBattleRefresh and EndMapBattleRefresh, each troop
 * report goes to MapBattleCreateBoat or FTEBattleCreateBoat. These place ship groups on indexed
 * attack and defend slots, build the shared primary boats, halos and player panels, and add up HP.
 * Once EndMapBattleRefresh sets m_hasCreateBoats, later reports only update HP unless they are
 * flagged as new troops. LateUpdate polls the parent base's battleID to hide or show the base mesh
 * and to clean everything up when the battle ends; OnSpawn, OnDespawn and OnDestroy keep
 * WorldMapMgr's battle registry in step with the pooled instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleObjCreatorMap : MonoBehaviour
{
    /// <summary>
    /// Name of the pooled layout prefab. GetBattlePosInfo overwrites it on every call, based on
    /// which point component the parent carries, and it is then passed straight to
    /// PoolManager.Spawn.
    /// </summary>
    public string m_prefabName = string.Empty;
    /// <summary>
    /// World positions of the attack slots, indexed by a troop's slot number. SetBattlePosInfo
    /// fills them as local offsets, SetBattlePosDir may rotate them, and
    /// SetBattlePosInfoWithTransform then adds the layout's world position. GetMainPos averages the
    /// first four entries, so a layout needs at least four slots per side.
    /// </summary>
    public Vector3[] AttackPos;
    /// <summary>
    /// Defend-side counterpart of AttackPos. It goes through the same load, rotate and translate
    /// steps, and ResetBattlePosInfo nulls it again.
    /// </summary>
    public Vector3[] DefendPos;
    /// <summary>
    /// Point where new or reinforcing attack groups appear and where retreating groups are sent. It
    /// gets the same rotation and translation as the attack slots.
    /// </summary>
    public Vector3 atkPosReinforce;
    /// <summary>
    /// Defend-side appear and retreat point. JudgeBoatPrimaryMove also uses it as the start point
    /// of a defending primary boat that sails in.
    /// </summary>
    public Vector3 defPosReinforce;
    /// <summary>
    /// Attack-side facing: the layout's world rotation times the prefab's attack rotation, and
    /// further pre-multiplied by the direction quaternion when SetBattlePosDir runs.
    /// </summary>
    public Quaternion AtkRotation;
    public Quaternion DefRotation;
    /// <summary>
    /// Layout transform used as a shared scratch target. MapBattleCreateBoat moves it to a troop's
    /// slot before handing it to JudgeBoatGroupMove, and SetTroopRetreat moves it to the reinforce
    /// point. Every use repositions it, so it holds only the most recent slot.
    /// </summary>
    public Transform atkTran;
    public Transform defTran;

    //this is the boatGroup
    public List<UnityEngine.GameObject> AttackList;
    /// <summary>
    /// Every defend ship group created since the last cleanup. CleanAllBoats destroys each entry,
    /// SelectRandomTarget draws from it, and RefreshMapBattleHp sums it. AttackList plays the same
    /// role for attackers.
    /// </summary>
    public List<UnityEngine.GameObject> DefendList;
    /// <summary>
    /// Marching troop objects registered through AddToTroopArriveList. FindTroopArriveByID searches
    /// them by troop ID to find a march path for a newly created group.
    /// </summary>
    public List<UnityEngine.GameObject> TroopArrive;

    /// <summary>
    /// Primary boat for the attack side's main army (slots below 4), carrying the shared halo and
    /// player panel. It is rebuilt whenever AtkHalos[0] is empty when a main-army troop is
    /// reported.
    /// </summary>
    public GameObject AtkBoatPrimary;
    /// <summary>
    /// Defend-side primary boat, built the same way from the first main-army defender.
    /// </summary>
    public GameObject DefBoatPrimary;
    /// <summary>
    /// Second primary boat per side, marked not true-primary and shown with
    /// TryToSetMonsterBigVisible(true). It is built at most once per side until CleanAllBoats
    /// clears m_isAtkFake. TryToSetPrimaryBoatScale resizes only these fakes.
    /// </summary>
    public GameObject AtkBoatPrimaryFake;
    /// <summary>
    /// Defend-side fake primary, guarded by m_isDefFake.
    /// </summary>
    public GameObject DefBoatPrimaryFake;
    
    //当前战斗我方的信息
    public BattlePlayerInfoFoUI AtkInfo;
    /// <summary>
    /// Defend-side display data filled from troop reports, by the same rules that fill AtkInfo.
    /// </summary>
    public BattlePlayerInfoFoUI DefInfo;

    //对应UI body的mainPos
    public GameObject[] AttackPosObj;
    /// <summary>
    /// Ship group per defend slot, with the same length as DefendPos. A null entry means the slot
    /// is free, and RemoveMapBattleBoat, SetTroopRetreat and the update path of MapBattleCreateBoat
    /// look groups up here by slot.
    /// </summary>
    public GameObject[] DefendPosObj;

    //对应lua的gameobj
    public GameObject BattlePostion;

    /// <summary>
    /// Player panel per attack slot. Troops in slots below 4 all share index 0, which hangs under
    /// the primary boat; slots 4 and up get their own panel on their group.
    /// </summary>
    public GameObject[] AtkPlayerInfos;
    /// <summary>
    /// Halo per attack slot with the same indexing as AtkPlayerInfos. CastSkill reads these as
    /// skill sources and targets.
    /// </summary>
    public GameObject[] AtkHalos;

    public GameObject[] DefPlayerInfos;
    public GameObject[] DefHalos;

    /// <summary>
    /// Troop IDs whose arrival objects were still present after their group was created. Entries
    /// are unique, and EndMapBattleRefresh destroys each arrival and clears the list.
    /// </summary>
    public List<long> troopArriveList;

    /// <summary>
    /// Sum of reported HP for attack troops in slots below 4. SetMainAndTotalHp adds to it,
    /// StartMapBattleRefresh zeroes it, and it drives the bar on AtkPlayerInfos[0].
    /// </summary>
    private long m_priAttackHp;//最团里的战斗力血量
    private long m_priAtkMaxHp;//最团里的最大战斗力血量
    private long m_priDefendHp;
    private long m_priDefMaxHp;
    /// <summary>
    /// Sum of reported HP over all attack troops since StartMapBattleRefresh. RemoveMapBattleBoat
    /// subtracts a removed group's current HP from it.
    /// </summary>
    private long m_totalAttackHp;//团里的总战斗力血量
    private long m_totalAtkMaxHp;//团里的总最大战斗力血量
    private long m_totalDefendHp;
    private long m_totalDefMaxHp;

    
    /// <summary>
    /// Written only by SetMapBattleDir.
    /// </summary>
    private int m_MapBattleDir;
    /// <summary>
    /// Base component on the parent, fetched in Start. Its battleID drives LateUpdate, so anything
    /// that reads it before Start runs sees null.
    /// </summary>
    private ForDemoFakeBase m_myBase;
    /// <summary>
    /// False until the first EndMapBattleRefresh of a battle. While it is false, every troop report
    /// creates a group; once true, only reports flagged isNewTroop create groups and the rest
    /// update HP. SetMapBattleDir also stops once it is set.
    /// </summary>
    public bool m_hasCreateBoats;
    /// <summary>
    /// Set by OnSpawn and cleared by OnDespawn; LateUpdate does nothing while it is false.
    /// </summary>
    private bool m_isSpawned;
    /// <summary>
    /// battleID seen on the previous LateUpdate, used to detect a battle starting, ending or
    /// switching.
    /// </summary>
    private long m_lastBattleID;
    /// <summary>
    /// Last value passed to SetAllBoatsPauseState. JudgeBoatGroupMove applies it to new groups, so
    /// groups created during a pause start paused.
    /// </summary>
    private bool m_isNeedPause;
    public Animator m_FTEBattleCamera;
    /// <summary>
    /// Direction step for the layout: SetBattlePosDir turns the slots by (m_battleDir - 1) * 90
    /// degrees about Y, so 1 means no turn. Start forces it to 1 unless m_isNeedSetDir is set, and
    /// OnDespawn resets it to 1.
    /// </summary>
    public int m_battleDir;
    /// <summary>
    /// Tower sub-type. For tower layouts outside the offline tutorial, values below 3 push both
    /// sides' slots back 2.1 units in SetBattlePosDir.
    /// </summary>
    public int m_towerType;

    public int m_isMeInThisBattle = 0;//自己是否是这场战斗的战斗部队 0 不是 1 是
    /// <summary>
    /// Starts at -1 in Awake and StartMapBattleRefresh, meaning the side is not known;
    /// CheckMeInThisBattle then stores the caller's 0 or 1.
    /// </summary>
    public int m_isAttackerMeInThisBattle;//自己在这场战斗中 ，是否是Attacker 0 不是 1 是
    public int m_posMeInThisBattle = 0;//自己在战斗队列的位置

    /// <summary>
    /// True once AtkBoatPrimaryFake has been built for the current battle. It blocks rebuilding in
    /// MapBattleCreateBoat and CheckHavePrimaryBoat, and only CleanAllBoats and Awake clear it.
    /// </summary>
    private bool m_isAtkFake = false;
    private bool m_isDefFake = false;

    /// <summary>
    /// Copy of the base's battleID, taken each LateUpdate. It is used in error logs and by
    /// UpdateFakeCastSkill.
    /// </summary>
    public double battleID;


    //bug 追踪
    //troopid
    public long errTroopID = 0;
    //playerid
    public long errPlayerID = 0;
    //兵种类型
    public int errSoliderType = 0;
    //bug中战斗的ID
    public double errBattleID = 0;


    /// <summary>
    /// Selects the tower offset rules in SetBattlePosDir. OnDespawn clears it.
    /// </summary>
    public bool m_isTower;
    /// <summary>
    /// When true, GetBattlePosInfo turns the layout by m_battleDir and Start keeps any direction
    /// already assigned. OnDespawn clears it.
    /// </summary>
    public bool m_isNeedSetDir;
    private Quaternion m_lastDir;

    // Use this for initialization
    void Start()
    {
        // The parent must carry ForDemoFakeBase. Without it, m_myBase stays null and LateUpdate,
        // GetBattleID and SetBattleID fail on the first access.
        m_myBase = transform.parent.GetComponent<ForDemoFakeBase>();
        m_lastBattleID = 0;

        errTroopID = 0;
        errPlayerID = 0;
        errSoliderType = 0;
        errBattleID = 0;
        // If m_isNeedSetDir was set before Start, the assigned direction is kept; otherwise
        // direction 1 leaves the layout unturned.
        if (!m_isNeedSetDir)
        {
		    m_battleDir = 1;
        }
    }

    /// <summary>
    /// Per-frame watcher of the parent's battleID. During a battle, a city or monster base mesh is
    /// hidden. Without a battle, the mesh is shown again and any built boats are cleaned once. Any
    /// change of ID forces one LOD update, and a change to zero cleans the boats.
    /// </summary>
    void LateUpdate()
    {
        if (!m_isSpawned)
        {
            return;
        }

        // A battleID of zero means no battle; any non-zero value counts as active.
        if ((m_myBase.battleID != 0))
        {
            if (m_myBase.mesh != null && m_myBase.mesh.activeSelf)
            {
                // Only city and monster point types have their mesh hidden while the battle boats
                // are shown; other point types keep it visible.
                if (m_myBase.GetType() == WorldMapConfig.MapPointTypeCity ||
                    (m_myBase.GetType() == WorldMapConfig.MapPointTypeMonster))
                {
                    m_myBase.mesh.SetActive(false);
                }
            }
        }
        else
        {
            if (m_myBase.mesh != null && !m_myBase.mesh.activeSelf)
            {
                if (m_myBase.GetType() == WorldMapConfig.MapPointTypeCity ||
                    (m_myBase.GetType() == WorldMapConfig.MapPointTypeMonster))
                {
                    m_myBase.mesh.SetActive(true);
                }
            }

            // The early return skips the m_lastBattleID update. On the next frame the ID still
            // differs from the last non-zero value, so TryToRefreshLodForce and CleanAllBoats run
            // once more before the ID is recorded as zero.
            if (m_hasCreateBoats)
            {
                CleanAllBoats();
                m_hasCreateBoats = false;
                return;
            }
        }

        // Covers a battle starting (0 to X), ending (X to 0) and switching (X to Y). All three
        // request one LOD refresh, and only the ending one cleans the boats.
        if (m_lastBattleID != m_myBase.battleID)
        {
            TryToRefreshLodForce();
            if (m_myBase.battleID == 0)
            {
                CleanAllBoats();
            }
        }

        // Both copies are updated only on frames that reach this point.
        m_lastBattleID = m_myBase.battleID;
        battleID = m_myBase.battleID;
    }
    
    public void CheckShowBattleRing()
    {
	    if (m_myBase == null)
	    {
		    return;
	    }
    }

    /// <summary>
    /// Call before feeding a batch of troop reports. It zeroes the eight HP sums so that
    /// SetMainAndTotalHp adds up fresh values, and it forgets which side the local player is on. In
    /// a tutorial refresh owned by this creator it returns before touching anything.
    /// </summary>
    public void StartMapBattleRefresh()
    {
		if(TutorialMgr.getInstance().inTutorialMapBattleRefresh&&
			TutorialMgr.getInstance().m_shipCreator ==this)
		{
			return ;
			//需要用教学战斗的数据。

		}
        m_totalAttackHp = 0;
        m_totalDefendHp = 0;
        m_totalAtkMaxHp = 0;
        m_totalDefMaxHp = 0;
        m_priAttackHp = 0;
        m_priAtkMaxHp = 0;
        m_priDefendHp = 0;
        m_priDefMaxHp = 0;

        m_isMeInThisBattle = 0;
        // -1 matches neither the == 1 nor the == 0 test in TryToSetCustomAvater, and it passes
        // both the != 1 and != 0 tests that decide whether other players' data may fill AtkInfo
        // and DefInfo.
        m_isAttackerMeInThisBattle = -1;
        m_posMeInThisBattle = 0;
    }

    /// <summary>
    /// Only during the new map-battle tutorial: moves the camera to the midpoint of the first
    /// attack and defend slots, starts the battle music and advances the tutorial round. The slot
    /// arrays must already be loaded.
    /// </summary>
    public void SetTutorialZoomToBattle()
    {
        if (TutorialMgr.getInstance().GetInTutorialMapBattleNew())
        {
            // Example: AttackPos[0] = (0,0,4) and DefendPos[0] = (0,0,-2) give a focus point of
            // (0,0,1).
            Vector3 mpos = (AttackPos[0] + DefendPos[0]) / 2;
            CameraUtils.Instance.MapMoveAndZoomToPos(mpos, 26.5f, false, 0.5f, 0.5f);
            SoundManager.PlayBattleBGM();
            TutorialMgr.getInstance().AddRound();
        }
    }

    /// <summary>
    /// Flags the parent's LodControlBase for a single update. If the parent has no such component,
    /// nothing happens.
    /// </summary>
    public void TryToRefreshLodForce()
    {
        LodControlBase myLod = transform.parent.GetComponent<LodControlBase> ();
        if(null != myLod)
        {
            myLod.isNeedUpdateOnce = true;
        }
    }
    
    /// <summary>
    /// Picks the display mode from camera distance. The parent's components are tried in a fixed
    /// order and the first one present wins. Above 220, the point's far icon is turned off and the
    /// battle panels are shown; at or below 220, the far icon is turned on and the panels are
    /// hidden. CastSkill also only works above 220.
    /// </summary>
    public void TryToInitBattleInfo()
    {
        MonsterPoint monsterPoint = transform.parent.GetComponent<MonsterPoint>();
        ForDemoFakeHeadQuaters headquters = transform.parent.GetComponent<ForDemoFakeHeadQuaters>();
        ForDemoFakeResources resource = transform.parent.GetComponent<ForDemoFakeResources>();
        NPCPoint npcPoint = transform.parent.GetComponent<NPCPoint>();
        ForDemoFakeBTower btower = transform.parent.GetComponent<ForDemoFakeBTower>();
        AllianceBossBattlePoint aBossPoint = transform.parent.GetComponent<AllianceBossBattlePoint>();
        AllianceEliteBossPoint aEboss = transform.parent.GetComponent<AllianceEliteBossPoint>();

        // flod is the current LOD distance value read from the camera controller; 220 is the
        // switch point used in both this method and CastSkill.
        if (CameraUtils.Instance.CameraCtr.curLodInfo.flod > 220)//当在这个距离远时，表现策略改变
        {
            if (monsterPoint != null)
            {
                monsterPoint.TryToSetFarIcon(false);
                SetPlayerInfoVisible(true);
            }
            else if (aEboss != null)
            {
                aEboss.TryToSetFarIcon(false);
                SetPlayerInfoVisible(true);
            }
            else if (headquters != null)
            {
                headquters.TryToSetFarIcon(false);
                // Headquarters, resource and tower points show the panels through CoroutineMgr
                // with both panel arrays, rather than through this class's SetPlayerInfoVisible.
                CoroutineMgr.GetInstance().SetPlayerInfoVisible(true, AtkPlayerInfos, DefPlayerInfos);
            }
            else if (resource != null)
            {
                resource.TryToSetFarIcon(false);
                CoroutineMgr.GetInstance().SetPlayerInfoVisible(true, AtkPlayerInfos, DefPlayerInfos);
            }
            else if (npcPoint != null)
            {
                npcPoint.TryToSetFarIcon(false);
                SetPlayerInfoVisible(true);
            }
            else if (btower != null)
            {
                btower.TryToSetFarIcon(false);
                CoroutineMgr.GetInstance().SetPlayerInfoVisible(true, AtkPlayerInfos, DefPlayerInfos);
            }
            else if(null != aBossPoint)
            {
                // An alliance boss point only has its far icon turned off; its panel visibility is
                // not changed here.
                aBossPoint.TryToSetFarIcon(false);
            }
        }
        else //当在这个距离近时，表现策略改变
        {
            // The near branch has no case for alliance boss or elite boss points, so for those
            // this distance changes nothing.
            if (monsterPoint != null)
            {
                monsterPoint.TryToSetFarIcon(true);
                SetPlayerInfoVisible(false);
            }
            else if (headquters)
            {
                headquters.TryToSetFarIcon(true);
                SetPlayerInfoVisible(false);
            }
            else if (resource != null)
            {
                resource.TryToSetFarIcon(true);
                SetPlayerInfoVisible(false);
            }
            else if (npcPoint != null)
            {
                npcPoint.TryToSetFarIcon(true);
                SetPlayerInfoVisible(false);
            }
            else if (btower != null)
            {
                btower.TryToSetFarIcon(true);
                SetPlayerInfoVisible(false);
            }
        }
    }

    /// <summary>
    /// Clears both side info holders before a refresh. In a tutorial refresh owned by this creator,
    /// it returns so the tutorial's data stays in place.
    /// </summary>
    public void TryToInitAtkDefInfo()
    {
		if(TutorialMgr.getInstance().inTutorialMapBattleRefresh&&
			TutorialMgr.getInstance().m_shipCreator == this)
		{
			return ;
			//需要用教学战斗的数据。
		}
        AtkInfo.reset();
        DefInfo.reset();
    }

    #region 点击一座城时 判断是否是双方的战斗

    /// <summary>
    /// Records the local player's side and slot only when the reported player is the current role.
    /// It never clears these values; StartMapBattleRefresh does. Callers pass the slot before
    /// MapBattleCreateBoat remaps pos 0, so m_posMeInThisBattle holds the reported slot.
    /// </summary>
    public void CheckMeInThisBattle(long playerId,int isattacker,  int pos)
    {

        if (RoleMgr.CurrentRole.playerID == playerId)
        {
            m_isMeInThisBattle = 1;
            m_isAttackerMeInThisBattle = isattacker;
            m_posMeInThisBattle = pos;
        }
    }
    #endregion

    #region 刷新HUD

    /// <summary>
    /// Returns at once without a layout, and logs an error naming which side's panel array is null.
    /// Apart from that log, it makes no changes.
    /// </summary>
    public void SetBattleHudInfo()
    {
        if (BattlePostion == null)
        {
            return;
        }
        if (AtkPlayerInfos == null || DefPlayerInfos == null)
        {
            Debug.LogError("SetBattleHudInfo has null :" + ( AtkPlayerInfos == null) + " :" + (DefPlayerInfos == null));
            return;
        }

        if (TutorialMgr.getInstance().IsTutorialOffLine())
        {
            return;
        }
    }

    /// <summary>
    /// Counts filled entries. Example: [a, null, b] gives 2, and an empty array gives 0. The array
    /// itself must not be null.
    /// </summary>
    public int CalPlayerNum(GameObject[] infos)
    {
        int findNum = 0;
        for (int i = 0; i < infos.Length; i++)
        {
            if (infos[i] != null)
            {
                findNum++;
            }
        }
        return findNum;
    }

    /// <summary>
    /// Only the battle that WorldMapMgr marks as currently entered refreshes its HUD and pushes
    /// avatars to Lua.
    /// </summary>
    public void TryToRefreshBattleHudInfo()
    {
        if (WorldMapMgr.getInstance().m_enterBattleNow == this)
        {
            SetBattleHudInfo();
            TryToSetCustomAvater();
        }
    }
    #endregion
    
    /// <summary>
    /// Closes a refresh batch. On the first batch of a battle, it reports the tutorial step when
    /// applicable, builds fake primaries for sides without one, sets m_hasCreateBoats (which puts
    /// later reports into update mode), and refreshes HP and LOD. On every call, it destroys the
    /// arrival troops collected during the batch.
    /// </summary>
    public void EndMapBattleRefresh()
    {
        if (!m_hasCreateBoats)
        {
			// The step message goes to Lua only in the new tutorial battle, only for the creator
			// the tutorial owns, and only when the tutorial is not offline.
			if (TutorialMgr.getInstance().GetInTutorialMapBattleNew () &&
				TutorialMgr.getInstance ().m_shipCreator == this &&
				!TutorialMgr.getInstance().IsTutorialOffLine ()){
				LuaMessageMgr.SendMessage ("CSFTESetStepOK","");
			}
            
            // This must run before m_hasCreateBoats is set, because it covers sides whose troops
            // were all in slots 4 and up and so never got a primary from MapBattleCreateBoat.
            CheckHavePrimaryBoat();
            m_hasCreateBoats = true;

            RefreshMapBattleHp();
			TryToRefreshLodForce ();
        }
        // DestroyTroopArriveByID also removes each arrival from TroopArrive, so the march objects
        // are consumed once their groups are on the field.
        for (int i = 0;i< troopArriveList.Count;i++)
        {
            DestroyTroopArriveByID(troopArriveList[i]);
        }
        troopArriveList.Clear();
    }

    /// <summary>
    /// For each side that has no fake primary yet, takes the first occupied slot and copies its
    /// boat type, level and monster flag into a freshly built fake primary and a second primary,
    /// both at the side's main position. If no slot on that side is occupied, any existing
    /// primaries on that side are destroyed and left null, and the fake flag stays false. Both
    /// boats built here are marked not true-primary; only the monster-big visibility differs.
    /// </summary>
    public void CheckHavePrimaryBoat()
    {
        if (!m_isAtkFake)
        {

            if (AtkBoatPrimaryFake)
            {
                GameObject.Destroy(AtkBoatPrimaryFake);
                AtkBoatPrimaryFake = null;
            }

            //创建一个Fake的变成真正的Boat，必须在展示之后 添加
            //创建主基地的虚假战舰
            GameObject attackPos = null;
            // Slots are scanned in index order, so the template may be a group in slot 4 or
            // higher.
            for (int i = 0; i < AttackPosObj.Length; i++)
            {
                if (AttackPosObj[i] != null)
                {
                    attackPos = AttackPosObj[i];
                    break;
                }
            }
            if (attackPos != null)
            {
                ShipGroupZoom shipGroupZoom = attackPos.GetComponent<ShipGroupZoom>();
                AtkBoatPrimaryFake = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = AtkBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = shipGroupZoom.m_boatLevel;
                createBoatPrimary.CreateBoats(shipGroupZoom.m_boatType,shipGroupZoom.m_isMonster, true,this);
                // The attack-side primaries built here widen the parent's LOD range; the
                // defend-side blocks below do not make this call.
                createBoatPrimary.ExpandLodRange(transform.parent.GetComponent<LodControlBase>());
                Transform tran1 = AtkBoatPrimaryFake.transform;
                // GetMainPos loads the layout first if it is missing.
                tran1.position = GetMainPos(true);
                tran1.rotation = AtkRotation;
                tran1.parent = this.transform;
                createBoatPrimary.SetAttack();
                createBoatPrimary.m_isTruePrimary = false;
                createBoatPrimary.TryToSetMonsterBigVisible(true);
                // Setting the flag here stops later reports from building another fake on this
                // side.
                m_isAtkFake = true;
            }

            if (AtkBoatPrimary)
            {
                GameObject.Destroy(AtkBoatPrimary);
                AtkBoatPrimary = null;
            }

            if (attackPos != null)
            {
                ShipGroupZoom shipGroupZoom = attackPos.GetComponent<ShipGroupZoom>();
                AtkBoatPrimary = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = AtkBoatPrimary.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = shipGroupZoom.m_boatLevel;


                createBoatPrimary.CreateBoats(shipGroupZoom.m_boatType, shipGroupZoom.m_isMonster, true,this);
                createBoatPrimary.ExpandLodRange(transform.parent.GetComponent<LodControlBase>());
                Transform tran1 = AtkBoatPrimary.transform;
                tran1.position = GetMainPos(true);
                tran1.rotation = AtkRotation;
                tran1.parent = this.transform;
                createBoatPrimary.SetAttack();
                createBoatPrimary.m_isTruePrimary = false;
                createBoatPrimary.TryToSetMonsterBigVisible(false);
            }
        }


        // Defend-side mirror of the block above, using DefendPosObj, DefRotation and the defend
        // main position.
        if (!m_isDefFake)
        {

            if (DefBoatPrimaryFake)
            {
                GameObject.Destroy(DefBoatPrimaryFake);
                DefBoatPrimaryFake = null;
            }

            //Def
            GameObject defendPos = null;
            for (int i = 0; i < DefendPosObj.Length; i++)
            {
                if (DefendPosObj[i] != null)
                {
                    defendPos = DefendPosObj[i];
                    break;
                }
            }

            //创建一个Fake的变成真正的Boat，必须在展示之后 添加
            //创建主基地的虚假战舰
            if (defendPos != null)
            {
                ShipGroupZoom shipGroupZoom = defendPos.GetComponent<ShipGroupZoom>();
                DefBoatPrimaryFake = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = DefBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = shipGroupZoom.m_boatLevel;
                createBoatPrimary.CreateBoats(shipGroupZoom.m_boatType,shipGroupZoom.m_isMonster, false,this);
                Transform tran1 = DefBoatPrimaryFake.transform;
                tran1.position = GetMainPos(false);
                tran1.parent = this.transform;
                tran1.rotation = DefRotation;
                createBoatPrimary.SetAttack();
                createBoatPrimary.m_isTruePrimary = false;
                createBoatPrimary.TryToSetMonsterBigVisible(true);
                m_isDefFake = true;
            }

            if (DefBoatPrimary)
            {
                GameObject.Destroy(DefBoatPrimary);
                DefBoatPrimary = null;
            }

            //创建一个Fake的变成真正的Boat，必须在展示之后 添加
            //创建主基地的虚假战舰
            if (defendPos != null)
            {
                ShipGroupZoom shipGroupZoom = defendPos.GetComponent<ShipGroupZoom>();
                DefBoatPrimary = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = DefBoatPrimary.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = shipGroupZoom.m_boatLevel;
                createBoatPrimary.CreateBoats(shipGroupZoom.m_boatType, shipGroupZoom.m_isMonster, false,this);
                Transform tran1 = DefBoatPrimary.transform;
                tran1.position = GetMainPos(false);
                tran1.parent = this.transform;
                tran1.rotation = DefRotation;
                createBoatPrimary.SetAttack();
                createBoatPrimary.m_isTruePrimary = false;
                createBoatPrimary.TryToSetMonsterBigVisible(false);
            }
        }
    }
    
    /// <summary>
    /// Runs once per instance. It clears slot data and flags and allocates the four lists, which
    /// are never reallocated afterwards; CleanAllBoats and DestroyAllTroopArrive only empty them.
    /// </summary>
    void Awake()
    {
        AttackPos = null;
        DefendPos = null;
        atkTran = null;
        defTran = null;
        AtkRotation = Quaternion.Euler(Vector3.zero);
        DefRotation = Quaternion.Euler(Vector3.zero);
        m_hasCreateBoats = false;
        m_isSpawned = false;
        m_isMeInThisBattle = 0;
        // -1 means the local player's side is not known yet; see m_isAttackerMeInThisBattle.
        m_isAttackerMeInThisBattle = -1;
        m_posMeInThisBattle = 0;
        m_isAtkFake = false;
        m_isDefFake = false;
        errTroopID = 0;
        errPlayerID = 0;
        errSoliderType = 0;
        errBattleID = 0;
        AttackList = new List<GameObject>();
        DefendList = new List<GameObject>();
        TroopArrive = new List<GameObject>();
        troopArriveList = new List<long>();
    }

    /// <summary>
    /// Registers this creator with WorldMapMgr's map battles and enables LateUpdate. Clearing
    /// m_hasCreateBoats makes the next report batch create groups.
    /// </summary>
    public void OnSpawn()
    {
        WorldMapMgr.getInstance().AddToMapBattle(this);
        m_hasCreateBoats = false;
        m_isSpawned = true;
    }

    /// <summary>
    /// Stops the battle music and clears WorldMapMgr's current-battle pointer. During the new
    /// map-battle tutorial, it leaves both alone.
    /// </summary>
    public void QuitBattleForce()
    {
        if (TutorialMgr.getInstance().GetInTutorialMapBattleNew())
        {
            return;
        }
        SoundManager.StopBattleBGM();
        WorldMapMgr.getInstance().m_enterBattleNow = null;
    }

    /// <summary>
    /// Returns the instance to a blank state for pooling. It unregisters, removes arrival troops,
    /// cleans boats, resets direction, tower and spawn flags, and releases WorldMapMgr's
    /// headquarters pointer if it points here.
    /// </summary>
    public void OnDespawn()
    {
        WorldMapMgr.getInstance().RemoveFromMapBattle(this);
        DestroyAllTroopArrive();

		// ResetBattlePosDir runs while the slot arrays still exist; CleanAllBoats, called next,
		// nulls them.
		if (m_isNeedSetDir)
		{
            ResetBattlePosDir();
		}

        CleanAllBoats();
        m_battleDir = 1;
        m_hasCreateBoats = false;
        m_isSpawned = false;
        // Zero matches the no-battle ID, so a reused instance starts a new battle without a
        // spurious ID change.
        m_lastBattleID = 0;
		m_isNeedSetDir = false;
		m_isTower = false;
		m_towerType = 0;
        
        if (WorldMapMgr.getInstance().headquater == this)
        {
            WorldMapMgr.getInstance().headquater = null;
        }
    }

    public bool isSpawn()
    {
        return m_isSpawned;
    }

    /// <summary>
    /// Despawns the layout, nulls every slot array through ResetBattlePosInfo, destroys all groups
    /// and primary boats, and clears the fake flags and error fields. Afterwards BattlePostion is
    /// null, so the next report or SetBattleID reloads the layout. The primary fields are not set
    /// to null, but Unity's equality makes destroyed objects compare equal to null, so the later
    /// checks on them still work.
    /// </summary>
    private void CleanAllBoats()
    {
        PoolManager.Despawn(BattlePostion);
        ResetBattlePosInfo();
        foreach (UnityEngine.GameObject element in AttackList)
        {
            Destroy(element);
        }
        AttackList.Clear();

        foreach (UnityEngine.GameObject element in DefendList)
        {
            Destroy(element);
        }
        DefendList.Clear();

        
        Destroy(AtkBoatPrimary);
        Destroy(DefBoatPrimary);
        Destroy(AtkBoatPrimaryFake);
        Destroy(DefBoatPrimaryFake);

        m_isAtkFake = false;
        m_isDefFake = false;
        errTroopID = 0;
        errPlayerID = 0;
        errSoliderType = 0;
        errBattleID = 0;
    }

    /// <summary>
    /// Same unregistration as OnDespawn, for instances that are destroyed instead of despawned.
    /// </summary>
    public void OnDestroy()
    {
        WorldMapMgr.getInstance().RemoveFromMapBattle(this);
        if (WorldMapMgr.getInstance().headquater == this)
        {
            WorldMapMgr.getInstance().headquater = null;
        }
    }

    /// <summary>
    /// Ignored once boats exist. With tempX and tempY both 0, the first branch is taken and
    /// m_MapBattleDir becomes 1.
    /// </summary>
    public void SetMapBattleDir(int startBattlePos)
    {
        if (m_hasCreateBoats)
        {
            return;
        }

        int tempY = 0;
        int tempX = 0;
        if (tempX >= 0)
        {
            if (tempY >= 0)
            {
                m_MapBattleDir = 1;
            }
            else
            {
                m_MapBattleDir = 0;
            }
        }
        else if (tempY >= 0)
        {
            m_MapBattleDir = 2;
        }
        else
        {
            m_MapBattleDir = 3;
        }
    }

    public void CreateBoatsTest()
    {
    }

    #region 创建船
    // 主阵地船
    public void JudgeBoatPrimaryMove(GameObject troopArrive, GameObject BoatPrimary, bool isattacker, bool ismonster, bool isStart)
    {
        MarchPos marchPos = null;
        if (troopArrive != null)
        {
            Transform troop = troopArrive.transform.FindChild("Troop(Clone)");
            if (troop != null)
            {
                Transform march = troop.FindChild("March(Clone)");
                if (march != null)
                {
                    marchPos = march.GetComponent<MarchPos>();
                }
            }
        }
        BattleCreateBoatPrimary createBoatPrimary = BoatPrimary.GetComponent<BattleCreateBoatPrimary>();
        // Returning here also skips the halo and panel position update at the end.
        if (createBoatPrimary == null)
        {
            return;
        }

        if (marchPos == null)
        {
            //是进入战斗的第一帧或者是作为攻击方
            if (isStart || isattacker)
            {
                //都在各自阵地攻击
                if (isattacker)
                {
                    BoatPrimary.transform.rotation = AtkRotation;
                }
                else
                {
                    BoatPrimary.transform.rotation = DefRotation;
                }
                createBoatPrimary.SetAttack();

                if (isattacker)
                    createBoatPrimary.InitPrimaryDir(AtkRotation.eulerAngles.y);
                else
                    createBoatPrimary.InitPrimaryDir(DefRotation.eulerAngles.y);
            }
            else
            {
                //攻击方回来
                //从某个方向来
                //停在主阵地
                if (!ismonster)//是玩家就特殊处理，是Npc 就使用idle
                {
                    BoatPrimary.transform.position = defPosReinforce;
                    BoatPrimary.transform.rotation = DefRotation;
                    createBoatPrimary.SetGoTarget(BoatPrimary.transform, GetMainPos(false));
                }
                else
                {
                    if (isattacker)
                    {
                        BoatPrimary.transform.rotation = AtkRotation;
                    }
                    else
                    {
                        BoatPrimary.transform.position = defPosReinforce;
                        BoatPrimary.transform.rotation = DefRotation;
                        createBoatPrimary.SetGoTarget(BoatPrimary.transform, GetMainPos(false));
                    }
                    createBoatPrimary.SetAttack();
                }
            }
        }
        else
        {
            if (isattacker)
            {
                if (!TutorialMgr.getInstance().GetInTutorialMapBattleNew())
                {
                    //增援过来中
                    //需要从增援处 开始走
                    BoatPrimary.transform.position = marchPos.getPrimaryPos();
                    BoatPrimary.transform.rotation = marchPos.m_marchPos[0].rotation;
                    createBoatPrimary.SetGoTarget(BoatPrimary.transform, GetMainPos(true));
                }else
                {
                    BoatPrimary.transform.rotation = AtkRotation;
                    createBoatPrimary.SetAttack();
                }
            }
            else
            {
                if (!ismonster)//是玩家就特殊处理，是Npc 就使用idle
                {
                    BoatPrimary.transform.position = defPosReinforce;
                    BoatPrimary.transform.rotation = DefRotation;
                    createBoatPrimary.SetGoTarget(BoatPrimary.transform, GetMainPos(false));
                }
                else
                {
                    BoatPrimary.transform.position = defPosReinforce;
                    BoatPrimary.transform.rotation = DefRotation;
                    createBoatPrimary.SetGoTarget(BoatPrimary.transform, GetMainPos(false));
                    createBoatPrimary.SetAttack();
                }
            }
        }
        
        // Runs after every branch so the halo and panel anchors follow the boat's new position.
        createBoatPrimary.UpdateHaloAndPlayerInfoPos();
    }

    //自己的小分队
    public void JudgeBoatGroupMove(GameObject troopArrive, long troopid, GameObject boatGroup, Transform targetTrans,int soldierIndex, bool isattacker,bool ismonster,  bool isStart, bool isNewTroop, bool forTuto = false)
    {
        MarchPos marchPos = null;
        if (troopArrive != null)
        {
            Transform troop = troopArrive.transform.FindChild("Troop(Clone)");
            if (troop != null)
            {
                Transform march = troop.FindChild("March(Clone)");
                if (march != null)
                {
                    marchPos = march.GetComponent<MarchPos>();
                }
            }
        }

        //先判断是否有增援路径
        //1.1 有增援路径：
        //1.1.1 新部队 出现点为 自己的出发地
        //1.1.2 老部队 出现点为 自己的位置
        //1.2 没增援路径：
        //1.2.1 攻击方：直接在自己阵地攻击
        //1.2.2 被攻击方 停在主阵地，用不用表现是老部队，不确定，在主体那边判断

        if (marchPos == null)
        {
            if (isNewTroop)
            {
                if (isattacker)
                {
                    if (TutorialMgr.getInstance().GetInTutorialMapBattleNew())
                    {
                        // In the new tutorial, a new attacker skips the reinforce approach and
                        // attacks where MapBattleCreateBoat placed it.
                        boatGroup.GetComponent<ShipGroupZoom> ().StartAttack();
                    }
                    else
                    {
                        boatGroup.transform.position = atkPosReinforce;
                        boatGroup.transform.rotation = AtkRotation;
                        boatGroup.GetComponent<ShipGroupZoom>().SetShipWorldPos();
                        boatGroup.GetComponent<ShipGroupZoom>().SetMoveToTarget(targetTrans, false);
                        // Applies m_isNeedPause so a group created while the battle is paused also
                        // starts paused.
                        boatGroup.GetComponent<ShipGroupZoom>().SetMoveAttackPauseState(m_isNeedPause);
                    }
                }
                else
                {
                    boatGroup.transform.position = defPosReinforce;
                    boatGroup.transform.rotation = DefRotation;
					if (TutorialMgr.getInstance().GetInTutorialMapBattleNew())
					{
						// In the tutorial, the defender starts 0.8 units behind its slot along the
						// slot's forward axis. Example: slot at (10,0,5) facing (0,0,1) gives a
						// start point of (10,0,4.2).
						Vector3 pos = targetTrans.position;
                    	boatGroup.transform.position = pos+targetTrans.forward*-0.8f;
					}

                    boatGroup.GetComponent<ShipGroupZoom>().SetShipWorldPos();
                    boatGroup.GetComponent<ShipGroupZoom>().SetMoveToTarget(targetTrans, false);
                    boatGroup.GetComponent<ShipGroupZoom>().SetMoveAttackPauseState(m_isNeedPause);
                }
            }
            else
            {
                if (isStart || isattacker)
                {
                    boatGroup.GetComponent<ShipGroupZoom>().StartAttack();
                }
                else
                {
                    //如果是玩家
                    //停在主阵地，用不用表现是老部队，不确定，在主体那边判断
                    if (!ismonster)//是玩家就特殊处理，是Npc 就使用idle
                    {
                        boatGroup.GetComponent<ShipGroupZoom>().StartAttack();
                    }
                    else
                    {
                        boatGroup.GetComponent<ShipGroupZoom>().StartAttack();
                    }
                }
            }
        }
        else
        {
            if (isattacker)
            {
				if(!TutorialMgr.getInstance().GetInTutorialMapBattleNew())
				{
                	// soldierIndex indexes the march slots, so the march must have more entries
                	// than the boat type index passed in.
                	boatGroup.transform.position = marchPos.m_marchPos[soldierIndex].position;
                	boatGroup.transform.rotation = marchPos.m_marchPos[soldierIndex].rotation;
                	boatGroup.GetComponent<ShipGroupZoom>().SetShipWorldPos();
                	boatGroup.GetComponent<ShipGroupZoom>().SetMoveToTarget(targetTrans, true);
				}else
				{
					boatGroup.GetComponent<ShipGroupZoom>().StartAttack();
				}


                if (isNewTroop)
                {
                    // The arrival object for this troop is removed now. MapBattleCreateBoat's
                    // later lookup then finds nothing, so the troop is not queued in
                    // troopArriveList.
                    DestroyTroopArriveByID(troopid);
                }
            }
            else

            {

                if (!ismonster)//是玩家就特殊处理，是NPC就是idle
                {
                    boatGroup.GetComponent<ShipGroupZoom>().StartAttack();
                    if (isNewTroop)
                    {
                        DestroyTroopArriveByID(troopid);
                    }
                }
                else
                {
                    boatGroup.GetComponent<ShipGroupZoom>().StartAttack();
                }
            }
        }

    }

    /// <summary>
    /// Adds one troop's HP to its side's total. If the slot is below 4, it also adds to the primary
    /// sum shown on the shared panel. Callers pass the slot after pos 0 has been remapped. Example:
    /// attack troops 300/500 in slot 1 and 200/400 in slot 6 give totals of 500/900 and primary
    /// sums of 300/500.
    /// </summary>
    public void SetMainAndTotalHp(long hp, long maxhp, bool isattacker, int pos)
    {
        if (isattacker)
        {
            m_totalAttackHp += hp;
            m_totalAtkMaxHp += maxhp;
        }
        else
        {
            m_totalDefendHp += hp;
            m_totalDefMaxHp += maxhp;
        }

        if (pos < 4)
        {
            if (isattacker)
            {
                m_priAttackHp += hp;
                m_priAtkMaxHp += maxhp;
            }
            else
            {
                m_priDefendHp += hp;
                m_priDefMaxHp += maxhp;
            }
        }
    }

    /// <summary>
    /// Handles one troop report. It cleans up the HP values, loads the layout if needed, and hands
    /// the report to the tutorial when it owns this battle. It then decodes the boat type and
    /// either creates and places a group (first batch or new troop) or updates an existing group's
    /// HP. Slots below 4 share one primary boat, halo and panel per side, fed by the primary sums;
    /// slots 4 and up get a half-size halo and a panel of their own. Last, AtkInfo or DefInfo is
    /// filled.
    /// </summary>
    public void MapBattleCreateBoat(long troopid, int soldiertype, int pos, long hp, long maxhp, int isattacker, int ismonster, bool isNewTroop,
        bool isStart, string troopname, int unionicon, string playerHead, long playerid, long unionid, int troopnum, int primaryIndex, int isCritical = 0, long heroID = 0, int maxLevel = 1, int primaryLevel = 1,
        int rallyIndex = 0,int specialFx = 0)
    {
        //不可能发生的情况
        if (maxhp == 0)
        {
			// The error fields keep the identity of the last troop reported with zero max HP.
			errPlayerID=playerid;
			errTroopID=troopid;
			errSoliderType=soldiertype;
			errBattleID=battleID;
            Debug.LogError("Error battle troop info : maxhp = 0  battleid: "+errBattleID+ " playerid: "+errPlayerID+" troopid : "+errTroopID);
            // Example: hp 50 with maxhp 0 becomes hp 0 with maxhp 1, logged twice, so later
            // hp/maxhp ratios see 0/1 instead of a zero divisor.
            maxhp = 1;
            if (hp != 0)
            {
                Debug.LogError("Error battle troop info : maxhp = 0 hp = " + hp);
                hp = 0;
            }
        }

        // Clamps overfull HP. Example: hp 700 with maxhp 500 becomes 500.
        if (maxhp < hp)
        {
            Debug.LogError("Error battle troop info : maxhp < hp: maxhp = "+maxhp+" hp = "+hp);
            hp = maxhp;
        }
        // The slot arrays and transforms come from the layout, so it must be loaded before any
        // slot is indexed.
        if (BattlePostion == null)
        {
            GetBattlePosInfo();
        }

        bool isreplace = false;
        GameObject troopArrive = null;
        // In a tutorial refresh owned by this creator while online, the report only feeds the
        // tutorial battle map. Nothing is built, and no accumulator or panel changes.
        if (TutorialMgr.getInstance().inTutorialMapBattleRefresh &&
			TutorialMgr.getInstance().m_shipCreator == this&&
			!TutorialMgr.getInstance().IsTutorialOffLine())
        {
            TutorialMgr.getInstance().m_battleMap.InitBattleData(isattacker == 1, troopid, isStart, troopname
                , unionicon, playerHead, playerid, unionid, troopnum, primaryIndex);
            return;
        }

        
        // Runs before the pos 0 remap below, so the stored slot is the reported one.
        CheckMeInThisBattle(playerid, isattacker,pos);
        // Boat type index from the thousands digit minus one. Example: soldiertype 23105 gives
        // 23105 / 1000 = 23, then 23 % 10 = 3, then 3 - 1 = 2.
        int boatIndex = (soldiertype / 1000) % 10 - 1; //型号的第几位表LEVEL
        // A reported slot of 0 marks the main army. It is replaced by the boat type index so that
        // type 0 to 3 land in slots 0 to 3, and type 4 folds back to slot 0. Example: a type index
        // of 2 goes to slot 2.
        if (pos == 0)
        {
            pos = boatIndex; //主力军就直接传小队的类型
            if (boatIndex == 4)
                pos = 0;
        }

        GameObject boatGroup = null;
        // Create mode: before the first batch ends, or for any troop flagged new. In both cases a
        // zero-HP troop is dropped before anything is counted.
        if (!m_hasCreateBoats || isNewTroop)
        {
            if (hp == 0)
            {
                return; //如果是老部队，血量为0，直接无视吧。
            }

            if (isattacker == 1)
            {
                boatGroup = UVAnimConfig.getBattleBoatGroupByBoatType((UVAnimBoatType)boatIndex, (ismonster == 1), UVAnimUseType.Normal);
            }
            else
            {
                if (boatGroup == null)
                {
                    boatGroup = UVAnimConfig.getBattleBoatGroupByBoatType((UVAnimBoatType)boatIndex, (ismonster == 1), UVAnimUseType.Normal);
                }
                else
                {
                    isreplace = true;
                }
            }

            // Configures the group: monster flag, boat level from maxLevel, visible boat count
            // from the HP ratio and troop count, then the HP values.
            ShipGroupZoom shipGroupStatus = boatGroup.GetComponent<ShipGroupZoom>();
			shipGroupStatus.m_isMonster = (ismonster == 1);
            ShipGroupCombatComponent shipGroupCombat = boatGroup.GetComponent<ShipGroupCombatComponent>();
            if (isreplace)
            {
                shipGroupStatus.DestroyBoats();
            }
            shipGroupStatus.m_boatLevel = maxLevel;
            shipGroupStatus.CreateBoatsByHpPer(hp, maxhp, troopnum);
            shipGroupStatus.RefreshFlot();
            shipGroupCombat.setHP(hp, maxhp, isCritical);


            Transform trantemp = null;
            if (isattacker == 1)
            {
                // atkTran is set to the slot's position and rotation and serves as this group's
                // move target.
                trantemp = atkTran;
                SetMainAndTotalHp(hp, maxhp, isattacker == 1, pos);
                trantemp.position = AttackPos[pos];
                trantemp.rotation = AtkRotation;

                AttackList.Add(boatGroup);
                // A slot already in use has its old group destroyed and dropped from AttackList,
                // and its halo and panel references cleared. The slots-4-and-up block then
                // rebuilds them. Setting isreplace here also skips the placement block below.
                if (AttackPosObj[pos] != null)
                {
                    AttackList.Remove(AttackPosObj[pos]);
                    GameObject.Destroy(AttackPosObj[pos]);

                    AtkHalos[pos] = null;
                    AtkPlayerInfos[pos] = null;
                    isreplace = true;
                    Debug.LogWarning("Create Atk boat pos is not empty");
                }
                AttackPosObj[pos] = boatGroup;
            }
            else
            {
                trantemp = defTran;
                SetMainAndTotalHp(hp, maxhp, isattacker == 1, pos);
                trantemp.position = DefendPos[pos];
                trantemp.rotation = DefRotation;
                DefendList.Add(boatGroup);

                // Defend-side handling of an occupied slot: the old group is destroyed and its
                // halo and panel references cleared.
                if (DefendPosObj[pos] != null)
                {
                    DefendList.Remove(DefendPosObj[pos]);
                    GameObject.Destroy(DefendPosObj[pos]);
                    DefHalos[pos] = null;
                    DefPlayerInfos[pos] = null;
                    Debug.LogWarning("Create def boat pos is not empty");
                }
                DefendPosObj[pos] = boatGroup;
            }

            // The arrival is looked up before moving, so JudgeBoatGroupMove can start a new troop
            // on its march path.
            troopArrive = FindTroopArriveByID(troopid);


            if (!isreplace)
            {
                // A new group starts on its slot and becomes a child of this object, so
                // CleanAllBoats and pooling affect it along with the creator.
                boatGroup.transform.position = trantemp.position;
                boatGroup.transform.rotation = trantemp.rotation;
                boatGroup.transform.parent = transform;
            }


            // The boats' initial heading is the Y angle of the group's current rotation.
            shipGroupStatus.InitAllBoatsDir(boatGroup.transform.rotation.eulerAngles.y);

            shipGroupCombat.shipCreatorMap = this;
            shipGroupStatus.SetShootBaseMap(this, isattacker == 1, ismonster == 1,specialFx);
            shipGroupCombat.m_troopID = troopid;


            JudgeBoatGroupMove(troopArrive, troopid, boatGroup, trantemp, boatIndex, isattacker == 1, ismonster == 1, isStart, isNewTroop, isreplace);

            // The arrival is searched again because JudgeBoatGroupMove may have destroyed it. If
            // it still exists, its troop ID is queued once for EndMapBattleRefresh.
            troopArrive = FindTroopArriveByID(troopid);
            if (troopArrive != null)
            {
                bool exist = false;
                // Full scan so that repeated reports of the same troop do not queue its ID twice.
                for (int i = 0; i < troopArriveList.Count; i++)
                {
                    if (troopid == troopArriveList[i])
                    {
                        exist = true;
                    }
                }
                if (!exist)
                {
                    troopArriveList.Add(troopid);
                }
            }
        }
        else
        {
            // Update mode: the slot must hold a group with the same troop ID, otherwise the report
            // is dropped. This keeps a late report from writing HP into a group that has since
            // replaced the troop in that slot.
            bool isAtk = (isattacker == 1);
            boatGroup = null;
            if (isAtk)
            {
                boatGroup = AttackPosObj[pos];
                if (boatGroup == null)
                {
                    return;
                }
                ShipGroupCombatComponent com = boatGroup.GetComponent<ShipGroupCombatComponent>();
                long troopIDTemp = com.getTroopID();
                if (troopIDTemp != troopid)
                {
                    return;
                }
                SetMainAndTotalHp(hp, maxhp, isattacker == 1, pos);
                boatGroup.GetComponent<ShipGroupCombatComponent>().setHP(hp, maxhp, isCritical);
                // After new HP is set, the group re-checks its attack state.
                boatGroup.GetComponent<ShipGroupZoom>().JudgeAttack();
            }
            else
            {
                boatGroup = DefendPosObj[pos];
                if (boatGroup == null)
                {
                    return;
                }
                ShipGroupCombatComponent com = boatGroup.GetComponent<ShipGroupCombatComponent>();
                long troopIDTemp = com.getTroopID();
                if (troopIDTemp != troopid)
                {
                    return;
                }

                SetMainAndTotalHp(hp, maxhp, isattacker == 1, pos);
                boatGroup.GetComponent<ShipGroupCombatComponent>().setHP(hp, maxhp, isCritical);
                boatGroup.GetComponent<ShipGroupZoom>().JudgeAttack();
            }
        }


        //如果一个是Pos小于4的 每队造一个halo
        if (pos < 4)
        {
            Vector3 offPos = Vector3.zero;
            Vector3 playerInfooffPos = Vector3.zero;
            GameObject halo = null;

            offPos = Vector3.zero;
            if (isattacker == 1)
            {
                // Panel offsets along X differ by side (0.35 attack, 0.4 defend), each raised 0.1
                // above the primary's anchor.
                playerInfooffPos = Vector3.right * 0.35f;
            }
            else
            {
                playerInfooffPos = Vector3.right * 0.4f;
            }

            if (isattacker == 1 && AtkHalos[0] == null)
            {

                // A primary left by CheckHavePrimaryBoat or an earlier build is destroyed first,
                // so only one true primary exists per side.
                if (AtkBoatPrimary)
                {
                    GameObject.Destroy(AtkBoatPrimary);
                    AtkBoatPrimary = null;
                }

                AtkBoatPrimary = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = AtkBoatPrimary.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = primaryLevel;
                // primaryIndex is 1-based here. Example: a value of 3 selects boat type 2.
                createBoatPrimary.CreateBoats((UVAnimBoatType)(primaryIndex - 1), (ismonster == 1), isattacker == 1, this);
                createBoatPrimary.ExpandLodRange(transform.parent.GetComponent<LodControlBase>());
                AtkBoatPrimary.transform.position = GetMainPos(true);
                AtkBoatPrimary.transform.parent = this.transform;
                // The attack side always passes false for monster, so its primary follows the
                // player rules in JudgeBoatPrimaryMove.
                JudgeBoatPrimaryMove(troopArrive, AtkBoatPrimary, true, false, isStart);
                createBoatPrimary.m_isTruePrimary = true;

                createBoatPrimary.TryToSetMonsterBigVisible(false);

                //光环
                halo = BattleConfig.getMarchHalo(true);
                Transform halotran = halo.transform;
                // Full-size halo (1.6) set 0.05 above its anchor's height. HaloPosUpdate keeps the
                // same offset as the primary moves; defenders use 0.1.
                halotran.localScale = Vector3.one * 1.6f;
                halotran.rotation = AtkRotation;
                halotran.position = GameUtils.GetVector3AssinHeight(createBoatPrimary.m_HaloParent.position, 0.05f) + offPos;
                halotran.parent = AtkBoatPrimary.transform;
                createBoatPrimary.m_HaloParent.GetComponent<HaloPosUpdate>().m_haloTrans = halo.transform;
                createBoatPrimary.m_HaloParent.GetComponent<HaloPosUpdate>().m_off = offPos + Vector3.up * 0.05f;

                // The halo controller is attached to the group whose report triggered the build,
                // with the rally number and skill particle on unless the tutorial is offline.
                ShipGroupZoom shipGroupStatus = boatGroup.GetComponent<ShipGroupZoom>();
                shipGroupStatus.haloControl = halo.GetComponent<BattleHaloShowControl>();
                shipGroupStatus.haloControl.SetRallyNum(rallyIndex);
                
                if(!TutorialMgr.getInstance().IsTutorialOffLine())
                {
                    shipGroupStatus.haloControl.SetCastSkillParticle(true);
                }

                // A non-null AtkHalos[0] stops later main-army reports from rebuilding the
                // primary, halo and panel.
                AtkHalos[0] = halo;

                TryToInitBattleInfo();
                //战场信息-> team Base 信息
                GameObject bInfo =  BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoTemplate();
                BattlePlayerInfoTemplate playerInfo = bInfo.GetComponent<BattlePlayerInfoTemplate>();
                GameObject batterPlayerInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoObj();

	            if (playerInfo != null)
	            {
		            SetBattlePlayerInfo(playerInfo, batterPlayerInfo,
                        playerHead, troopname, playerid, unionid, unionicon, true);
	            }

	            BattlePlayerInfoMgr.GetInstance().SetBattlePlayerInfoTexture(batterPlayerInfo);

                batterPlayerInfo.transform.parent = createBoatPrimary.m_PlayerInfoParent;
                createBoatPrimary.m_PlayerInfoParent.GetComponent<PlayerInfoUpdate>().m_playerInfoTrans = batterPlayerInfo.transform;
                createBoatPrimary.m_PlayerInfoParent.GetComponent<PlayerInfoUpdate>().m_off = playerInfooffPos + Vector3.up * 0.1f;

                AtkPlayerInfos[0] = batterPlayerInfo;
                TryToRefreshLodForce();

            }
            else if (isattacker == 0 && DefHalos[0] == null)
            {

                if (DefBoatPrimary)
                {
                    GameObject.Destroy(DefBoatPrimary);
                    DefBoatPrimary = null;
                }

                DefBoatPrimary = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = DefBoatPrimary.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = primaryLevel;
                createBoatPrimary.CreateBoats((UVAnimBoatType)(primaryIndex - 1), (ismonster == 1), isattacker == 1, this);
                DefBoatPrimary.transform.position = GetMainPos(false);
                DefBoatPrimary.transform.parent = this.transform;
                JudgeBoatPrimaryMove(troopArrive, DefBoatPrimary, false, (ismonster == 1), isStart);

                createBoatPrimary.m_isTruePrimary = true;
			    createBoatPrimary.TryToSetMonsterBigVisible(false);

                //光环
                
                halo = BattleConfig.getMarchHalo(false);
                Transform halotran = halo.transform;
                halotran.localScale = Vector3.one * 1.6f;
                halotran.rotation = DefRotation;
                halotran.position = GameUtils.GetVector3AssinHeight(createBoatPrimary.m_HaloParent.position, 0.1f) + offPos;
                halotran.parent = DefBoatPrimary.transform;
                createBoatPrimary.m_HaloParent.GetComponent<HaloPosUpdate>().m_haloTrans = halo.transform;
                createBoatPrimary.m_HaloParent.GetComponent<HaloPosUpdate>().m_off = offPos + Vector3.up * 0.1f;

                ShipGroupZoom shipGroupStatus = boatGroup.GetComponent<ShipGroupZoom>();
                shipGroupStatus.haloControl = halo.GetComponent<BattleHaloShowControl>();
                shipGroupStatus.haloControl.SetRallyNum(rallyIndex);
                if (!TutorialMgr.getInstance().IsTutorialOffLine())
                {
                    shipGroupStatus.haloControl.SetCastSkillParticle(true);
                }

                DefHalos[0] = halo;
                TryToInitBattleInfo();
                GameObject bInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoTemplate();
                BattlePlayerInfoTemplate playerInfo = bInfo.GetComponent<BattlePlayerInfoTemplate>();
                GameObject batterPlayerInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoObj();

			    if (playerInfo != null)
			    {
				    SetBattlePlayerInfo(playerInfo, batterPlayerInfo,
                        playerHead, troopname, playerid, unionid, unionicon, false);
			    }

			    BattlePlayerInfoMgr.GetInstance().SetBattlePlayerInfoTexture(batterPlayerInfo);

                batterPlayerInfo.transform.parent = createBoatPrimary.m_PlayerInfoParent;
                createBoatPrimary.m_PlayerInfoParent.GetComponent<PlayerInfoUpdate>().m_playerInfoTrans = batterPlayerInfo.transform;
                createBoatPrimary.m_PlayerInfoParent.GetComponent<PlayerInfoUpdate>().m_off = playerInfooffPos + Vector3.up * 0.1f;

                DefPlayerInfos[0] = batterPlayerInfo;
                TryToRefreshLodForce();

            }


            // The shared bar shows the side's primary sums, including this troop. The last
            // argument is true only before the first batch ends. Example: main troops 300/500 then
            // 200/400 leave the bar at 500/900.
            if (isattacker == 1 && AtkPlayerInfos[0] != null)
            {
                ((BattlePlayerInfo)AtkPlayerInfos[0].GetComponent<BattlePlayerInfo>()).playerHPBar.GetComponent<HpBarComponent>().setHP(m_priAttackHp, m_priAtkMaxHp, !m_hasCreateBoats);
            }
            else if (isattacker != 1 && DefPlayerInfos[0] != null)
            {
                ((BattlePlayerInfo)DefPlayerInfos[0].GetComponent<BattlePlayerInfo>()).playerHPBar.GetComponent<HpBarComponent>().setHP(m_priDefendHp, m_priDefMaxHp, !m_hasCreateBoats);
            }



            if (isattacker == 1)
            {

                // The local player's own troop always takes over AtkInfo. Other troops fill it
                // only when the shared panel exists and the local player is not a known attacker;
                // with -1 that test passes, so the last such report wins.
                if (RoleMgr.CurrentRole.playerID == playerid) //这个意思是当自己出兵的时候显示
                {
                    AtkInfo.isattacker = isattacker;
                    AtkInfo.ismonster = ismonster;
                    AtkInfo.playerHead = playerHead;
                    AtkInfo.unionicon = unionicon;
                    AtkInfo.heroID = heroID;
                    AtkInfo.troopname = troopname;
                    AtkInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
                }
                else if (AtkPlayerInfos[0] != null && m_isAttackerMeInThisBattle != 1) //当自己不是部队的时候显示
                {
                    AtkInfo.isattacker = isattacker;
                    AtkInfo.ismonster = ismonster;
                    AtkInfo.playerHead = playerHead;
                    AtkInfo.unionicon = unionicon;
                    AtkInfo.heroID = heroID;
                    AtkInfo.troopname = troopname;
                    AtkInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
                }
            }
            else
            {
                // Defend-side rules: the own troop always fills DefInfo; others fill it while the
                // shared panel exists and the local player is not a known defender.
                if (RoleMgr.CurrentRole.playerID == playerid)
                {
                    DefInfo.isattacker = isattacker;
                    DefInfo.ismonster = ismonster;
                    DefInfo.playerHead = playerHead;
                    DefInfo.unionicon = unionicon;
                    DefInfo.heroID = heroID;
                    DefInfo.troopname = troopname;
                    DefInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
                }
                else if (DefPlayerInfos[0] != null && m_isAttackerMeInThisBattle != 0)
                {
                    DefInfo.isattacker = isattacker;
                    DefInfo.ismonster = ismonster;
                    DefInfo.playerHead = playerHead;
                    DefInfo.unionicon = unionicon;
                    DefInfo.heroID = heroID;
                    DefInfo.troopname = troopname;
                    DefInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
                }
            }

            // The fake is built at most once per side per battle, from the primary type and level
            // of the report that triggered it.
            if (isattacker == 1 && !m_isAtkFake)
            {
                if (AtkBoatPrimaryFake)
                {
                    GameObject.Destroy(AtkBoatPrimaryFake);
                    AtkBoatPrimaryFake = null;
                }

                //创建一个Fake的变成真正的Boat，必须在展示之后 添加
                //创建主基地的虚假战舰
                AtkBoatPrimaryFake = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = AtkBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = primaryLevel;
                createBoatPrimary.CreateBoats((UVAnimBoatType)(primaryIndex - 1), (ismonster == 1), isattacker == 1, this);
                createBoatPrimary.ExpandLodRange(transform.parent.GetComponent<LodControlBase>());
                Transform tran1 = AtkBoatPrimaryFake.transform;
                tran1.position = GetMainPos(true);
                tran1.rotation = AtkRotation;
                tran1.parent = this.transform;
                createBoatPrimary.SetAttack();
                createBoatPrimary.m_isTruePrimary = false;
                createBoatPrimary.TryToSetMonsterBigVisible(true);
                m_isAtkFake = true;
            }
            else if (isattacker == 0 && !m_isDefFake)
            {

                if (DefBoatPrimaryFake)
                {
                    GameObject.Destroy(DefBoatPrimaryFake);
                    DefBoatPrimaryFake = null;
                }


                //创建一个Fake的变成真正的Boat，必须在展示之后 添加
                //创建主基地的虚假战舰
                DefBoatPrimaryFake = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = DefBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = primaryLevel;
                createBoatPrimary.CreateBoats((UVAnimBoatType)(primaryIndex - 1), (ismonster == 1), isattacker == 1, this);
                Transform tran1 = DefBoatPrimaryFake.transform;
                tran1.position = GetMainPos(false);
                tran1.parent = this.transform;
                tran1.rotation = DefRotation;
                createBoatPrimary.SetAttack();
                createBoatPrimary.m_isTruePrimary = false;
                createBoatPrimary.TryToSetMonsterBigVisible(true);
                m_isDefFake = true;
            }
        }
        else
        {
            Vector3 offPos = Vector3.zero;
            GameObject halo = null;

            if (isattacker == 1 && AtkHalos[pos] == null)
            {
                //光环
                halo = BattleConfig.getMarchHalo(true);
                Transform halotran = halo.transform;
                halotran.localScale = Vector3.one * 1.6f / 2;
                halotran.rotation = AtkRotation;
                ShipGroupZoom shipGroupStatus = boatGroup.GetComponent<ShipGroupZoom>();
                halotran.position = GameUtils.GetVector3AssinHeight(shipGroupStatus.m_centerObj.position, 0.03f) + offPos;
                halotran.parent = shipGroupStatus.m_centerObj;
                shipGroupStatus.m_centerObj.GetComponent<HaloPosUpdate>().m_haloTrans = halo.transform;
                shipGroupStatus.m_centerObj.GetComponent<HaloPosUpdate>().m_off = offPos + Vector3.up * 0.03f;
                shipGroupStatus.haloControl = halo.GetComponent<BattleHaloShowControl>();
                shipGroupStatus.haloControl.SetRallyNum(rallyIndex);
                // On the attack side, the particle flag is also set for slot 4 when the tutorial
                // is offline.
                if (!TutorialMgr.getInstance().IsTutorialOffLine() || pos == 4)
                {
                    shipGroupStatus.haloControl.SetCastSkillParticle(false);
                }

                AtkHalos[pos] = halo;
                TryToInitBattleInfo();
                GameObject bInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoTemplate();
                BattlePlayerInfoTemplate playerInfo = bInfo.GetComponent<BattlePlayerInfoTemplate>();
                GameObject batterPlayerInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoObj();

                if (playerInfo != null)
                {
                    SetBattlePlayerInfo(playerInfo, batterPlayerInfo,
                        playerHead, troopname, playerid, unionid, unionicon, true);
                }

                BattlePlayerInfoMgr.GetInstance().SetBattlePlayerInfoTexture(batterPlayerInfo);

                batterPlayerInfo.transform.parent = shipGroupStatus.m_playerInfoObj;
                shipGroupStatus.m_playerInfoObj.GetComponent<PlayerInfoUpdate>().m_playerInfoTrans = batterPlayerInfo.transform;
                shipGroupStatus.m_playerInfoObj.GetComponent<PlayerInfoUpdate>().m_off = Vector3.up * 0.3f;

                AtkPlayerInfos[pos] = batterPlayerInfo;
                TryToRefreshLodForce();
            }
            else if (isattacker == 0 && DefHalos[pos] == null)
            {
                //光环
                halo = BattleConfig.getMarchHalo(false);
                Transform halotran = halo.transform;
                halotran.localScale = Vector3.one * 1.6f / 2;
                halotran.rotation = DefRotation;
                ShipGroupZoom shipGroupStatus = boatGroup.GetComponent<ShipGroupZoom>();
                halotran.position = GameUtils.GetVector3AssinHeight(shipGroupStatus.m_centerObj.position, 0.03f) + offPos;
                halotran.parent = shipGroupStatus.m_centerObj;
                shipGroupStatus.m_centerObj.GetComponent<HaloPosUpdate>().m_haloTrans = halo.transform;
                shipGroupStatus.m_centerObj.GetComponent<HaloPosUpdate>().m_off = offPos + Vector3.up * 0.03f;
                shipGroupStatus.haloControl = halo.GetComponent<BattleHaloShowControl>();
                shipGroupStatus.haloControl.SetRallyNum(rallyIndex);
                if (!TutorialMgr.getInstance().IsTutorialOffLine())
                {
                    shipGroupStatus.haloControl.SetCastSkillParticle(false);
                }

                DefHalos[pos] = halo;
                TryToInitBattleInfo();
                GameObject bInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoTemplate();
                BattlePlayerInfoTemplate playerInfo = bInfo.GetComponent<BattlePlayerInfoTemplate>();
                GameObject batterPlayerInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoObj();

                if (playerInfo != null)
                {
                    SetBattlePlayerInfo(playerInfo, batterPlayerInfo,
                        playerHead, troopname, playerid, unionid, unionicon, false);
                }

                BattlePlayerInfoMgr.GetInstance().SetBattlePlayerInfoTexture(batterPlayerInfo);

                batterPlayerInfo.transform.parent = shipGroupStatus.m_playerInfoObj;
                shipGroupStatus.m_playerInfoObj.GetComponent<PlayerInfoUpdate>().m_playerInfoTrans = batterPlayerInfo.transform;
                shipGroupStatus.m_playerInfoObj.GetComponent<PlayerInfoUpdate>().m_off = Vector3.up * 0.3f;

                DefPlayerInfos[pos] = batterPlayerInfo;
                TryToRefreshLodForce();
            }

            if (isattacker == 1 && AtkPlayerInfos[pos] != null)
            {
                // The last argument is true in create mode, both for the first batch and for
                // troops flagged new.
                AtkPlayerInfos[pos].GetComponent<BattlePlayerInfo>().playerHPBar.GetComponent<HpBarComponent>().setHP(hp, maxhp, !m_hasCreateBoats || isNewTroop);
            }
            else if (isattacker != 1 && DefPlayerInfos[pos] != null)
            {
                DefPlayerInfos[pos].GetComponent<BattlePlayerInfo>().playerHPBar.GetComponent<HpBarComponent>().setHP(hp, maxhp, !m_hasCreateBoats || isNewTroop);
            }

            if (isattacker == 1)
            {
                // AtkInfo takes the first report whose troopname is still null, and is always
                // overwritten by the local player's own troop.
                if (AtkInfo.troopname == null || RoleMgr.CurrentRole.playerID == playerid)
                {
                    AtkInfo.isattacker = isattacker;
                    AtkInfo.ismonster = ismonster;
                    AtkInfo.playerHead = playerHead;
                    AtkInfo.unionicon = unionicon;
                    AtkInfo.heroID = heroID;
                    AtkInfo.troopname = troopname;
                    AtkInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
                }
            }
            else if (DefInfo.troopname == null || RoleMgr.CurrentRole.playerID == playerid)
            {
                DefInfo.isattacker = isattacker;
                DefInfo.ismonster = ismonster;
                DefInfo.playerHead = playerHead;
                DefInfo.unionicon = unionicon;
                DefInfo.heroID = heroID;
                DefInfo.troopname = troopname;
                DefInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
            }
        }
    }

    /// <summary>
    /// Same flow as MapBattleCreateBoat, step for step. In addition, the created groups, primaries
    /// and fakes are put on the Water layer. Setting GameObject.layer changes only the root object,
    /// not its children.
    /// </summary>
    public void FTEBattleCreateBoat(long troopid, int soldiertype, int pos, long hp, long maxhp, int isattacker, int ismonster, bool isNewTroop,
        bool isStart, string troopname, int unionicon, string playerHead, long playerid, long unionid, int troopnum, int primaryIndex, int isCritical = 0, long heroID = 0, int maxLevel = 1, int primaryLevel = 1,
        int rallyIndex = 0, int specialFx = 0)
    {
        //不可能发生的情况
        if (maxhp == 0)
        {
            errPlayerID = playerid;
            errTroopID = troopid;
            errSoliderType = soldiertype;
            errBattleID = battleID;
            Debug.LogError("Error battle troop info : maxhp = 0  battleid: " + errBattleID + " playerid: " + errPlayerID + " troopid : " + errTroopID);
            maxhp = 1;
            if (hp != 0)
            {
                Debug.LogError("Error battle troop info : maxhp = 0 hp = " + hp);
                hp = 0;
            }
        }

        if (maxhp < hp)
        {
            Debug.LogError("Error battle troop info : maxhp < hp: maxhp = " + maxhp + " hp = " + hp);
            hp = maxhp;
        }
        if (BattlePostion == null)
        {
            GetBattlePosInfo();
        }

        bool isreplace = false;
        GameObject troopArrive = null;
        if (TutorialMgr.getInstance().inTutorialMapBattleRefresh &&
                TutorialMgr.getInstance().m_shipCreator == this &&
                        !TutorialMgr.getInstance().IsTutorialOffLine())
        {
            TutorialMgr.getInstance().m_battleMap.InitBattleData(isattacker == 1, troopid, isStart, troopname
                , unionicon, playerHead, playerid, unionid, troopnum, primaryIndex);
            return;
        }


        CheckMeInThisBattle(playerid, isattacker, pos);
        // Same boat type decode as MapBattleCreateBoat. Example: soldiertype 21000 gives type 0,
        // and a main-army report of that type lands in slot 0.
        int boatIndex = (soldiertype / 1000) % 10 - 1; //型号的第几位表LEVEL
        if (pos == 0)
        {
            pos = boatIndex; //主力军就直接传小队的类型
            if (boatIndex == 4)
                pos = 0;
        }

        GameObject boatGroup = null;
        // Create versus update mode follows the same m_hasCreateBoats and isNewTroop rule as the
        // map version.
        if (!m_hasCreateBoats || isNewTroop)
        {
            if (hp == 0)
            {
                return; //如果是老部队，血量为0，直接无视吧。
            }

            if (isattacker == 1)
            {
                boatGroup = UVAnimConfig.getBattleBoatGroupByBoatType((UVAnimBoatType)boatIndex, (ismonster == 1), UVAnimUseType.Normal);
                // Only the group root is moved to the Water layer.
                boatGroup.layer = LayerMask.NameToLayer("Water");
            }
            else
            {
                if (boatGroup == null)
                {
                    boatGroup = UVAnimConfig.getBattleBoatGroupByBoatType((UVAnimBoatType)boatIndex, (ismonster == 1), UVAnimUseType.Normal);
                    boatGroup.layer = LayerMask.NameToLayer("Water");
                }
                else
                {
                    isreplace = true;
                }
            }

            ShipGroupZoom shipGroupStatus = boatGroup.GetComponent<ShipGroupZoom>();
            shipGroupStatus.m_isMonster = (ismonster == 1);
            ShipGroupCombatComponent shipGroupCombat = boatGroup.GetComponent<ShipGroupCombatComponent>();
            if (isreplace)
            {
                shipGroupStatus.DestroyBoats();
            }
            shipGroupStatus.m_boatLevel = maxLevel;
            shipGroupStatus.CreateBoatsByHpPer(hp, maxhp, troopnum);
            shipGroupStatus.RefreshFlot();
            shipGroupCombat.setHP(hp, maxhp, isCritical);


            Transform trantemp = null;
            if (isattacker == 1)
            {
                trantemp = atkTran;
                SetMainAndTotalHp(hp, maxhp, isattacker == 1, pos);
                trantemp.position = AttackPos[pos];
                trantemp.rotation = AtkRotation;

                AttackList.Add(boatGroup);
                // Replacing an occupied attack slot also sets isreplace, which skips the placement
                // block below.
                if (AttackPosObj[pos] != null)
                {
                    AttackList.Remove(AttackPosObj[pos]);
                    GameObject.Destroy(AttackPosObj[pos]);

                    AtkHalos[pos] = null;
                    AtkPlayerInfos[pos] = null;
                    isreplace = true;
                    Debug.LogWarning("Create Atk boat pos is not empty");
                }
                AttackPosObj[pos] = boatGroup;
            }
            else
            {
                trantemp = defTran;
                SetMainAndTotalHp(hp, maxhp, isattacker == 1, pos);
                trantemp.position = DefendPos[pos];
                trantemp.rotation = DefRotation;
                DefendList.Add(boatGroup);

                if (DefendPosObj[pos] != null)
                {
                    DefendList.Remove(DefendPosObj[pos]);
                    GameObject.Destroy(DefendPosObj[pos]);
                    DefHalos[pos] = null;
                    DefPlayerInfos[pos] = null;
                    Debug.LogWarning("Create def boat pos is not empty");
                }
                DefendPosObj[pos] = boatGroup;
            }

            troopArrive = FindTroopArriveByID(troopid);


            if (!isreplace)
            {
                boatGroup.transform.position = trantemp.position;
                boatGroup.transform.rotation = trantemp.rotation;
                boatGroup.transform.parent = transform;
            }


            shipGroupStatus.InitAllBoatsDir(boatGroup.transform.rotation.eulerAngles.y);

            shipGroupCombat.shipCreatorMap = this;
            shipGroupStatus.SetShootBaseMap(this, isattacker == 1, ismonster == 1, specialFx);
            shipGroupCombat.m_troopID = troopid;


            // The move decision is shared with the map version, so march paths and reinforce
            // points behave the same way.
            JudgeBoatGroupMove(troopArrive, troopid, boatGroup, trantemp, boatIndex, isattacker == 1, ismonster == 1, isStart, isNewTroop, isreplace);

            troopArrive = FindTroopArriveByID(troopid);
            if (troopArrive != null)
            {
                bool exist = false;
                for (int i = 0; i < troopArriveList.Count; i++)
                {
                    if (troopid == troopArriveList[i])
                    {
                        exist = true;
                    }
                }
                if (!exist)
                {
                    troopArriveList.Add(troopid);
                }
            }
        }
        else
        {
            bool isAtk = (isattacker == 1);
            boatGroup = null;
            if (isAtk)
            {
                boatGroup = AttackPosObj[pos];
                if (boatGroup == null)
                {
                    return;
                }
                ShipGroupCombatComponent com = boatGroup.GetComponent<ShipGroupCombatComponent>();
                long troopIDTemp = com.getTroopID();
                if (troopIDTemp != troopid)
                {
                    return;
                }
                SetMainAndTotalHp(hp, maxhp, isattacker == 1, pos);
                boatGroup.GetComponent<ShipGroupCombatComponent>().setHP(hp, maxhp, isCritical);
                // Update mode: HP changes reach only the group whose troop ID still matches the
                // slot.
                boatGroup.GetComponent<ShipGroupZoom>().JudgeAttack();
            }
            else
            {
                boatGroup = DefendPosObj[pos];
                if (boatGroup == null)
                {
                    return;
                }
                ShipGroupCombatComponent com = boatGroup.GetComponent<ShipGroupCombatComponent>();
                long troopIDTemp = com.getTroopID();
                if (troopIDTemp != troopid)
                {
                    return;
                }

                SetMainAndTotalHp(hp, maxhp, isattacker == 1, pos);
                boatGroup.GetComponent<ShipGroupCombatComponent>().setHP(hp, maxhp, isCritical);
                boatGroup.GetComponent<ShipGroupZoom>().JudgeAttack();
            }
        }


        //如果一个是Pos小于4的 每队造一个halo
        if (pos < 4)
        {
            Vector3 offPos = Vector3.zero;
            Vector3 playerInfooffPos = Vector3.zero;
            GameObject halo = null;

            offPos = Vector3.zero;
            if (isattacker == 1)
            {
                playerInfooffPos = Vector3.right * 0.35f;
            }
            else
            {
                playerInfooffPos = Vector3.right * 0.4f;
            }

            // First main-army attacker of the battle, or the first after RemoveMapBattleBoat
            // cleared index 0: builds the true primary on the Water layer.
            if (isattacker == 1 && AtkHalos[0] == null)
            {

                if (AtkBoatPrimary)
                {
                    GameObject.Destroy(AtkBoatPrimary);
                    AtkBoatPrimary = null;
                }

                AtkBoatPrimary = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = AtkBoatPrimary.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = primaryLevel;
                createBoatPrimary.CreateBoats((UVAnimBoatType)(primaryIndex - 1), (ismonster == 1), isattacker == 1, this);
                createBoatPrimary.ExpandLodRange(transform.parent.GetComponent<LodControlBase>());
                AtkBoatPrimary.transform.position = GetMainPos(true);
                AtkBoatPrimary.transform.parent = this.transform;
                // The layer is set before JudgeBoatPrimaryMove positions the boat.
                AtkBoatPrimary.layer = LayerMask.NameToLayer("Water");
                JudgeBoatPrimaryMove(troopArrive, AtkBoatPrimary, true, false, isStart);
                createBoatPrimary.m_isTruePrimary = true;

                createBoatPrimary.TryToSetMonsterBigVisible(false);

                //光环
                halo = BattleConfig.getMarchHalo(true);
                Transform halotran = halo.transform;
                halotran.localScale = Vector3.one * 1.6f;
                halotran.rotation = AtkRotation;
                halotran.position = GameUtils.GetVector3AssinHeight(createBoatPrimary.m_HaloParent.position, 0.05f) + offPos;
                halotran.parent = AtkBoatPrimary.transform;
                createBoatPrimary.m_HaloParent.GetComponent<HaloPosUpdate>().m_haloTrans = halo.transform;
                createBoatPrimary.m_HaloParent.GetComponent<HaloPosUpdate>().m_off = offPos + Vector3.up * 0.05f;

                ShipGroupZoom shipGroupStatus = boatGroup.GetComponent<ShipGroupZoom>();
                shipGroupStatus.haloControl = halo.GetComponent<BattleHaloShowControl>();
                shipGroupStatus.haloControl.SetRallyNum(rallyIndex);

                if (!TutorialMgr.getInstance().IsTutorialOffLine())
                {
                    shipGroupStatus.haloControl.SetCastSkillParticle(true);
                }

                AtkHalos[0] = halo;

                TryToInitBattleInfo();
                //战场信息-> team Base 信息
                GameObject bInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoTemplate();
                BattlePlayerInfoTemplate playerInfo = bInfo.GetComponent<BattlePlayerInfoTemplate>();
                GameObject batterPlayerInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoObj();

                if (playerInfo != null)
                {
                    SetBattlePlayerInfo(playerInfo, batterPlayerInfo,
                        playerHead, troopname, playerid, unionid, unionicon, true);
                }

                BattlePlayerInfoMgr.GetInstance().SetBattlePlayerInfoTexture(batterPlayerInfo);

                batterPlayerInfo.transform.parent = createBoatPrimary.m_PlayerInfoParent;
                createBoatPrimary.m_PlayerInfoParent.GetComponent<PlayerInfoUpdate>().m_playerInfoTrans = batterPlayerInfo.transform;
                createBoatPrimary.m_PlayerInfoParent.GetComponent<PlayerInfoUpdate>().m_off = playerInfooffPos + Vector3.up * 0.1f;

                AtkPlayerInfos[0] = batterPlayerInfo;
                TryToRefreshLodForce();

            }
            else if (isattacker == 0 && DefHalos[0] == null)
            {

                if (DefBoatPrimary)
                {
                    GameObject.Destroy(DefBoatPrimary);
                    DefBoatPrimary = null;
                }

                DefBoatPrimary = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = DefBoatPrimary.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = primaryLevel;
                createBoatPrimary.CreateBoats((UVAnimBoatType)(primaryIndex - 1), (ismonster == 1), isattacker == 1, this);
                DefBoatPrimary.transform.position = GetMainPos(false);
                DefBoatPrimary.transform.parent = this.transform;
                // Defend-side primary also goes onto the Water layer.
                DefBoatPrimary.layer = LayerMask.NameToLayer("Water");
                JudgeBoatPrimaryMove(troopArrive, DefBoatPrimary, false, (ismonster == 1), isStart);

                createBoatPrimary.m_isTruePrimary = true;
                createBoatPrimary.TryToSetMonsterBigVisible(false);

                //光环

                halo = BattleConfig.getMarchHalo(false);
                Transform halotran = halo.transform;
                halotran.localScale = Vector3.one * 1.6f;
                halotran.rotation = DefRotation;
                halotran.position = GameUtils.GetVector3AssinHeight(createBoatPrimary.m_HaloParent.position, 0.1f) + offPos;
                halotran.parent = DefBoatPrimary.transform;
                createBoatPrimary.m_HaloParent.GetComponent<HaloPosUpdate>().m_haloTrans = halo.transform;
                createBoatPrimary.m_HaloParent.GetComponent<HaloPosUpdate>().m_off = offPos + Vector3.up * 0.1f;

                ShipGroupZoom shipGroupStatus = boatGroup.GetComponent<ShipGroupZoom>();
                shipGroupStatus.haloControl = halo.GetComponent<BattleHaloShowControl>();
                shipGroupStatus.haloControl.SetRallyNum(rallyIndex);
                if (!TutorialMgr.getInstance().IsTutorialOffLine())
                {
                    shipGroupStatus.haloControl.SetCastSkillParticle(true);
                }

                DefHalos[0] = halo;
                TryToInitBattleInfo();
                GameObject bInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoTemplate();
                BattlePlayerInfoTemplate playerInfo = bInfo.GetComponent<BattlePlayerInfoTemplate>();
                GameObject batterPlayerInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoObj();

                if (playerInfo != null)
                {
                    SetBattlePlayerInfo(playerInfo, batterPlayerInfo,
                        playerHead, troopname, playerid, unionid, unionicon, false);
                }

                BattlePlayerInfoMgr.GetInstance().SetBattlePlayerInfoTexture(batterPlayerInfo);

                batterPlayerInfo.transform.parent = createBoatPrimary.m_PlayerInfoParent;
                createBoatPrimary.m_PlayerInfoParent.GetComponent<PlayerInfoUpdate>().m_playerInfoTrans = batterPlayerInfo.transform;
                createBoatPrimary.m_PlayerInfoParent.GetComponent<PlayerInfoUpdate>().m_off = playerInfooffPos + Vector3.up * 0.1f;

                DefPlayerInfos[0] = batterPlayerInfo;
                TryToRefreshLodForce();

            }


            if (isattacker == 1 && AtkPlayerInfos[0] != null)
            {
                ((BattlePlayerInfo)AtkPlayerInfos[0].GetComponent<BattlePlayerInfo>()).playerHPBar.GetComponent<HpBarComponent>().setHP(m_priAttackHp, m_priAtkMaxHp, !m_hasCreateBoats);
            }
            else if (isattacker != 1 && DefPlayerInfos[0] != null)
            {
                ((BattlePlayerInfo)DefPlayerInfos[0].GetComponent<BattlePlayerInfo>()).playerHPBar.GetComponent<HpBarComponent>().setHP(m_priDefendHp, m_priDefMaxHp, !m_hasCreateBoats);
            }



            if (isattacker == 1)
            {

                if (RoleMgr.CurrentRole.playerID == playerid) //这个意思是当自己出兵的时候显示
                {
                    AtkInfo.isattacker = isattacker;
                    AtkInfo.ismonster = ismonster;
                    AtkInfo.playerHead = playerHead;
                    AtkInfo.unionicon = unionicon;
                    AtkInfo.heroID = heroID;
                    AtkInfo.troopname = troopname;
                    AtkInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
                }
                else if (AtkPlayerInfos[0] != null && m_isAttackerMeInThisBattle != 1) //当自己不是部队的时候显示
                {
                    AtkInfo.isattacker = isattacker;
                    AtkInfo.ismonster = ismonster;
                    AtkInfo.playerHead = playerHead;
                    AtkInfo.unionicon = unionicon;
                    AtkInfo.heroID = heroID;
                    AtkInfo.troopname = troopname;
                    AtkInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
                }
            }
            else
            {
                if (RoleMgr.CurrentRole.playerID == playerid)
                {
                    DefInfo.isattacker = isattacker;
                    DefInfo.ismonster = ismonster;
                    DefInfo.playerHead = playerHead;
                    DefInfo.unionicon = unionicon;
                    DefInfo.heroID = heroID;
                    DefInfo.troopname = troopname;
                    DefInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
                }
                else if (DefPlayerInfos[0] != null && m_isAttackerMeInThisBattle != 0)
                {
                    DefInfo.isattacker = isattacker;
                    DefInfo.ismonster = ismonster;
                    DefInfo.playerHead = playerHead;
                    DefInfo.unionicon = unionicon;
                    DefInfo.heroID = heroID;
                    DefInfo.troopname = troopname;
                    DefInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
                }
            }

            // The fake primary on each side is built once per battle and also goes onto the Water
            // layer.
            if (isattacker == 1 && !m_isAtkFake)
            {
                if (AtkBoatPrimaryFake)
                {
                    GameObject.Destroy(AtkBoatPrimaryFake);
                    AtkBoatPrimaryFake = null;
                }

                //创建一个Fake的变成真正的Boat，必须在展示之后 添加
                //创建主基地的虚假战舰
                AtkBoatPrimaryFake = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = AtkBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = primaryLevel;
                createBoatPrimary.CreateBoats((UVAnimBoatType)(primaryIndex - 1), (ismonster == 1), isattacker == 1, this);
                createBoatPrimary.ExpandLodRange(transform.parent.GetComponent<LodControlBase>());
                Transform tran1 = AtkBoatPrimaryFake.transform;
                tran1.position = GetMainPos(true);
                tran1.rotation = AtkRotation;
                tran1.parent = this.transform;
                AtkBoatPrimaryFake.layer = LayerMask.NameToLayer("Water");
                createBoatPrimary.SetAttack();
                createBoatPrimary.m_isTruePrimary = false;
                createBoatPrimary.TryToSetMonsterBigVisible(true);
                m_isAtkFake = true;
            }
            else if (isattacker == 0 && !m_isDefFake)
            {

                if (DefBoatPrimaryFake)
                {
                    GameObject.Destroy(DefBoatPrimaryFake);
                    DefBoatPrimaryFake = null;
                }


                //创建一个Fake的变成真正的Boat，必须在展示之后 添加
                //创建主基地的虚假战舰
                DefBoatPrimaryFake = UVAnimConfig.getBattleBoatPrimary();
                BattleCreateBoatPrimary createBoatPrimary = DefBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>();
                createBoatPrimary.m_boatLevel = primaryLevel;
                createBoatPrimary.CreateBoats((UVAnimBoatType)(primaryIndex - 1), (ismonster == 1), isattacker == 1, this);
                Transform tran1 = DefBoatPrimaryFake.transform;
                tran1.position = GetMainPos(false);
                tran1.parent = this.transform;
                // The layer is set before the rotation; the two do not depend on each other.
                DefBoatPrimaryFake.layer = LayerMask.NameToLayer("Water");
                tran1.rotation = DefRotation;
                createBoatPrimary.SetAttack();
                createBoatPrimary.m_isTruePrimary = false;
                createBoatPrimary.TryToSetMonsterBigVisible(true);
                m_isDefFake = true;
            }
        }
        else
        {
            Vector3 offPos = Vector3.zero;
            GameObject halo = null;

            // Troops in slots 4 and up get their own small halo and panel, following the same
            // rules as the map version.
            if (isattacker == 1 && AtkHalos[pos] == null)
            {
                //光环
                halo = BattleConfig.getMarchHalo(true);
                Transform halotran = halo.transform;
                halotran.localScale = Vector3.one * 1.6f / 2;
                halotran.rotation = AtkRotation;
                ShipGroupZoom shipGroupStatus = boatGroup.GetComponent<ShipGroupZoom>();
                halotran.position = GameUtils.GetVector3AssinHeight(shipGroupStatus.m_centerObj.position, 0.03f) + offPos;
                halotran.parent = shipGroupStatus.m_centerObj;
                shipGroupStatus.m_centerObj.GetComponent<HaloPosUpdate>().m_haloTrans = halo.transform;
                shipGroupStatus.m_centerObj.GetComponent<HaloPosUpdate>().m_off = offPos + Vector3.up * 0.03f;
                shipGroupStatus.haloControl = halo.GetComponent<BattleHaloShowControl>();
                shipGroupStatus.haloControl.SetRallyNum(rallyIndex);
                if (!TutorialMgr.getInstance().IsTutorialOffLine() || pos == 4)
                {
                    shipGroupStatus.haloControl.SetCastSkillParticle(false);
                }

                AtkHalos[pos] = halo;
                TryToInitBattleInfo();
                GameObject bInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoTemplate();
                BattlePlayerInfoTemplate playerInfo = bInfo.GetComponent<BattlePlayerInfoTemplate>();
                GameObject batterPlayerInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoObj();

                if (playerInfo != null)
                {
                    SetBattlePlayerInfo(playerInfo, batterPlayerInfo,
                        playerHead, troopname, playerid, unionid, unionicon, true);
                }

                BattlePlayerInfoMgr.GetInstance().SetBattlePlayerInfoTexture(batterPlayerInfo);

                batterPlayerInfo.transform.parent = shipGroupStatus.m_playerInfoObj;
                shipGroupStatus.m_playerInfoObj.GetComponent<PlayerInfoUpdate>().m_playerInfoTrans = batterPlayerInfo.transform;
                shipGroupStatus.m_playerInfoObj.GetComponent<PlayerInfoUpdate>().m_off = Vector3.up * 0.3f;

                AtkPlayerInfos[pos] = batterPlayerInfo;
                TryToRefreshLodForce();
            }
            else if (isattacker == 0 && DefHalos[pos] == null)
            {
                //光环
                halo = BattleConfig.getMarchHalo(false);
                Transform halotran = halo.transform;
                halotran.localScale = Vector3.one * 1.6f / 2;
                halotran.rotation = DefRotation;
                ShipGroupZoom shipGroupStatus = boatGroup.GetComponent<ShipGroupZoom>();
                halotran.position = GameUtils.GetVector3AssinHeight(shipGroupStatus.m_centerObj.position, 0.03f) + offPos;
                halotran.parent = shipGroupStatus.m_centerObj;
                shipGroupStatus.m_centerObj.GetComponent<HaloPosUpdate>().m_haloTrans = halo.transform;
                shipGroupStatus.m_centerObj.GetComponent<HaloPosUpdate>().m_off = offPos + Vector3.up * 0.03f;
                shipGroupStatus.haloControl = halo.GetComponent<BattleHaloShowControl>();
                shipGroupStatus.haloControl.SetRallyNum(rallyIndex);
                if (!TutorialMgr.getInstance().IsTutorialOffLine())
                {
                    shipGroupStatus.haloControl.SetCastSkillParticle(false);
                }

                DefHalos[pos] = halo;
                TryToInitBattleInfo();
                GameObject bInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoTemplate();
                BattlePlayerInfoTemplate playerInfo = bInfo.GetComponent<BattlePlayerInfoTemplate>();
                GameObject batterPlayerInfo = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoObj();

                if (playerInfo != null)
                {
                    SetBattlePlayerInfo(playerInfo, batterPlayerInfo,
                        playerHead, troopname, playerid, unionid, unionicon, false);
                }

                BattlePlayerInfoMgr.GetInstance().SetBattlePlayerInfoTexture(batterPlayerInfo);

                batterPlayerInfo.transform.parent = shipGroupStatus.m_playerInfoObj;
                shipGroupStatus.m_playerInfoObj.GetComponent<PlayerInfoUpdate>().m_playerInfoTrans = batterPlayerInfo.transform;
                shipGroupStatus.m_playerInfoObj.GetComponent<PlayerInfoUpdate>().m_off = Vector3.up * 0.3f;

                DefPlayerInfos[pos] = batterPlayerInfo;
                TryToRefreshLodForce();
            }

            if (isattacker == 1 && AtkPlayerInfos[pos] != null)
            {
                // Per-troop bar, animated in create mode.
                AtkPlayerInfos[pos].GetComponent<BattlePlayerInfo>().playerHPBar.GetComponent<HpBarComponent>().setHP(hp, maxhp, !m_hasCreateBoats || isNewTroop);
            }
            else if (isattacker != 1 && DefPlayerInfos[pos] != null)
            {
                DefPlayerInfos[pos].GetComponent<BattlePlayerInfo>().playerHPBar.GetComponent<HpBarComponent>().setHP(hp, maxhp, !m_hasCreateBoats || isNewTroop);
            }

            if (isattacker == 1)
            {
                // AtkInfo keeps its first filler unless the local player's own troop arrives.
                if (AtkInfo.troopname == null || RoleMgr.CurrentRole.playerID == playerid)
                {
                    AtkInfo.isattacker = isattacker;
                    AtkInfo.ismonster = ismonster;
                    AtkInfo.playerHead = playerHead;
                    AtkInfo.unionicon = unionicon;
                    AtkInfo.heroID = heroID;
                    AtkInfo.troopname = troopname;
                    AtkInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
                }
            }
            else if (DefInfo.troopname == null || RoleMgr.CurrentRole.playerID == playerid)
            {
                DefInfo.isattacker = isattacker;
                DefInfo.ismonster = ismonster;
                DefInfo.playerHead = playerHead;
                DefInfo.unionicon = unionicon;
                DefInfo.heroID = heroID;
                DefInfo.troopname = troopname;
                DefInfo.isSelf = (RoleMgr.CurrentRole.playerID == playerid) ? 1 : 0;
            }
        }
    }

    #endregion

    #region 暂停所有船的攻击

    /// <summary>
    /// Stores the flag for groups created later, through JudgeBoatGroupMove, and applies it at once
    /// to every existing group that has a ShipGroupZoom.
    /// </summary>
    public void SetAllBoatsPauseState(bool isPause)
    {
        m_isNeedPause = isPause;

        for (int i = 0; i < AttackList.Count; i++)
        {
            if (AttackList[i].GetComponent<ShipGroupZoom>())
            {
                AttackList[i].GetComponent<ShipGroupZoom>().SetAttackPauseState(isPause);
            }
        }

        for (int i = 0; i < DefendList.Count; i++)
        {
            if (DefendList[i].GetComponent<ShipGroupZoom>())
            {
                DefendList[i].GetComponent<ShipGroupZoom>().SetAttackPauseState(isPause);
            }
        }
    }
    #endregion

    #region 刷新地图界面上双方战斗力情况
    //refresh 双方战斗力百分比
    public void RefreshMapBattleHp()
    {
        // hp to atk/def
        long nowAttackHp = 0;
        // Sums displayed HP and max HP over the live groups on each side, skipping null entries.
        // If any group lacks a ShipGroupCombatComponent, the method returns early.
        long nowAttackHpMax = 0;
        long nowDefendHp = 0;
        long nowDefendHpMax = 0;

        ShipGroupCombatComponent scomp = null;

        for (int i = 0; i < AttackList.Count; i++)
        {
            if (AttackList[i] != null)
            {
                scomp = AttackList[i].GetComponent<ShipGroupCombatComponent>();
                if (scomp)
                {
                    nowAttackHp += scomp.m_hpDisplay;
                    nowAttackHpMax += scomp.m_maxHp;
                }
                else
                {
                    return;
                }
            }
        }

        for (int i = 0; i < DefendList.Count; i++)
        {
            if (DefendList[i] != null)
            {
                scomp = DefendList[i].GetComponent<ShipGroupCombatComponent>();
                if (scomp)
                {
                    nowDefendHp += scomp.m_hpDisplay;
                    nowDefendHpMax += scomp.m_maxHp;
                }
                else
                {
                    return;
                }
            }
        }
        // Percentages round up. Example: 250 of 1000 gives 25, and 1 of 300 gives ceil(0.33) = 1.
        int per = Mathf.CeilToInt(nowAttackHp * 100.0f / nowAttackHpMax);
        int per1 = Mathf.CeilToInt(nowDefendHp * 100.0f / nowDefendHpMax);
    }
    #endregion

    #region 释放技能
    /// <summary>
    /// Plays a skill cast between halos. It needs a loaded layout and a camera far enough out (flod
    /// above 220, the same mode in which TryToInitBattleInfo shows panels). A source slot below 4
    /// maps to index 0 because the main army shares one halo, and targets are mapped the same way.
    /// </summary>
    public void CastSkill(int isattacker, int pos, int targetPos, int skillId, long damage)
    {
        if (BattlePostion == null)
        {
            return;
        }
        // The camera controller is null-checked before its LOD info is read.
        if (CameraUtils.Instance.CameraCtr == null || CameraUtils.Instance.CameraCtr.curLodInfo.flod <= 220)
        {
            return;
        }

        if (pos < 4)
        {
            pos = 0; //4以下 全是0 攻击自己的头部
        }

        if (targetPos < 4)
        {
            targetPos = 0;
        }

        GameObject targetObj = null;
        GameObject fromObj = null;
        // isattacker 0 means the defender casts and an attack halo is the target; any other value
        // means the attacker casts.
        if (isattacker == 0) //攻击的是防御者
        {
            fromObj = DefHalos[pos];
            targetObj = AtkHalos[targetPos];
        }
        else
        {
            fromObj = AtkHalos[pos];
            targetObj = DefHalos[targetPos];
        }

        // The cast is skipped if either halo is missing, for example a slot with no troop.
        if (targetObj == null || fromObj == null)
        {
            return;
        }

        BattleHaloShowControl fromHalo = fromObj.GetComponent<BattleHaloShowControl>();
        BattleHaloShowControl targetHalo = targetObj.GetComponent<BattleHaloShowControl>();


        if (fromHalo == null || targetHalo == null)
        {
            return;
        }

        fromHalo.PlayCastSkill();
        // The bomber effect is parented to the casting halo, so it moves with it.
        GameObject bomberObj = PoolManager.Spawn("BomberGroup",false);
        bomberObj.transform.parent = fromHalo.gameObject.transform;
    }
    #endregion 
    //删除地图攻击团
    //除了自己出去的团
    public void RemoveMapBattleBoat(long troopid)
    {
        // Removes every group of a troop from both sides. If the troop held a main-army slot and
        // the shared panel exists, the shared panel and halo are destroyed and the primary max sum
        // zeroed, so the next main-army report rebuilds them. Each side's total is reduced by the
        // group's current HP. Octopus defenders are removed through a death callback instead of
        // right away.
        if (BattlePostion == null)
        {
            return;
        }

        // Logs which of the four slot arrays are null, then returns.
        if (AtkPlayerInfos == null || AttackPosObj == null
            || DefendPosObj == null || DefPlayerInfos == null)
        {
            Debug.LogError("RemoveMapBattleBoat has null :" + (AtkPlayerInfos == null)
                + " :" + (AttackPosObj == null) + " :" + (DefPlayerInfos == null) +
                " :" + (DefendPosObj == null));
            return;
        }


        GameObject temp = null;
        for (int i = 0; i < AttackPosObj.Length; i++)
        {
            temp = AttackPosObj[i];
            if (temp != null && temp.GetComponent<ShipGroupCombatComponent>() != null
                && (temp.GetComponent<ShipGroupCombatComponent>().m_troopID == troopid))
            {
                // Only the shared index-0 objects are cleared for main-army slots; groups in slots
                // 4 and up lose only the group itself here.
                if ((i < 4) && (AtkPlayerInfos[0] != null))
                {
                    GameObject.Destroy(AtkPlayerInfos[0]);
                    GameObject.Destroy(AtkHalos[0]);

                    AtkPlayerInfos[0] = null;
                    AtkHalos[0] = null;
                    m_priAtkMaxHp = 0;
                }

                AttackList.Remove(temp);

                m_totalAttackHp -= temp.GetComponent<ShipGroupCombatComponent>().getHp();

                GameObject.Destroy(temp);
                AttackPosObj[i] = null;
            }
        }

        for (int i = 0; i < DefendPosObj.Length; i++)
        {
            temp = DefendPosObj[i];
            if (temp != null && temp.GetComponent<ShipGroupCombatComponent>() != null
                && (temp.GetComponent<ShipGroupCombatComponent>().m_troopID == troopid))
            {
                if ((i < 4) && DefPlayerInfos[0] != null)
                {

                    GameObject.Destroy(DefPlayerInfos[0]);
                    GameObject.Destroy(DefHalos[0]);
                    DefPlayerInfos[0] = null;
                    DefHalos[0] = null;
                    m_priDefMaxHp = 0;
                }

                m_totalDefendHp -= temp.GetComponent<ShipGroupCombatComponent>().getHp();

                ShipGroupZoom shipGroup = temp.GetComponent<ShipGroupZoom>();
                // Octopus groups play their own destruction and call OctopusDieCallBack when they
                // finish, so they stay in DefendList until then.
                if (shipGroup != null && shipGroup.m_boatType == UVAnimBoatType.octopus)
                {
                    shipGroup.DestroyOctopusBoats(this.OctopusDieCallBack);
                }
                else
                {
                    DefendList.Remove(temp);

                    GameObject.Destroy(temp);
                    DefendPosObj[i] = null;
                }
            }
        }

    }

    /// <summary>
    /// Finishes removing an octopus group once its destruction is done: takes it out of DefendList
    /// and destroys it.
    /// </summary>
    public void OctopusDieCallBack(GameObject boatGroup)
    {
        DefendList.Remove(boatGroup);
        GameObject.Destroy(boatGroup);
    }

    /// <summary>
    /// Random opposing group for a side's shots. Random.Range with ints excludes the upper bound,
    /// so with 3 defenders the index is 0, 1 or 2. Returns null when the opposing list is empty.
    /// </summary>
    public GameObject SelectRandomTarget(bool isattacker)
    {
        if (isattacker)
        {
            if (DefendList.Count == 0)
            {
                return null;
            }
            else
            {
                return DefendList[Random.Range(0, DefendList.Count)];
            }
        }
        else
        {
            if (AttackList.Count == 0)
            {
                return null;
            }
            else
            {
                return AttackList[Random.Range(0, AttackList.Count)];
            }

        }
    }

    /// <summary>
    /// Reads the parent base's ID directly, so it needs m_myBase from Start.
    /// </summary>
    public long GetBattleID()
    {
        return m_myBase.battleID;
    }
    /// <summary>
    /// Writes the ID into the parent base, which LateUpdate reacts to on the next frame, and loads
    /// the layout if it is missing.
    /// </summary>
    public void SetBattleID(long id)
    {
        m_myBase.battleID = id;
        if (BattlePostion == null)
        {
            GetBattlePosInfo();
        }
    }

    //创建指示信息
    public void GetBattlePosInfo()
    {
        // The layout prefab follows the point type, as FVBattleField picks it; the layout is
        // placed on the point, its slots are read, turned for the battle's direction and then
        // moved to the point's world position.
        m_prefabName = "Base_Position_New";
        // The parent must exist. Component checks run in priority order and the first match wins.
        // A point whose name contains EmptyCity skips the monster layout and falls through to the
        // tower, resource and alliance boss checks.
        Transform parentTran = transform.parent;
        if (parentTran.GetComponent<NPCPoint>() != null)
        {
            m_prefabName = "Base_Position_NPC_New";
        }
        else if ((parentTran.GetComponent<MonsterPoint>() != null || parentTran.GetComponent<AllianceEliteBossPoint>() != null) && !parentTran.name.Contains("EmptyCity"))
        {
            m_prefabName = "Base_Position_Monster_New";
        }
        else if (parentTran.GetComponent<ForDemoFakeBTower>() != null)
        {
            m_prefabName = TutorialMgr.getInstance().IsTutorialOffLine() ? "Base_Position_BTowerTutorial_New" : "Base_Position_BTower_New";
        }
        else if (parentTran.GetComponent<ForDemoFakeResources>() != null)
        {
            m_prefabName = "Base_Position_Res_New";
        }
        else if (parentTran.GetComponent<AllianceBossBattlePoint>() != null)
        {
            m_prefabName = "Base_Position_AllianceBossBattle_New";
        }
        BattlePostion = PoolManager.Spawn(m_prefabName, false);
        BattlePostion.transform.position = parentTran.position;
        BattlePostion.transform.rotation = parentTran.rotation;
        BattlePostion.transform.parent = parentTran;
        // Order matters. Slots are read as local offsets, optionally turned about the layout
        // origin, and only then moved to world space; turning after the move would swing them
        // around the world origin.
        SetBattlePosInfo();
        if (m_isNeedSetDir)
        {
            SetBattlePosDir();
        }
        SetBattlePosInfoWithTransform();
    }

    /// <summary>
    /// Turns all slot offsets, both reinforce points and both rotations by (m_battleDir - 1) * 90
    /// degrees about Y. Towers also shift both sides back along the turned Z axis. It must run on
    /// local offsets and only once per load, since each call turns the data again. Example:
    /// m_battleDir 2 turns (0,0,3) into (3,0,0).
    /// </summary>
    public void SetBattlePosDir()
    {
        if (AttackPos == null || DefendPos == null)
        {
            return;
        }

        Quaternion deob = Quaternion.Euler(new Vector3(0, (m_battleDir - 1) * 90, 0));
        Vector3 offat = Vector3.zero;
        Vector3 offdf = Vector3.zero;
        if (m_isTower)
        {
            if (TutorialMgr.getInstance().IsTutorialOffLine())
            {
                // Offline tutorial towers move back 0.5 units; online towers of type below 3 move
                // back 2.1; other towers stay where they are.
                offat = deob * new Vector3(0, 0, -0.5f);
                offdf = deob * new Vector3(0, 0, -0.5f);
            }
            else if (m_towerType < 3)
            {
                offat = deob * new Vector3(0, 0, -2.1f);
                offdf = deob * new Vector3(0, 0, -2.1f);
            }
        }

        for (int i = 0; i < AttackPos.Length; i++)
        {
            AttackPos[i] = deob * AttackPos[i];
            AttackPos[i] = AttackPos[i]+offat;
        }

        atkPosReinforce = deob * atkPosReinforce;
        atkPosReinforce += offat;

        for (int i = 0; i < DefendPos.Length; i++)
        {
            DefendPos[i] = deob * DefendPos[i];
            DefendPos[i] = DefendPos[i]+offdf;
        }
        defPosReinforce = deob * defPosReinforce;
        defPosReinforce += offdf;
        // Pre-multiplying adds the direction turn on top of the layout-based rotation from
        // SetBattlePosInfo.
        AtkRotation = deob * AtkRotation;
        DefRotation = deob * DefRotation;
    }

    public void ResetBattlePosDir()
    {
        if (AttackPos == null || DefendPos == null)
        {
            return;
        }
    }

    /// <summary>
    /// Copies slot data from the layout's BasePointPostion. The six per-slot object arrays are
    /// sized to the slot counts, so a troop's slot number indexes all of them. The rotations
    /// combine the layout's world rotation with the prefab's per-side rotation. Positions are still
    /// local offsets at this point.
    /// </summary>
    public void SetBattlePosInfo()
    {
        if (BattlePostion != null)
        {
            BasePointPostion basePointPostion = BattlePostion.GetComponent<BasePointPostion>();
            atkPosReinforce = basePointPostion.GetAtkPosReinforce();
            defPosReinforce = basePointPostion.GetDefPosReinforce();
            AttackPos = new Vector3[basePointPostion.GetAtkLength()];
            Vector3[] atkPosArray = basePointPostion.GetAtkPos();
            DefendPos = new Vector3[basePointPostion.GetDefLength()];
            Vector3[] defPosArray = basePointPostion.GetDefPos();
            AtkRotation = BattlePostion.transform.rotation * basePointPostion.GetAtkRotation();
            DefRotation = BattlePostion.transform.rotation * basePointPostion.GetDefRotation();
            atkTran = basePointPostion.GetAtkTrans();
            defTran = basePointPostion.GetDefTrans();

            AttackPosObj = new GameObject[AttackPos.Length];
            AtkPlayerInfos = new GameObject[AttackPos.Length];
            AtkHalos = new GameObject[AttackPos.Length];
            DefendPosObj = new GameObject[DefendPos.Length];
            DefPlayerInfos = new GameObject[DefendPos.Length];
            DefHalos = new GameObject[DefendPos.Length];

            m_lastDir = AtkRotation;

            // The copy loops run over the returned arrays, so those must not be longer than the
            // counts from GetAtkLength and GetDefLength.
            for (int i = 0; i < atkPosArray.Length; i++)
            {
                AttackPos[i] = atkPosArray[i];
            }
            for (int i = 0; i < defPosArray.Length; i++)
            {
                DefendPos[i] = defPosArray[i];
            }
        }
    }

    /// <summary>
    /// Adds only the layout's world position; its rotation is not applied to the positions.
    /// Example: offset (3,0,0) with the layout at (100,0,50) gives (103,0,50).
    /// </summary>
    private void SetBattlePosInfoWithTransform()
    {
        for (int i = 0; i < AttackPos.Length; i++)
        {
            AttackPos[i] = AttackPos[i] + BattlePostion.transform.position;
        }
        atkPosReinforce += BattlePostion.transform.position;

        for (int i = 0; i < DefendPos.Length; i++)
        {
            DefendPos[i] = DefendPos[i] + BattlePostion.transform.position;
        }
        defPosReinforce += BattlePostion.transform.position;
    }

    /// <summary>
    /// Nulls the layout and every slot array. The null BattlePostion is what makes the lazy loaders
    /// rebuild everything. Until that rebuild, code that indexes these arrays meets null.
    /// </summary>
    public void ResetBattlePosInfo()
    {
        BattlePostion = null;
        AttackPos = null;
        DefendPos = null;
        atkTran = null;
        defTran = null;
        AtkRotation = Quaternion.Euler(Vector3.zero);
        DefRotation = Quaternion.Euler(Vector3.zero);
        atkPosReinforce = Vector3.zero;
        defPosReinforce = Vector3.zero;

        AttackPosObj = null;
        AtkPlayerInfos = null;
        AtkHalos = null;
        DefendPosObj = null;
        DefPlayerInfos = null;
        DefHalos = null;
    }
    #region 部队相关


    //地图战斗中部队全部到达 寻找部队园点 获取部队信息 然后摧毁
    public GameObject FindTroopArriveByID(long troopid)
    {
        for (int i = 0; i < TroopArrive.Count; i++)
        {
            GameObject tro = TroopArrive[i];
            if (tro != null)
            {
                Troop troop = tro.GetComponent<Troop>();
                if (troop != null && (troopid == troop.troopID))
                {
                    return tro;
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Adds a troop only if it has a TroopBase whose marchid is not already found as a
    /// Troop.troopID in the list.
    /// </summary>
    public void AddToTroopArriveList(GameObject troop)
    {
        TroopBase troopBase = troop.GetComponent<TroopBase>();
        if (troopBase != null && FindTroopArriveByID(troopBase.marchid) == null)
        {
            TroopArrive.Add(troop);
        }
    }

    /// <summary>
    /// Removes the matched arrival from the list and asks WorldMapMgr to remove the troop by its
    /// Troop.marchid. When nothing matches, only the removal call runs.
    /// </summary>
    public void DestroyTroopArriveByID(long troopid)
    {
        GameObject arrive = FindTroopArriveByID(troopid);
        TroopArrive.Remove(arrive);
        if (arrive != null && arrive.GetComponent<Troop>() != null)
        {
            WorldMapMgr.getInstance().RemoveTroopByID(arrive.GetComponent<Troop>().marchid, true);
        }
    }

    /// <summary>
    /// Removes every listed troop that has a Troop component through WorldMapMgr, then empties the
    /// list.
    /// </summary>
    public void DestroyAllTroopArrive()
    {
        for (int i = 0; i < TroopArrive.Count; i++)
        {
            GameObject tro = TroopArrive[i];
            if (tro != null)
            {
                Troop troop = tro.GetComponent<Troop>();
                if (troop != null)
                {
                    WorldMapMgr.getInstance().RemoveTroopByID(troop.marchid, true);
                }
            }
        }
        TroopArrive.Clear();
    }

    #endregion

    /// <summary>
    /// Shows or hides every group on both sides that has a ShipGroupZoom. Panels and primaries are
    /// not touched.
    /// </summary>
    public void SetAllBoatsVisible(bool visible)
    {

        foreach (UnityEngine.GameObject element in AttackList)
        {
            if (element.GetComponent<ShipGroupZoom>())
            {
                element.GetComponent<ShipGroupZoom>().SetVisible(visible);
            }
        }
        foreach (UnityEngine.GameObject element in DefendList)
        {
            if (element.GetComponent<ShipGroupZoom>())
            {
                element.GetComponent<ShipGroupZoom>().SetVisible(visible);
            }
        }
    }

    /// <summary>
    /// Loads the layout first when a battle is running. Each panel's anchor is re-placed before its
    /// visibility changes, so it shows up in the right place. With no battle and no layout, both
    /// panel arrays are null, so callers need a loaded layout.
    /// </summary>
    public void SetPlayerInfoVisible(bool visible)
    {
        if (BattlePostion == null && m_myBase.battleID != 0)
        {
            GetBattlePosInfo();
        }

        foreach (UnityEngine.GameObject element in AtkPlayerInfos)
        {
            if (element != null)
            {
                element.transform.parent.GetComponent<PlayerInfoUpdate>().InitPosition();
                Common.SetObjectVisible(element.transform, visible);
            }
        }

        foreach (UnityEngine.GameObject element in DefPlayerInfos)
        {
            if (element != null)
            {
                element.transform.parent.GetComponent<PlayerInfoUpdate>().InitPosition();
                Common.SetObjectVisible(element.transform, visible);
            }
        }
    }

    /// <summary>
    /// Centre of a side's main army: the average of its first four slots. Example: slots with X
    /// values 0, 2, 4 and 6 give X = 3. The side needs at least four slots.
    /// </summary>
    public Vector3 GetMainPos(bool isattacker)
    {
        if (BattlePostion == null)
        {
            GetBattlePosInfo();
        }

        Vector3 sum = Vector3.zero;
        Vector3[] posArray = DefendPos;
        if (isattacker)
        {
            posArray = AttackPos;
        }
        for (int i = 0; i < 4; i++)
        {
            sum += posArray[i];
        }
        return sum / 4;
    }

    /// <summary>
    /// Sends every group of a troop back to its side's reinforce point, using the side transform as
    /// the retreat target. If any of those groups sat in a main-army slot, the side's primary boat
    /// retreats too.
    /// </summary>
    public void SetTroopRetreat(long troopid)
    {
        GameObject boatGroup = null;
        bool setPrimaryRetreat = false;
        for (int i = 0; i < AttackPosObj.Length; i++)
        {
            boatGroup = AttackPosObj[i];
            if (boatGroup != null && boatGroup.GetComponent<ShipGroupCombatComponent>() != null
                && (boatGroup.GetComponent<ShipGroupCombatComponent>().m_troopID == troopid)
                && atkTran != null)
            {
                // Moving the shared side transform here changes the target that any later
                // JudgeBoatGroupMove call on this side would get.
                atkTran.position = atkPosReinforce;
                atkTran.rotation = AtkRotation;
                boatGroup.GetComponent<ShipGroupZoom>().SetShipWorldPos();
                boatGroup.GetComponent<ShipGroupZoom>().SetRetreat(atkTran, atkPosReinforce);
                if (i < 4)
                {
                    setPrimaryRetreat = true;
                }
            }
        }

        if (setPrimaryRetreat && AtkBoatPrimary != null && AtkBoatPrimary.GetComponent<BattleCreateBoatPrimary>())
        {
            AtkBoatPrimary.GetComponent<BattleCreateBoatPrimary>().SetRetreat(atkPosReinforce);
        }

        setPrimaryRetreat = false;
        for (int i = 0; i < DefendPosObj.Length; i++)
        {
            boatGroup = DefendPosObj[i];
            if (boatGroup != null && boatGroup.GetComponent<ShipGroupCombatComponent>() != null
                && (boatGroup.GetComponent<ShipGroupCombatComponent>().m_troopID == troopid)
                && defTran != null)
            {
                defTran.position = defPosReinforce;
                defTran.rotation = DefRotation;
                boatGroup.GetComponent<ShipGroupZoom>().SetShipWorldPos();
                boatGroup.GetComponent<ShipGroupZoom>().SetRetreat(defTran, defPosReinforce);
                if (i < 4)
                {
                    setPrimaryRetreat = true;
                }
            }
        }

        if (setPrimaryRetreat && DefBoatPrimary != null && DefBoatPrimary.GetComponent<BattleCreateBoatPrimary>())
        {
            DefBoatPrimary.GetComponent<BattleCreateBoatPrimary>().SetRetreat(defPosReinforce);
        }

    }

    /// <summary>
    /// Acts on a side only when both its true and fake primary exist with BattleCreateBoatPrimary.
    /// Both receive the inverse of visible as their active state, with the same immediate flag.
    /// </summary>
    public void TryToSetPrimaryBoatVisible(bool visible, bool immediate)
    {
        if (AtkBoatPrimary != null && AtkBoatPrimary.GetComponent<BattleCreateBoatPrimary>()
            && AtkBoatPrimaryFake != null && AtkBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>())
        {
            AtkBoatPrimary.GetComponent<BattleCreateBoatPrimary>().SetGroupActive(!visible, immediate);
            AtkBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>().SetGroupActive(!visible, immediate);
        }

        if (DefBoatPrimary != null && DefBoatPrimary.GetComponent<BattleCreateBoatPrimary>()
            && DefBoatPrimaryFake != null && DefBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>())
        {
            DefBoatPrimary.GetComponent<BattleCreateBoatPrimary>().SetGroupActive(!visible, immediate);
            DefBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>().SetGroupActive(!visible, immediate);
        }
    }
    /// <summary>
    /// Scales only the fake primaries; the true primaries keep their size.
    /// </summary>
    public void TryToSetPrimaryBoatScale(float scale)
    {
        if (AtkBoatPrimaryFake != null && AtkBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>())
        {
            AtkBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>().SetScale(scale);
        }

        if (DefBoatPrimaryFake != null && DefBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>())
        {
            DefBoatPrimaryFake.GetComponent<BattleCreateBoatPrimary>().SetScale(scale);
        }
    }

    /// <summary>
    /// Chooses one panel per side and sends its custom avatar to Lua if it is not empty. The choice
    /// is the local player's slot when they are on that side and the panel exists, otherwise index
    /// 0, otherwise the first filled slot from 1 up. The panel arrays must exist, so the layout is
    /// loaded first when a battle is running.
    /// </summary>
    public void TryToSetCustomAvater()
    {
        if (BattlePostion == null && m_myBase.battleID != 0)
        {
            GetBattlePosInfo();
        }
        BattlePlayerInfo atkPlayerInfo = null;
        // Own-side selection needs m_isMeInThisBattle to be 1 and the side flag to match exactly;
        // -1 falls through to index 0.
        if (m_isMeInThisBattle == 1 && m_isAttackerMeInThisBattle == 1 && AtkPlayerInfos[m_posMeInThisBattle] != null)
        {
            atkPlayerInfo = AtkPlayerInfos[m_posMeInThisBattle].GetComponent<BattlePlayerInfo>();
        }
        else if (AtkPlayerInfos[0] != null)
        {
            atkPlayerInfo = AtkPlayerInfos[0].GetComponent<BattlePlayerInfo>();
        }
        else
        {
            for (int i = 1; i < AtkPlayerInfos.Length; i++)
            {
                if (AtkPlayerInfos[i] != null)
                {
                    atkPlayerInfo = AtkPlayerInfos[i].GetComponent<BattlePlayerInfo>();
                    break;
                }
            }
        }

        if (atkPlayerInfo != null && atkPlayerInfo.m_customAvater != string.Empty)
        {
            LuaMessageMgr.SendMessage("SetAtkAvater", atkPlayerInfo.m_customAvater);
        }

        BattlePlayerInfo defPlayerInfo = null;
        if (m_isMeInThisBattle == 1 && m_isAttackerMeInThisBattle == 0 && DefPlayerInfos[m_posMeInThisBattle] != null)
        {
            defPlayerInfo = DefPlayerInfos[m_posMeInThisBattle].GetComponent<BattlePlayerInfo>();
        }
        else if (DefPlayerInfos[0] != null)
        {
            defPlayerInfo = DefPlayerInfos[0].GetComponent<BattlePlayerInfo>();
        }
        else
        {
            for (int i = 1; i < DefPlayerInfos.Length; i++)
            {
                if (DefPlayerInfos[i] != null)
                {
                    defPlayerInfo = DefPlayerInfos[i].GetComponent<BattlePlayerInfo>();
                    break;
                }
            }
        }

        if (defPlayerInfo != null && defPlayerInfo.m_customAvater != string.Empty)
        {
            LuaMessageMgr.SendMessage("SetDefAvater", defPlayerInfo.m_customAvater);
        }
    }

    /// <summary>
    /// Fills a generic PlayerInfo. Name colour is myColor for the local player, friendColor for a
    /// union ID that is non-zero and equal to the local role's union, and enemyColor otherwise. A
    /// union ID of 0 never counts as friendly. The union icon is hidden when the union ID is 0, and
    /// the union name is always passed empty.
    /// </summary>
    public void SetBattlePlayerInfo(PlayerInfo pInfo, string heroicon, string troopname,
        long playerid, long unionid, int unionicon, bool isAttacker)
    {
        pInfo.SetHeadIcon(heroicon);
        if (pInfo.playerTxt != null)
        {
            string playername = troopname;
            string unionname = string.Empty;
            Color nameColor = ForDemoFakeHeadQuaters.enemyColor;
            if (playerid == RoleMgr.CurrentRole.playerID)
            {
                nameColor = ForDemoFakeHeadQuaters.myColor;
            }
            else if (unionid != 0 && unionid == RoleMgr.CurrentRole.unionID)
            {
                nameColor = ForDemoFakeHeadQuaters.friendColor;
            }

            TxtBtn playerTxt = pInfo.playerTxt.GetComponent<TxtBtn>();
            playerTxt.m_name = playername;
            playerTxt.m_unionName = unionname;
            // SetText receives the union name first and then the troop name.
            playerTxt.SetText(playerTxt.m_unionName, playerTxt.m_name);
            playerTxt.SetColor(nameColor);
        }
        if (pInfo.unionIconBase != null)
        {
            if (unionid == 0)
            {
                pInfo.unionIconBase.SetActive(false);
            }
            else
            {
                pInfo.unionIconBase.SetActive(true);
                UnionIcon unionIconCom = pInfo.unionIconBase.GetComponent<UnionIcon>();
                WorldMapMgr.SetUnionIcon(unionIconCom, unionicon);
            }
        }

        pInfo.UpdatePlayerInfo();
    }

    /// <summary>
    /// Same name, colour and icon rules as the overload above. It also switches on the HP bar of
    /// the separate panel object and tells it which side it belongs to, then lays out the union
    /// icon.
    /// </summary>
    public void SetBattlePlayerInfo(BattlePlayerInfoTemplate pInfo, GameObject battlePlayerInfo, string heroicon, string troopname,
        long playerid, long unionid, int unionicon, bool isAttacker)
    {
        pInfo.SetHeadIcon(heroicon);
        if (pInfo.playerTxt != null)
        {
            string playername = troopname;
            string unionname = string.Empty;
            Color nameColor = ForDemoFakeHeadQuaters.enemyColor;
            if (playerid == RoleMgr.CurrentRole.playerID)
            {
                nameColor = ForDemoFakeHeadQuaters.myColor;
            }
            else if (unionid != 0 && unionid == RoleMgr.CurrentRole.unionID)
            {
                nameColor = ForDemoFakeHeadQuaters.friendColor;
            }

            TxtBtn playerTxt = pInfo.playerTxt.GetComponent<TxtBtn>();
            playerTxt.m_name = playername;
            playerTxt.m_unionName = unionname;
            playerTxt.SetText(playerTxt.m_unionName, playerTxt.m_name);
            playerTxt.SetColor(nameColor);
        }
        if (pInfo.unionIconBase != null)
        {
            if (unionid == 0)
            {
                pInfo.unionIconBase.SetActive(false);
            }
            else
            {
                pInfo.unionIconBase.SetActive(true);
                UnionIcon unionIconCom = pInfo.unionIconBase.GetComponent<UnionIcon>();
                WorldMapMgr.SetUnionIcon(unionIconCom, unionicon);
            }
        }

        BattlePlayerInfo playerInfo = battlePlayerInfo.GetComponent <BattlePlayerInfo>();
        if(playerInfo != null && playerInfo.playerHPBar != null )
        {
            playerInfo.playerHPBar.gameObject.SetActive(true);
            playerInfo.playerHPBar.GetComponent<HpBarComponent>().m_isAttacker = isAttacker;
            playerInfo.playerHPBar.GetComponent<HpBarComponent>().SetHpBarEnable(isAttacker);
        }

        pInfo.SetUnionIconPos();
    }

    /// <summary>
    /// Projects the attack main position to the screen, converts that to 2D viewport coordinates
    /// and sends x and y to Lua joined by a 0x01 character. The invariant culture keeps the decimal
    /// point a dot on every locale. Example: 0.5 is sent as "0.5".
    /// </summary>
    public void TutorialSetRadarPos()
    {
        Vector3 r = Camera.main.WorldToScreenPoint(GetMainPos(true));
        Vector3 a = GameUtils.ScreenTo2DFlashViewportPoint(r);
        float x = a.x;
        float y = a.y;
        LuaMessageMgr.SendMessage("SetRadarPos", x.ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x01' + y.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// Loads the layout if needed, then triggers the big fake attack on the monster mesh. The base
    /// object must carry MonsterPoint, and its mesh must carry MonsterCreateBoats.
    /// </summary>
    public void FakeAttackNpc()
    {
        if (BattlePostion == null)
        {
            GetBattlePosInfo();
        }

        MonsterPoint monsterBase = m_myBase.GetComponent<MonsterPoint>();
        monsterBase.mesh.GetComponent<MonsterCreateBoats>().FakeAttackNpcBig();
    }

    /// <summary>
    /// Starts the NPC destruction on the same monster mesh component. The same MonsterPoint
    /// requirement applies.
    /// </summary>
    public void FakeDestroyNpc()
    {
        MonsterPoint monsterBase = m_myBase.GetComponent<MonsterPoint>();
        monsterBase.mesh.GetComponent<MonsterCreateBoats>().SetNpcDestroy();
    }

    /// <summary>
    /// Destroys the NPC at once instead of starting its destruction.
    /// </summary>
    public void FakeDestroyNpcImmediate()
    {
        MonsterPoint monsterBase = m_myBase.GetComponent<MonsterPoint>();
        monsterBase.mesh.GetComponent<MonsterCreateBoats>().DestroyNpc();
    }

    //test
    float m_tttt = 0;
    /// <summary>
    /// Runs only while battleID is non-zero. It adds frame time, and once more than 5 seconds have
    /// built up it resets the timer and casts from attack slot 0 at defend slot 0.
    /// </summary>
    private void UpdateFakeCastSkill()
    {
        if (battleID == 0)
            return;
        m_tttt += Time.deltaTime;
        if (m_tttt > 5)
        {
            m_tttt = 0;
            CastSkill(1,0, 0, 0, 1000);
        }
    }
}
