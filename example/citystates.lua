-- A rival's city in its states, from Lua: burning (needBurnState 2, the big fire), scouted (scoutState 1), under a
-- shield (status key 3 ends in an hour), on the snow island (skinIndex 7), with its main ship docked (mainShipID 1)
-- and, once the city changes, its level number over the headquarters; then a fort beside it burning under its shield.
CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true
-- The game scene is entered (sounds play: the fire crackles).
CS.GlobalSetting.m_isLuaEnterCity = true

function LuaGetMarchMainShipPrefabName(id, isMonster, isDefend, isMaxStar, isSpec) return "MarchMainShip_1" end

local function frames(n)
    for i = 1, n do CS.UnityEngine.EngineLoop.Step() end
end

local U = CS.LuaWorldMapUtils.WorldMapUtils
local C = CS.InvokeLua.Instance
local pos = 150025
local tile = CS.WorldMapConfig.PosToViewTile(pos)
CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(pos), true)
frames(1)

local status = string.format('{"%d": %d}', C:GetLuaConst("SA_Proto.CITY_STATUS_SHIELD"), math.floor(CS.GameUtils.ServerTimeSec) + 3600)
local function city(level)
    return CS.LuaWorldMapUtils.PointCity('City', tile, pos, 90001, 'Rival', 0, '', '', 3, 0,
        1001, 0, level, 0, status, 1, 0, 0, table.concat({ tile, pos, 90001 }, "\2"), '1', 2, 1, 5, 0, 0, 0, 0, 1, '', '', 1,
        CS.MainShipEquData(0, 0, 0, 0), false, 7, 0, -1, 0, {})
end
U.ParseCityPointInfo(city(5), 'UpdateOceanPoint')
U.UpdateOceanPointsEnd(tile)
frames(2)

local mgr = CS.WorldMapMgr.getInstance()
local obj = mgr:FindPointObject(mgr.mapInfo:get_Item(tile):get_Item(pos).gameObjectName)
local hq = obj:GetComponent(typeof(CS.ForDemoFakeHeadQuaters))
local function shown(name)
    local t = obj.transform:Find(name)
    return t ~= nil and t.gameObject.activeInHierarchy
end
local function report(when)
    print(when .. ": fire " .. tostring(shown("CityFireBig")) .. ", scout " .. tostring(shown("CityScout"))
        .. ", shield " .. tostring(shown("Shield")) .. ", main ship docked " .. tostring(shown("StayShip/Base/Mesh/MarchMainShip_1"))
        .. ", island " .. hq.island.name)
end
report("near")

-- From further away (the map's camera distance) the shield and the scout planes show too, and the fire is the normal one.
CS.CameraUtils.Instance:ZoomToDis(CS.CameraLODConst.m_defaultMapDis, nil, 0.5, 0.5, 0)
frames(30)
report("on the map")
local fire = obj.transform:Find("CityFireBig"):GetComponent(typeof(CS.LodCityFire))
print("fire near/normal/far: " .. tostring(fire.m_fireNear.activeSelf) .. "/" .. tostring(fire.m_fireNormal.activeSelf) .. "/" .. tostring(fire.m_fireFar.activeSelf))

-- The city changes (level 6): its level number shows under the headquarters mesh.
U.ParseCityPointInfo(city(6), 'OnOceanPointChanged')
frames(1)
local anchor = hq.mesh.transform:Find("Resource_Lv_Point")
print("level: " .. anchor:GetChild(0):GetComponent(typeof(CS.MapElementLevelNumber)).m_text.text)

-- A fort at cell (18, 25), added and then changed with a small fire (needBurnState 1); Lua tells the map that its
-- shield ends in an hour: the fort's shield stands over it.
local fortPos = 180025
local fortTile = CS.WorldMapConfig.PosToViewTile(fortPos)
local function fort(burn)
    return CS.LuaWorldMapUtils.PointFort('Fort', fortTile, fortPos, 0, 'Fort', 0, '', 3, 0, 1, 1, 0, 0, 0, burn, 0)
end
U.ParseFortPointInfo(fort(0), 'OnOceanPointAdded')
U.ParseFortPointInfo(fort(1), 'OnOceanPointChanged')
mgr:OnFortShieldEndTimeChanged({ tostring(fortPos), tostring(fortTile), tostring(math.floor(CS.GameUtils.ServerTimeSec) + 3600) })
frames(2)
local fortObj = mgr:FindPointObject(mgr.mapInfo:get_Item(fortTile):get_Item(fortPos).gameObjectName)
local function fortShows(name)
    local t = fortObj.transform:Find(name)
    return t ~= nil and t.gameObject.activeInHierarchy
end
print("fort: fire " .. tostring(fortShows("CityFireSmall")) .. ", shield " .. tostring(fortShows("FortShield")))

-- An Easter city (skinIndex 1) with its headquarters (building 1015, 5 x 5 tiles) teleports in at cell (12, 25): its
-- island wears the Easter skin with its rabbit, its headquarters' model its festival material beside its own, and
-- the teleport-up effect plays there and goes; then it teleports away: the teleport-down effect plays and goes.
CS.CityBuildingMgr.getInstance():InitBuildingInfo(table.concat({ 1015, 5, 5, 1 }, "\1"), false)
local easterPos = 120025
local easterTile = CS.WorldMapConfig.PosToViewTile(easterPos)
U.ParseCityPointInfo(CS.LuaWorldMapUtils.PointCity('City', easterTile, easterPos, 90002, 'Bunny', 0, '', '', 3, 0,
    1001, 0, 5, 0, '', 1, 0, 0, table.concat({ easterTile, easterPos, 90002, 1015, 10, 10 }, "\2"), '1', 0, 0, 5, 0, 0, 0, 0, 1, '', '', 0,
    CS.MainShipEquData(0, 0, 0, 0), false, 1, 0, -1, 0, {}), 'OnOceanPointAdded')
frames(1)
local easter = mgr:FindPointObject(mgr.mapInfo:get_Item(easterTile):get_Item(easterPos).gameObjectName)
local skin = easter:GetComponent(typeof(CS.ForDemoFakeHeadQuaters)).island:GetComponentInChildren(typeof(CS.Easter_EggRabControl))
local function teleports(name) return CS.UnityEngine.Object.FindObjectsOfType(typeof(CS[name])).Length end
print("easter city: skin " .. skin.name .. ", rabbit plays " .. tostring(not skin.m_anim.m_isPlayEnd) .. ", teleporting up " .. teleports("CityTransUp"))
local easterHQ = easter.transform:Find("CityBuildings"):GetChild(0):GetComponent(typeof(CS.CityTileComponent))
print("easter headquarters: " .. easterHQ.m_buildingRes.name .. " wears " .. easterHQ.m_buildingRes.renderer.sharedMaterials[1].name)
frames(70)
print("after 2 s: teleporting up " .. teleports("CityTransUp"))
U.OnOceanPointDeleted('City', easterTile, easterPos, 0)
frames(1)
print("easter city gone: teleporting down " .. teleports("CityTransDown"))
frames(70)
print("after 2 s: teleporting down " .. teleports("CityTransDown"))
