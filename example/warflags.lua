-- War icons from Lua: forts and cities in a strategy war (their records' strategySide: SA_Proto's attacker 5,
-- defender 6, third side 7) show the war icon of their side (the defender's friendly, the attacker's enemy, the third
-- side's its own) at their flag point, whose height follows the camera's. A fort's change of side moves its icon, and
-- side 0 takes it away (a city takes its side as it is added). The alliance buildings, bosses, towers and monsters
-- carry their flag point too and show their icon there when it is asked for (ShowIconWarEnemy / ShowIconWarThird, which
-- their flag updates call for the attacker and the third side). A test may set WARFLAGS_STEPWISE before running the
-- file, then call the steps itself.

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

local U = CS.LuaWorldMapUtils.WorldMapUtils
local P = CS.LuaWorldMapUtils
local Side = SA_Proto
local mgr = CS.WorldMapMgr.getInstance()

local function frames(n)
    for i = 1, n do CS.UnityEngine.EngineLoop.Step() end
end

local function cell(x, y)
    local pos = x * 10000 + y
    return CS.WorldMapConfig.PosToViewTile(pos), pos
end

local function Fort(p, side)
    return P.PointFort('Fort', p.tile, p.pos, 0, 'Fort', 0, '', 3, 0, side, 1, 0, 0, 0, 0, 0)
end

local function City(p, side)
    return P.PointCity('City', p.tile, p.pos, p.player, 'Rival', 0, '', '', 3, 0, 1001, 0, 5, side, '', 1, 0, 0,
        table.concat({ p.tile, p.pos, p.player }, "\2"), '1', 0, 0, 5, 0, 0, 0, 0, 1, '', '', 0,
        CS.MainShipEquData(0, 0, 0, 0), false, 0, 0, -1, 0, {})
end

-- Forts and cities at each side; changed, the first fort goes over to the defender and the last to no side.
WarPoints = {
    { kind = 'Fort', x = 14, y = 30, parse = 'ParseFortPointInfo', record = Fort, side = Side.STRATEGY_SIDE_ATTACKER, newSide = Side.STRATEGY_SIDE_DEFENDER },
    { kind = 'Fort', x = 16, y = 30, parse = 'ParseFortPointInfo', record = Fort, side = Side.STRATEGY_SIDE_DEFENDER },
    { kind = 'Fort', x = 18, y = 30, parse = 'ParseFortPointInfo', record = Fort, side = Side.STRATEGY_SIDE_THRID, newSide = 0 },
    { kind = 'City', x = 12, y = 36, parse = 'ParseCityPointInfo', record = City, player = 91001, side = Side.STRATEGY_SIDE_ATTACKER },
    { kind = 'City', x = 16, y = 36, parse = 'ParseCityPointInfo', record = City, player = 91002, side = Side.STRATEGY_SIDE_DEFENDER },
    { kind = 'City', x = 20, y = 36, parse = 'ParseCityPointInfo', record = City, player = 91003, side = Side.STRATEGY_SIDE_THRID },
}

-- The other kinds that show war icons, each added from its record; ShowIcons asks each for the icon of its side.
OtherPoints = {
    { kind = 'AllianceRes', x = 22, y = 30, parse = 'ParseAllianceResPointInfo', record = function(p)
        return P.PointAllianceRes('AllianceRes', p.tile, p.pos, 0, 'Mine', 0, '', 3, 0, '', '', 1, 'Mine', '2', SA_UnionBuild.BuildState_Done, 0, 0, 1, 0, 0)
    end },
    { kind = 'AllianceFortress', x = 24, y = 30, parse = 'ParseAllianceFortressPointInfo', record = function(p)
        return P.PointAllianceFortress('AllianceFortress', p.tile, p.pos, 0, 'Fort', 0, '', 3, 0, '', '', 1, 'Keep', '2', SA_UnionBuild.BuildState_Done, 0, 0, 0, 1, false)
    end, third = true },
    { kind = 'AllianceFlag', x = 26, y = 30, parse = 'ParseAllianceFlagPointInfo', record = function(p)
        return P.PointAllianceFlag('AllianceFlag', p.tile, p.pos, 0, 'Flag', 7, '', 3, 0, '', '', 1, 'Flag', '1', 1, 0, 0, 0, 0, true, 0, false)
    end },
    { kind = 'AllianceTurret', x = 28, y = 30, parse = 'ParseAllianceTurretPointInfo', record = function(p)
        return P.PointAllianceTurret('AllianceTurret', p.tile, p.pos, 0, 'Turret', 0, '', 3, 0, '', '', 1, 'Gun', '2', SA_UnionBuild.BuildState_Done, 0, 0, 0)
    end, third = true },
    { kind = 'AllianceEliteBoss', x = 22, y = 32, parse = 'ParseAllianceEliteBossPointInfo', record = function(p)
        return P.PointAllianceEliteBoss('AllianceEliteBoss', p.tile, p.pos, 0, 'Elite', 0, '', 3, 0, 5, Side.STRATEGY_SIDE_ATTACKER, 1, 0,
            '', '', 0, { 100, 100, 100, 100, 0 }, 0, '', { 1000, 1000 })
    end },
    { kind = 'BTower', x = 24, y = 32, parse = 'ParseBTowerPointInfo', record = function(p)
        return P.PointBTower('BTower', p.tile, p.pos, 0, 'Bombard', 0, '', 3, 0, '', '', 'BTowerView', 0, '0', 0, 0, 0)
    end, third = true },
    { kind = 'GveBoss', x = 26, y = 32, parse = 'ParseGveBossPointInfo', record = function(p)
        return P.PointGveBoss('GveBoss', p.tile, p.pos, 0, 'Leviathan', 0, '', 3, 0, '', '', 1)
    end },
    { kind = 'Monster', x = 28, y = 32, parse = 'ParseMonsterPointInfo', record = function(p)
        return P.PointMonster('Monster', p.tile, p.pos, 0, 'Pirates', 0, '', 3, 0, 1, Side.STRATEGY_SIDE_THRID, 0, 0, '', '', 0, {}, 0)
    end, third = true },
}

for _, list in ipairs({ WarPoints, OtherPoints }) do
    for _, p in ipairs(list) do p.tile, p.pos = cell(p.x, p.y) end
end

-- The scene object of a point, or nil.
function WarPointObject(p) return mgr:GetMapObject(p.tile, p.pos) end

-- The war icon a point shows ("friendly", "enemy", "third" or "none"), by the manager's icon lists.
function IconOf(point)
    if mgr.m_allIconWarPointFriendly:Contains(point) then return "friendly" end
    if mgr.m_allIconWarPointEnemy:Contains(point) then return "enemy" end
    if mgr.m_allIconWarThird:Contains(point) then return "third" end
    return "none"
end

-- Where a point's war icon stands: its flag point (its height over the point and its spot on the screen).
function IconSpot(point)
    local spot = CS.UnityEngine.Camera.main:WorldToViewportPoint(point.mapFlagPoint.position)
    return string.format("at height %.2f, screen (%.2f, %.2f)", point.mapFlagPoint.localPosition.y, spot.x, spot.y)
end

-- Prints the icon each point shows, once the manager has set the war icons' flag points to the camera's height.
local function Report(when, list)
    mgr:UpdateIconWarPos()
    for _, p in ipairs(list) do
        local obj = WarPointObject(p)
        if obj == nil then
            print(when .. ": " .. p.kind .. " at " .. p.pos .. ": no object")
        else
            local point = obj:GetComponent(typeof(CS.ForDemoFakeBase))
            local icon = IconOf(point)
            print(when .. ": " .. p.kind .. " at " .. p.pos .. ": " .. (icon == "none" and "no war icon" or (icon .. " icon " .. IconSpot(point))))
        end
    end
end

function AddWarPoints()
    for _, p in ipairs(WarPoints) do U[p.parse](p.record(p, p.side), 'OnOceanPointAdded') end
    frames(3)
end

function ChangeWarPoints()
    for _, p in ipairs(WarPoints) do U[p.parse](p.record(p, p.newSide or p.side), 'OnOceanPointChanged') end
    frames(3)
end

function AddOtherPoints()
    for _, p in ipairs(OtherPoints) do U[p.parse](p.record(p), 'OnOceanPointAdded') end
    frames(3)
end

-- Each of the other points is asked for the icon of its side: the third side's or the attacker's (an enemy icon).
function ShowIcons()
    for _, p in ipairs(OtherPoints) do
        local point = WarPointObject(p):GetComponent(typeof(CS.ForDemoFakeBase))
        if p.third then point:ShowIconWarThird() else point:ShowIconWarEnemy("Monster") end
    end
    frames(3)
end

function DeleteAll()
    for _, list in ipairs({ WarPoints, OtherPoints }) do
        for _, p in ipairs(list) do U.OnOceanPointDeleted(p.kind, p.tile, p.pos, 0) end
    end
    frames(3)
end

function ReportWar(when) Report(when, WarPoints) end
function ReportOthers(when) Report(when, OtherPoints) end

if not WARFLAGS_STEPWISE then
    AddWarPoints()
    ReportWar("added")
    -- Seen from the map's height the flag points stand lower.
    CS.CameraUtils.Instance:ZoomToDis(CS.CameraLODConst.m_defaultMapDis, nil, 0.5, 0.5, 0)
    frames(30)
    ReportWar("on the map")
    ChangeWarPoints()
    ReportWar("changed")
    AddOtherPoints()
    ShowIcons()
    ReportOthers("asked")
    DeleteAll()
    local left = {}
    for _, icons in ipairs({ mgr.m_allIconWarPointFriendly, mgr.m_allIconWarPointEnemy, mgr.m_allIconWarThird }) do
        for i = 0, icons.Count - 1 do left[#left + 1] = icons[i].name end
    end
    print("deleted: war icons left: " .. (#left > 0 and table.concat(left, ", ") or "none"))
end
