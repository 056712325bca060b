/*
 * Static entry points, exposed to Lua through XLua's LuaCallCSharp attribute, that hand battle
 * display data from Lua to the battlefield objects. The Chapter methods act on the current
 * battlefield from the BattleChapterSceneMgr singleton, and the map methods look one up by battle
 * ID through WorldMapMgr; in both cases a missing battlefield makes the call return without doing
 * anything. Per-target arrays in the Lua data are unpacked into one call per index, and troop
 * display data is turned into a ten-slot ship-level table and 32-slot buff arrays before it is
 * forwarded.
 */
using UnityEngine;
using XLua;



namespace LuaBattleDispatcherUtils
{
    /// <summary>
    /// 战斗表现相关  
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    static public class BattleDispatcherUtils
    {
        /// <summary>
        /// Sends one attack per entry of targetPos, so targetMSID, atkPer and delHp need at least
        /// as many entries; troopID, selfPos and targetTroopID are the same on every call.
        /// </summary>
        static public void SetChapterTarget(LuaMapTargetData s)
        {
            FVChapterBattleField chapterBF = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
            if (chapterBF == null)
                return;
            for (int i = 0; i < s.targetPos.Length; i++)
            {
                chapterBF.SetMapBattleAttack(s.troopID, s.isAttacker, s.selfPos, s.msID, s.targetTroopID, s.targetPos[i], s.targetMSID[i],
                                                        s.atkPer[i], s.delHp[i]);
            }
        }
        static public void SetChapterSkillData(LuaMapSkillData s)
        {
            FVChapterBattleField chapterBF = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
            if (chapterBF == null)
                return;
            // The loop length comes from targetTroopID, so targetPos, targetMSID and delHp must be
            // at least that long.
            int reqCnt = s.targetTroopID.Length;
            for(int i = 0; i < reqCnt; ++i)
            {
                chapterBF.SetMapBattleSkill(s.troopID, s.skillID, s.isAttacker, s.selfPos, s.msID,
                            s.targetTroopID[i], s.targetPos[i], s.targetMSID[i], s.delHp[i], s.state);
            }
            
            // Runs once after all per-target hits are set, and also when targetTroopID is empty,
            // so a skill with no targets still reaches the caster.
            chapterBF.SetMSCastSkill(s.troopID, s.skillID, s.isAttacker, s.selfPos, s.msID);
        }
        static public void SetChapterBattleBoatsRefresh(LuaDisplayData s)
        {
            FVChapterBattleField chapterBattleField = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
            if (chapterBattleField == null)
                return;
            // shipLevel and shipLCount are parallel arrays; a length mismatch logs an error and
            // drops the whole refresh.
            if (s.shipLevel.Length != s.shipLCount.Length)
            {
                Debug.LogError("Mistake Create FVGroupDisplay Data Error");
                return;
            }
            // Slot level - 1 holds the ship count for that level. For levels {1, 3} with counts
            // {5, 2}, slots 0 and 2 get 5 and 2 and totalCount is 7. A level outside 1..10 is
            // logged and left out of both. A repeated level overwrites its slot but still adds to
            // totalCount: levels {2, 2} with counts {4, 6} leave slot 1 at 6 and a total of 10.
            long[] shipLevel = new long[10];
            long totalCount = 0;
            for (int i = 0, cnt = s.shipLevel.Length; i < cnt; ++i)
            {
                if(s.shipLevel[i] > 10 || s.shipLevel[i] < 1)
                {
                    Debug.LogError("Mistake FVGroupDisplay Level :" + s.shipLevel[i]);
                    continue;
                }
                shipLevel[s.shipLevel[i] -1] = s.shipLCount[i];
                totalCount += s.shipLCount[i];
            }
            // GenerateBuffData fills two fresh 32-slot arrays on each call, an int one from
            // s.buffs and a long one from s.buffsInfo.
            int[] buff = new int[32];
            FVChapterBattleField.GenerateBuffData(buff, s.buffs);
            long[] buffinfo = new long[32];
            FVChapterBattleField.GenerateBuffData(buffinfo, s.buffsInfo);
            // The second entry of s.buffs is passed on as the state, so buffs needs at least two
            // elements.
            int state = s.buffs[1];
           
            chapterBattleField.MapBattleCreateBoat(s.troopID, s.soldiertype, s.hp, s.maxhp, s.isattacker, s.ismonster, s.isStart, shipLevel, totalCount, s.maxLevel,
                                                            buff, buffinfo, state
                                                        , s.playerName, s.icon, s.srcPos, s.srcPos, s.owner, s.pos,
                                                        s.isMiss, s.atkShowHp);
        }
        static public void SetChapterDefendBattleBoatsRefresh(LuaDisplayData s)
        {
            FVChapterBattleField chapterBattleField = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
            if (chapterBattleField == null)
                return;
            if (s.shipLevel.Length != s.shipLCount.Length)
            {
                Debug.LogError("Mistake Create Defend FVGroupDisplay Data Error");
                return;
            }
            // The same length check guards this path, yet only hp and atkShowHp are forwarded.
            chapterBattleField.SetChapterBoatsHP(s.hp, s.atkShowHp);
        }
        static public void SetChapterBattleMainShipRefresh(LuaMainShipDisplayData s)
        {
            FVChapterBattleField chapterBattleField = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
            if (chapterBattleField == null)
                return;
            // No ship-level check applies to main ships; the state again comes from s.buffs[1].
            int state = s.buffs[1];
            int[] buff = new int[32];
            FVChapterBattleField.GenerateBuffData(buff, s.buffs);
            long[] buffinfo = new long[32];
            FVChapterBattleField.GenerateBuffData(buffinfo, s.buffsInfo);
            chapterBattleField.MapBattleCreateMainShip(s.troopID, s.msID, s.isMaxStar, s.pos, s.hp, s.maxhp,
                s.isattacker, s.ismonster, s.isStart, buff, buffinfo, state,
                s.playerName, s.icon, s.srcPos, s.srcPos, s.equData, s.equDataTemp, s.owner, s.isMiss, s.atkShowHp);
        }
        static public void StartChapterBattleRefresh()
        {
            FVChapterBattleField chapterBattleField = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
            if (chapterBattleField == null)
                return;
            chapterBattleField.StartBattleRefresh();
        }
        static public void EndChapterBattleRefresh()
        {
            FVChapterBattleField chapterBattleField = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
            if (chapterBattleField == null)
                return;
            chapterBattleField.EndBattleRefresh();
        }

       

        /// <summary>
        /// 地图战斗表现相关  
        /// </summary>
        static public void SetMapBattleBoatsRefresh(LuaDisplayData s, long battleID)
        {
            // Same validation and ship-level table as the chapter boat refresh, but the
            // battlefield is found by the separate battleID argument, and only after the arrays
            // are built.
            if (s.shipLevel.Length != s.shipLCount.Length)
            {
                Debug.LogError("Mistake Create FVGroupDisplay Data Error");
                return;
            }
            long[] shipLevel = new long[10];
            long totalCount = 0;
            for(int i = 0, cnt = s.shipLevel.Length; i < cnt; ++i)
            {
                if (s.shipLevel[i] > 10 || s.shipLevel[i] < 1)
                {
                    Debug.LogError("Mistake FVGroupDisplay Level :" + s.shipLevel[i]);
                    continue;
                }
                shipLevel[s.shipLevel[i] - 1] = s.shipLCount[i];
                totalCount += s.shipLCount[i];
            }
            int[] buff = new int[32];
            FVChapterBattleField.GenerateBuffData(buff, s.buffs);
            long[] buffinfo = new long[32];
            FVChapterBattleField.GenerateBuffData(buffinfo, s.buffsInfo);

            int state = s.buffs[1];

            FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(battleID);
            if (mapBattleField == null)
                return;
            // Unlike the chapter call, this passes srcPos once, followed later by srcPosType,
            // dstPosType and isShowInBattleAnim.
            mapBattleField.MapBattleCreateBoat(s.troopID, s.soldiertype, s.hp, s.maxhp, s.isattacker, s.ismonster, s.isStart, shipLevel, totalCount, s.maxLevel,
                                            buff, buffinfo, state
                                        , s.playerName, s.icon, s.srcPos, s.owner, s.pos, s.srcPosType, s.dstPosType, s.isShowInBattleAnim,
                                        s.isMiss, s.atkShowHp);
        }
        static public void SetMapBattleMainShipRefresh( LuaMainShipDisplayData s, long battleID)
        {
            // s.buffs[1] is read before the battlefield lookup, so a buffs array shorter than two
            // throws even when no battlefield matches battleID.
            int state = s.buffs[1];
            int[] buff = new int[32];
            FVChapterBattleField.GenerateBuffData(buff, s.buffs);
            long[] buffinfo = new long[32];
            FVChapterBattleField.GenerateBuffData(buffinfo, s.buffsInfo);
            FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(battleID);
            if (mapBattleField == null)
                return;
            // The map main ship gets equData with the position types and animation flag, where the
            // chapter version passes equDataTemp as well.
            mapBattleField.MapBattleCreateMainShip(s.troopID, s.msID, s.isMaxStar, s.pos, s.hp, s.maxhp,
                s.isattacker, s.ismonster, s.isStart, buff, buffinfo, state,  s.playerName, s.icon, s.srcPos, s.owner, s.equData, s.srcPosType, s.dstPosType, s.isShowInBattleAnim, s.isMiss, s.atkShowHp);
        }
        static public void SetMapBattleAttackData(LuaMapTargetData s)
        {
             // Attack, skill, removal, HP, defender, tower and weapon data carry their own
             // battleID, whereas the boat, main ship and buff refreshes take it as a separate
             // argument.
             FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(s.battleID);
            if (mapBattleField == null)
                return;
            for (int i = 0; i < s.targetPos.Length; i++)
            {
                // The trailing false is passed here and in the map skill call; the chapter
                // versions pass no such argument.
                mapBattleField.SetMapBattleAttack(s.troopID, s.isAttacker, s.selfPos, s.msID, s.targetTroopID, s.targetPos[i], s.targetMSID[i],
                                                        s.atkPer[i], s.delHp[i], false);
            }
        }
        static public void SetMapBattleSkillData(LuaMapSkillData s)
        {
             FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(s.battleID);
            if (mapBattleField == null)
                return;
            int reqCnt = s.targetTroopID.Length;
            // Same per-target loop as the chapter skill data, with false passed before state and
            // SetMSCastSkill again run once after the loop.
            for (int i = 0; i < reqCnt; ++i)
            {
                mapBattleField.SetMapBattleSkill(s.troopID, s.skillID, s.isAttacker, s.selfPos, s.msID,
                            s.targetTroopID[i], s.targetPos[i], s.targetMSID[i], s.delHp[i], false, s.state);
            }
            mapBattleField.SetMSCastSkill(s.troopID, s.skillID, s.isAttacker, s.selfPos, s.msID);
        }
        static public void StartRefreshMapBattle(long battleID)
        {
            FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(battleID);
            if (mapBattleField == null)
                return;
            mapBattleField.StartBattleRefresh();
        }

        static public void EndRefreshMapBattle( long battleID)
        {
            FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(battleID);
            if (mapBattleField == null)
                return;
            mapBattleField.EndBattleRefresh();
        }
        static public void RemoveTroopInBattle( LuaTroopRemoveData s)
        {
             // Only s.battleID and s.troopID are read from the removal data, and the second
             // argument to SetTroopDead is always true here.
             FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(s.battleID);
            if (mapBattleField == null)
            {
                return;
            }
            mapBattleField.SetTroopDead(s.troopID, true);
        }
        /// <summary>
        /// Unlike most chapter methods this takes a plain float, handed to SetAllTroopPause for
        /// every troop.
        /// </summary>
        static public void SetChapterTroopPause(float time)
        {
            FVChapterBattleField chapterBattleField = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
            if (chapterBattleField == null)
                return;
            chapterBattleField.SetAllTroopPause(time);
        }

		static public void SetMapBattleTroopHpInfo(LuaTroopHpData s)
        {
             FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(s.battleID);
            if (mapBattleField == null)
                return;
            // HP updates go to the map battlefield keyed by s.battleID; the chapter twin below
            // reads the same fields but ignores battleID.
            mapBattleField.SetTroopHpInfo(s.isAttack, s.troopID, s.maxHp, s.curHp);
        }
        static public void SetChapterBattleTroopHpInfo(LuaTroopHpData s)
        {
            FVChapterBattleField chapterBattleField = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
            if (chapterBattleField == null)
                return;
            chapterBattleField.SetTroopHpInfo(s.isAttack, s.troopID, s.maxHp, s.curHp);
        }
        static public void SetDefTroopInfo(LuaDefTroppInfo s)
        {
             FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(s.battleID);
            if (mapBattleField == null)
                return;
            mapBattleField.SetDefTroopInfo(s.name, s.icon, s.owner, s.isRelicsMonster);
        }
        static public void SetCityTowerInfo(LuaCityTowerData s)
        {
             FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(s.battleID);
            if (mapBattleField == null)
                return;
            mapBattleField.SetCityTowerInfo(s.asssetID, s.pos, s.allDurable, s.attackTroops);
        }
        /// <summary>
        /// Relic and world boss buffs share the LuaRelicsBuffs type; only the battlefield method
        /// that receives s.buffs differs.
        /// </summary>
        static public void SetRelicsBuffsInfo(LuaRelicsBuffs s, long battleID)
        {
             FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(battleID);
            if (mapBattleField == null)
                return;
            mapBattleField.SetRelicsBuffsInfo(s.buffs);
        }
        static public void SetWorldBossBuffsInfo(LuaRelicsBuffs s, long battleID)
        {
             FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(battleID);
            if (mapBattleField == null)
                return;
            mapBattleField.SetWorldBossBuffsInfo(s.buffs);
        }
        static public void SetMapBattleWeaponData(LuaMapWeaponData s)
        {
             FVMapBattleField mapBattleField = WorldMapMgr.getInstance().FindeMapFVBattleByBattleID(s.battleID);
            if (mapBattleField == null)
                return;
            // One equipment-skill call per targetTroopID entry; targetPos, targetMSID and delHp
            // are indexed, while targetBuffs and selfBuffs are passed whole on every call.
            int reqCnt = s.targetTroopID.Length;
            for (int i = 0; i < reqCnt; ++i)
            {
                mapBattleField.SetMapBattleEquSkill(s.troopID, s.msID,
                                       s.isAttacker, s.isTemp, s.targetTroopID[i],
                                       s.targetPos[i], s.targetMSID[i], s.delHp[i],
                                       s.targetBuffs, s.selfBuffs);
            }
        }
        /// <summary>
        /// Same loop as the map weapon data, on the current chapter battlefield instead of a battle
        /// ID lookup.
        /// </summary>
        static public void SetChapterBattleWeaponData(LuaMapWeaponData s)
        {
            FVChapterBattleField chapterBattleField = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
            if (chapterBattleField == null)
                return;
            int reqCnt = s.targetTroopID.Length;
            for (int i = 0; i < reqCnt; ++i)
            {
                chapterBattleField.SetMapBattleEquSkill(s.troopID, s.msID,
                                       s.isAttacker, s.isTemp, s.targetTroopID[i], s.targetPos[i], s.targetMSID[i], s.delHp[i],
                                       s.targetBuffs, s.selfBuffs);
            }
        }

        static public void SetChapterBattleEnd()
        {
            FVChapterBattleField chapterBattleField = Singleton<BattleChapterSceneMgr>.Instance.GetCurPointBattleField();
            if (chapterBattleField == null)
                return;
            // Ending a chapter battle despawns the current battlefield through OnDespawn rather
            // than a refresh call.
            chapterBattleField.OnDespawn();
        }

    }

 }
