/*
 * Holds a lazily created BattleDispatcher instance and a set of XLua-marked structs that carry
 * battle, map, tower, troop and display records as plain value fields. Each struct is built by a
 * constructor that copies every argument into the field of the same name without any checks, so
 * callers on either side of the Lua boundary set and read the fields directly. Array fields are
 * assigned by reference, so a struct shares its arrays with whoever built it. Nothing checks that
 * related arrays, such as targetPos and targetIndex, have matching lengths.
 */
using UnityEngine;

/// <summary>
/// Exposes one static instance through getInstance; it is created on the first call and reused
/// after that.
/// </summary>
public class BattleDispatcher : MonoBehaviour
{
    /// <summary>
    /// Backing field for getInstance, null until the first call.
    /// </summary>
    static BattleDispatcher _instance;
    public static BattleDispatcher getInstance()
    {

        if (_instance == null)
        {
            _instance = new BattleDispatcher();
        }
        return _instance;
    }

    /// <summary>
    /// Only writes the text setTarget to the Unity error log; it reads no state and changes
    /// nothing.
    /// </summary>
    public void SetTarget()
    {
        UnityEngine.Debug.LogError("setTarget");
    }
}

namespace LuaBattleDispatcherUtils
{
    /// <summary>
    /// GCOptimize lets XLua pass this struct between Lua and C# without boxing it, and
    /// LuaCallCSharp with GenFlag.No asks for generated Lua access code with no extra generation
    /// flags; the same pair marks every struct below.
    /// </summary>
    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaTargetData
    {
        public bool isAttacker;
        public long battleID;
        public int selfPos;
        public int selfIndex;
        public int[] targetPos;
        public int[] targetIndex;
        public float[] atkPer;

        /// <summary>
        /// Arguments follow field order, so a Lua or C# caller must pass the seven values in this
        /// sequence.
        /// </summary>
        public LuaTargetData(bool isAttacker, long battleID, int selfPos, int selfIndex, int[] targetPos, int[] targetIndex, float[] atkPer)
        {
            this.isAttacker = isAttacker;
            this.battleID = battleID;
            this.selfPos = selfPos;
            this.selfIndex = selfIndex;
            this.targetPos = targetPos;
            this.targetIndex = targetIndex;
            this.atkPer = atkPer;
        }
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaSkillData
    {
        public bool isAttacker;
        public long battleID;
        public int selfPos;
        public int selfIndex;
        public int[] targetPos;
        public int[] targetIndex;
        public float[] delHp;

        public LuaSkillData(bool isAttacker, long battleID, int selfPos, int selfIndex, int[] targetPos, int[] targetIndex, float[] delHp)
        {
            this.isAttacker = isAttacker;
            this.battleID = battleID;
            this.selfPos = selfPos;
            this.selfIndex = selfIndex;
            this.targetPos = targetPos;
            this.targetIndex = targetIndex;
            this.delHp = delHp;
        }
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaMapTargetData
    {
        public long troopID;
        public bool isAttacker;
        public long battleID;
        public int selfPos;
        public int msID;
        public long targetTroopID;
        public int[] targetPos;
        public int[] targetMSID;
        public float[] atkPer;
        public long[] delHp;

        /// <summary>
        /// Ten arguments, each copied straight across; delHp is long here, while LuaSkillData
        /// stores it as float.
        /// </summary>
        public LuaMapTargetData(long troopID, bool isAttacker, long battleID, int selfPos, int msID, long targetTroopID, int[] targetPos, int[] targetMSID, float[] atkPer, long[] delHp)
        {
            this.troopID = troopID;
            this.isAttacker = isAttacker;
            this.battleID = battleID;
            this.selfPos = selfPos;
            this.msID = msID;
            this.targetTroopID = targetTroopID;
            this.targetPos = targetPos;
            this.targetMSID = targetMSID;
            this.atkPer = atkPer;
            this.delHp = delHp;
        }
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaMapSkillData
    {
        public long troopID;
        public long skillID;
        public bool isAttacker;
        public long battleID;
        public int selfPos;
        public int msID;
        public long[] targetTroopID;
        public int[] targetPos;
        public int[] targetMSID;
        public long[] delHp;
        public int state;

        public LuaMapSkillData(long troopID, long skillID, bool isAttacker, long battleID, int selfPos, int msID, long[] targetTroopID, int[] targetPos, int[] targetMSID, long[] delHp, int state)
        {
            this.troopID = troopID;
            this.skillID = skillID;
            this.isAttacker = isAttacker;
            this.battleID = battleID;
            this.selfPos = selfPos;
            this.msID = msID;
            this.targetTroopID = targetTroopID;
            this.targetPos = targetPos;
            this.targetMSID = targetMSID;
            this.delHp = delHp;
            this.state = state;
        }
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaCityTowerData
    {
        public long battleID;
        public int asssetID;
        public int pos;
        public int allDurable;
        public long[] attackTroops;

        public LuaCityTowerData(long battleID, int asssetID, int pos, int allDurable, long[] attackTroops)
        {
            this.battleID = battleID;
            this.asssetID = asssetID;
            this.pos = pos;
            this.allDurable = allDurable;
            this.attackTroops = attackTroops;
        }
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaMapWeaponData
    {
        public long troopID;
        public long battleID;
        public bool isAttacker;
        public bool isTemp;
        public int msID;
        public long[] targetTroopID;
        public int[] targetPos;
        public int[] targetMSID;
        public long[] delHp;
        public int[] targetBuffs;
        public int[] selfBuffs;

        public LuaMapWeaponData(long troopID, long battleID, bool isAttacker, bool isTemp, int msID, long[] targetTroopID, int[] targetPos, int[] targetMSID, long[] delHp, int[] targetBuffs, int[] selfBuffs)
        {
            this.troopID = troopID;
            this.battleID = battleID;
            this.isAttacker = isAttacker;
            this.isTemp = isTemp;
            this.msID = msID;
            this.targetTroopID = targetTroopID;
            this.targetPos = targetPos;
            this.targetMSID = targetMSID;
            this.delHp = delHp;
            this.targetBuffs = targetBuffs;
            this.selfBuffs = selfBuffs;
        }
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaDisplayData
    {
        public long troopID;
        public int soldiertype;
        public long hp;
        public long maxhp;
        public bool isattacker;
        public bool ismonster;
        public bool isStart;
        public long[] shipLevel;
        public long[] shipLCount;
        public int maxLevel;
        public int[] buffs;
        public long[] buffsInfo;
        public string playerName;
        public int icon;
        public int srcPos;
        public int owner;
        public int pos;
        public int srcPosType;
        public int dstPosType;
        public bool isShowInBattleAnim;
        public bool isMiss;
        public long atkShowHp;

        public LuaDisplayData(long troopID, int soldiertype, long hp, long maxhp, bool isattacker, bool ismonster, bool isStart, long[] shipLevel, long[] shipLCount, int maxLevel, int[] buffs, long[] buffsInfo, string playerName, int icon, int srcPos, int owner, int pos, int srcPosType, int dstPosType, bool isShowInBattleAnim, bool isMiss, long atkShowHp)
        {
            this.troopID = troopID;
            this.soldiertype = soldiertype;
            this.hp = hp;
            this.maxhp = maxhp;
            this.isattacker = isattacker;
            this.ismonster = ismonster;
            this.isStart = isStart;
            // shipLCount is assigned before shipLevel; the order has no effect, because each field
            // takes its own argument.
            this.shipLCount = shipLCount;
            this.shipLevel = shipLevel;
            this.maxLevel = maxLevel;
            this.buffs = buffs;
            this.buffsInfo = buffsInfo;
            this.playerName = playerName;
            this.icon = icon;
            this.srcPos = srcPos;
            this.owner = owner;
            this.pos = pos;
            this.srcPosType = srcPosType;
            this.dstPosType = dstPosType;
            this.isShowInBattleAnim = isShowInBattleAnim;
            this.isMiss = isMiss;
            this.atkShowHp = atkShowHp;
        }
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaMainShipDisplayData
    {
        public long troopID;
        public int msID;
        public bool isMaxStar;
        public int pos;
        public long hp;
        public long maxhp;
        public bool isattacker;
        public bool ismonster;
        public bool isStart;
        public int[] buffs;
        public long[] buffsInfo;
        public string playerName;
        public int icon;
        public int srcPos;
        public int owner;
        public int srcPosType;
        public int dstPosType;
        public bool isShowInBattleAnim;
        public bool isMiss;
        public long atkShowHp;
        public MainShipEquData equData;
        public MainShipEquData equDataTemp;
        
        /// <summary>
        /// Assignment order differs from parameter order in several places, which does not change
        /// the result, since each field receives only its own argument.
        /// </summary>
        public LuaMainShipDisplayData(long troopID, int msID, bool isMaxStar, int pos, long hp, long maxhp, bool isattacker, bool ismonster, bool isStart, int[] buffs, long[] buffsInfo, string playerName, int icon, int srcPos, int owner, int srcPosType, int dstPosType, bool isShowInBattleAnim, bool isMiss, long atkShowHp, MainShipEquData equData, MainShipEquData equDataTemp)
        {
            this.troopID = troopID;
            this.msID = msID;
            this.pos = pos;
            this.isMaxStar = isMaxStar;
            this.hp = hp;
            this.maxhp = maxhp;
            this.buffs = buffs;
            this.buffsInfo = buffsInfo;
            this.isattacker = isattacker;
            this.ismonster = ismonster;
            this.isStart = isStart;
            this.playerName = playerName;
            this.icon = icon;
            this.srcPos = srcPos;
            this.owner = owner;
            this.srcPosType = srcPosType;
            this.dstPosType = dstPosType;
            this.isShowInBattleAnim = isShowInBattleAnim;
            this.isMiss = isMiss;
            this.atkShowHp = atkShowHp;
            this.equData = equData;
            this.equDataTemp = equDataTemp;
        }
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaTroopRemoveData
    {
        public long battleID;
        public long troopID;

        public LuaTroopRemoveData(long battleID, long troopID)
        {
            this.battleID = battleID;
            this.troopID = troopID;
        }
    }
    
    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaTroopHpData
    {
        public long battleID;
        public bool isAttack;
        public long troopID;
        public long maxHp;
        public long curHp;

        public LuaTroopHpData(long battleID, bool isAttack, long troopID, long maxHp, long curHp)
        {
            this.battleID = battleID;
            this.isAttack = isAttack;
            this.troopID = troopID;
            this.maxHp = maxHp;
            this.curHp = curHp;
        }
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaDefTroppInfo
    {
        public long battleID;
        public string name;
        public int icon;
        public int owner;
        public bool isRelicsMonster;

        public LuaDefTroppInfo(long battleID, string name, int icon, int owner, bool isRelicsMonster)
        {
            this.battleID = battleID;
            this.name = name;
            this.icon = icon;
            this.owner = owner;
            this.isRelicsMonster = isRelicsMonster;
        }
    }
    
    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct LuaRelicsBuffs
    {
        public int[] buffs;
        public int[] pos;

        public LuaRelicsBuffs(int[] buffs, int[] pos)
        {
            this.buffs = buffs;
            this.pos = pos;
        }
    }
}
