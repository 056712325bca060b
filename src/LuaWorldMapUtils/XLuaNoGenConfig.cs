/*
 * Defines a set of value structs that describe world-map points and carry point data between Lua
 * scripts and C#. Each struct embeds a PointCommon for the members that every point here shares,
 * then adds fields of its own kind. Every constructor only copies its arguments into fields, with
 * no checks, defaults or derived values. It fills pointCommon one member at a time first, then the
 * struct's own fields. The xLua attributes make each struct callable from Lua by reflection rather
 * than through generated wrappers, and put it on xLua's GC-optimized struct path.
 */
using XLua;

namespace LuaWorldMapUtils {
    /// <summary>
    /// GenFlag.No tells xLua not to generate a static wrapper for this type, so Lua reaches it by
    /// reflection. Every struct below repeats the same pair of attributes.
    /// </summary>
    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointNPCAttackCityTower {
        /// <summary>
        /// Shared point data. The constructor writes its nine members one by one instead of
        /// assigning a whole PointCommon, so a member added to PointCommon needs a matching line in
        /// every constructor in this file.
        /// </summary>
        public PointCommon pointCommon;
        public string point;
        /// <summary>
        /// Asset name of the prefab to show for this point. It is stored exactly as passed.
        /// </summary>
        public string prefab;//预设名称

        /// <summary>
        /// Arguments are positional with no defaults or overloads. The first nine go into
        /// pointCommon in the order listed, then point and prefab, so a Lua caller must pass all
        /// eleven in this order.
        /// </summary>
        public PointNPCAttackCityTower(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
        }
    }


    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointSwirl {
        public PointCommon pointCommon;
        public string point;
        public string prefab;//预设名称
        public int type;

        /// <summary>
        /// Same argument list as PointNPCAttackCityTower plus a trailing type. Nothing limits its
        /// range, so any int the caller passes is kept.
        /// </summary>
        public PointSwirl(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int type) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.type = type;
        }
    }

    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointSwirlMonster {
        public PointCommon pointCommon;
        public string point;
        public string prefab;//预设名称
        public int level;
        public int rotateY;

        /// <summary>
        /// level and rotateY follow prefab in that order. Both are stored unchanged; rotateY is not
        /// normalized or wrapped.
        /// </summary>
        public PointSwirlMonster(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int level, int rotateY) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.level = level;
            this.rotateY = rotateY;
        }
    }


    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointRelicCenter {
        public PointCommon pointCommon;
        /// <summary>
        /// This field comes first after pointCommon, but in the constructor's parameter list it
        /// comes after battleID.
        /// </summary>
        public string unionSubName;
        public string point;
        public string prefab;
        public int relicType;
        public string unionIcon;
        /// <summary>
        /// Holds a reference to the caller's array, not a copy. Every copy of this struct sees
        /// later changes to it, and a null argument stays null.
        /// </summary>
        public int[] relicBStates;
        public int relicState;
        /// <summary>
        /// Stored as a double here, unlike the long endTime in PointBossDare.
        /// </summary>
        public double endTime;
        public string stateText;
        /// <summary>
        /// Shared by reference the same way as relicBStates. Nothing checks its length, so readers
        /// must handle any size, including empty or null.
        /// </summary>
        public double[] extraArgs;

        /// <summary>
        /// Parameter order differs from field order: unionSubName sits right after battleID, before
        /// point. For example, (..., battleID, "sub", "p", "pf", 2, ...) stores unionSubName "sub",
        /// point "p", prefab "pf" and relicType 2.
        /// </summary>
        public PointRelicCenter(string pointType, int tileKey, int pos, long playerID, string name, long unionID,
            string unionFlag, int owner, long battleID, string unionSubName, string point, string prefab, int relicType, string unionIcon,
            int[] relicBStates,
            int relicState, double endTime, string stateText, double[] extraArgs) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.unionSubName = unionSubName;
            this.point = point;
            this.prefab = prefab;
            this.relicType = relicType;
            this.unionIcon = unionIcon;
            this.relicBStates = relicBStates;
            this.relicState = relicState;
            this.endTime = endTime;
            this.stateText = stateText;
            this.extraArgs = extraArgs;
        }
    }

    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointRelicNPC {
        public PointCommon pointCommon;
        public string point;
        public string prefab;
        /// <summary>
        /// Separate from pointCommon.pos. Both ints are stored as given, and neither is derived
        /// from the other here.
        /// </summary>
        public int mPos;
        public int relicType;
        public int relicBIndex;
        public int relicState;
        public double endTime;
        public string stateText;
        public double[] extraArgs;

        /// <summary>
        /// After the nine common arguments, the order matches the field order exactly: point,
        /// prefab, mPos, relicType, relicBIndex, relicState, endTime, stateText, extraArgs.
        /// </summary>
        public PointRelicNPC(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID,
            string point, string prefab, int mPos, int relicType, int relicBIndex, int relicState, double endTime, string stateText, double[] extraArgs) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.mPos = mPos;
            this.relicType = relicType;
            this.relicBIndex = relicBIndex;
            this.relicState = relicState;
            this.endTime = endTime;
            this.stateText = stateText;
            this.extraArgs = extraArgs;
        }
    }

    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointNPCDepotM {
        public PointCommon pointCommon;
        public string point;
        public string prefab;
        public string stateText;
        /// <summary>
        /// Keeps the caller's array reference. Changing its elements later changes what every copy
        /// of this struct reads.
        /// </summary>
        public double[] extraArgs;

        /// <summary>
        /// Same common prefix as the others, then point, prefab, stateText and extraArgs in field
        /// order.
        /// </summary>
        public PointNPCDepotM(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID,
            string point, string prefab, string stateText, double[] extraArgs) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.stateText = stateText;
            this.extraArgs = extraArgs;
        }
    }

    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointNPCDepotB {
        public PointCommon pointCommon;
        public string point;
        public string prefab;
        public int level;
        public int rotateY;
        public double[] extraArgs;

        /// <summary>
        /// The parameter list after the common nine (point, prefab, level, rotateY, extraArgs) has
        /// the same types and order as PointResourceMonster. A call meant for one compiles for the
        /// other.
        /// </summary>
        public PointNPCDepotB(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID,
            string point, string prefab, int level, int rotateY, double[] extraArgs) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.level = level;
            this.rotateY = rotateY;
            this.extraArgs = extraArgs;
        }
    }

    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointInvader {
        public PointCommon pointCommon;
        public string point;
        public string prefab;
        /// <summary>
        /// Stored unchanged. Nothing here checks that it is positive.
        /// </summary>
        public int size;
        public double[] extraArgs;
        /// <summary>
        /// The constructor sits directly after the fields. Its arguments after battleID are point,
        /// prefab, size and extraArgs, in field order.
        /// </summary>
        public PointInvader(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int size, double[] extraArgs) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.size = size;
            this.extraArgs = extraArgs;
        }
    }


    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointUnknow {
        public PointCommon pointCommon;
        public string point;
        public string prefab;
        public int size;

        /// <summary>
        /// Same as PointInvader's constructor without the trailing extraArgs array.
        /// </summary>
        public PointUnknow(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int size) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.size = size;
        }
    }




    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointResourceMonster {
        public PointCommon pointCommon;
        public string point;
        public string prefab;
        public int level;
        public int rotateY;
        public double[] extraArgs;

        /// <summary>
        /// Matches PointNPCDepotB argument for argument. The struct name alone tells which kind of
        /// point a value is.
        /// </summary>
        public PointResourceMonster(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID,
            string point, string prefab, int level, int rotateY, double[] extraArgs) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.level = level;
            this.rotateY = rotateY;
            this.extraArgs = extraArgs;
        }
    }

    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointWorldBoss {
        public PointCommon pointCommon;
        public string point;
        public string prefab;
        public int level;
        public int rotateY;
        public double[] extraArgs;
        public int state;
        public int bossType;

        /// <summary>
        /// PointResourceMonster's argument list followed by state and bossType. Those two trailing
        /// ints are easy to swap, since either order compiles.
        /// </summary>
        public PointWorldBoss(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID,
            string point, string prefab, int level, int rotateY, double[] extraArgs, int state, int bossType) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.level = level;
            this.rotateY = rotateY;
            this.extraArgs = extraArgs;
            this.state = state;
            this.bossType = bossType;
        }
    }

    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointBossDare {
        public PointCommon pointCommon;
        public string point;
        public string prefab;
        public int level;

        public int state;
        /// <summary>
        /// A long, unlike the double endTime fields elsewhere in this file, so values read from it
        /// are whole numbers.
        /// </summary>
        public long endTime;
        /// <summary>
        /// level, state and endTime follow prefab in that order. The two ints can be swapped
        /// without a compile error.
        /// </summary>
        public PointBossDare(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID,
            string point, string prefab, int level, int state, long endTime) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.level = level;
            this.state = state;
            this.endTime = endTime;
        }
    }

    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointAllianceCSWar {
        public PointCommon pointCommon;
        public string point;
        public string prefab;

        /// <summary>
        /// Declared before unionName, but the constructor takes unionName first.
        /// </summary>
        public string unionIcon;
        public string unionName;
        public int state;
        public int npcType;
        public double[] extraArgs;

        /// <summary>
        /// unionName comes before unionIcon in the parameters, the reverse of their field order.
        /// Both are strings, so passing them in field order compiles and silently stores each in
        /// the other's field.
        /// </summary>
        public PointAllianceCSWar(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID,
            string point, string prefab, string unionName, string unionIcon, int state, int npcType, double[] extraArgs) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;

            this.unionName = unionName;
            this.unionIcon = unionIcon;
            this.state = state;
            this.npcType = npcType;
            this.extraArgs = extraArgs;
        }
    }

    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointAllianceCSAirDrop {
        public PointCommon pointCommon;
        public string point;
        public string prefab;

        /// <summary>
        /// Stored unchanged next to state and extraArgs. Nothing links it to pointCommon.playerID.
        /// </summary>
        public string playerIcon;
        public int state;
        public double[] extraArgs;

        /// <summary>
        /// After the common nine come point, prefab, playerIcon, state and extraArgs, matching
        /// field order.
        /// </summary>
        public PointAllianceCSAirDrop(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID,
            string point, string prefab, string playerIcon, int state, double[] extraArgs) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;

            this.playerIcon = playerIcon;
            this.state = state;
            this.extraArgs = extraArgs;
        }
    }

    [LuaCallCSharp(GenFlag.No)]
    [GCOptimize]
    public struct PointAllianceDock {
        public PointCommon pointCommon;
        public string point;
        public string prefab;

        public int level;
        public string unionIcon;
        public string unionName;
        /// <summary>
        /// endTime, delTime and nextTime are three independent doubles. The constructor stores them
        /// without comparing or ordering them.
        /// </summary>
        public double endTime;
        public double delTime;
        public double nextTime;
        public int state;
        /// <summary>
        /// Copied as given with no clamping, so it may lie outside any expected range.
        /// </summary>
        public double percentPro;
        public bool isBurn;
        public int supportCnt;
        public double[] extraArgs;

        /// <summary>
        /// There is no unionName parameter; the buildName argument is written into unionName. state
        /// comes right after unionIcon, ahead of four doubles. For example, (..., 3, "b", "icon",
        /// 1, 10.0, 20.0, 30.0, 0.5, true, 2, arr) gives level 3, unionName "b", state 1, endTime
        /// 10, delTime 20, nextTime 30, percentPro 0.5, isBurn true and supportCnt 2.
        /// </summary>
        public PointAllianceDock(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID,
            string point, string prefab, int level, string buildName, string unionIcon, int state,
            double endTime, double delTime, double nextTime, double percentPro, bool isBurn, int supportCnt, double[] extraArgs) {
            this.pointCommon.pointType = pointType;
            this.pointCommon.tileKey = tileKey;
            this.pointCommon.pos = pos;
            this.pointCommon.playerID = playerID;
            this.pointCommon.name = name;
            this.pointCommon.unionID = unionID;
            this.pointCommon.unionFlag = unionFlag;
            this.pointCommon.owner = owner;
            this.pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.level = level;
            // The struct keeps no separate field for the building name; this field is the only
            // place it is stored.
            this.unionName = buildName;
            this.unionIcon = unionIcon;
            this.endTime = endTime;
            this.delTime = delTime;
            this.nextTime = nextTime;
            this.state = state;
            this.percentPro = percentPro;
            this.isBurn = isBurn;
            this.supportCnt = supportCnt;
            // Like every extraArgs here, it holds the caller's array itself, so copies of the
            // struct share one array.
            this.extraArgs = extraArgs;
        }
    }
}
