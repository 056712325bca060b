public static partial class CPointMTowerWrapper
{
	/// <summary>
	/// Overwrites each field that the TryGet and TrySet keys reach, taking the shared point data
	/// from pointCommon and the rest from pointStruct, so values set earlier through TrySet are
	/// lost.
	/// </summary>
	public static void Copy(this CPointMTower cls, ref LuaWorldMapUtils.PointMTower pointStruct)
	{
		cls.pointType = pointStruct.pointCommon.pointType;
		cls.tileKey = pointStruct.pointCommon.tileKey;
		cls.pos = pointStruct.pointCommon.pos;
		cls.playerID = pointStruct.pointCommon.playerID;
		cls.name = pointStruct.pointCommon.name;
		cls.unionID = pointStruct.pointCommon.unionID;
		cls.unionFlag = pointStruct.pointCommon.unionFlag;
		cls.owner = pointStruct.pointCommon.owner;
		cls.battleID = pointStruct.pointCommon.battleID;
		cls.point = pointStruct.point;
		cls.prefab = pointStruct.prefab;
		cls.unionIcon = pointStruct.unionIcon;
		cls.objName = pointStruct.objName;
		cls.checkPoint = pointStruct.checkPoint;
		cls.holeNpcID = pointStruct.holeNpcID;
		cls.towerName = pointStruct.towerName;
		cls.occTime = pointStruct.occTime;
		cls.endTime = pointStruct.endTime;
		cls.recoveryTime = pointStruct.recoveryTime;
		cls.battleAtkCnt = pointStruct.battleAtkCnt;
		// Only the array reference is assigned, so both objects share one array.
		cls.extraArgs = pointStruct.extraArgs;
		// The game object names have no source in the struct and are cleared on every copy.
		cls.gameObjectName = string.Empty;
		cls.gameObjectPrefName = string.Empty;
	}
}
