/*
 * Value structs marked for xLua so that Lua can fill and read map data without garbage allocation.
 * They cover territory records with their edges and point sets, plus minimap icon and tower
 * records. They only carry fields, so copying one copies its array, List and string references,
 * and the copies share the same arrays and lists.
 */
using System.Collections.Generic;

namespace XLuaStruct
{
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.GCOptimize]
    public struct MapTerritoryData
    {
        public int centerPos;
        public long unionID;
        public bool isUnionArea;
        public bool isSelf;
        public bool isActive;
        public string color;
        public bool isBuildDone;
        public int ubType;
        public bool isSelect;
        /// <summary>
        /// Each edge pairs a pos with its edgeTypes strings; in a default struct this array is
        /// null.
        /// </summary>
        public MapTerritoryEgde[] edges;
        public int unionIcon;
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct MapTerritoryEgde
    {
        public int pos;
        public string[] edgeTypes;
    }

    [XLua.GCOptimize]
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public struct MapTerritoryPointData
    {
        public int terrKey;
        public int centerPos;
        /// <summary>
        /// Points are kept both as arrays and as Lists, in accessible and no-access groups, and
        /// nothing here keeps the array and List forms in step.
        /// </summary>
        public int[] pointIndex;
        public int[] pointIndex_noAccess;
        public List<int> pointList;
        public List<int> pointList_noAccess;
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.GCOptimize]
    public struct MiniMapIcon
    {
        public int type;
        public int subType;
        public int pos;
        public int iID;
        public int islandType;
        public int slotID;
        public int fromPos;
        public int unionSide;
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.GCOptimize]
    public struct MiniMapIconData
    {
        public int tileKey;
        public int pos;
        public int pointType;
        public int state;
        public string name;
        public string unionName;
        public int level;
        public int type;
        public int owner;
        public int ZVZRelation;
        public int icon;
        public string headIcon;
        public string gameObjectName;
        public int unionSide;
        public int srcPos;
        public int dstPos;
        public double startTime;
        public double endTime;
    }

    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    [XLua.GCOptimize]
    public struct MiniTowerData
    {
        public int id;
        public int pos;
        public int icon;
        public int areaLevel;
        public string flag;
        public bool isLock;
        public bool hasChest;
        public bool isOccupying;
    }
}
