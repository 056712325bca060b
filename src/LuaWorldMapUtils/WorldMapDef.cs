/*
 * Holds the world map's data containers: small collections nested in WorldMapMgr, plus a family of
 * point records in the LuaWorldMapUtils namespace. VectorSet keeps at most two positions in slots
 * a and b, each tagged with an int type, and removing the first slot shifts the second one down.
 * VectorListWithID keeps two parallel lists in which poses[i] belongs to ids[i]. Each point struct
 * embeds a PointCommon holding nine shared fields, followed by its own fields. Each point
 * constructor takes the nine shared values first, in PointCommon's order, and then the
 * kind-specific values.
 */
using UnityEngine;
using System.Collections.Generic;
using XLua;

/// <summary>
/// 世界地图 Mgr 的数据定义
/// </summary>
public partial class WorldMapMgr
{

    /// <summary>
    /// 用于表示一组 Vector3 类型的值，
    /// 用 int 代表内部的 vector3 在地图中
    /// 存储中的 ID  
    /// 如果被删除就删一个
    /// </summary>
    public partial struct VectorSet
    {
        /// <summary>
        /// 移除数据，并将剩余的数据往前提一格，
        /// 未找到返回 -1
        /// </summary>
        public int Remove(Vector3 p)
        {
            // ret starts at -1, which serves both as the "not found" result and as the value that
            // stops Count from being decremented further down.
            int ret = -1;
            // An empty set returns -1 before any comparison, so leftover values in a or b can
            // never match.
            if (Count == 0) return ret;
            // Unity's Vector3 == treats vectors as equal when they differ by a tiny amount, so a
            // nearly identical position also counts as a hit.
            if (a == p)
            {
                // Removing the first slot moves the second slot's position and type down, so the
                // surviving entry always sits in a. For example, a=(1,0,0) type 2 and b=(3,0,0)
                // type 0, then Remove((1,0,0)) leaves a=(3,0,0), a_type=0 and returns 2.
                a = b;
                // The removed type is read before a_type is overwritten on the next line;
                // reversing the two lines would return b's type instead.
                ret = a_type;
                a_type = b_type;
                // After the shift, b_type = -1 marks the second slot as empty. The vector stored
                // in b is not overwritten.
                b_type = -1;
            }
            else if (b == p)
            {
                // Removing the second slot only clears its type tag. The vector in b stays as it
                // is and a is untouched.
                ret = b_type;
                b_type = -1;
            }
            // Count drops only when the removed slot carried a type other than -1, so the stored
            // type doubles as the found flag. In the example above, Count goes from 2 to 1 and 2
            // is returned.
            if (ret != -1)
                Count--;
            return ret;
        }

        /// <summary>
        /// 返回通过type对应的结果，
        /// 当 (type + 1) mod 4 == b_type 时返回 b
        /// </summary>
        public Vector3 this[int i, int type]
        {
            get
            {
                // The type match takes priority over i whenever both slots are filled. With type
                // 3, (3+1)%4 = 0, so if b_type is 0 the getter returns b even for i = 0. With type
                // 1, the getter checks b_type against 2.
                if (Count > 1 && (type + 1) % 4 == b_type)
                    return b;
                // With one entry, or when no type match applies, i picks the slot directly: 0
                // gives a and any other value gives b.
                return i == 0 ? a : b;
            }
        }
    }

    /// <summary>
    /// 列表中的地图瓦片包含id
    /// </summary>
    public struct VectorListWithID
    {
        /// <summary>
        /// Parallel to ids: the position at index k belongs to the id at the same index k, so every
        /// mutation must touch both lists together.
        /// </summary>
        public List<Vector3> poses;

        /// <summary>
        /// Holds the id matching each entry of poses by index. An id is only meaningful together
        /// with the position at the same index.
        /// </summary>
        public List<int> ids;

        /// <summary>
        /// Creates both lists. A default(VectorListWithID) leaves poses and ids null, so every
        /// member would throw NullReferenceException until an instance is built through this
        /// constructor.
        /// </summary>
        public VectorListWithID(int i)
        {
            poses = new List<Vector3>();
            ids = new List<int>();

        }


