/*
 * Drives a scripted tutorial sea battle on the world map by feeding hand-built troop data into an
 * FVMapBattleField, which creates the boats and main ships and sets up who attacks whom.
 * InitBattleDataOffLine fills the attack and defence troop arrays. CreateBoatsForTutorialBattle,
 * UpdateFakeBattle and the retreat methods all index those arrays, so it has to run first.
 * StartBattleRound starts a timed round that Update advances through UpdateTutorialBattle, and
 * when the timer runs out CheckRoundPauseOrContinue tells Lua or TutorialMgr to move on.
 * InitRetreatSpeed followed by StartRetreat switches Update into a turn-then-sail-away animation
 * for every attack troop except the last one.
 */
using System;
using UnityEngine;

public class TutorialMapBattleNew : MonoBehaviour {
    public bool isInBattle = false;

    public bool needPause = false;
    public bool needPauseRound = false;

    /// <summary>
    /// Camera pose that SetCameraStopFollow writes back to the main camera.
    /// </summary>
    public Vector3 m_initCameraPos;
    public Vector3 m_initCameraEuler;

    public FVMapBattleField m_shipCreator;

    public int m_damageRound;

    public int m_pauseroundIndex = 0;
    public int tutorialPauseIndex = 0;
    public int m_reinforceIndex;
    /// <summary>
    /// Seconds elapsed in the current round. UpdateTutorialBattle ends the round once this exceeds
    /// 5, and StartBattleRound seeds it with 0 or 2.
    /// </summary>
    public float m_t = 0;
    public float m_tCount;
    /// <summary>
    /// While true, the round timer is frozen. Awake and the end of each round set it, and only
    /// StartBattleRound clears it.
    /// </summary>
    public bool isRoundEnd = true;

    /// <summary>
    /// These flags keep InitBattleDataOffLine from rebuilding the troop arrays on later calls;
    /// Awake clears both again.
    /// </summary>
    private bool hasInitAtkData = false;
    private bool hasInitDefData = false;

    public TutorialConfig.TutorialTroopData m_atkTroop1;   // 我方演示战斗单体1
    public TutorialConfig.TutorialTroopData m_defTroop1;   // 敌方1
    public TutorialConfig.TutorialTroopData m_defTroop2;   // 敌方2

    /// <summary>
    /// The last entry is treated as the player's own troop (Mine owner type, and the attacker in
    /// the fake battle). The entries before it are the allied attack troops that retreat.
    /// TutorialMgr.m_AttackSrcPoses is indexed in parallel with this array.
    /// </summary>
    public TutorialConfig.TutorialTroopData[] m_atkTroops;
    public TutorialConfig.TutorialTroopData[] m_defTroops;
    public TutorialConfig.TutorialTroopData[] m_defTroopsAlly;
    public string[] m_atkNames;

    public TutorialConfig.TutorialTroopData m_atkReinforce;
    public TutorialConfig.TutorialTroopData m_defReinforce;	// 敌方增援

    /// <summary>
    /// Passed unchanged to every boat and main-ship creation call; nothing in this class writes to
    /// these arrays.
    /// </summary>
    private int[] buffs = new int[32];
    private long[] buffsValuse = new long[7];

    public bool m_needUpdateRadar;

    public string m_myName;
    public string m_enemyName;
    public string m_enemyAllyName;
    public string m_myAllyName;

    public bool isRetreating = false;
    /// <summary>
    /// Length of the turn phase of the retreat, counted in frames rather than seconds. It is the
    /// divisor for the per-frame yaw step and also Update's frame limit.
    /// </summary>
    private float m_retreatFrame = 20f;
    /// <summary>
    /// Frames of turning done so far; StartRetreat resets it to 0.
    /// </summary>
    private int rotateFrame;
    /// <summary>
    /// Two slots per retreating troop, one per main ship. InitRetreatSpeed stores a target yaw in
    /// degrees, and StartRetreat overwrites each slot with the per-frame step towards that target.
    /// </summary>
    private float[] m_retreatRotaSpeeds;
    /// <summary>
    /// Per-frame translation for each retreating troop, filled by StartRetreat.
    /// </summary>
    private Vector3[] m_retreatSpeeds;

	/// <summary>
	/// Resets the flags so a fresh component starts with no round running, no retreat, and the
	/// troop data still to be built.
	/// </summary>
	void Awake()
    {
        hasInitAtkData = false;
        hasInitDefData = false;
        isRoundEnd = true;
        m_needUpdateRadar = false;
        isRetreating = false;
	}

