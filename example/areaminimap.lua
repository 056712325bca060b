-- The area/tower minimap from the game's Lua side: the map's areas and their border, then the minimap data (the
-- centre tower of area 1 and a tower of area 2, each at the given tile) and the towers' icons.
local M = {}

local function tower(id, pos, level, flag, isLock)
    return { id = id, pos = pos, icon = -1, areaLevel = level, flag = flag or "", isLock = isLock or false, hasChest = false,
        isOccupying = false }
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

-- The select-area phase (state 2) of a new player: the centre area's name, and area 2 around it, locked, with its
-- name and lock.
function M.SelectArea(centrePos, towerPos)
    local mgr = CS.NewMiniMapMgr.Instance
    mgr:PreCreateMinimap()
    CS.MiniMapUtils.SetMiniMapData({ state = 2, selectArea = 0, centerTower = tower(1, centrePos, 3, "Capital"),
        normalTower = { tower(2, towerPos, SA_SelectAreaType.AroundArea, "North", true) } })
end

return M