        /// <summary>
        /// 返回是否添加成功
        /// </summary>
        public bool Add(Vector3 p, int id)
        {
            // Appends to both lists in the same order to keep the two indices aligned. There is no
            // duplicate check, so one position can be stored several times, and the result is
            // always true.
            poses.Add(p);
            ids.Add(id);
            return true;
        }


        /// <summary>
        /// 返回是否移除成功
        /// </summary>
        public bool Remove(int index)
        {
            // The index addresses both lists. An index outside 0..Count-1 makes List.RemoveAt
            // throw ArgumentOutOfRangeException instead of returning false.
            poses.RemoveAt(index);
            ids.RemoveAt(index);
            return true;
        }


        /// <summary>
        /// 清空坐标列表
        /// </summary>
        public void Clear()
        {
            // Empties both lists together, so Count returns 0 afterwards and the index pairing
            // stays valid for later Add calls.
            poses.Clear();
            ids.Clear();
        }

        public int Count
        {
            // Reads only poses; this is correct as long as ids has the same length, which Add,
            // Remove and Clear keep true.
            get { return poses.Count; }
        }

        public bool Contains(Vector3 pos)
        {
            // List.Contains compares through the list's default equality for Vector3
            // (Vector3.Equals), not through the == operator that TryGetValue uses below.
            return poses.Contains(pos);
        }
        /// <summary>
        /// 坐标转化为id
        /// </summary>
        public bool TryGetValue(Vector3 pos, out int value)
        {

            // FindIndex stops at the first position that is == to pos. If the same position was
            // added twice, the id of the earliest entry wins.
            int posId = poses.FindIndex((v) => v == pos);
            // On a miss, value is set to 0. Since 0 may also be a real id, callers have to rely on
            // the bool result and not on value.
            value = posId != -1 ? ids[posId] : 0;
            // Returns true exactly when a matching index was found, mirroring the value assignment
            // on the line above.
            return posId != -1;
        }

    }

    #region 行军路线使用的数据结构

    /// <summary>
    /// 用于行军队伍加载
    /// </summary>
    public struct WorldMapTroopInfo
    {
        /// <summary>
        /// Plain record of one march entry with no constructor, so a fresh instance starts with
        /// marchid 0, isVisible false, a null name and a null troop until its fields are set.
        /// </summary>
        public long marchid;
        public int owner;
        public string name;
        /// <summary>
        /// srcPos and dstPos are two-dimensional Vector2 values, unlike the Vector3 positions
        /// stored by VectorSet and VectorListWithID.
        /// </summary>
        public Vector2 srcPos;
        public Vector2 dstPos;
        public int type;
        public bool isVisible;
        public Troop troop;
    }
    #endregion


}

#region GCOptimize PointStructs
namespace LuaWorldMapUtils
{
    /// <summary>
    /// The nine fields shared by every point record. Each struct below embeds one of these as its
    /// pointCommon field, and each of their constructors takes these nine values in the same order.
    /// The GCOptimize and LuaCallCSharp attributes mark the struct for xLua's code generation.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointCommon
    {

        public string pointType;

        public int tileKey;

        /// <summary>
        /// pos is an int, not a Vector3, so a point's location travels as a single number alongside
        /// tileKey.
        /// </summary>
        public int pos;

        public long playerID;

        public string name;

        public long unionID;

        public string unionFlag;

        public int owner;

        public long battleID;

        /// <summary>
        /// Copies each argument into the field of the same name. Argument order matches field
        /// order, and the other point constructors reuse this order for their first nine
        /// parameters.
        /// </summary>
        public PointCommon(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID)
        {
            this.pointType = pointType;
            this.tileKey = tileKey;
            this.pos = pos;
            this.playerID = playerID;
            this.name = name;
            this.unionID = unionID;
            this.unionFlag = unionFlag;
            this.owner = owner;
            this.battleID = battleID;
        }

    }
    /// <summary>
    /// Treasure point: the common fields plus point, prefab and objName strings.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointTreasure
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public string objName;

