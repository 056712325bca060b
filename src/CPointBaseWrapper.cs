/*
 * Fills a CPointBase from a LuaWorldMapUtils.PointCommon by copying nine matching fields, then
 * empties the two game object names.
 */
using UnityEngine;

public static partial class CPointBaseWrapper {
    public static void Copy(this CPointBase cls, ref LuaWorldMapUtils.PointCommon pointStruct) {
        cls.pointType = pointStruct.pointType;
        cls.tileKey = pointStruct.tileKey;
        cls.pos = pointStruct.pos;
        cls.playerID = pointStruct.playerID;
        cls.name = pointStruct.name;
        cls.unionID = pointStruct.unionID;
        cls.unionFlag = pointStruct.unionFlag;
        cls.owner = pointStruct.owner;
        cls.battleID = pointStruct.battleID;
        // Set to empty rather than copied, so names from any earlier state of cls do not survive
        // the copy.
        cls.gameObjectName = string.Empty;
        cls.gameObjectPrefName = string.Empty;
    }
}
