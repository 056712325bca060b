-- The home city's send-troop formation and shipyard, run by the example after the start: the
-- player's city arrives from the map, the send-troop screen puts a flagship on its mount and
-- 400 destroyers fly into their formation (C# tells OnPrepareInSendTroop), then the shipyard
-- launches a gunboat that sails to its matrix (C# tells CS_OnShipyardSoldierPrepair).
CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

ShipyardMgrNew = { OnCityReSet = function(self) print("shipyard manager: city reset") end }
function LuaGetMarchMainShipPrefabName(id, isMonster, isDefend, isMaxStar, isSpec) return "MarchMainShip_1" end

-- The player's own city (player 1001 of main.lua) at cell (10, 30), with its headquarters.
local city = require("owncity").Enter()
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