        /// <summary>
        /// Fills pointCommon one member at a time instead of calling the PointCommon constructor.
        /// Each member is set, so the embedded struct counts as fully assigned, which C# requires
        /// before a struct constructor returns.
        /// </summary>
        public PointTreasure(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab)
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
            // objName is not a parameter. It starts as string.Empty, not null, so code reading it
            // right after construction gets an empty string.
            this.objName = string.Empty;
        }
    }
    /// <summary>
    /// Same shape as PointTreasure, with mission and tip fields (isInMission, TipType, TipArgs,
    /// TipTime) added after prefab.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointTreasureMap
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public string objName;

        public int isInMission;

        public string TipType;

        public string TipArgs;

        public double TipTime;

        /// <summary>
        /// The last four parameters map one to one onto the tip fields, and objName is again forced
        /// to string.Empty.
        /// </summary>
        public PointTreasureMap(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int isInMission, string TipType, string TipArgs, double TipTime)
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
            this.objName = string.Empty;
            this.isInMission = isInMission;
            this.TipType = TipType;
            this.TipArgs = TipArgs;
            this.TipTime = TipTime;
        }
    }
    /// <summary>
    /// Island resource point. After the common fields come two ints, stype and si, then group,
    /// prefab, viewKey and two ids.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointIslandRes
    {
        public PointCommon pointCommon;

        public int stype;

        public int si;

        public string group;

        public string prefab;

        public string viewKey;

        public int mapIslandID;

        public int assertID;

        public string objName;

        /// <summary>
        /// Parameter order after battleID is stype, si, group, prefab, viewKey, mapIslandID,
        /// assertID. objName is not passed and is set to an empty string.
        /// </summary>
        public PointIslandRes(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, int stype, int si, string group, string prefab, string viewKey, int mapIslandID, int assertID)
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
            this.stype = stype;
            this.si = si;
            this.group = group;
            this.prefab = prefab;
            this.viewKey = viewKey;
            this.mapIslandID = mapIslandID;
            this.assertID = assertID;
            this.objName = string.Empty;
        }
    }
    /// <summary>
    /// Tower point that carries owner-union, timing and battle-count data on top of the common
    /// fields.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointMTower
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public string unionIcon;

        public string objName;

        public int checkPoint;

        public int holeNpcID;

        public string towerName;

        public double occTime;

        /// <summary>
        /// endTime, occTime and recoveryTime are doubles here, whereas PointBTower stores endTime
        /// as a string, so the two tower kinds cannot share time-handling code unchanged.
        /// </summary>
        public double endTime;
        public double recoveryTime;

        public int battleAtkCnt;
        /// <summary>
        /// An array is a reference type, so the struct holds the caller's array. Later changes to
        /// that array show through every copy of the struct.
        /// </summary>
        public double[] extraArgs;
        /// <summary>
        /// Parameter order after prefab is unionIcon, checkPoint, holeNpcID, towerName, occTime,
        /// endTime, recoveryTime, battleAtkCnt, extraArgs. objName is fixed to an empty string.
        /// </summary>
        public PointMTower(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, string unionIcon, int checkPoint, int holeNpcID, string towerName, double occTime, double endTime, double recoveryTime, int battleAtkCnt, double[] extraArgs)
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
            this.unionIcon = unionIcon;
            this.objName = string.Empty;
            this.endTime = endTime;
            this.checkPoint = checkPoint;
            this.holeNpcID = holeNpcID;
            this.towerName = towerName;
            this.occTime = occTime;
            this.endTime = endTime;
            this.recoveryTime = recoveryTime;
            this.battleAtkCnt = battleAtkCnt;
            this.extraArgs = extraArgs;
        }
    }
    /// <summary>
    /// Tower point whose endTime is a string, paired with a viewKey, a beToPos int and
    /// scout/checkpoint state.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointBTower
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public string viewKey;

        public string objName;

        public int beToPos;

        public string endTime;

        public int scoutState;

        public int checkPoint;

        public int holeNpcID;

        /// <summary>
        /// After the common fields: point, prefab, viewKey, beToPos, endTime (string), scoutState,
        /// checkPoint, holeNpcID. objName is not passed and starts empty.
        /// </summary>
        public PointBTower(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, string viewKey, int beToPos, string endTime, int scoutState, int checkPoint, int holeNpcID)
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
            this.viewKey = viewKey;
            this.objName = string.Empty;
            this.beToPos = beToPos;
            this.endTime = endTime;
            this.scoutState = scoutState;
            this.checkPoint = checkPoint;
            this.holeNpcID = holeNpcID;
        }
    }
    /// <summary>
    /// NPC point. It has the tip fields of PointTreasureMap plus npcEffect, the patrol and
    /// extParams strings and a playerIcon.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointNPC
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public int isInMission;

        public string TipType;

        public string TipArgs;

        public double TipTime;

        public int npcEffect;

        public string patrol;

        public string extParams;

        public string objName;

        public string playerIcon;

        /// <summary>
        /// playerIcon is the last parameter, after extParams, although it is declared after
        /// objName. objName itself is always initialised to string.Empty here.
        /// </summary>
        public PointNPC(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int isInMission, string TipType, string TipArgs, double TipTime, int npcEffect, string patrol, string extParams, string playerIcon)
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
            this.npcEffect = npcEffect;
            this.patrol = patrol;
            this.extParams = extParams;
            this.objName = string.Empty;
            this.playerIcon = playerIcon;
        }
    }
    /// <summary>
    /// Point with a state int and island-style stype/si values. Unlike most string-bearing points,
    /// it has no objName field.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointEmptyCity
    {
        public PointCommon pointCommon;

        public int state;

        public string point;

        public string prefab;

        public int stype;

        public int si;

        public int holeNpcID;

        /// <summary>
        /// state comes before point and prefab in the parameter list, although it follows
        /// pointCommon directly in the field order.
        /// </summary>
        public PointEmptyCity(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, int state, string point, string prefab, int stype, int si, int holeNpcID)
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
            this.state = state;
            this.point = point;
            this.prefab = prefab;
            this.stype = stype;
            this.si = si;
            this.holeNpcID = holeNpcID;
        }
    }
    /// <summary>
    /// Resource point. It has no point, prefab or objName fields, only numeric state, a player
    /// icon, protection time, tip and scout data.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointRes
    {
        public PointCommon pointCommon;
        public int level;

        public int resType;

        public int strategySide;

        public string playerIcon;

        public int isGarrison;

        public int isBooty;

        public double protectEndTime;

        public int isInMission;

        public string TipType;

        public string TipArgs;

        public double TipTime;

        public int scoutState;

        /// <summary>
        /// After the common fields: level, resType, strategySide, playerIcon, isGarrison, isBooty,
        /// protectEndTime, the four tip values and scoutState.
        /// </summary>
        public PointRes(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, int level, int resType, int strategySide, string playerIcon, int isGarrison, int isBooty, double protectEndTime, int isInMission, string TipType, string TipArgs, double TipTime, int scoutState)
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
            this.level = level;
            this.resType = resType;
            this.strategySide = strategySide;
            this.playerIcon = playerIcon;
            this.isGarrison = isGarrison;
            this.isBooty = isBooty;
            // protectEndTime is a double like the other time fields in these records, stored as
            // passed without conversion.
            this.protectEndTime = protectEndTime;
            this.isInMission = isInMission;
            this.TipType = TipType;
            this.TipArgs = TipArgs;
            this.TipTime = TipTime;
            this.scoutState = scoutState;
        }
    }
    /// <summary>
    /// Fort point that holds only ints and a double, with shieldEndTime as its single time value.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointFort
    {
        public PointCommon pointCommon;
        public int strategySide;
        public int fortState;

        public int scoutState;

        public int slotType;

        public int slotID;

        public int needBurnState;

        public double shieldEndTime;

        /// <summary>
        /// The seven kind-specific parameters follow battleID in field order, from strategySide to
        /// shieldEndTime.
        /// </summary>
        public PointFort(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, int strategySide, int fortState, int scoutState, int slotType, int slotID, int needBurnState, double shieldEndTime)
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
            this.strategySide = strategySide;
            this.fortState = fortState;
            this.scoutState = scoutState;
            this.slotType = slotType;
            this.slotID = slotID;
            this.needBurnState = needBurnState;
            this.shieldEndTime = shieldEndTime;
        }
    }
    /// <summary>
    /// Player city point, the largest record here. It combines union, island, display and
    /// pet-related flags with main ship and equipment data.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointCity
    {
        public PointCommon pointCommon;

        public string unionSubName;

        public int islandType;

        public int slotId;

        public int level;

        public int strategySide;

        public string cityStatus;

        public int defenceLv;

        public int cityPrefab;

        public int unionIcon;

        public string simpleBuildingInfo;

        public string playerIcon;

        public int needBurnState;

        public int scoutState;

        public int cityLev;

        public int hasPet;

        public int allPetUnlock;

        public int habitatFTEClose;

        public int islandPos;

        public int flagId;

        public string titleIcon;

        public string militaryIcon;

        public int mainShipID;

        /// <summary>
        /// MainShipEquData is stored as passed, alongside mainShipID.
        /// </summary>
        public MainShipEquData equipData;

        public bool isMaxStar;

        public int skinIndex;

        public int unionSide;

        public int portalIndex;

        public int ZVZRelation;

        /// <summary>
        /// The array reference is stored directly, so the struct and the caller share the same
        /// double[] instance.
        /// </summary>
        public double[] hallowmasExpression;

        /// <summary>
        /// The parameter order differs from the field order in two places. unionSubName sits
        /// between unionID and unionFlag, and islandPos comes before allPetUnlock and
        /// habitatFTEClose. Positional callers must follow this signature, not the field list.
        /// </summary>
        public PointCity(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionSubName, string unionFlag, int owner, long battleID, int islandType, int slotId, int level, int strategySide, string cityStatus, int defenceLv, int cityPrefab, int unionIcon, string simpleBuildingInfo, string playerIcon, int needBurnState, int scoutState, int cityLev, int hasPet, int islandPos, int allPetUnlock, int habitatFTEClose, int flagId, string titleIcon, string militaryIcon, int mainShipID, MainShipEquData equipData, bool isMaxStar, int skinIndex, int unionSide, int portalIndex, int ZVZRelation, double[] hallowmasExpression)
        {
            // The nine shared values go into pointCommon first. unionSubName is kept on the city
            // itself, not in the common part.
            pointCommon.pointType = pointType;
            pointCommon.tileKey = tileKey;
            pointCommon.pos = pos;
            pointCommon.playerID = playerID;
            pointCommon.name = name;
            pointCommon.unionID = unionID;
            pointCommon.unionFlag = unionFlag;
            pointCommon.owner = owner;
            pointCommon.battleID = battleID;


            this.unionSubName = unionSubName;
            this.islandType = islandType;
            this.slotId = slotId;
            this.level = level;
            this.strategySide = strategySide;
            this.cityStatus = cityStatus;
            this.defenceLv = defenceLv;
            this.cityPrefab = cityPrefab;
            this.unionIcon = unionIcon;
            this.simpleBuildingInfo = simpleBuildingInfo;
            this.playerIcon = playerIcon;
            this.needBurnState = needBurnState;
            this.scoutState = scoutState;
            this.cityLev = cityLev;
            this.hasPet = hasPet;
            this.islandPos = islandPos;
            this.allPetUnlock = allPetUnlock;
            this.habitatFTEClose = habitatFTEClose;
            this.flagId = flagId;
            this.titleIcon = titleIcon;
            this.militaryIcon = militaryIcon;
            this.mainShipID = mainShipID;
            this.equipData = equipData;
            this.isMaxStar = isMaxStar;
            this.skinIndex = skinIndex;
            this.unionSide = unionSide;
            this.portalIndex = portalIndex;
            this.ZVZRelation = ZVZRelation;
            this.hallowmasExpression = hallowmasExpression;
        }
    }
    /// <summary>
    /// Monster point: level, side, elite flag, the tip fields, an int array for display and a scout
    /// state.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointMonster
    {
        public PointCommon pointCommon;
        public int level;

        public int strategySide;

        public int isElite;

        public int isInMission;

        public string TipType;

        public string TipArgs;

        public double TipTime;

        /// <summary>
        /// displayArray is kept by reference, so edits to the caller's int[] after construction
        /// also change what this point reports.
        /// </summary>
        public int[] displayArray;
        public int scoutState;
        /// <summary>
        /// Parameters after battleID follow the field order exactly, from level through scoutState.
        /// </summary>
        public PointMonster(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, int level, int strategySide, int isElite, int isInMission, string TipType, string TipArgs, double TipTime, int[] displayArray, int scoutState)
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
            this.level = level;
            this.strategySide = strategySide;
            this.isElite = isElite;
            this.isInMission = isInMission;
            this.TipType = TipType;
            this.TipArgs = TipArgs;
            this.TipTime = TipTime;
            this.displayArray = displayArray;
            this.scoutState = scoutState;
        }
    }

    /// <summary>
    /// Has every PointMonster field with the same meaning and order, and adds playerIcon and
    /// extraArgs at the end.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointAllianceEliteBoss
    {
        public PointCommon pointCommon;
        public int level;

        public int strategySide;

        public int isElite;

        public int isInMission;

        public string TipType;

        public string TipArgs;

        public double TipTime;

        public int[] displayArray;
        public int scoutState;
        public string playerIcon;
        public double[] extraArgs;
        /// <summary>
        /// The first eighteen parameters match PointMonster's constructor one for one. Only
        /// playerIcon and extraArgs are extra.
        /// </summary>
        public PointAllianceEliteBoss(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, int level, int strategySide, int isElite, int isInMission, string TipType, string TipArgs, double TipTime, int[] displayArray, int scoutState, string playerIcon, double[] extraArgs)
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
            this.level = level;
            this.strategySide = strategySide;
            this.isElite = isElite;
            this.isInMission = isInMission;
            this.TipType = TipType;
            this.TipArgs = TipArgs;
            this.TipTime = TipTime;
            this.displayArray = displayArray;
            this.scoutState = scoutState;
            this.playerIcon = playerIcon;
            this.extraArgs = extraArgs;
        }
    }
    /// <summary>
    /// Point with an array of chat strings plus point and prefab. It has no objName.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointPumpkinMonster
    {
        public PointCommon pointCommon;
        public string[] allChatContents;
        public string prefab;
        public string point;

        /// <summary>
        /// The parameter order is allChatContens, point, prefab, while the fields are declared as
        /// allChatContents, prefab, point. Passing prefab and point by position in field order
        /// would swap them.
        /// </summary>
        public PointPumpkinMonster(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string[] allChatContens, string point, string prefab)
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

            // The string array is stored by reference and not copied.
            this.allChatContents = allChatContens;
            this.prefab = prefab;
            this.point = point;
        }
    }
    /// <summary>
    /// Same layout as PointPumpkinMonster plus an extraArgs array. Its constructor also takes point
    /// before prefab.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointPumpkinClown
    {
        public PointCommon pointCommon;
        public string[] allChatContents;
        public string prefab;
        public string point;
        public double[] extraArgs;
        public PointPumpkinClown(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string[] allChatContens, string point, string prefab, double[] extraArgs)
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

            this.allChatContents = allChatContens;
            this.prefab = prefab;
            this.point = point;
            this.extraArgs = extraArgs;
        }
    }
    /// <summary>
    /// Field for field identical to PointPumpkinClown. Its constructor takes the same parameters in
    /// the same order, so values can be moved between the two one to one.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointThanksGivingMonster
    {
        public PointCommon pointCommon;
        public string[] allChatContents;
        public string prefab;
        public string point;
        public double[] extraArgs;
        /// <summary>
        /// As in PointPumpkinClown, point comes before prefab in the parameters, and both arrays
        /// are kept by reference.
        /// </summary>
        public PointThanksGivingMonster(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string[] allChatContens, string point, string prefab, double[] extraArgs)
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

            this.allChatContents = allChatContens;
            this.prefab = prefab;
            this.point = point;
            this.extraArgs = extraArgs;
        }
    }
    /// <summary>
    /// Boss point with point, prefab, an integer hpPercent and a level.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointAllianceBoss
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;
       
        public int hpPercent;

        public int level;

        /// <summary>
        /// hpPercent is an int and is stored unchanged; no range check limits it to any bound.
        /// </summary>
        public PointAllianceBoss(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int hpPercent, int level)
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
            this.hpPercent = hpPercent;
            this.level = level;
        }
    }
    /// <summary>
    /// Battle point built without player or union data. Its constructor takes only type, tile,
    /// position, battle id and view information.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointAllianceBossBattle
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public string viewKey;

        public string objName;
        public int beToPos;
        /// <summary>
        /// battleID is the only owner-related value accepted. playerID, unionID and owner are set
        /// to 0, and name and unionFlag to string.Empty, so every common field still gets assigned.
        /// </summary>
        public PointAllianceBossBattle(string pointType, int tileKey, int pos, long battleID, string point, string prefab, string viewKey, int beToPos)
        {
            pointCommon.pointType = pointType;
            pointCommon.tileKey = tileKey;
            pointCommon.pos = pos;
            pointCommon.playerID = 0;
            pointCommon.name =string.Empty;
            pointCommon.unionID = 0;
            pointCommon.unionFlag = string.Empty;
            pointCommon.owner = 0;
            pointCommon.battleID = battleID;
            this.point = point;
            this.prefab = prefab;
            this.viewKey = viewKey;
            this.objName = string.Empty;
            this.beToPos = beToPos;
        }
    }
    /// <summary>
    /// Minimal point carrying only type, tile, position, point and prefab.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointPetTrade
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        /// <summary>
        /// Every owner and battle field of pointCommon gets a fixed value, 0 or string.Empty,
        /// because the constructor accepts none of them and each field must be assigned before it
        /// returns.
        /// </summary>
        public PointPetTrade(string pointType, int tileKey, int pos, string point, string prefab)
        {
            pointCommon.pointType = pointType;
            pointCommon.tileKey = tileKey;
            pointCommon.pos = pos;
            pointCommon.playerID = 0;
            pointCommon.name = string.Empty;
            pointCommon.unionID = 0;
            pointCommon.unionFlag = string.Empty;
            pointCommon.owner = 0;
            pointCommon.battleID =0;

            this.point = point;
            this.prefab = prefab;
        }
    }
    /// <summary>
    /// Boss point with point, prefab and a level after the common fields.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointGveBoss
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public int level;

        public PointGveBoss(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int level)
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
            this.level = level;
        }
    }
    /// <summary>
    /// Alliance building point with union display data, three time values, a state, a progress
    /// double and a burn flag.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointAllianceFortress
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public int level;

        /// <summary>
        /// 记录联盟图标
        /// </summary>
        public string unionIcon;

        /// <summary>
        /// 记录联盟名字
        /// </summary>
        public string unionName;

        public double endTime;

        public double delTime;

        public double nextTime;

        public int state;

        public double percentPro;

        public bool isBurn;

        /// <summary>
        /// The parameter for unionName is called buildName. Its order is buildName, unionIcon,
        /// state, endTime, delTime, nextTime, percentPro, isBurn, which differs from the field
        /// order where state follows the three times.
        /// </summary>
        public PointAllianceFortress(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int level, string buildName, string unionIcon, int state, double endTime, double delTime, double nextTime, double percentPro, bool isBurn)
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
            this.level = level;
          
            // buildName goes into unionName, while the name parameter above goes into
            // pointCommon.name, so the record keeps two separate names.
            this.unionName = buildName;
            this.unionIcon = unionIcon;
            this.endTime = endTime;
            this.delTime = delTime;
            this.nextTime = nextTime;
            this.state = state;
            this.percentPro = percentPro;
            this.isBurn = isBurn;
        }
    }
   
    /// <summary>
    /// Shaped like PointAllianceFortress, with isActive and activeTime added before isBurn.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointAllianceFlag
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public int level;

        /// <summary>
        /// 记录联盟图标
        /// </summary>
        public string unionIcon;

        /// <summary>
        /// 记录联盟名字
        /// </summary>
        public string unionName;

        public double endTime;

        public double delTime;

        public double nextTime;

        public int state;

        public double percentPro;

        public bool isActive;

        public double activeTime;

        public bool isBurn;

        /// <summary>
        /// Same leading parameters as PointAllianceFortress. isActive and activeTime come after
        /// percentPro, and isBurn is last.
        /// </summary>
        public PointAllianceFlag(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int level, string buildName, string unionIcon, int state, double endTime, double delTime, double nextTime, double percentPro, bool isActive, double activeTime,bool isBurn)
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
            this.level = level;

            // As with the fortress, buildName is stored in unionName.
            this.unionName = buildName;
            this.unionIcon = unionIcon;
            this.endTime = endTime;
            this.delTime = delTime;
            this.nextTime = nextTime;
            this.state = state;
            this.percentPro = percentPro;
            this.isActive = isActive;
            this.activeTime = activeTime;
            this.isBurn = isBurn;
        }
    }
    /// <summary>
    /// Alliance building point with union display data, a state and two time values (endTime,
    /// delTime).
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointAllianceDepot
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public int level;

        /// <summary>
        /// 记录联盟图标
        /// </summary>
        public string unionIcon;

        /// <summary>
        /// 记录联盟名字
        /// </summary>
        public string unionName;

        public int state;

        public double endTime;

        public double delTime;

        /// <summary>
        /// After unionIcon, the order is state, endTime, delTime, matching the field order.
        /// </summary>
        public PointAllianceDepot(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int level, string buildName, string unionIcon, int state, double endTime, double delTime)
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
            this.level = level;

            // buildName is stored in unionName, as in the other alliance building records.
            this.unionName = buildName;
            this.unionIcon = unionIcon;
            this.state = state;
            this.endTime = endTime;
            this.delTime = delTime;
        }
    }
    /// <summary>
    /// The depot's fields plus resType, refreshTime and gatherCnt.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointAllianceRes
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public int level;

        /// <summary>
        /// 记录联盟图标
        /// </summary>
        public string unionIcon;

        /// <summary>
        /// 记录联盟名字
        /// </summary>
        public string unionName;

        public int state;

        public double endTime;

        public double delTime;

        /// <summary>
        /// 联盟资源类型
        /// </summary>
        public int resType;

        /// <summary>
        /// 采集刷新时间
        /// </summary>
        public double refreshTime;

        /// <summary>
        /// 资源点采集人数
        /// </summary>
        public int gatherCnt;

        /// <summary>
        /// Extends PointAllianceDepot's parameter list with resType, refreshTime and gatherCnt,
        /// appended in that order.
        /// </summary>
        public PointAllianceRes(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int level, string buildName, string unionIcon, int state, double endTime, double delTime, int resType, double refreshTime, int gatherCnt)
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
            this.level = level;

            this.unionName = buildName;
            this.unionIcon = unionIcon;
            this.state = state;
            this.endTime = endTime;
            this.delTime = delTime;
            this.resType = resType;
            this.refreshTime = refreshTime;
            this.gatherCnt = gatherCnt;
        }
    }
    /// <summary>
    /// The depot's fields plus a nextTime double.
    /// </summary>
    [GCOptimize]
    [LuaCallCSharp(GenFlag.No)]
    public struct PointAllianceTurret
    {
        public PointCommon pointCommon;

        public string point;

        public string prefab;

        public int level;

        /// <summary>
        /// 记录联盟图标
        /// </summary>
        public string unionIcon;

        /// <summary>
        /// 记录联盟名字
        /// </summary>
        public string unionName;

        public int state;

        public double endTime;

        public double delTime;

        public double nextTime;

        /// <summary>
        /// Same order as PointAllianceDepot's constructor, with nextTime added as the final
        /// parameter.
        /// </summary>
        public PointAllianceTurret(string pointType, int tileKey, int pos, long playerID, string name, long unionID, string unionFlag, int owner, long battleID, string point, string prefab, int level, string buildName, string unionIcon, int state, double endTime, double delTime, double nextTime)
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
            this.level = level;

            // buildName becomes unionName here too. pointCommon.name keeps the separate name
            // argument.
            this.unionName = buildName;
            this.unionIcon = unionIcon;
            this.state = state;
            this.endTime = endTime;
            this.delTime = delTime;
            this.nextTime = nextTime;
        }
    }
}
#endregion
