-- An alliance's territory as the game's Lua side hands it to BaseMapUtils: the tiles within r of its centre
-- (in map coordinates), and for each tile on the rim the sides that face a tile outside ("x+" faces the tile
-- at x + 1, "y-" the one at y - 1, ...).
local M = {}

function M.Edges(cx, cy, r)
    local function inside(x, y) return math.abs(x - cx) <= r and math.abs(y - cy) <= r end
    local edges = {}
    for x = cx - r, cx + r do
        for y = cy - r, cy + r do
            local types = {}
            if not inside(x + 1, y) then types[#types + 1] = "x+" end
            if not inside(x, y + 1) then types[#types + 1] = "y+" end
            if not inside(x - 1, y) then types[#types + 1] = "x-" end
            if not inside(x, y - 1) then types[#types + 1] = "y-" end
            if #types > 0 then edges[#edges + 1] = { pos = x * 10000 + y, edgeTypes = types } end
        end
    end
    return edges
end

-- One territory record (XLuaStruct.MapTerritoryData) of the alliance unionID, in its colour (hex).
function M.Data(cx, cy, r, unionID, color, isBuildDone)
    return { centerPos = cx * 10000 + cy, unionID = unionID, isUnionArea = true, isSelf = true, isActive = true,
        color = color, isBuildDone = isBuildDone, ubType = 1, isSelect = false, unionIcon = 0, edges = M.Edges(cx, cy, r) }
end

return M
