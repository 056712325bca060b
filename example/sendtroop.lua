-- The home city's send-troop formation and shipyard, run by the example after the start: the
-- player's city arrives from the map, the send-troop screen puts a flagship on its mount and
-- 400 destroyers fly into their formation (C# tells OnPrepareInSendTroop), then the shipyard
-- launches a gunboat that sails to its matrix (C# tells CS_OnShipyardSoldierPrepair).
CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

ShipyardMgrNew = { OnCityReSet = function(self) print("shipyard manager: city reset") end }
function LuaGetMarchMainShipPrefabName(id, isMonster, isDefend, isMaxStar, isSpec) return "MarchMainShip_1" end

-- The city's building grid and its headquarters (5 x 5 at tile 18, 18), as the login sends them.
local M = CS.CityBuildingMgr.getInstance()
local tiles = CS.UnityEngine.Object.Instantiate(CS.TerrainManager.getInstance():GetCityRelatedPrefabByName("CityTiles"))
M.m_allTileParent = tiles
M.m_allTile:Clear()
for i = 0, tiles.transform.childCount - 1 do M.m_allTile:Add(tiles.transform:GetChild(i).gameObject) end
M:InitBuildingInfo(table.concat({ 1015, 5, 5, 1 }, "\1"), false)
M:OnBuildingChanged(table.concat({ 1, 1015005, 18, 18, 0, 0 }, "\1"))

-- The player's own city (player 1001 of main.lua) at cell (10, 30).
local pos = 100030
local tile = CS.WorldMapConfig.PosToViewTile(pos)
CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(pos), true)
CS.UnityEngine.EngineLoop.Step()
local U = CS.LuaWorldMapUtils.WorldMapUtils
U.ParseCityPointInfo(CS.LuaWorldMapUtils.PointCity("City", tile, pos, 1001, "Captain", 0, "", "", CS.InvokeLua.Instance:GetLuaConst("SA_WorldPointOwner.Mine"), 0,
    1001, 0, 5, 0, "{}", 1, 0, 0, table.concat({ tile, pos, 1001, 1015, 10, 10 }, "\2"), "1", 0, 0, 5, 0, 0, 0, 0, 1, "", "", 0,
    CS.MainShipEquData(0, 0, 0, 0), false, 0, 0, -1, 0, {}), "UpdateOceanPoint")
U.UpdateOceanPointsEnd(tile)
for i = 1, 3 do CS.UnityEngine.EngineLoop.Step() end

local city = CS.WorldMapMgr.getInstance().utilsMyCity
local troop = city.citySendTroop
troop:SetParentActive(true)
troop:SetMainShipByPos(0, 1001, CS.MainShipEquData(0, 0, 0, 0))
print("flagship on mount 0: " .. troop.MainShipPos[0]:GetComponent(typeof(CS.SendMainShip)).assestID)
troop:AddGroupSoldier(4002001, 400, 0)

local yard = city.cityShipyard
yard.gameObject:SetActive(true)
yard:ResetMatrix()
yard:SetMatrix(4003001, 400)
yard:SetMatrixDisplay()
yard:SoldierProduced(4003001, 1)

-- The gunboat shows, drops into the water and sails to its matrix (about five seconds).
for i = 1, 150 do CS.UnityEngine.EngineLoop.Step() end
print("gunboat matrix: " .. yard.matrixTroop[2].m_logicCount)