    /// <summary>
    /// Builds the ships of defence troop index and of attack troop index, each only when index lies
    /// inside that array, so one call may create one side, both, or none. Relies on
    /// InitBattleDataOffLine having run and on TutorialMgr.m_AttackSrcPoses holding an entry for
    /// index.
    /// </summary>
    public void CreateBoatsForTutorialBattle(int index)
    {
        // Clears TutorialMgr's refresh flag; unlike UpdateFakeBattle, this method never sets it
        // back.
        TutorialMgr.getInstance().inTutorialMapBattleRefresh = false;
        if (index < m_defTroops.Length)
        {
            TutorialConfig.TutorialTroopData data = m_defTroops[index];

            for (int i = 0; i < data.m_soldiertype.Length; i++)
            {
                // One count per level, ten levels; only the slot for m_maxLevel[i] holds the troop
                // count. For example, maxLevel 4 with 2500 ships puts 2500 in lvNums[3]. A
                // maxLevel outside 1..10 throws IndexOutOfRangeException.
                long[] lvNums = new long[10];
                lvNums[data.m_maxLevel[i] - 1] = data.m_troopnum[i];

                m_shipCreator.MapBattleCreateBoat(data.m_troopid, data.m_soldiertype[i], 1000, 1000
                   , data.m_isattacker > 0, data.m_ismonster > 0, data.m_isstart, lvNums, data.m_troopnum[i]
                   , data.m_maxLevel[i], buffs, buffsValuse, 0, data.m_troopname, data.m_unionicon, 0);
            }

            for (int i = 0; i < data.m_mainShipID.Length; ++i)
            {
                // Main ships take consecutive slots after BATTLE_MAIN_SHIP_POS_START, so the first
                // sits at START + 1.
                m_shipCreator.MapBattleCreateMainShip(data.m_troopid, data.m_mainShipID[i], false,
                    BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START + i + 1,
                    1000, 1000, data.m_isattacker > 0, data.m_ismonster > 0, data.m_isstart, buffs, buffsValuse, 0, data.m_troopname, data.m_unionicon, 0);

                TutorialConfig.TutorialTroopData atkTroopData;
                // The first main ship targets m_atkTroop1 and each later one targets m_atkTroops[i
                // - 1]. A defender with n main ships therefore needs at least n - 1 attack troops.
                if (i == 0)
                {
                    atkTroopData = m_atkTroop1;
                }
                else
                {
                    atkTroopData = m_atkTroops[i - 1];
                }
                m_shipCreator.SetMapBattleAttack(data.m_troopid, data.m_isattacker > 0, data.m_bStation[i], data.m_mainShipID[i], atkTroopData.m_troopid,
                    atkTroopData.m_bStation[0], atkTroopData.m_mainShipID[0], 1.0f, 0, false);
            }
            // Defenders are registered with false and 2000/2000, while the attack branch below
            // passes true with 2000/0.
            m_shipCreator.SetTroopHpInfo(false, data.m_troopid, 2000, 2000);
            data.m_isstart = false;
        }

        if (index < m_atkTroops.Length)
        {
            TutorialConfig.TutorialTroopData data = m_atkTroops[index];

            // 读取加在角度上的方向
            int AngleOffset = TutorialMgr.getInstance().m_AttackSrcPoses[index];

            for (int i = 0; i < data.m_soldiertype.Length; i++)
            {
                long[] lvNums = new long[10];
                lvNums[data.m_maxLevel[i] - 1] = data.m_troopnum[i];

                // Every attack troop defaults to the Enemy owner constant read from Lua; only the
                // last entry is switched to Mine below.
                int troopType = InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Enemy");
                // There are three cases. The last troop (the player's) attacks m_atkTroops[0] with
                // the final flag true. Troop 0 is created with 10 instead of 1000 as its first
                // numeric argument. All others use 1000. Troop 0 and the others both target the
                // first defence troop. With a single attack troop, index 0 is also the last and
                // takes the first branch.
                if (index == m_atkTroops.Length - 1)
                {
                    troopType = InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine");
                    m_shipCreator.MapBattleCreateBoat(data.m_troopid, data.m_soldiertype[i], 1000, 1000
                        , data.m_isattacker > 0, data.m_ismonster > 0, data.m_isstart, lvNums, data.m_troopnum[i]
                        , data.m_maxLevel[i], buffs, buffsValuse, 0, data.m_troopname, data.m_unionicon, AngleOffset, troopType);
                    
                    m_shipCreator.SetMapBattleAttack(data.m_troopid, data.m_isattacker > 0, i, 0, m_atkTroops[0].m_troopid, BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START,
                        m_atkTroops[0].m_mainShipID[0], 1.0f, 0, true);
                }
                else if (index == 0)
                {
                    m_shipCreator.MapBattleCreateBoat(data.m_troopid, data.m_soldiertype[i], 10, 1000
                       , data.m_isattacker > 0, data.m_ismonster > 0, data.m_isstart, lvNums, data.m_troopnum[i]
                       , data.m_maxLevel[i], buffs, buffsValuse, 0, data.m_troopname, data.m_unionicon, AngleOffset, troopType);

                    m_shipCreator.SetMapBattleAttack(data.m_troopid, data.m_isattacker > 0, i, 0, m_defTroops[0].m_troopid, BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START,
                        m_defTroops[0].m_mainShipID[0], 1.0f, 0, false);
                }
                else
                {
                    m_shipCreator.MapBattleCreateBoat(data.m_troopid, data.m_soldiertype[i], 1000, 1000
                       , data.m_isattacker > 0, data.m_ismonster > 0, data.m_isstart, lvNums, data.m_troopnum[i]
                       , data.m_maxLevel[i], buffs, buffsValuse, 0, data.m_troopname, data.m_unionicon, AngleOffset, troopType);

                    m_shipCreator.SetMapBattleAttack(data.m_troopid, data.m_isattacker > 0, i, 0, m_defTroops[0].m_troopid, BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START,
                        m_defTroops[0].m_mainShipID[0], 1.0f, 0, false);
                }
                
            }

            // Main ships differ only by the 10/1000 value for index 0; their owner type is the
            // literal 4, not the Lua constant used for boats.
            for (int i = 0; i < data.m_mainShipID.Length; i++)
            {
                if (index == 0)
                {
                    m_shipCreator.MapBattleCreateMainShip(data.m_troopid, data.m_mainShipID[i], false,
                    BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START + i + 1, 10, 1000, data.m_isattacker > 0, data.m_ismonster > 0, data.m_isstart, buffs, buffsValuse, 0, data.m_troopname
                    , data.m_unionicon, AngleOffset, 4);
                }
                else
                {
                    m_shipCreator.MapBattleCreateMainShip(data.m_troopid, data.m_mainShipID[i], false,
                    BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START + i + 1, 1000, 1000, data.m_isattacker > 0, data.m_ismonster > 0, data.m_isstart, buffs, buffsValuse, 0, data.m_troopname
                    , data.m_unionicon, AngleOffset, 4);
                }

                // The player's main ships aim at m_atkTroops[0] and pass 20000 and true, whereas
                // all others aim at m_defTroops[0] with 0 and false.
                if (index == m_atkTroops.Length - 1)
                {
                    // 我方
                    m_shipCreator.SetMapBattleAttack(data.m_troopid, data.m_isattacker > 0, data.m_bStation[i], data.m_mainShipID[i], m_atkTroops[0].m_troopid,
                        BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START, m_atkTroops[0].m_mainShipID[0], 1.0f, 20000, true);
                }
                else
                {
                    m_shipCreator.SetMapBattleAttack(data.m_troopid, data.m_isattacker > 0, data.m_bStation[i], data.m_mainShipID[i], m_defTroops[0].m_troopid,
                        BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START, m_defTroops[0].m_mainShipID[0], 1.0f, 0, false);
                }

            }
            m_shipCreator.SetTroopHpInfo(true, data.m_troopid, 2000, 0);
            data.m_isstart = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The round timer runs before TutorialMgr's delayed animations each frame, whether or not
        // a retreat is in progress.
        UpdateTutorialBattle();
        TutorialMgr.getInstance().UpdateDelayAnimACT();

        if (isRetreating)
        {
            // Turn phase: for m_retreatFrame frames, each retreating ship turns by its stored step
            // once per frame, not scaled by Time.deltaTime. The total turn is therefore step × 20,
            // but its duration depends on frame rate.
            if (rotateFrame < m_retreatFrame)
            {
                // The Length - 1 bound leaves out the last entry, the player's troop.
                for (int troopIndex = 0; troopIndex < m_atkTroops.Length - 1; ++troopIndex)
                {
                    TutorialConfig.TutorialTroopData atkTroopData = m_atkTroops[troopIndex];
                    FVTroopGroupHandle attackTroopHandler = m_shipCreator.GetTroopByTroopId(m_shipCreator.AttackTroopList, atkTroopData.m_troopid, false, BattleLayoutConst.Event_group_attack);
                    if (attackTroopHandler)
                    {
                        for (int shipType = 0; shipType < attackTroopHandler.shipGroup.Length; shipType++)
                        {
                            if (attackTroopHandler.shipGroup[shipType] && attackTroopHandler.shipGroup[shipType].transform)
                            {
                                // Every small boat uses the step of the troop's first main ship
                                // (slot troopIndex * 2).
                                attackTroopHandler.shipGroup[shipType].transform.Rotate(Vector3.up, m_retreatRotaSpeeds[troopIndex * 2]);
                            }
                        }

                        for (int mainType = 0; mainType < attackTroopHandler.mShip.Length; mainType++)
                        {
                            if (attackTroopHandler.mShip[mainType] && attackTroopHandler.mShip[mainType].transform)
                            {
                                // The slot troopIndex * 2 + mainType assumes at most two main
                                // ships per troop; a third ship would read the next troop's slot
                                // or run past the array end.
                                attackTroopHandler.mShip[mainType].transform.Rotate(Vector3.up, m_retreatRotaSpeeds[troopIndex * 2 + mainType]);
                            }
                        }                        
                    }
                }

                rotateFrame += 1;
            }
            else
            {
                // After the turn, each troop's root moves by its m_retreatSpeeds vector every
                // frame for as long as isRetreating stays true. Transform.Translate with one
                // argument moves in the troop's local space.
                for (int troopIndex = 0; troopIndex < m_atkTroops.Length - 1; ++troopIndex)
                {
                    TutorialConfig.TutorialTroopData atkTroopData = m_atkTroops[troopIndex];
                    FVTroopGroupHandle attackTroopHandler = m_shipCreator.GetTroopByTroopId(m_shipCreator.AttackTroopList, atkTroopData.m_troopid, false, BattleLayoutConst.Event_group_attack);
                    if (attackTroopHandler && attackTroopHandler.transform)
                    {
                        attackTroopHandler.transform.Translate(m_retreatSpeeds[troopIndex]);
                    }
                }
            }            
        }
    }

    /// <summary>
    /// The 5-second check runs before deltaTime is added, so the round ends on the first frame
    /// after m_t has passed 5. The timer is reset and isRoundEnd set before
    /// CheckRoundPauseOrContinue runs, so a StartBattleRound reached from there keeps the values it
    /// sets.
    /// </summary>
    public void UpdateTutorialBattle()
    {
        if (isRoundEnd)
        {
            return;
        }

        if (m_t > 5)
        {
            m_t = 0;

            isRoundEnd = true;
            CheckRoundPauseOrContinue();
            return;
        }
        m_t += Time.deltaTime;
    }

    /// <summary>
    /// 暂停教程一回合战斗
    /// </summary>
    private void CheckRoundPauseOrContinue()
    {
        // Rounds 1, 2 and 5 report the step done to Lua with CSFTESetStepOK. Rounds 3 and 4
        // advance the round in TutorialMgr directly. Any other round value does nothing.
        switch (TutorialMgr.getInstance().m_BattleRound)
        {
            case 1:
                LuaMessageMgr.SendMessage("CSFTESetStepOK", string.Empty);
                break;
            case 2:
                LuaMessageMgr.SendMessage("CSFTESetStepOK", string.Empty);
                break;
            case 3:
            case 4:
                TutorialMgr.getInstance().AddRound();
                break;
            case 5:
                LuaMessageMgr.SendMessage("CSFTESetStepOK", string.Empty);
                break;
        }
    }

    /// <summary>
    /// Rebuilds the battle inside one StartBattleRefresh/EndBattleRefresh pair. The player's troop
    /// (last attack entry) fights m_atkTroops[enemyIndex], that troop and the other allied troops
    /// fire back at the player, and every defence troop is recreated. inTutorialMapBattleRefresh is
    /// false while this runs and true afterwards.
    /// </summary>
    private void UpdateFakeBattle(int enemyIndex)
    {
        TutorialMgr.getInstance().inTutorialMapBattleRefresh = false;
        m_shipCreator.StartBattleRefresh();
        {
            TutorialConfig.TutorialTroopData data = default(TutorialConfig.TutorialTroopData);

            long[] lvNums = new long[10];

            //gongji 
            TutorialConfig.TutorialTroopData defdata = default(TutorialConfig.TutorialTroopData);
            // defdata keeps the player's troop, so the later loops can still target it after data
            // has been reused for other troops.
            int fakeIndex = m_atkTroops.Length - 1;
            data = m_atkTroops[fakeIndex];
            defdata = data;
            int AngleOffset = TutorialMgr.getInstance().m_AttackSrcPoses[fakeIndex];
            for (int i = 0; i < data.m_soldiertype.Length; i++)
            {
                lvNums = new long[10];
                lvNums[data.m_maxLevel[i] - 1] = data.m_troopnum[i];

                // The player's boats are created with 100 where CreateBoatsForTutorialBattle uses
                // 1000, and with 1 in the slot that other calls fill with 0.
                m_shipCreator.MapBattleCreateBoat(data.m_troopid, data.m_soldiertype[i], 100, 1000
                    , data.m_isattacker > 0, data.m_ismonster > 0, false, lvNums, data.m_troopnum[i]
                   , data.m_maxLevel[i], buffs, buffsValuse, 1, data.m_troopname, data.m_unionicon, AngleOffset, 4);

                //我方所有进攻队，都瞄准敌方进攻队，除了第一回合，全员都攻击敌人
                int bStation = data.m_soldiertype[i] / 1000 % 10 - BattleLayoutConst.Battle_Init_Soldier_Pos;
                // Station is the thousands digit of the soldier type minus
                // Battle_Init_Soldier_Pos; for 4003005, 4003005 / 1000 = 4003 and 4003 % 10 = 3. A
                // result at or above BATTLE_MAX_UNION_ARRAY_SUM falls back to station 0, while a
                // negative result passes through unchanged.
                int station = 0;
                if (bStation < BattleLayoutConst.BATTLE_MAX_UNION_ARRAY_SUM)
                {
                    // 我的小船站位计算本来是有问题的，需要特殊处理
                    station = bStation;
                }
                m_shipCreator.SetMapBattleAttack(data.m_troopid, data.m_isattacker > 0, station, 0,
                    m_atkTroops[enemyIndex].m_troopid, BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START, m_atkTroops[enemyIndex].m_mainShipID[0], 1.0f, 0, true);
            }
            for (int i = 0; i < data.m_mainShipID.Length; i++)
            {
                // Unlike in CreateBoatsForTutorialBattle, main ships here are placed at the
                // troop's own m_bStation entries.
                m_shipCreator.MapBattleCreateMainShip(data.m_troopid, data.m_mainShipID[i], false,
                    data.m_bStation[i], 100, 1000, data.m_isattacker > 0, data.m_ismonster > 0, false, buffs, buffsValuse, 0, data.m_troopname
                    , data.m_unionicon, AngleOffset, 4);

                m_shipCreator.SetMapBattleAttack(data.m_troopid, data.m_isattacker > 0, data.m_bStation[i], data.m_mainShipID[i], m_atkTroops[enemyIndex].m_troopid,
                    BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START, m_atkTroops[enemyIndex].m_mainShipID[0], 1.0f, 20000, true);

                // The skill id comes from a Lua function looked up by main-ship id on every pass.
                // If Lua has not registered that function, the id stays 0 and is still passed on.
                int skillid = 0;
                LuaGetFTESkillIDByShipID luaFunc = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetFTESkillIDByShipID>(LuaMessageID.GetFTESkillIDByShipID);
                if (luaFunc != null)
                {
                    skillid = luaFunc(data.m_mainShipID[i]);
                }
                
                m_shipCreator.SetMapBattleSkill(data.m_troopid, skillid, data.m_isattacker > 0, data.m_bStation[i], data.m_mainShipID[i],
                    m_atkTroops[enemyIndex].m_troopid, m_atkTroops[enemyIndex].m_bStation[0], m_atkTroops[enemyIndex].m_mainShipID[0], 2000, true, 0);
                // SetMSCastSkill is called after SetMapBattleSkill for the same troop, station and
                // main ship.
                m_shipCreator.SetMSCastSkill(data.m_troopid, skillid, data.m_isattacker > 0, data.m_bStation[i], data.m_mainShipID[i]);
            }
            m_shipCreator.SetTroopHpInfo(true, data.m_troopid, 2000, 0);



            // All allied troops are retargeted at the player's troop, but only the one at
            // enemyIndex is recreated, using 10 where the player's troop used 100; the others keep
            // their existing ships. An enemyIndex outside 0..Length-2 recreates none of them.
            for (int k = 0; k < m_atkTroops.Length - 1; k++)
            {
                data = m_atkTroops[k];
                // 读取加在角度上的方向
                int iAngleOffset = TutorialMgr.getInstance().m_AttackSrcPoses[k];
                for (int i = 0; i < data.m_soldiertype.Length; i++)
                {
                    if (k == enemyIndex)
                    {
                        lvNums = new long[10];
                        lvNums[data.m_maxLevel[i] - 1] = data.m_troopnum[i];

                        m_shipCreator.MapBattleCreateBoat(data.m_troopid, data.m_soldiertype[i], 10, 1000
                            , data.m_isattacker > 0, data.m_ismonster > 0, false, lvNums, data.m_troopnum[i]
                            , data.m_maxLevel[i], buffs, buffsValuse, 0, data.m_troopname, data.m_unionicon, iAngleOffset, 4);
                    }
                    // Boats here pass the loop index i as their station, not the digit-based
                    // station used for the player's boats.
                    m_shipCreator.SetMapBattleAttack(data.m_troopid, data.m_isattacker > 0, i, 0,
                        defdata.m_troopid, BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START, defdata.m_mainShipID[0], 1.0f, 0, false);
                }

                for (int i = 0; i < data.m_mainShipID.Length; i++)
                {
                    if (k == enemyIndex)
                    {
                        m_shipCreator.MapBattleCreateMainShip(data.m_troopid, data.m_mainShipID[i], false,
                        data.m_bStation[i], 10, 1000, data.m_isattacker > 0, data.m_ismonster > 0, false, buffs, buffsValuse, 0, data.m_troopname
                        , data.m_unionicon, iAngleOffset, 4);
                    }
                    
                    m_shipCreator.SetMapBattleAttack(data.m_troopid, data.m_isattacker > 0, data.m_bStation[i], data.m_mainShipID[i],
                        defdata.m_troopid, BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START, defdata.m_mainShipID[0], 1.0f, 0, true);

                    int skillid = 0;
                    LuaGetFTESkillIDByShipID luaFunc = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetFTESkillIDByShipID>(LuaMessageID.GetFTESkillIDByShipID);
                    if (luaFunc != null)
                    {
                        skillid = luaFunc(data.m_mainShipID[i]);
                    }
                    m_shipCreator.SetMapBattleSkill(data.m_troopid, skillid, data.m_isattacker > 0, data.m_bStation[i], data.m_mainShipID[i],
                        defdata.m_troopid, defdata.m_bStation[0], defdata.m_mainShipID[0], 2000, true, 0);
                    m_shipCreator.SetMSCastSkill(data.m_troopid, skillid, data.m_isattacker > 0, data.m_bStation[i], data.m_mainShipID[i]);

                }
                m_shipCreator.SetTroopHpInfo(true, data.m_troopid, 2000, 0);
            }

            //防守
            for (int k = 0; k < m_defTroops.Length; k++)
            {
                // Every defence troop is recreated at 400 and given HP values 1000 and 400, with
                // no attack or skill setup in this loop.
                data = m_defTroops[k];

                for (int i = 0; i < data.m_soldiertype.Length; i++)
                {
                    lvNums = new long[10];
                    lvNums[data.m_maxLevel[i] - 1] = data.m_troopnum[i];

                    m_shipCreator.MapBattleCreateBoat(data.m_troopid, data.m_soldiertype[i], 400, 1000
                        , data.m_isattacker > 0, data.m_ismonster > 0, false, lvNums, data.m_troopnum[i]
                       , data.m_maxLevel[i], buffs, buffsValuse, 0, data.m_troopname, data.m_unionicon, 0);
                }

                for (int i = 0; i < data.m_mainShipID.Length; i++)
                {
                    m_shipCreator.MapBattleCreateMainShip(data.m_troopid, data.m_mainShipID[i], false,
                        data.m_bStation[i], 400, 1000, data.m_isattacker > 0, data.m_ismonster > 0, false, buffs, buffsValuse, 0, data.m_troopname
                        , data.m_unionicon, 0);
                }
                m_shipCreator.SetTroopHpInfo(false, data.m_troopid, 1000, 400);
            }
        }

        // The refresh is closed before the flag is raised, so TutorialMgr only sees it as finished
        // once the field has been rebuilt.
        m_shipCreator.EndBattleRefresh();
        TutorialMgr.getInstance().inTutorialMapBattleRefresh = true;
    }

    /// <summary>
    /// 开始战斗的一回合
    /// </summary>
    /// <param name="round"></param>
    public void StartBattleRound(int round)
    {
        // Only round 1 rebuilds the battle, with m_atkTroops[2] as the player's opponent; later
        // rounds keep the current ships and only restart the timer.
        switch (round)
        {
            case 1:
                UpdateFakeBattle(2);
                break;
            default:
                break;
        }
        isRoundEnd = false;

        // 第一次是直接切过来的
        if (round == 1)
        {
            // Round 1 starts with m_t at 2, so it lasts about 3 seconds instead of about 5.
            m_t = 2f;
        }
        else
        {
            m_t = 0;
        }
    }

    public void InitBattleData(bool isattacker, long troopid, bool isstart, string troopname, int unionicon, string heroicon, long playerid, long unionid,
        int troopnum, int primaryIndex)
    {
    }

    /// <summary>
    /// Resets attack positions in TutorialMgr on every call, then fills the troop arrays only on
    /// the first call after Awake.
    /// </summary>
    public void InitBattleDataOffLine()
    {
        TutorialMgr gyg = TutorialMgr.getInstance();
        gyg.InitAttackTroopPos();

        if (!hasInitAtkData)
        {
            hasInitAtkData = true;

            // 测试一个
            m_atkTroop1 = new TutorialConfig.TutorialTroopData(TutorialConfig.selfAttackTroopID, new int[] { 4002001 }, 4, 1,
                0, false, true, m_myName, 0, "13", 11, 0, new int[] { 2500 }, 4, new int[] { 1 }, new int[] { TutorialConfig.selfAttackMainShip }, new int[] { BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START });

            // Four attack troops are filled in index order 2, 0, 1, 3. Index 3, the last, carries
            // the current role's name and acts as the player's troop in the other methods. Each
            // troop has two main ships at START and START + 1, matching the two retreat slots per
            // troop. m_atkNames must hold at least three names.
            m_atkTroops = new TutorialConfig.TutorialTroopData[4];
            m_atkTroops[2] = new TutorialConfig.TutorialTroopData(1, new int[] { 4001001, 4002003, 4003005, 4004007 }, 0, 1,
                0, false, true, m_atkNames[0], 0, "18", 11, 0, new int[] { 2500, 2500, 2500, 2500 }, 4, new int[] { 1, 3, 5, 7 }, new int[] { 61030001, 61020002 }, new int[] { BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START, BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START + 1 });

            m_atkTroops[0] = new TutorialConfig.TutorialTroopData(2, new int[] { 4001001, 4002003, 4003005, 4004007 }, 0, 1,
                0, false, true, m_atkNames[1], 0, "15", 12, 0, new int[] { 2500, 2500, 2500, 2500 }, 4, new int[] { 1, 3, 5, 7 }, new int[] { 61030003, 61030004 }, new int[] { BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START, BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START + 1 });

            m_atkTroops[1] = new TutorialConfig.TutorialTroopData(3, new int[] { 4001001, 4002003, 4003005, 4004007 }, 0, 1,
                0, false, true, m_atkNames[2], 0, "16", 13, 0, new int[] { 2500, 2500, 2500, 2500 }, 4, new int[] { 1, 3, 5, 7 }, new int[] { 61020001, 61030002 }, new int[] { BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START, BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START + 1 });

            m_atkTroops[3] = new TutorialConfig.TutorialTroopData(4, new int[] { 4001001, 4002003, 4003005, 4004007 }, 0, 1,
                0, false, true, RoleMgr.CurrentRole.name, 0, "12", 14, 0, new int[] { 2500, 2500, 2500, 2500 }, 4, new int[] { 1, 3, 5, 7 }, new int[] { 61010001, 61010002 }, new int[] { BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START, BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START + 1 });
        }

        if (!hasInitDefData)
        {
            hasInitDefData = true;
            // A single defence troop with one soldier type and one main ship; it is the
            // m_defTroops[0] target that the other methods aim at.
            m_defTroops = new TutorialConfig.TutorialTroopData[1];
            m_defTroops[0] = new TutorialConfig.TutorialTroopData(11, new int[] { 4001001 }, 0, 0, 1, false, true, RoleMgr.CurrentRole.name, 0, "9", 22, 0, new int[] { 2500 }, 1, new int[] { 1 }, new int[] { 61010010 }, new int[] { BattleLayoutConst.BATTLE_MAIN_SHIP_POS_START });
        }
    }

    /// <summary>
    /// Puts the camera back where the tutorial battle found it (m_initCameraPos/Euler) under its
    /// group, as the older TutorialMapBattle did.
    /// </summary>
    public void SetCameraStopFollow()
    {
        // The world pose is set before reparenting. Assigning Transform.parent keeps world
        // position and rotation, so the camera stays at the stored pose under CameraGroup.
        // GameObject.Find returns null when no active object with that name exists, and reading
        // .transform then throws.
        Camera.main.transform.position = m_initCameraPos;
        Camera.main.transform.eulerAngles = m_initCameraEuler;
        Camera.main.transform.parent = GameObject.Find("CameraGroup").transform;
    }

    public void TutorialSetRadarPos()
    {
    }

    /// <summary>
    /// For each main ship of every attack troop but the last, records a target yaw half a turn from
    /// its current heading. StartRetreat turns these targets into per-frame steps, so this must be
    /// called first. Every troop must be found in AttackTroopList, because nothing here checks for
    /// null.
    /// </summary>
    public void InitRetreatSpeed()
    {
        m_retreatRotaSpeeds = new float[(m_atkTroops.Length - 1) * 2];
        for (int troopIndex = 0; troopIndex < m_atkTroops.Length - 1; ++troopIndex)
        {
            TutorialConfig.TutorialTroopData atkTroopData = m_atkTroops[troopIndex];
            FVTroopGroupHandle attackTroopHandler = m_shipCreator.GetTroopByTroopId(m_shipCreator.AttackTroopList, atkTroopData.m_troopid, false, BattleLayoutConst.Event_group_attack);

            for (int mainType = 0; mainType < attackTroopHandler.mShip.Length; mainType++)
            {
                // Example: a ship at yaw 30 gets a target of 210. The value is not wrapped, so a
                // yaw of 300 gives 480.
                m_retreatRotaSpeeds[troopIndex * 2 + mainType] = attackTroopHandler.mShip[mainType].transform.eulerAngles.y + 180f;
            }
        }
    }

    public void StartRetreat()
    {
        for(int troopIndex = 0; troopIndex < m_atkTroops.Length - 1; ++troopIndex)
        {
            TutorialConfig.TutorialTroopData atkTroopData = m_atkTroops[troopIndex];
            FVTroopGroupHandle attackTroopHandler = m_shipCreator.GetTroopByTroopId(m_shipCreator.AttackTroopList, atkTroopData.m_troopid, false, BattleLayoutConst.Event_group_attack);

            for (int mainType = 0; mainType < attackTroopHandler.mShip.Length; mainType++) 
            {
                // Step = (target - current yaw) / 20. A ship still at 30 with target 210 gets 9
                // degrees per frame, and 20 frames of 9 give the full 180. If the ship turned in
                // between, the step covers only the remaining angle.
                m_retreatRotaSpeeds[troopIndex * 2 + mainType] = (m_retreatRotaSpeeds[troopIndex * 2 + mainType] - attackTroopHandler.mShip[mainType].transform.eulerAngles.y) / m_retreatFrame;
            }
        }

        m_retreatSpeeds = new Vector3[(m_atkTroops.Length - 1)];
        for (int troopIndex = 0; troopIndex < m_atkTroops.Length - 1; ++troopIndex)
        {
            TutorialConfig.TutorialTroopData atkTroopData = m_atkTroops[troopIndex];
            FVTroopGroupHandle attackTroopHandler = m_shipCreator.GetTroopByTroopId(m_shipCreator.AttackTroopList, atkTroopData.m_troopid, false, BattleLayoutConst.Event_group_attack);

            // Hides each retreating troop's info bar before it sails off.
            GameUtils.TrySetAcitve(attackTroopHandler.troopInfoBar.gameObject, false);

            // The direction lies on the XZ plane, running from the fake home city to the troop's
            // attack source; both points are converted from map coordinates by WorldMapConfig. Map
            // y becomes world z.
            Vector2 headCoord = WorldMapConfig.CoordinateToPos(TutorialConfig.fakeMyCityCoord);

            Vector2 attackSrcCoord = WorldMapConfig.CoordinateToPos(TutorialMgr.getInstance().m_AttackSrcPoses[troopIndex]);

            Vector3 direction = new Vector3(attackSrcCoord.x - headCoord.x, 0, attackSrcCoord.y - headCoord.y);

            direction.Normalize();
            // After normalizing, each troop moves 0.05 units per frame regardless of distance. If
            // both points coincide, Normalize yields zero and the troop does not move.
            m_retreatSpeeds[troopIndex] = direction * 0.05f;
        }

        // Setting the flag last, with rotateFrame at 0, makes the next Update begin the turn phase
        // with the steps computed above.
        isRetreating = true;
        rotateFrame = 0;
    }
}
