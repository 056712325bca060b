-- The overlay, moving-NPC and city jobs from Lua: a merchant route round the map's reef (its tile list comes back
-- through LuaSetMovingTileList), an NPC ship sailing it on server time, the ship's tip reporting its screen
-- position (LuaUpdateTipPosView) each frame as the ship and the camera move, a rival's city whose buildings
-- are placed from the lists Lua sends (the short one with the point, the full one when the city asks), the
-- player's own city, which takes the home city's buildings onto the map, and a dark sea round it.

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

local SEP = "\u{2}"

function LuaSetMovingTileList(pathID, list)
    local cells = {}
    for cell in string.gmatch(list, "[^" .. SEP .. "]+") do cells[#cells + 1] = cell end
    print("path " .. pathID .. " tiles: " .. table.concat(cells, " "))
end

tips = {}
function LuaUpdateTipPosView(key1, key2, vx, vy, scale, args, dbID)
    tips[#tips + 1] = { key1 = key1, key2 = key2, vx = vx, vy = vy }
end

local function vec(v)
    return string.format("(%.3f, %.3f, %.3f)", v.x, v.y, v.z)
end

local function frames(n)
    for i = 1, n do CS.UnityEngine.EngineLoop.Step() end
end

-- Path 3 from cell (10, 20) to cell (30, 20): the reef along x = 20 is sailed round.
local npc = CS.NPCMgr.getInstance()
npc:GetMovingTileList(3, 100020, 300020)

-- Ship 7 takes 10 s each way, starting now.
npc:AddNPC(3, 7, 100020, 300020, CS.GameUtils.ServerTimeMSec, "NPCShip", 10000)
npc:OnAddNPCEnd()
local ship = npc:GetNPCObject(3, 7)
frames(60)
print("ship after 2 s: " .. vec(ship.transform.position))

-- The ship's tip: each frame its place on the screen goes to Lua.
npc:OnWorldNPCTipChanged(3, 7, 1, "Attack", "", 0)
frames(1)
local t = tips[#tips]
print(string.format("tip %s %s at %.3f, %.3f", t.key1, t.key2, t.vx, t.vy))
CS.CameraUtils.Instance:MoveToPosition(CS.UnityEngine.Vector2(20, 20), false)
frames(30)
t = tips[#tips]
print(string.format("after the camera moved: tip at %.3f, %.3f (%d reports)", t.vx, t.vy, #tips))

-- Ship 8 sails the same route with a 4 s mission countdown: a map bar (UIMap) floats over it (the camera looks at
-- the route's start again, so the bar is in view).
CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(100020), true)
npc:AddNPC(3, 8, 100020, 300020, CS.GameUtils.ServerTimeMSec, "NPCShip", 10000)
npc:OnWorldNPCTipChanged(3, 8, 1, "ProgressBar", table.concat({ 1, 0, 0 }, "\2"), CS.GameUtils.ServerTimeMSec + 4000)
frames(60)
local ship8 = npc:GetNPCObject(3, 8)
local bar = ship8:GetComponent(typeof(CS.TipPos)).ui_MapUI:GetComponent(typeof(CS.UIMap))
print("ship 8 at " .. vec(ship8.transform.position) .. ", its bar at " .. vec(bar.transform.position) .. ", " .. bar.PBText.text .. " left")
frames(90)
print("after its end the bar shows: " .. tostring(bar.ProgressBar.activeSelf))

-- A bombard tower at cell (12, 25): its place on the screen goes to Lua (LuaSetPosView) whenever the camera moves.
function LuaSetPosView(key, pos, vx, vy, args) print(string.format("view %s %d at %.3f, %.3f", key, pos, vx, vy)) end
local towerPos = 120025
local towerTile = CS.WorldMapConfig.PosToViewTile(towerPos)
CS.LuaWorldMapUtils.WorldMapUtils.ParseBTowerPointInfo(CS.LuaWorldMapUtils.PointBTower('BTower', towerTile, towerPos, 0,
    'Tower', 0, '', 1, 0, '', '', 'BTowerView', 0, '0', 0, 0, 0), 'UpdateOceanPoint')
CS.LuaWorldMapUtils.WorldMapUtils.UpdateOceanPointsEnd(towerTile)
frames(2)

-- A rival's city at cell (15, 25): the building sizes (main id, tiles wide, tiles high, built), then the point
-- with its short building list (the headquarters and a cash building, at map detail).
local SEP1, SEP2 = "\1", "\2"
CS.CityBuildingMgr.getInstance():InitBuildingInfo(table.concat({ 1015, 5, 5, 1, 1001, 3, 3, 1 }, SEP1), false)
local pos = 150025
local tile = CS.WorldMapConfig.PosToViewTile(pos)
-- The camera looks at the city's cell.
CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(pos), true)
frames(1)
local simple = table.concat({ tile, pos, 90001, 1015, 10, 10, 1001, 20, 10 }, SEP2)
local U = CS.LuaWorldMapUtils.WorldMapUtils
U.ParseCityPointInfo(CS.LuaWorldMapUtils.PointCity('City', tile, pos, 90001, 'Rival', 0, '', '', 3, 0,
    1001, 0, 5, 0, '{}', 1, 0, 0, simple, '1', 0, 0, 5, 0, 0, 0, 0, 1, '', '', 0,
    CS.MainShipEquData(0, 0, 0, 0), false, 0, 0, -1, 0, {}), 'UpdateOceanPoint')
U.UpdateOceanPointsEnd(tile)
frames(2)

local mgr = CS.WorldMapMgr.getInstance()
local city = mgr:FindPointObject(mgr.mapInfo:get_Item(tile):get_Item(pos).gameObjectName)
local function printBuildings(when)
    local node = city.transform:Find("CityBuildings")
    print(when .. ": " .. node.childCount .. " buildings")
    for i = 0, node.childCount - 1 do
        local b = node:GetChild(i)
        local c = b:GetComponent(typeof(CS.CityTileComponent))
        print(string.format("  %d at tile (%d, %d): %s", c.m_assetID, c.m_tileX, c.m_tileY, vec(b.position)))
    end
end
printBuildings("the city at map detail")

-- The camera is near enough: the city asked for its full building list (GetPlayerCityDetail), and Lua answers.
print("asked for: " .. string.gsub(received.GetPlayerCityDetail, SEP1, "|"))
CS.MapDetailMgr.Instance:OnPlayerCityDetail(90001, table.concat({ tile, pos, 90001, 1015, 10, 10, 1001, 20, 10, 1001, 20, 20 }, SEP1))
frames(1)
printBuildings("the city at full detail")

-- The player's own city: the home city's buildings (the city's tiles, a cash building and the headquarters) are
-- taken onto the map around the player's city point at cell (10, 30), laid out as at home.
ShipyardMgrNew = { OnCityReSet = function(self) print("Lua: the own city was set up again") end }
local M = CS.CityBuildingMgr.getInstance()
local cityTiles = CS.UnityEngine.Object.Instantiate(CS.TerrainManager.getInstance():GetCityRelatedPrefabByName('CityTiles'))
M.m_allTileParent = cityTiles
M.m_allTile:Clear()
for i = 0, cityTiles.transform.childCount - 1 do M.m_allTile:Add(cityTiles.transform:GetChild(i).gameObject) end
M:InitBuildingInfo(table.concat({ 1001, 3, 3, 1, 1015, 5, 5, 1 }, SEP1), true)
M:InitAllTileMap(CS.UnityEngine.Vector3.zero)
M:OnBuildingChanged(table.concat({ 11, 1001001, 5, 5, 0, 0, 13, 1015005, 20, 20, 0, 0 }, SEP1))
local myPos = 100030
local myTile = CS.WorldMapConfig.PosToViewTile(myPos)
CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(myPos), true)
frames(1)
local mine = CS.InvokeLua.Instance:GetLuaConst('SA_WorldPointOwner.Mine')
U.ParseCityPointInfo(CS.LuaWorldMapUtils.PointCity('City', myTile, myPos, 1001, 'Captain', 0, '', '', mine, 0,
    1001, 0, 5, 0, '{}', 1, 0, 0, table.concat({ myTile, myPos, 1001 }, SEP2), '1', 0, 0, 5, 0, 0, 0, 0, 1, '', '', 0,
    CS.MainShipEquData(0, 0, 0, 0), false, 0, 0, -1, 0, {}), 'UpdateOceanPoint')
U.UpdateOceanPointsEnd(myTile)
frames(2)
city = mgr.utilsMyCity.myCity
print("own city at " .. vec(city.transform.position) .. ", Lua told: " .. tostring(received.MapCityLoadEnd ~= nil))
printBuildings("the own city")

-- A dark sea round the own city (corner cells two steps off each way): the camera sees it, and it turns the sea's
-- DARKSEA keyword on.
U.AddDarkSea(myPos, { 80028, 120028, 120032, 80032 }, 1, 1)
frames(1)
print("dark sea: keyword DARKSEA " .. tostring(CS.UnityEngine.Shader.IsKeywordEnabled("DARKSEA")))
