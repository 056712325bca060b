-- The game's Lua side answering the minimap's view request (LuaUpdateMiniMapView): the points round the view
-- (an enemy's resource point, a monster, a rival's city and the player's own city), then the end of the list.
local M = {}

-- Where the last view asked for was (x * 10000 + y).
M.view = nil

local function point(tile, pos, pointType, owner, level, name, headIcon)
    CS.MiniMapUtils.UpdateMiniMapPointInfo({ tileKey = tile, pos = pos, pointType = pointType, owner = owner,
        level = level, type = 1, name = name, headIcon = headIcon }, "UpdateOceanPoint")
end

function M.Answer(x, y)
    local tile = CS.WorldMapConfig.PosToViewTile(x * 10000 + y)
    point(tile, (x + 2) * 10000 + y, SA_PositionState.Resource, SA_WorldPointOwner.Enemy, 5, "")
    point(tile, x * 10000 + y + 4, SA_PositionState.Monster, SA_WorldPointOwner.Unoccupied, 12, "")
    point(tile, (x - 3) * 10000 + y + 1, SA_PositionState.City, SA_WorldPointOwner.Enemy, 20, "Rival")
    point(tile, CS.RoleMgr.CurrentRole.pos, SA_PositionState.City, SA_WorldPointOwner.Mine, 25, "Captain", "2")
    CS.MiniMapUtils.UpdateOceanPointsEnd(tile)
    M.view = x * 10000 + y
    return tile
end

return M
