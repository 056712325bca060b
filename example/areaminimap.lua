-- The area/tower minimap from the game's Lua side: the map's areas and their border, then the minimap data (the
-- centre tower of area 1 and a tower of area 2, each at the given tile) and the towers' icons.
local M = {}

local function tower(id, pos, level)
    return { id = id, pos = pos, icon = -1, areaLevel = level, flag = "", isLock = false, hasChest = false, isOccupying = false }
end

function M.Show(centrePos, towerPos)
    local mgr = CS.NewMiniMapMgr.Instance
    mgr:PreCreateMinimap()
    mgr:ShowMapBorder()
    CS.MiniMapUtils.SetMiniMapData({ state = 1, selectArea = 0, centerTower = tower(1, centrePos, 3), normalTower = { tower(2, towerPos, 2) } })
    local icons = { { pos = centrePos, type = 4, owner = SA_WorldPointOwner.Friendly }, { pos = towerPos, type = 2, owner = SA_WorldPointOwner.Enemy } }
    CS.MiniMapUtils.CreateAllTowerIcons(icons)
    mgr:CreateAllTowerIcons()
    CS.MiniMapUtils.SetMiniMapTowerIcons(icons)
    mgr:SetMiniMapTowerIcons()
end

return M
