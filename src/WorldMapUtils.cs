using System;
using System.Collections.Generic;
using UnityEngine;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public static class WorldMapUtils {
	public static string OnTroopBegin(int index, string args) {
		// Fields 0-3 hold the from and to coordinates, 4 the troop id, 5 the army info, and 6 and
		// 9 the position types. Fields 7-8 and 10-11 hold the optional quadrant and slot for the
		// start and the end.
		string[] values = args.Split( '\u0001' );
		Vector2 fromCoord = new Vector2(int.Parse(values[0]), int.Parse(values[1]));
		Vector2 toCoord = new Vector2(int.Parse(values[2]), int.Parse(values[3]));

		Vector2 fromCoordTemp = fromCoord;
		Vector2 toCoordTemp = toCoord;

		Vector2 fromPosTemp = WorldMapConfig.CoordinateToPos(fromCoordTemp);
		Vector2 toPosTemp = WorldMapConfig.CoordinateToPos(toCoordTemp);

		// When the position type matches the Lua constant for a B-tower, the coordinate is shifted
		// by that tile's offset before the position is recomputed.
		if (int.Parse(values[6]) == InvokeLua.Instance.GetLuaConst("SA_PosType.bTower"))
		{
			int fromMapKey = WorldMapConfig.GetMapKey((int)fromCoordTemp.x, (int)fromCoordTemp.y);
			fromCoordTemp += TerrainManager.getInstance().getTowerBPosOffset(fromMapKey);
			fromPosTemp = WorldMapConfig.CoordinateToPos(fromCoordTemp);
		}

		if (int.Parse(values[9]) == InvokeLua.Instance.GetLuaConst("SA_PosType.bTower"))
		{
			int toMapKey = WorldMapConfig.GetMapKey((int)toCoordTemp.x, (int)toCoordTemp.y);
			toCoordTemp += TerrainManager.getInstance().getTowerBPosOffset(toMapKey);
			toPosTemp = WorldMapConfig.CoordinateToPos(toCoordTemp);
		}

		if (values[7].Length > 0) {
			int quadrantFrom = int.Parse(values[7]);
			int slotIndexFrom = int.Parse(values[8]);
			fromPosTemp += TerrainManager.getInstance().GetMarchOffPos(quadrantFrom, slotIndexFrom);
		}

		if (values[10].Length > 0) {
			int quadrantTo = int.Parse(values[10]);
			int slotIndexTo = int.Parse(values[11]);
			toPosTemp += TerrainManager.getInstance().GetMarchOffPos(quadrantTo, slotIndexTo);
		}

		int troopID = int.Parse(values[4]);
		long armyInfo = long.Parse(values[5]);
		// Path
		Vector3 fromVec = new Vector3(fromPosTemp.x, 0, fromPosTemp.y);
		Vector3 toVec = new Vector3(toPosTemp.x, 0, toPosTemp.y);
		List<Vector3> path = TerrainManager.getInstance().FindPath(fromVec, toVec);
		// An empty search result falls back to a direct path; both end at the exact target position.
		if (path.Count == 0){
			path = TerrainManager.getInstance().FindDirectPath(fromVec, toVec);
		} 

		string paths = string.Empty;
		List<Vector2> list = new List<Vector2>();
		int quadrant;
		int slotIndex;
		Vector2 posTemp;
		// These slot points use the unshifted coordinates and GetMarchOffPos0, and they are placed
		// before and after the path points.
		if (values[7].Length > 0) {
			quadrant = int.Parse(values[7]);
			slotIndex = int.Parse(values[8]);
			posTemp = WorldMapConfig.CoordinateToPos(fromCoord) + TerrainManager.getInstance().GetMarchOffPos0(quadrant, slotIndex);
			list.Add(WorldMapConfig.PosToCoordinate(posTemp));
		}
		foreach (var pathPos in path) {
			list.Add(WorldMapConfig.PosToCoordinate(new Vector2(pathPos.x, pathPos.z)));
		}

		if (values[10].Length > 0) {
			quadrant = int.Parse(values[10]);
			slotIndex = int.Parse(values[11]);
			posTemp = WorldMapConfig.CoordinateToPos(toCoord) + TerrainManager.getInstance().GetMarchOffPos0(quadrant, slotIndex);
			list.Add(WorldMapConfig.PosToCoordinate(posTemp));
		}
		// For example, coordinate (12, 345) encodes as 120345; at least one point must be in the
		// list.
		paths += list[0].x * 10000 + list[0].y;
		for (int i = 1; i < list.Count; i++) {
			paths += '\u0001';
			paths += list[i].x * 10000 + list[i].y;
		}
		paths += '\u0001' + armyInfo.ToString();

		return paths;
	}


}
