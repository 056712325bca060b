/*
 * Serves as a static bridge that Lua scripts call into. Each method parses arguments that arrive
 * as strings joined by '\x01' or as flat arrays, then hands the work to WorldMapMgr,
 * TerrainManager, CameraUtils and the other singletons. OnTroopBegin has the most logic: it turns
 * a packed troop-move request into world positions, adds tower, gate and march offsets, runs
 * pathfinding, and returns the route as packed grid keys with the battle ID appended. The
 * Parse*PointInfo methods all follow one fixed order: return the current WorldMapMgr.mapDataInfo
 * to PointPoolMgr, spawn a pooled object for the incoming point type, copy the struct into it,
 * store it as mapDataInfo, and then dispatch funType. WorldMapMgr.mapDataInfo and m_mapBattleNow
 * are state shared with the rest of the map code, and several methods here overwrite them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace LuaWorldMapUtils
{
    /// <summary>
    /// Marks the class for xLua's Lua-to-C# binding, so every public static method below can be
    /// called from Lua scripts.
    /// </summary>
    [XLua.LuaCallCSharp(XLua.GenFlag.No)]
    public static class WorldMapUtils
    {
        /// <summary>
        /// Returns 0 in two cases: before the game has been entered, or when no battle has this ID.
        /// Otherwise it returns the defender hero ID of the battle it finds. A valid hero ID of 0
        /// therefore cannot be told apart from a failure.
        /// </summary>
        public static long GetCityBattleHeroID(long battleID, int battlePos)
        {
            if (!WorldMapMgr.getInstance().hasEnterGame)
                return 0;
            // Writes the lookup result into the shared m_mapBattleNow field before the null check.
            // A failed lookup therefore leaves m_mapBattleNow null for any later code that reads
            // it, not the previously selected battle.
            WorldMapMgr.getInstance().m_mapBattleNow = WorldMapMgr.getInstance().FindeMapBattleByBattleID(battleID);
            if(WorldMapMgr.getInstance().m_mapBattleNow == null)
            {
                // Logs a warning and falls back to the same 0 result as the not-in-game case.
                Debug.LogWarning("Try To Start Refresh None exist BattleID Battle");
                return 0;
            }
            long heroID = WorldMapMgr.getInstance().m_mapBattleNow.DefInfo.heroID;
            return heroID;
        }

        /// <summary>
        /// Takes a troop index, a packed args string and an optional packed gate list. It returns
        /// "key0\x01key1\x01...\x01battleId", where each key encodes a grid coordinate along the
        /// march route. The index parameter is not read in this body.
        /// </summary>
        public static string OnTroopBegin(int index, string args, string gatesString)
        {
            // gates stays null when gatesString is null. That null is then passed on to
            // getGatePosOffset and FindPath.
            string[] gateLines = null;
            int[] gates = null;
            // An empty gatesString still splits into one empty element, and int.Parse rejects that
            // with a FormatException. A route with no gates has to arrive as null.
            if (gatesString != null)
            {
                gateLines = gatesString.Split('\x01');
                if (gateLines.Length > 0)
                {
                    gates = new int[gateLines.Length];
                    for (int i = 0; i <= gateLines.Length - 1; ++i)
                    {
                        // Each '\x01'-separated token must be a plain integer gate ID. A token
                        // that cannot be parsed throws and aborts the whole call.
                        gates[i] = int.Parse(gateLines[i]);
                    }
                }
            }
            // Needs at least twelve fields in the order listed below. Fields 7/8 and 10/11 are
            // optional offset pairs, and an empty string in 7 or 10 means no offset.
            string[] iA = args.Split('\x01');
            // srcX,srcY,desX,desY,troopId,battleId,srcPosType,"srcOffsetX","srcOffsetY",desPosType, "desOffsetX","desOffsetY"
            Vector2_Int TroopSrcPos = new Vector2_Int(int.Parse(iA[0]), int.Parse(iA[1]));
            Vector2_Int TroopDesPos = new Vector2_Int(int.Parse(iA[2]), int.Parse(iA[3]));

            // These hold grid coordinates as floats. CoordinateToPos turns them into world-plane
            // positions, and those positions are the defaults used when the position type matches
            // none of the four tower or gate cases.
            Vector2 curSrcPos = TroopSrcPos.ToVector2();
            Vector2 curDesPos = TroopDesPos.ToVector2();
            
            Vector2 src = WorldMapConfig.CoordinateToPos(curSrcPos);
            Vector2 des = WorldMapConfig.CoordinateToPos(curDesPos);

            // Compares the source position type (field 6) with constants read from Lua at call
            // time. Both tower types add a per-tile offset looked up by the tile's map key.
            // mTowerGate asks for a gate-specific offset with the source flag true. bTowerGate
            // keeps the plain tile position.
            if (int.Parse(iA[6]) == InvokeLua.Instance.GetLuaConst("SA_PosType.bTower"))
            {
                // The map key is built from the truncated integer grid coordinate, which is the
                // same tile as TroopSrcPos because the floats came from ints.
                int mapKey = WorldMapConfig.GetMapKey((int)curSrcPos.x, (int)curSrcPos.y);
                src = WorldMapConfig.CoordinateToPos(curSrcPos) + TerrainManager.getInstance().getTowerBPosOffset(mapKey);
            }
            else if (int.Parse(iA[6]) == InvokeLua.Instance.GetLuaConst("SA_PosType.mTower"))
            {
                int mapKey = WorldMapConfig.GetMapKey((int)curSrcPos.x, (int)curSrcPos.y);
                src = WorldMapConfig.CoordinateToPos(curSrcPos) + TerrainManager.getInstance().getTowerMPosOffset(mapKey);
            }
            else if (int.Parse(iA[6]) == InvokeLua.Instance.GetLuaConst("SA_PosType.mTowerGate"))
            {
                // Passes both endpoints and the gate list, so the gate offset can depend on the
                // direction of travel as well as on the gates.
                src = WorldMapConfig.CoordinateToPos(curSrcPos) + TerrainManager.getInstance().getGatePosOffset(gates, curSrcPos, curDesPos, true);
            }
            else if (int.Parse(iA[6]) == InvokeLua.Instance.GetLuaConst("SA_PosType.bTowerGate"))
            {
                src = WorldMapConfig.CoordinateToPos(curSrcPos);
            }

            // Applies the same four-way choice to the destination position type (field 9). The
            // gate case here passes false, marking this as the destination end.
            if (int.Parse(iA[9]) == InvokeLua.Instance.GetLuaConst("SA_PosType.bTower"))
            {
                int mapKey = WorldMapConfig.GetMapKey((int)curDesPos.x, (int)curDesPos.y);
                des = WorldMapConfig.CoordinateToPos(curDesPos) + TerrainManager.getInstance().getTowerBPosOffset(mapKey);
            }
            else if (int.Parse(iA[9]) == InvokeLua.Instance.GetLuaConst("SA_PosType.mTower"))
            {
                int mapKey = WorldMapConfig.GetMapKey((int)curDesPos.x, (int)curDesPos.y);
                des = WorldMapConfig.CoordinateToPos(curDesPos) + TerrainManager.getInstance().getTowerMPosOffset(mapKey);
            }
            else if (int.Parse(iA[9]) == InvokeLua.Instance.GetLuaConst("SA_PosType.mTowerGate"))
            {
                // The gate offset for the destination is computed from the same src/des pair as at
                // the source end, but with the destination flag.
                des = WorldMapConfig.CoordinateToPos(curDesPos) + TerrainManager.getInstance().getGatePosOffset(gates, curSrcPos, curDesPos, false);
                Vector2 des1 = WorldMapConfig.CoordinateToPos(curDesPos);
            }
            else if (int.Parse(iA[9]) == InvokeLua.Instance.GetLuaConst("SA_PosType.bTowerGate"))
            {
                des = WorldMapConfig.CoordinateToPos(curDesPos);
            }

            // The optional source march offset is added after any tower or gate offset, so the two
            // accumulate. If field 7 is non-empty, field 8 must also parse, or int.Parse throws.
            if (iA[7].Length > 0)
            {
                int srcX = int.Parse(iA[7]);
                int srcY = int.Parse(iA[8]);

                // Converts the pair from fields 7/8 into a world-plane offset vector through the
                // terrain manager.
                var offsetSrc = TerrainManager.getInstance().GetMarchOffPos(srcX, srcY );
                src += offsetSrc;
            }

            // Handles the destination march offset in the same way, using fields 10/11. It is
            // added on top of whatever the destination tower or gate branch produced.
            if (iA[10].Length > 0)
            {
                int desX = int.Parse(iA[10]);
                int desY = int.Parse(iA[11]);

                var desOffset = TerrainManager.getInstance().GetMarchOffPos(desX, desY);

                des += desOffset;
            }



            int TroopId = int.Parse(iA[4]);
            // The battle ID is parsed as a long and is echoed back as the final field of the
            // result string.
            long BattleID = long.Parse(iA[5]);

            Vector2 srcPos = src;
            Vector2 desPos = des;
            {
                // The pathfinder works in 3D. Plane x stays x, plane y becomes world z, and height
                // is fixed at 0. PosToCoordinate below reverses this by reading p.x and p.z.
                Vector3 beginPos = new Vector3(srcPos.x, 0, srcPos.y);
                Vector3 endPos = new Vector3(desPos.x, 0, desPos.y);

                // Pathfinding takes the gate list, so gates can affect the route. The returned
                // waypoints are world positions.
                List<Vector3> pathes = TerrainManager.getInstance().FindPath(beginPos, endPos, gates, false);

                // When no path is found, the code falls back to FindDirectPath between the same
                // two points, so a route is still produced.
                if (pathes.Count == 0)
                {
                    pathes = TerrainManager.getInstance().FindDirectPath(beginPos, endPos);
                }

                // The route starts and ends with the raw grid coordinates from the args, not the
                // offset world positions. Only the waypoints in between come from the pathfinder,
                // converted back to grid coordinates.
                List<Vector2_Int> totalCoords = new List<Vector2_Int>();
                string posList = string.Empty;
                totalCoords.Add(TroopSrcPos);
                foreach (var p in pathes)
                {
                    totalCoords.Add(new Vector2_Int(WorldMapConfig.PosToCoordinate(new Vector2(p.x, p.z))));
                }
                
                totalCoords.Add(TroopDesPos);

                // Packs each coordinate as x*10000+y. For example, x=123 and y=456 gives 1230456.
                // Decoding is unambiguous only while y stays below 10000 and the product stays
                // within int range.
                int curX = totalCoords[0].x * 10000 + totalCoords[0].y;
                posList += curX.ToString();
                // Appends the remaining keys with '\x01' between them. A start, one waypoint and
                // an end produce three keys.
                for (int i = 1; i < totalCoords.Count; i++)
                {
                    posList += '\x01';
                    curX = totalCoords[i].x * 10000 + totalCoords[i].y;
                    posList += curX.ToString();
                }


                // One more separator, then the battle ID, so the last field is never a coordinate.
                // For example: "1230456\x011240460\x01987".
                posList += '\x01';

                posList += BattleID.ToString();

                return posList;
            }
        }

        /// <summary>
        /// Rebuilds the shared selected-point object from a treasure struct. The old object goes
        /// back to the pool, a fresh one is spawned for s.pointCommon.pointType, and the struct is
        /// copied in. The new object is stored in mapDataInfo, then funType is dispatched.
        /// </summary>
        public static void ParseTreasurePointInfo(PointTreasure s, string funType)
        {
            // Returns the previous mapDataInfo to the pool first, so that object can be reused
            // when the spawn below asks for an instance.
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);

            // Spawn is keyed by the point type number. The 'as' cast gives null if the pool
            // returns an object that is not a CPointTreasure for that type.
            CPointTreasure info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointTreasure;

            // Copies the struct's fields into the pooled object. s is passed by ref, so the
            // wrapper works on this method's copy of the struct.
            CPointTreasureWrapper.Copy(info, ref s);

            // Assigned before the dispatch, so anything HandleMapDataFunctionByType reads from
            // mapDataInfo is the point just copied.
            WorldMapMgr.getInstance().mapDataInfo = info;

            // Only treasure points have this extra step. For the "UpdateOceanPoint" function type,
            // the coroutine manager's ocean-point update runs before the general dispatch, and the
            // dispatch still runs afterwards.
            if(funType == "UpdateOceanPoint")
            {
                CoroutineMgr.GetInstance().UpdateOceanPoint();
            }

            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);

        }

        /// <summary>
        /// Handles treasure-map points with the same despawn, spawn, copy, store and dispatch
        /// sequence, without the ocean-point special case.
        /// </summary>
        public static void ParseTreasureMapPointInfo(PointTreasureMap s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);

            CPointTreasureMap info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointTreasureMap;

            CPointTreasureMapWrapper.Copy(info, ref s);

            WorldMapMgr.getInstance().mapDataInfo = info;

            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);

        }

        /// <summary>
        /// Handles island resource points. The previous mapDataInfo is recycled before the new one
        /// is spawned by its point type.
        /// </summary>
        public static void ParseIslandResPointInfo(PointIslandRes s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);

            CPointIslandRes info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointIslandRes;

            CPointIslandResWrapper.Copy(info, ref s);

            WorldMapMgr.getInstance().mapDataInfo = info;

            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);

        }

        /// <summary>
        /// Handles mTower points. The typed copy goes into mapDataInfo before funType is
        /// dispatched.
        /// </summary>
        public static void ParseMTowerPointInfo(PointMTower s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointMTower info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointMTower;
            CPointMTowerWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);

        }

        /// <summary>
        /// Handles bTower points with the same pool-then-copy-then-dispatch order.
        /// </summary>
        public static void ParseBTowerPointInfo(PointBTower s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointBTower info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointBTower;
            CPointBTowerWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);

        }

        /// <summary>
        /// Handles NPC points. The pooled instance is filled from the struct before it becomes the
        /// shared mapDataInfo.
        /// </summary>
        public static void ParseNPCPointInfo(PointNPC s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);

            CPointNPC info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointNPC;

            CPointNPCWrapper.Copy(info, ref s);


            WorldMapMgr.getInstance().mapDataInfo = info;

            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);

        }

        /// <summary>
        /// Handles empty-city points. The old mapDataInfo is despawned first so the pool can hand
        /// back a reusable object.
        /// </summary>
        public static void ParseEmptyCityPointInfo(PointEmptyCity s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);

            CPointEmptyCity info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointEmptyCity;

            CPointEmptyCityWrapper.Copy(info, ref s);


            WorldMapMgr.getInstance().mapDataInfo = info;

            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);

        }

        /// <summary>
        /// Handles resource points with the same shared sequence. The dispatch comes last, after
        /// mapDataInfo is updated.
        /// </summary>
        public static void ParseResPointInfo(PointRes s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);

            CPointRes info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointRes;

            CPointResWrapper.Copy(info,ref s);

            WorldMapMgr.getInstance().mapDataInfo = info;


            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);

        }

        /// <summary>
        /// Handles fort points. The object is spawned by pointCommon.pointType and filled by its
        /// wrapper's Copy.
        /// </summary>
        public static void ParseFortPointInfo(PointFort s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);

            CPointFort info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointFort;

            CPointFortWrapper.Copy(info, ref s);

            WorldMapMgr.getInstance().mapDataInfo = info;

            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);

        }

        /// <summary>
        /// Handles city points, replacing the shared mapDataInfo before handling funType.
        /// </summary>
        public static void ParseCityPointInfo(PointCity s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);

            CPointCity info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointCity;

            CPointCityWrapper.Copy(info, ref s);

            WorldMapMgr.getInstance().mapDataInfo = info;

            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);

        }

        /// <summary>
        /// Handles monster points with the standard despawn, spawn, copy, store and dispatch order.
        /// </summary>
        public static void ParseMonsterPointInfo(PointMonster s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointMonster info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointMonster;
            CPointMonsterWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);

        }

        /// <summary>
        /// Handles alliance elite boss points in the same order as the other point parsers.
        /// </summary>
        public static void ParseAllianceEliteBossPointInfo(PointAllianceEliteBoss s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointAllianceEliteBoss info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointAllianceEliteBoss;
            CPointAllianceEliteBossWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles pumpkin monster points. The previous selection is recycled before the new one is
        /// filled.
        /// </summary>
        public static void ParsePumpkinMonsterPointInfo(PointPumpkinMonster s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointPumpkinMonster info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointPumpkinMonster;
            CPointPumpkinMonsterWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles pumpkin clown points. Copy fills the pooled object before it is published as
        /// mapDataInfo.
        /// </summary>
        public static void ParsePumpkinClownPointInfo(PointPumpkinClown s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointPumpkinClown info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointPumpkinClown;
            CPointPumpkinClownWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles thanksgiving monster points with the shared pool-and-dispatch sequence.
        /// </summary>
        public static void ParseThanksGivingMonsterPointInfo(PointThanksGivingMonster s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointThanksGivingMonster info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointThanksGivingMonster;
            CPointThanksGivingMonsterWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        public static void ParseAllianceBossBattlePointInfo(PointAllianceBossBattle s, string funType)
        {
        }

        /// <summary>
        /// Handles alliance boss points. The spawn type comes from the struct's
        /// pointCommon.pointType.
        /// </summary>
        public static void ParseAllianceBossPointInfo(PointAllianceBoss s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointAllianceBoss info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointAllianceBoss;
            CPointAllianceBossWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles pet trade points. The dispatch runs only after mapDataInfo holds the new copy.
        /// </summary>
        public static void ParsePetTradePointInfo(PointPetTrade s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointPetTrade info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointPetTrade;
            CPointPetTradeWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles GVE boss points in the standard order.
        /// </summary>
        public static void ParseGveBossPointInfo(PointGveBoss s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointGveBoss info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointGveBoss;
            CPointGveBossWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles alliance fortress points, recycling the old mapDataInfo first.
        /// </summary>
        public static void ParseAllianceFortressPointInfo(PointAllianceFortress s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointAllianceFortress info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointAllianceFortress;
            CPointAllianceFortressWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles alliance flag points with the same five steps.
        /// </summary>
        public static void ParseAllianceFlagPointInfo(PointAllianceFlag s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointAllianceFlag info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointAllianceFlag;
            CPointAllianceFlagWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles alliance depot points. The typed wrapper copies the struct into the pooled
        /// object.
        /// </summary>
        public static void ParseAllianceDepotPointInfo(PointAllianceDepot s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointAllianceDepot info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointAllianceDepot;
            CPointAllianceDepotWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles alliance resource points in the standard despawn, spawn, copy, store and
        /// dispatch order.
        /// </summary>
        public static void ParseAllianceResPointInfo(PointAllianceRes s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointAllianceRes info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointAllianceRes;
            CPointAllianceResWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles alliance turret points. The turret owner is changed separately, through
        /// UpadateAllianceTurretOwner.
        /// </summary>
        public static void ParseAllianceTurretPointInfo(PointAllianceTurret s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointAllianceTurret info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointAllianceTurret;
            CPointAllianceTurretWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles NPC attack-city tower points with the shared sequence.
        /// </summary>
        public static void ParseNPCAttackCityTowerPointInfo(PointNPCAttackCityTower s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointNPCAttackCityTower info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointNPCAttackCityTower;
            CPointNPCAttackCityTowerWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles swirl points. The old mapDataInfo goes back to the pool before the new spawn.
        /// </summary>
        public static void ParseSwirlPointInfo(PointSwirl s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointSwirl info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointSwirl;
            CPointSwirlWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles swirl monster points in the same order as the other parsers.
        /// </summary>
        public static void ParseSwirlMonsterPointInfo(PointSwirlMonster s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointSwirlMonster info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointSwirlMonster;
            CPointSwirlMonsterWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles relic center points. The dispatch follows the assignment to mapDataInfo.
        /// </summary>
        public static void ParseRelicCenterPointInfo(PointRelicCenter s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointRelicCenter info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointRelicCenter;
            CPointRelicCenterWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles relic NPC points with the standard five steps.
        /// </summary>
        public static void ParseRelicNPCPointInfo(PointRelicNPC s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointRelicNPC info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointRelicNPC;
            CPointRelicNPCWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles NPCDepotM points, keyed by their own point type in the pool.
        /// </summary>
        public static void ParseNPCDepotMPointInfo(PointNPCDepotM s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointNPCDepotM info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointNPCDepotM;
            CPointNPCDepotMWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles NPCDepotB points, which mirror the M variant above.
        /// </summary>
        public static void ParseNPCDepotBPointInfo(PointNPCDepotB s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointNPCDepotB info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointNPCDepotB;
            CPointNPCDepotBWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles invader points. The wrapper copies the struct before the shared reference is
        /// replaced.
        /// </summary>
        public static void ParseInvaderPointInfo(PointInvader s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointInvader info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointInvader;
            CPointInvaderWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles PointUnknow structs through the same pool-and-dispatch path as the typed points.
        /// </summary>
        public static void ParseUnknowPointInfo(PointUnknow s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointUnknow info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointUnknow;
            CPointUnknowWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles resource monster points in the standard order.
        /// </summary>
        public static void ParseResourceMonsterPointInfo(PointResourceMonster s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointResourceMonster info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointResourceMonster;
            CPointResourceMonsterWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles world boss points. The old selection is recycled and the new one published
        /// before the dispatch.
        /// </summary>
        public static void ParseWorldBossPointInfo(PointWorldBoss s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointWorldBoss info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointWorldBoss;
            CPointWorldBossWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles boss-dare points with the shared sequence.
        /// </summary>
        public static void ParseBossDarePointInfo(PointBossDare s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointBossDare info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointBossDare;
            CPointBossDareWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles alliance CSWar points in the same despawn, spawn, copy, store and dispatch
        /// order.
        /// </summary>
        public static void ParseAllianceCSWarPointInfo(PointAllianceCSWar s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointAllianceCSWar info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointAllianceCSWar;
            CPointAllianceCSWarWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles alliance CSAirDrop points with the standard sequence.
        /// </summary>
        public static void ParseAllianceCSAirDropPointInfo(PointAllianceCSAirDrop s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointAllianceCSAirDrop info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointAllianceCSAirDrop;
            CPointAllianceCSAirDropWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Handles alliance dock points, the last of the point parsers, in the same order.
        /// </summary>
        public static void ParseAllianceDockPointInfo(PointAllianceDock s, string funType)
        {
            PointPoolMgr.Instance.Despawn(WorldMapMgr.getInstance().mapDataInfo);
            CPointAllianceDock info = PointPoolMgr.Instance.Spawn(s.pointCommon.pointType) as CPointAllianceDock;
            CPointAllianceDockWrapper.Copy(info, ref s);
            WorldMapMgr.getInstance().mapDataInfo = info;
            WorldMapMgr.getInstance().HandleMapDataFunctionByType(funType);
        }

        /// <summary>
        /// Forwards the end of an ocean-point batch for one view tile to the coroutine manager. It
        /// pairs with the "UpdateOceanPoint" dispatch in ParseTreasurePointInfo.
        /// </summary>
        public static void UpdateOceanPointsEnd(int viewTileKey)
        {
            CoroutineMgr.GetInstance().UpdateOceanPointsEnd(viewTileKey);
        }

        /// <summary>
        /// Passes a battle notification straight to WorldMapMgr, with the notification name, battle
        /// ID, position and view tile.
        /// </summary>
        public static void OnBattleNotify(string n, long battleID, int pos, int viewTileKey)
        {
            WorldMapMgr.getInstance().OnBattleNotify(n, battleID, pos, viewTileKey);
        }

        /// <summary>
        /// Forwards the deletion of an ocean point, identified by type, view tile, position and
        /// battle ID.
        /// </summary>
        public static void OnOceanPointDeleted(string pointType, int viewTileKey, int pos, long battleID)
        {
            WorldMapMgr.getInstance().OnOceanPointDeleted(pointType, viewTileKey, pos, battleID);
        }

        /// <summary>
        /// Returns the terrain manager's area ID for grid coordinates x, y.
        /// </summary>
        public static int GetAreaIDByPos(int x, int y)
        {
            return TerrainManager.getInstance().GetAreaIDByPos(x, y);
        }

        /// <summary>
        /// Returns the terrain manager's area type for grid coordinates x, y.
        /// </summary>
        public static int GetAreaTypeByPos(int x,int y)
        {
            return TerrainManager.getInstance().GetAreaTypeByPos(x, y);
        }
        /// <summary>
        /// Passes the enable flag to LuaMessageMgr.EnableCamera unchanged.
        /// </summary>
        public static void EnableUnityCamera(bool enable)
        {
            LuaMessageMgr.EnableCamera(enable);
        }

        /// <summary>
        /// Asks WorldMapMgr for a 2D view position for a point slot and returns it packed as text.
        /// </summary>
        public static string GetWorldView(int pos, string pointType, int iType, int slotID)
        {
            var v2 = WorldMapMgr.getInstance().GetWorldView(pos, pointType, iType, slotID);
            // Returns "x\x01y", with a decimal point whatever the device locale, as Lua reads it.
            return v2.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x01' + v2.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Forwards the locked flag for the player's city pet habitat to WorldMapMgr.
        /// </summary>
        public static void SetMycityPetHabitatState(bool isLocked)
        {
            WorldMapMgr.getInstance().SetMycityPetHabitatState(isLocked);
        }

        public static void FTE_MoveToPetHabitatPos()
        {
            WorldMapMgr.getInstance().FTE_MoveToPetHabitatPos();
        }

        public static void FocusToCityFlag()
        {
            WorldMapMgr.getInstance().FocusToCityFlag();
        }

        /// <summary>
        /// Forwards grid x, y and a height value to WorldMapMgr.MoveToCenterTower.
        /// </summary>
        public static void FocusToCenterTower(int x, int y,float heigh)
        {
            WorldMapMgr.getInstance().MoveToCenterTower(x, y, heigh);
        }

        /// <summary>
        /// Removes a troop from the map by its numeric ID.
        /// </summary>
        public static void DeleteTroop(int troopId)
        {
            WorldMapMgr.getInstance().RemoveTroopByID(troopId); 
        }

        /// <summary>
        /// Reads the challenge purpose constant from Lua and casts it to int. Only a matching
        /// purpose creates a challenge battle, and any other value goes to CreateNBattle at the
        /// same position.
        /// </summary>
        public static void CreateNBattle(int pos,int purpose)
        {
            if ((int)InvokeLua.Instance.GetLuaConst("SA_TroopPurpose.TROOP_PURPOSE_CHALLENGE") == purpose)
                WorldMapMgr.getInstance().CreateChallengeBattle(pos);
            else
                WorldMapMgr.getInstance().CreateNBattle(pos);
        }

        /// <summary>
        /// Starts map-building placement through CameraUtils with the position, building type, size
        /// and extra size.
        /// </summary>
        public static void BeginMapBuild(int pos,int buildingType,int size,int extraSize)
        {
            CameraUtils.Instance.BeginMapBuild(pos, buildingType, size, extraSize);
        }

        public static void ClearMapBuilding()
        {
            CameraUtils.Instance.ClearMapBuild();
        }

        /// <summary>
        /// Focuses the map-building view on the given position key.
        /// </summary>
        public static void FocusMapBuilding(int posKey)
        {
            CameraUtils.Instance.FocusMapBuildPos(posKey);
        }

        /// <summary>
        /// Reads infos as repeating groups of four: turret troop ID, battle ID, animation start
        /// time and effect start time. ["7","900","10","12"] gives one AddTurretAtkInfo(7, 900, 10,
        /// 12) call. A trailing group with fewer than four items runs past the end of the array and
        /// throws.
        /// </summary>
        public static void AddTroopAttackInfo(string[] infos)
        {
            int idx = 0;
            while (idx < infos.Length && infos.Length > 0)
            {
                // idx advances once per field, so each loop iteration consumes exactly four
                // entries.
                int turretTroopID = (int)int.Parse(infos[idx++]);
                long battleID = (long)long.Parse(infos[idx++]);
                double animStartTime = (double)double.Parse(infos[idx++]);
                double showEffStartTime = (double)double.Parse(infos[idx++]);
                WorldMapMgr.getInstance().AddTurretAtkInfo(turretTroopID, battleID, animStartTime, showEffStartTime);
            }
        }

        /// <summary>
        /// Reads infos as pairs of position and alliance ID. [1200345, 88] gives one call that sets
        /// the turret at 1200345 to alliance 88. An odd length reads past the end on the last pair.
        /// </summary>
        public static void UpadateAllianceTurretOwner(int[] infos)
        {
            int idx = 0;
            while (idx < infos.Length && infos.Length > 0)
            {
                int pos = infos[idx++];
                int allianceId = infos[idx++];
                WorldMapMgr.getInstance().UpadateAllianceTurretOwner(pos, allianceId);
            }
        }

        /// <summary>
        /// Registers an FTE battle with a scene ID on the terrain manager.
        /// </summary>
        public static void AddFakeFTEBattle(long battleID, int sceneID)
        {
            TerrainManager.getInstance().AddFakeFTEBattle(battleID, sceneID);
        }

        public static void CloseChapterBattle()
        {
            TerrainManager.getInstance().CloseChapterBattle();
        }

        /// <summary>
        /// Asks WorldMapMgr to return to the player's city at the given position.
        /// </summary>
        public static void BackToMyCity(int cityPos)
        {
            WorldMapMgr.getInstance().BackToMyCity(cityPos);
        }

        /// <summary>
        /// Each step checks for null, so a missing HQ, island, Island_1P component or park skips
        /// the camera move without throwing.
        /// </summary>
        public static void GotoMyShipPark()
        {           
            var mq = WorldMapMgr.getInstance().GetMyHQBase();
            if (mq != null && mq.island != null)
            {
                var go = mq.island.gameObject;
                var isd1P = go.GetComponent<Island_1P>(); 
                if (isd1P != null && isd1P.park != null)
                {                    
                    Vector3 parkPos = isd1P.park.transform.position;
                    // Uses world x and z of the park as the 2D camera target, the same plane
                    // mapping OnTroopBegin uses.
                    Vector2 CityPos = new Vector2(parkPos.x, isd1P.park.transform.position.z);                    
                    CameraUtils.Instance.MoveToPositionCity(CityPos);
                }
                // Runs whenever the HQ and island exist, even if the park branch above was
                // skipped.
                if (mq.stayShip != null)
                {
                    GameUtils.TrySetAcitve(mq.stayShip.gameObject, true);
                }
            }
        }

        /// <summary>
        /// Works like GotoMyShipPark but on the demo headquarters attached to utilsMyCity.myCity.
        /// </summary>
        public static void GotoFakeCityShipPark()
        {            
            var mcity = WorldMapMgr.getInstance().utilsMyCity.myCity;
            if (mcity != null)
            {
                var mq = mcity.GetComponent<ForDemoFakeHeadQuaters>();
                if (mq != null && mq.island != null)
                {
                    var go = mq.island.gameObject;
                    var isd1P = go.GetComponent<Island_1P>();
                    if (isd1P != null && isd1P.park != null)
                    {
                        // Although park is the object checked above, the camera target is taken
                        // from FTETarget, so FTETarget must be set whenever park is.
                        Vector3 parkPos = isd1P.FTETarget.position;
                        Vector2 CityPos = new Vector2(parkPos.x, isd1P.FTETarget.position.z);
                        CameraUtils.Instance.MoveToPositionCity(CityPos);
                    }
                }
            }
        }

        /// <summary>
        /// Moves the camera to the demo headquarters island, passing false and v as the extra
        /// MoveToPositionCity arguments. v defaults to 0.2f.
        /// </summary>
        public static void GotoFakeCity(float v = 0.2f)
        {
            var mcity = WorldMapMgr.getInstance().utilsMyCity.myCity;
            if (mcity != null)
            {
                var mq = mcity.GetComponent<ForDemoFakeHeadQuaters>();
                if (mq != null && mq.island != null)
                {
                    var go = mq.island.gameObject;                    
                    Vector3 parkPos = go.transform.position;
                    // Shifts the target 2.5 units along world z from the island's position.
                    Vector2 CityPos = new Vector2(parkPos.x, go.transform.position.z+2.5f);
                    CameraUtils.Instance.MoveToPositionCity(CityPos,false, v);
                }
            }
        }

        /// <summary>
        /// Stores the current camera distance in the static BattleChapterMgr.recordMainCameraDis.
        /// BackOffChapter zooms back to that value, so this should run before it.
        /// </summary>
        public static void RecordChapterCameraParam()
        {
            BattleChapterMgr.recordMainCameraDis = CameraUtils.Instance.CameraCtr.curCameraDis;
        }

        public static void BackOffChapter()
        {
            // The portal's world x and z become the 2D camera target.
            Vector3 mPos = WorldMapMgr.getInstance().GetMyPortalPos();
            Vector2 targetPos = new Vector2(mPos.x, mPos.z);
            // The stop comes before the zoom and move below are issued.
            CameraUtils.Instance.StopCamera();
            // The zoom duration is at least 3, or the distance change if that is larger. Recorded
            // 40 and current 10 gives 30, while recorded 12 and current 10 gives 3.
            float maxTime = Mathf.Max(3.0f, Mathf.Abs(BattleChapterMgr.recordMainCameraDis - CameraUtils.Instance.CameraCtr.curCameraDis));
            CameraUtils.Instance.ZoomToDis(BattleChapterMgr.recordMainCameraDis, null, 0.5f, 0.5f, maxTime);
            CameraUtils.Instance.MoveToPosition(targetPos, true, 0.2f);
        }

        /// <summary>
        /// Zooms the camera to the given distance using ZoomToDis's default arguments.
        /// </summary>
        public static void ZoomCameraToDis(float dis)
        {
            CameraUtils.Instance.ZoomToDis(dis);
        }

        /// <summary>
        /// Splits the packed role string on '\x01' and hands the field array to the current role
        /// unchanged. An empty arg becomes one empty field.
        /// </summary>
        public static void UpdateRoleInfo(string arg)
        {
            var sA = arg.Split('\x01');
            RoleMgr.CurrentRole.UpdateRoleInfo(sA);
        }

        /// <summary>
        /// Returns WorldMapMgr's answer to whether the player's stay ship is OK, unchanged.
        /// </summary>
        public static bool IsMyStayShipOK()
        {
            return WorldMapMgr.getInstance().IsMyStayShipOK();
        }

        /// <summary>
        /// Starts the FTE patrol movement for the given main ship ID.
        /// </summary>
        public static void StartFTEPatrolMove(int mainShipID)
        {
            WorldMapMgr.getInstance().StartFTEPatrolMove(mainShipID);
        }

        public static void SetCameraToChapterBattle(bool isChapterBattle)
        {
            // Sets the flag on the main camera controller directly, so later camera logic sees
            // chapter-battle mode.
            MainCameraController.Instance.m_isFakeFTEBattle = isChapterBattle;
        }

        /// <summary>
        /// Turns map water on or off through CameraUtils.
        /// </summary>
        public static void SetMapWaterEnable(bool able)
        {
            CameraUtils.Instance.SetMapWaterEnable(able);
        }

        /// <summary>
        /// Shows a dark-sea area at pos, built from the verts array and the two scale adjustments.
        /// </summary>
        public static void AddDarkSea(int pos, int[] verts, float adjustScaleX, float adjustScaleZ)
        {
            TerrainManager.getInstance().ShowDarkSea(pos, verts, adjustScaleX, adjustScaleZ);
        }

        /// <summary>
        /// Adds dark-sea bubbles at pos from verts, edge width, edge height and a count.
        /// </summary>
        public static void AddDarkSeaBubble(int pos, int[] verts, float edgeWidth, float edgeHeight, int count)
        {
            TerrainManager.getInstance().AddDarkSeaBubble(pos, verts, edgeWidth, edgeHeight, count);
        }

        /// <summary>
        /// Records Unity's Time.time, in seconds since startup, as the moment the map pop menu was
        /// pressed.
        /// </summary>
        public static void SetMapPopMenuStarTime()
        {
            WorldMapMgr.getInstance().MapPopPressTimeStamp = Time.time;
        }
    }
}
