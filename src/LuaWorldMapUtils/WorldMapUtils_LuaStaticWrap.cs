/*
 * Defines value types that carry world-map point data between Lua and C#. Each one embeds a
 * LuaWorldMapUtils.PointCommon holding the shared fields and adds fields of its own. Each
 * constructor takes the nine common values first, copies them one by one into pointCommon, then
 * assigns the type-specific fields. The XLua attributes mark the structs for Lua access and for
 * xLua's GC-optimized value passing.
 */
using XLua;

namespace LuaWorldMapUtils {
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.GCOptimize]
    public struct PointKVEBoss
    {
        /// <summary>
        /// The constructor fills this field by field rather than through a PointCommon constructor.
        /// </summary>
        public LuaWorldMapUtils.PointCommon pointCommon;
        public int phase;
        
        public PointKVEBoss(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, int phase)
        {
            pointCommon.pointType = pointType;
            pointCommon.tileKey = tileKey;
            pointCommon.pos = pos;
            pointCommon.playerID = playerID;
            pointCommon.name = name;
            pointCommon.unionID = unionID;
            pointCommon.unionFlag = unionFlag;
            pointCommon.owner = owner;
            pointCommon.battleID = battleID;
            // this. is needed because the parameter phase hides the field of the same name.
            this.phase = phase;
        }
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.GCOptimize]
    public struct PointTeamFort
    {
        public LuaWorldMapUtils.PointCommon pointCommon;
        public string point;
        public string prefab;
        public string objName;
        
        public PointTeamFort(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab)
        {
            pointCommon.pointType = pointType;
            pointCommon.tileKey = tileKey;
            pointCommon.pos = pos;
            pointCommon.playerID = playerID;
            pointCommon.name = name;
            pointCommon.unionID = unionID;
            pointCommon.unionFlag = unionFlag;
            pointCommon.owner = owner;
            pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            // objName is not a constructor parameter, so it starts as an empty string.
            objName = string.Empty;
        }
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.GCOptimize]
    public struct PointMonsterCorps
    {
        public LuaWorldMapUtils.PointCommon pointCommon;
        public string point;
        public string prefab;
        public int isInMission;
        public string TipType;
        public string TipArgs;
        public double TipTime;
        public float offY;
        public int unionIcon;
        public bool showUnionIcon;
        
        /// <summary>
        /// In the parameter list showUnionIcon comes before unionIcon, the reverse of the field
        /// order, so callers passing values by position must follow the parameter order.
        /// </summary>
        public PointMonsterCorps(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int isInMission, string TipType, string TipArgs, double TipTime, float offY, bool showUnionIcon, int unionIcon)
        {
            pointCommon.pointType = pointType;
            pointCommon.tileKey = tileKey;
            pointCommon.pos = pos;
            pointCommon.playerID = playerID;
            pointCommon.name = name;
            pointCommon.unionID = unionID;
            pointCommon.unionFlag = unionFlag;
            pointCommon.owner = owner;
            pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.isInMission = isInMission;
            this.TipType = TipType;
            this.TipArgs = TipArgs;
            this.TipTime = TipTime;
            this.offY = offY;
            this.unionIcon = unionIcon;
            this.showUnionIcon = showUnionIcon;
        }
    }

}
