-- The player's own city (player 1001 of main.lua) brought onto the map at cell (10, 30), as the login sends it: the
-- home city's building grid and its headquarters (5 x 5 at tile 18, 18), then the city point. Enter returns the
-- map's UtilsMyCity.
local M = { pos = 100030 }

function M.Enter()
    ShipyardMgrNew = ShipyardMgrNew or { OnCityReSet = function(self) end }
    local B = CS.CityBuildingMgr.getInstance()
    local tiles = CS.UnityEngine.Object.Instantiate(CS.TerrainManager.getInstance():GetCityRelatedPrefabByName("CityTiles"))
    B.m_allTileParent = tiles
    B.m_allTile:Clear()
    for i = 0, tiles.transform.childCount - 1 do B.m_allTile:Add(tiles.transform:GetChild(i).gameObject) end
    B:InitBuildingInfo(table.concat({ 1015, 5, 5, 1 }, "\1"), false)
    B:OnBuildingChanged(table.concat({ 1, 1015005, 18, 18, 0, 0 }, "\1"))

    local tile = CS.WorldMapConfig.PosToViewTile(M.pos)
    CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(M.pos), true)
    CS.UnityEngine.EngineLoop.Step()
    local U = CS.LuaWorldMapUtils.WorldMapUtils
    U.ParseCityPointInfo(CS.LuaWorldMapUtils.PointCity("City", tile, M.pos, 1001, "Captain", 0, "", "", CS.InvokeLua.Instance:GetLuaConst("SA_WorldPointOwner.Mine"), 0,
        1001, 0, 5, 0, "{}", 1, 0, 0, table.concat({ tile, M.pos, 1001, 1015, 10, 10 }, "\2"), "1", 0, 0, 5, 0, 0, 0, 0, 1, "", "", 0,
        CS.MainShipEquData(0, 0, 0, 0), false, 0, 0, -1, 0, {}), "UpdateOceanPoint")
    U.UpdateOceanPointsEnd(tile)
    for i = 1, 3 do CS.UnityEngine.EngineLoop.Step() end
    return CS.WorldMapMgr.getInstance().utilsMyCity
end

return M
