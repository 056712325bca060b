/*
 * Converts march data sent from Lua into world-map positions and hands the result to WorldMapMgr.
 * CreateSingleTroopLine builds a bare troop line, and ParseUpdateMarch builds a moving troop with
 * optional island waypoints. Both paths turn grid coordinates into positions with
 * WorldMapConfig.CoordinateToPos. They then let WorldMapMgr.GetLineEndPosByPointType move the two
 * line ends according to the rally flags and sub types packed in extraArgs. extraArgs is read by
 * index, so it needs at least four entries for a line and five for a march, or the call throws.
 */
using System.Collections.Generic;
using XLua;
using UnityEngine;

namespace LuaMarchUtils
{
    /// <summary>
    /// The xLua attribute lets Lua scripts call these static methods.
    /// </summary>
    [LuaCallCSharp(XLua.GenFlag.No)]
    public static class MarchUtils
    {
        public static void CreateSingleTroopLine(TroopLineLuaData s)
        {
            WorldMapMgr.WayPointAddition addition = new WorldMapMgr.WayPointAddition(null, null);

            Vector2 srcC = new Vector2(s.srcX, s.srcY);
            Vector2 dstC = new Vector2(s.dstX, s.dstY);


            Vector2 srcPos;
            Vector2 dstPos;
            Vector2 convertSrcPos = srcC;
            Vector2 convertDstPos = dstC;
            srcPos = WorldMapConfig.CoordinateToPos(convertSrcPos);
            dstPos = WorldMapConfig.CoordinateToPos(convertDstPos);



            int mainSrcIType = s.mainSrcIType;
            int mainDesIType = s.mainDesIType;
            WorldMapMgr.WayPointInfo wayPointIto = null;
            // extraArgs[0] and [1] are flags equal to 1 when the start or end is a rally point;
            // [2] and [3] are the sub types passed on to the endpoint adjustment and to
            // TroopMoveInfo.
            bool isSrcGenRally = s.extraArgs[0]==1;
            bool isDesGenRally = s.extraArgs[1]==1;
            int subSrcIType = s.extraArgs[2];
            int subDesIType = s.extraArgs[3];

            Vector2 tempSrc = srcPos;
            Vector2 tempDst = dstPos;
            // Trims both ends by their point types; it works on copies, and the results are
            // written back so srcPos and dstPos hold the final line ends.
            WorldMapMgr.GetLineEndPosByPointType(ref tempSrc, ref tempDst, isSrcGenRally, isDesGenRally, subSrcIType, subDesIType);
            srcPos = tempSrc;
            dstPos = tempDst;



            bool isDelete = s.isDelete==1;
            // No path length and time array is passed here, whereas ParseUpdateMarch forwards
            // s.pathLenAndTimePer.
            TroopMoveInfo movePath = new TroopMoveInfo(srcPos, dstPos, srcC, dstC, subSrcIType, subDesIType, null);


            WorldMapMgr.getInstance().CreateNewTroopLine(movePath, s.troopLineType, s.troopType, s.destType, wayPointIto, addition, s.shipType, true, null, isDelete);
        }

