#if XLUA_GENERAL
using UnityEngine;
#endif
using System;
using System.Runtime.CompilerServices;
using XLua.LuaDLL;


namespace XLua {
    public partial class ObjectTranslator {
        public void Get(IntPtr L, int index, out XLuaStruct.MiniMapIconData val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (XLuaStruct.MiniMapIconData)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new XLuaStruct.MiniMapIconData();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                if (Utils.LoadField(L, index, "tileKey")) {
                    Get(L, oldTop + 1, out val.tileKey);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "pos")) {
                    Get(L, oldTop + 1, out val.pos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "pointType")) {
                    Get(L, oldTop + 1, out val.pointType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "state")) {
                    Get(L, oldTop + 1, out val.state);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "name")) {
                    Get(L, oldTop + 1, out val.name);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "unionName")) {
                    Get(L, oldTop + 1, out val.unionName);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "level")) {
                    Get(L, oldTop + 1, out val.level);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "type")) {
                    Get(L, oldTop + 1, out val.type);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "owner")) {
                    Get(L, oldTop + 1, out val.owner);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "ZVZRelation")) {
                    Get(L, oldTop + 1, out val.ZVZRelation);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "icon")) {
                    Get(L, oldTop + 1, out val.icon);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "headIcon")) {
                    Get(L, oldTop + 1, out val.headIcon);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "gameObjectName")) {
                    Get(L, oldTop + 1, out val.gameObjectName);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "unionSide")) {
                    Get(L, oldTop + 1, out val.unionSide);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "srcPos")) {
                    Get(L, oldTop + 1, out val.srcPos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "dstPos")) {
                    Get(L, oldTop + 1, out val.dstPos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "startTime")) {
                    Get(L, oldTop + 1, out val.startTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "endTime")) {
                    Get(L, oldTop + 1, out val.endTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else {
                val = (XLuaStruct.MiniMapIconData)objectCasters.GetCaster(typeof(XLuaStruct.MiniMapIconData))(L, index, null);
            }
        }

        public void Get(IntPtr L, int index, out XLuaStruct.MiniTowerData val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (XLuaStruct.MiniTowerData)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new XLuaStruct.MiniTowerData();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                if (Utils.LoadField(L, index, "id")) {
                    Get(L, oldTop + 1, out val.id);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "pos")) {
                    Get(L, oldTop + 1, out val.pos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "icon")) {
                    Get(L, oldTop + 1, out val.icon);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "areaLevel")) {
                    Get(L, oldTop + 1, out val.areaLevel);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "flag")) {
                    Get(L, oldTop + 1, out val.flag);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isLock")) {
                    Get(L, oldTop + 1, out val.isLock);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "hasChest")) {
                    Get(L, oldTop + 1, out val.hasChest);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isOccupying")) {
                    Get(L, oldTop + 1, out val.isOccupying);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else {
                val = (XLuaStruct.MiniTowerData)objectCasters.GetCaster(typeof(XLuaStruct.MiniTowerData))(L, index, null);
            }
        }

        public void Get(IntPtr L, int index, out XLuaStruct.MiniMapLuaData val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (XLuaStruct.MiniMapLuaData)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new XLuaStruct.MiniMapLuaData();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                if (Utils.LoadField(L, index, "state")) {
                    Get(L, oldTop + 1, out val.state);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "selectArea")) {
                    Get(L, oldTop + 1, out val.selectArea);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "centerTower")) {
                    Get(L, oldTop + 1, out val.centerTower);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "normalTower")) {
                    Get(L, oldTop + 1, out val.normalTower);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else {
                val = (XLuaStruct.MiniMapLuaData)objectCasters.GetCaster(typeof(XLuaStruct.MiniMapLuaData))(L, index, null);
            }
        }

        public void Get(IntPtr L, int index, out LuaMarchUtils.MarchLuaData val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (LuaMarchUtils.MarchLuaData)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new LuaMarchUtils.MarchLuaData();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                if (Utils.LoadField(L, index, "extraArgs")) {
                    Get(L, oldTop + 1, out val.extraArgs);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "marchID")) {
                    Get(L, oldTop + 1, out val.marchID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "troopID")) {
                    Get(L, oldTop + 1, out val.troopID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "srcX")) {
                    Get(L, oldTop + 1, out val.srcX);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "srcY")) {
                    Get(L, oldTop + 1, out val.srcY);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "dstX")) {
                    Get(L, oldTop + 1, out val.dstX);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "dstY")) {
                    Get(L, oldTop + 1, out val.dstY);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "timeSpend")) {
                    Get(L, oldTop + 1, out val.timeSpend);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "timeNow")) {
                    Get(L, oldTop + 1, out val.timeNow);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "troopLineType")) {
                    Get(L, oldTop + 1, out val.troopLineType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "troopType")) {
                    Get(L, oldTop + 1, out val.troopType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "speed")) {
                    Get(L, oldTop + 1, out val.speed);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "islandType")) {
                    Get(L, oldTop + 1, out val.islandType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "slotId")) {
                    Get(L, oldTop + 1, out val.slotId);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isBack")) {
                    Get(L, oldTop + 1, out val.isBack);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "destType")) {
                    Get(L, oldTop + 1, out val.destType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "waypointData")) {
                    Get(L, oldTop + 1, out val.waypointData);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "mainSrcIType")) {
                    Get(L, oldTop + 1, out val.mainSrcIType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "subSrcIType")) {
                    Get(L, oldTop + 1, out val.subSrcIType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "srcSlotID")) {
                    Get(L, oldTop + 1, out val.srcSlotID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "mainDesIType")) {
                    Get(L, oldTop + 1, out val.mainDesIType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "subDesIType")) {
                    Get(L, oldTop + 1, out val.subDesIType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "desSlotID")) {
                    Get(L, oldTop + 1, out val.desSlotID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "marchSoldier")) {
                    Get(L, oldTop + 1, out val.marchSoldier);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "otherSoldier")) {
                    Get(L, oldTop + 1, out val.otherSoldier);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "otherSoldierCost")) {
                    Get(L, oldTop + 1, out val.otherSoldierCost);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "boatAmount")) {
                    Get(L, oldTop + 1, out val.boatAmount);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "needShow")) {
                    Get(L, oldTop + 1, out val.needShow);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "shipType")) {
                    Get(L, oldTop + 1, out val.shipType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "gateList")) {
                    Get(L, oldTop + 1, out val.gateList);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "boatLevel")) {
                    Get(L, oldTop + 1, out val.boatLevel);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "rallyBoats")) {
                    Get(L, oldTop + 1, out val.rallyBoats);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "mainShips")) {
                    Get(L, oldTop + 1, out val.mainShips);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "mainShipEquDatas")) {
                    Get(L, oldTop + 1, out val.mainShipEquDatas);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isMaxStar")) {
                    Get(L, oldTop + 1, out val.isMaxStar);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "startTime")) {
                    Get(L, oldTop + 1, out val.startTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "endTime")) {
                    Get(L, oldTop + 1, out val.endTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "args")) {
                    Get(L, oldTop + 1, out val.args);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "srcModeType")) {
                    Get(L, oldTop + 1, out val.srcModeType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "dstModeType")) {
                    Get(L, oldTop + 1, out val.dstModeType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "pathLenAndTimePer")) {
                    Get(L, oldTop + 1, out val.pathLenAndTimePer);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "specialPrefab")) {
                    Get(L, oldTop + 1, out val.specialPrefab);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else {
                val = (LuaMarchUtils.MarchLuaData)objectCasters.GetCaster(typeof(LuaMarchUtils.MarchLuaData))(L, index, null);
            }
        }

        public void Get(IntPtr L, int index, out LuaMarchUtils.TroopLineLuaData val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (LuaMarchUtils.TroopLineLuaData)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new LuaMarchUtils.TroopLineLuaData();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                if (Utils.LoadField(L, index, "extraArgs")) {
                    Get(L, oldTop + 1, out val.extraArgs);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "srcX")) {
                    Get(L, oldTop + 1, out val.srcX);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "srcY")) {
                    Get(L, oldTop + 1, out val.srcY);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "dstX")) {
                    Get(L, oldTop + 1, out val.dstX);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "dstY")) {
                    Get(L, oldTop + 1, out val.dstY);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "troopLineType")) {
                    Get(L, oldTop + 1, out val.troopLineType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "troopType")) {
                    Get(L, oldTop + 1, out val.troopType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "destType")) {
                    Get(L, oldTop + 1, out val.destType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "mainSrcIType")) {
                    Get(L, oldTop + 1, out val.mainSrcIType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "mainDesIType")) {
                    Get(L, oldTop + 1, out val.mainDesIType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "shipType")) {
                    Get(L, oldTop + 1, out val.shipType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isDelete")) {
                    Get(L, oldTop + 1, out val.isDelete);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else {
                val = (LuaMarchUtils.TroopLineLuaData)objectCasters.GetCaster(typeof(LuaMarchUtils.TroopLineLuaData))(L, index, null);
            }
        }

        public void Get(IntPtr L, int index, out LuaWorldMapUtils.PointCommon val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (LuaWorldMapUtils.PointCommon)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new LuaWorldMapUtils.PointCommon();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                if (Utils.LoadField(L, index, "pointType")) {
                    Get(L, oldTop + 1, out val.pointType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "tileKey")) {
                    Get(L, oldTop + 1, out val.tileKey);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "pos")) {
                    Get(L, oldTop + 1, out val.pos);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "playerID")) {
                    Get(L, oldTop + 1, out val.playerID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "name")) {
                    Get(L, oldTop + 1, out val.name);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "unionID")) {
                    Get(L, oldTop + 1, out val.unionID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "unionFlag")) {
                    Get(L, oldTop + 1, out val.unionFlag);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "owner")) {
                    Get(L, oldTop + 1, out val.owner);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "battleID")) {
                    Get(L, oldTop + 1, out val.battleID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else {
                val = (LuaWorldMapUtils.PointCommon)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointCommon))(L, index, null);
            }
        }

        public void Get(IntPtr L, int index, out LuaWorldMapUtils.PointTreasure val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (LuaWorldMapUtils.PointTreasure)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new LuaWorldMapUtils.PointTreasure();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                if (Utils.LoadField(L, index, "pointCommon")) {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "point")) {
                    Get(L, oldTop + 1, out val.point);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "prefab")) {
                    Get(L, oldTop + 1, out val.prefab);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "objName")) {
                    Get(L, oldTop + 1, out val.objName);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else {
                val = (LuaWorldMapUtils.PointTreasure)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointTreasure))(L, index, null);
            }
        }

        public void Get(IntPtr L, int index, out LuaWorldMapUtils.PointTreasureMap val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (LuaWorldMapUtils.PointTreasureMap)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new LuaWorldMapUtils.PointTreasureMap();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                if (Utils.LoadField(L, index, "pointCommon")) {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "point")) {
                    Get(L, oldTop + 1, out val.point);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "prefab")) {
                    Get(L, oldTop + 1, out val.prefab);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "objName")) {
                    Get(L, oldTop + 1, out val.objName);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "isInMission")) {
                    Get(L, oldTop + 1, out val.isInMission);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "TipType")) {
                    Get(L, oldTop + 1, out val.TipType);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "TipArgs")) {
                    Get(L, oldTop + 1, out val.TipArgs);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "TipTime")) {
                    Get(L, oldTop + 1, out val.TipTime);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else {
                val = (LuaWorldMapUtils.PointTreasureMap)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointTreasureMap))(L, index, null);
            }
        }

        public void Get(IntPtr L, int index, out LuaWorldMapUtils.PointIslandRes val) {
            LuaTypes type = LuaDLL.Lua.lua_type(L, index);
            if (type == LuaTypes.LUA_TUSERDATA) {
                val = (LuaWorldMapUtils.PointIslandRes)FastGetCSObj(L, index);
            } else if (type == LuaTypes.LUA_TTABLE) {
                val = new LuaWorldMapUtils.PointIslandRes();
                int oldTop = LuaDLL.Lua.lua_gettop(L);
                if (Utils.LoadField(L, index, "pointCommon")) {
                    Get(L, oldTop + 1, out val.pointCommon);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "stype")) {
                    Get(L, oldTop + 1, out val.stype);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "si")) {
                    Get(L, oldTop + 1, out val.si);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "group")) {
                    Get(L, oldTop + 1, out val.group);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "prefab")) {
                    Get(L, oldTop + 1, out val.prefab);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "viewKey")) {
                    Get(L, oldTop + 1, out val.viewKey);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "mapIslandID")) {
                    Get(L, oldTop + 1, out val.mapIslandID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "assertID")) {
                    Get(L, oldTop + 1, out val.assertID);
                }
                LuaDLL.Lua.lua_pop(L, 1);
                if (Utils.LoadField(L, index, "objName")) {
                    Get(L, oldTop + 1, out val.objName);
                }
                LuaDLL.Lua.lua_pop(L, 1);
            } else {
                val = (LuaWorldMapUtils.PointIslandRes)objectCasters.GetCaster(typeof(LuaWorldMapUtils.PointIslandRes))(L, index, null);
            }
        }
    }
}