        public static void ParseUpdateMarch(MarchLuaData s)
        {
            WorldMapMgr.WayPointAddition addition = new WorldMapMgr.WayPointAddition(null, null);

            Vector2 srcC = new Vector2(s.srcX, s.srcY);
            Vector2 dstC = new Vector2(s.dstX, s.dstY);

            Vector2 srcPos;
            Vector2 dstPos;

            Vector2 convertSrcPos = srcC;
            Vector2 convertDstPos = dstC;
            srcPos = WorldMapConfig.CoordinateToPos(convertSrcPos);
            dstPos = WorldMapConfig.CoordinateToPos(convertDstPos);

            MarchForm info = new MarchForm();

            int mainSrcIType = s.mainSrcIType;
            int mainDesIType = s.mainDesIType;
            WorldMapMgr.WayPointInfo wayPointIto = null;
            int[] rallyGate = s.gateList;
            int[] rallyBoats = s.rallyBoats;
            bool isSrcGenRally = s.extraArgs[0]==1;
            bool isDesGenRally = s.extraArgs[1]==1;
            int subSrcIType = s.extraArgs[2];
            int subDesIType = s.extraArgs[3];
            // extraArgs[4] equal to 1 marks a battle march and is passed as the last argument to
            // AddNewTroop.
            bool isBattle = s.extraArgs[4]==1;

            //出发点如果是岛
            Vector2 tempSrc = srcPos;
            Vector2 tempDst = dstPos;
            // An island start that is not a rally point gets an exit path: two offset points from
            // the island slot, extended by TerrainManager, after which the line starts at the last
            // waypoint. A map Vector2 (x, y) becomes Vector3 (x, 0, y) on the ground plane.
            if (s.mainSrcIType == InvokeLua.Instance.GetLuaConst("SA_PosType.Island") && !isSrcGenRally)
            {
                int type = s.subSrcIType;
                int slotId = s.srcSlotID;
                Vector2 temp0 = srcPos + TerrainManager.getInstance().GetMarchOffPos0(type, slotId);
                Vector2 temp1 = srcPos + TerrainManager.getInstance().GetMarchOffPos(type, slotId);

                addition.start = new List<Vector3>();
                addition.start.Add(new Vector3(temp0.x, 0, temp0.y));
                addition.start.Add(new Vector3(temp1.x, 0, temp1.y));

                TerrainManager.getInstance().InsertMarchWayPointAddition(
                    type,
                    slotId,
                    new Vector3(srcPos.x, 0, srcPos.y),
                    new Vector3(dstPos.x, 0, dstPos.y),
                    addition.start,
                    false
                    );

                Vector3 gpos = addition.start[addition.start.Count - 1];
                srcPos = new Vector2(gpos.x, gpos.z);
                tempSrc = srcPos;

            }

            //目的地如果是岛
            if (s.mainDesIType == InvokeLua.Instance.GetLuaConst("SA_PosType.Island") && !isDesGenRally)
            {
                // This runs after the start branch, so the srcPos passed to TerrainManager is
                // already the exit waypoint when the march also leaves an island.
                int type = s.subDesIType;
                int slotId = s.desSlotID;
                Vector2 temp0 = dstPos + TerrainManager.getInstance().GetMarchOffPos0(type, slotId);
                Vector2 temp1 = dstPos + TerrainManager.getInstance().GetMarchOffPos(type, slotId);

                addition.end = new List<Vector3>();
                // The end list is filled by TerrainManager first; the line then ends at its first
                // waypoint, or at the slot offset point temp1 when TerrainManager added none.
                TerrainManager.getInstance().InsertMarchWayPointAddition(
                    type,
                    slotId,
                    new Vector3(srcPos.x, 0, srcPos.y),
                    new Vector3(dstPos.x, 0, dstPos.y),
                    addition.end,
                    true
                    );

                if (addition.end.Count > 0)
                {
                    Vector3 gpos = addition.end[0];
                    dstPos = new Vector2(gpos.x, gpos.z);
                }
                else
                {
                    dstPos = temp1;
                }

                // The two slot offset points are appended last, in the reverse order of the start
                // path, so the approach finishes at the island slot.
                addition.end.Add(new Vector3(temp1.x, 0, temp1.y));
                addition.end.Add(new Vector3(temp0.x, 0, temp0.y));
                tempDst = dstPos;
            }



            // tempSrc and tempDst hold the island waypoints when those branches ran, and the plain
            // converted positions otherwise.
            WorldMapMgr.GetLineEndPosByPointType(ref tempSrc, ref tempDst, isSrcGenRally, isDesGenRally, subSrcIType, subDesIType);
            srcPos = tempSrc;
            dstPos = tempDst;





            info.MainCost = s.marchSoldier;
            info.OtherId = s.otherSoldier;
            info.OtherCost = s.otherSoldierCost;
            info.BoatLevel = s.boatLevel;
            info.MainShips = s.mainShips;
            info.BoatAmount = s.boatAmount;
            info.IsMaxStar = s.isMaxStar;
            info.equDatas = s.mainShipEquDatas;
            info.specialPrefab = s.specialPrefab;
            // Copies rally boat entries by index, so info.RallyBoats must be at least as long as
            // s.rallyBoats or the loop throws.
            if (rallyBoats != null)
            {
                for (int i = 0; i < rallyBoats.Length; i++)
                {
                    info.RallyBoats[i] = rallyBoats[i];
                }

            }            
            float[] pathLenAndTimePer = s.pathLenAndTimePer;

            TroopMoveInfo movePath = new TroopMoveInfo(srcPos, dstPos, srcC, dstC, subSrcIType, subDesIType, pathLenAndTimePer);

            WorldMapMgr.getInstance().AddNewTroop(s.marchID, s.troopID, movePath, s.timeSpend, s.timeNow, s.troopLineType, s.troopType, s.speed, s.destType, wayPointIto, addition, info, s.needShow, s.shipType, s.args, s.endTime, s.startTime, true, true, false, null, isBattle);
        }
    }
}
