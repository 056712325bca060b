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

-- The player's alliance's buildings round the view, each with its state (a flag being built, a burning depot, a
-- turret whose builder is away, a dock being built), and a swirl of type 1; then the end of the list.
function M.AllianceAnswer(x, y)
    local tile = CS.WorldMapConfig.PosToViewTile(x * 10000 + y)
    local S, F = SA_MiniMapABuildShowState, SA_WorldPointOwner.Friendly
    local function building(pos, pointType, state)
        CS.MiniMapUtils.UpdateMiniMapPointInfo({ tileKey = tile, pos = pos, pointType = pointType, owner = F, state = state,
            level = 1, icon = 506304005, name = "" }, "UpdateOceanPoint")
    end
    building((x + 1) * 10000 + y - 2, SA_PositionState.AllianceFlag, S.Build)
    building((x - 1) * 10000 + y - 3, SA_PositionState.AllianceDepot, S.Burn)
    building((x + 3) * 10000 + y + 3, SA_PositionState.AllianceTurret, S.Noactive)
    building((x - 2) * 10000 + y - 1, SA_PositionState.AllianceDock, S.Build)
    point(tile, (x + 4) * 10000 + y - 4, SA_PositionState.Swirl, SA_WorldPointOwner.Unoccupied, 1, "")
    CS.MiniMapUtils.UpdateOceanPointsEnd(tile)
    return tile
end

-- The event and alliance points round the view, each given its own icon: an alliance's resource point, its
-- fortress, a war point of the alliance war and an air drop (of the blue camp), an elite boss, the hydra's small
-- and big depots, a resource monster, the pumpkin and thanksgiving monsters, a relic guardian and a locked relic
-- centre; then the end of the list.
function M.EventAnswer(x, y)
    local tile = CS.WorldMapConfig.PosToViewTile(x * 10000 + y)
    local P, O = SA_PositionState, SA_WorldPointOwner
    local function event(dx, dy, pointType, owner, t)
        t.tileKey, t.pos, t.pointType, t.owner, t.name = tile, (x + dx) * 10000 + y + dy, pointType, owner, ""
        t.level, t.unionName = t.level or 3, t.unionName or ""
        CS.MiniMapUtils.UpdateMiniMapPointInfo(t, "UpdateOceanPoint")
    end
    event(1, 1, P.AllianceRes, O.Friendly, { type = SA_Asset.Oil, level = 4 })
    event(2, 1, P.AllianceFortress, O.Friendly, { icon = 506304005, unionName = "Allies" })
    event(3, 1, P.AllianceCSWar, SA_AllianceCSWarCamp.Red, { type = 5, icon = 506304005, unionName = "Raiders" })
    event(4, 1, P.AirDrop, SA_AllianceCSWarCamp.Blue, { type = SA_ActNpcType.ANPC_AIR_DROP_STATION })
    event(5, 1, P.AllianceEliteBoss, O.Unoccupied, { type = 2, level = 7 })
    event(1, 2, P.NPCDepotB, O.Unoccupied, { state = 2 })
    event(2, 2, P.NPCDepotM, O.Unoccupied, {})
    event(3, 2, P.ResMonster, O.Unoccupied, { state = 1 })
    event(4, 2, P.PumpkinMonster, O.Unoccupied, {})
    event(5, 2, P.ThanksGivingMonster, O.Unoccupied, {})
    event(1, 5, P.RelicNPC, O.Unoccupied, { level = 9 })
    event(2, 5, P.RelicCenter, O.UnoccupiedLock, { state = SA_RelicMPosState.RELIC_MPOS_LOCK })
    CS.MiniMapUtils.UpdateOceanPointsEnd(tile)
    return tile
end

-- The real minimap's top icons round (x, y): the hydra's hoard, a war point under attack (its name on its bar), and a
-- world boss of type 2 moving north for a minute from (x + 4, y).
function M.TopIcons(x, y)
    local P, now = SA_PositionState, CS.GameUtils.ServerTimeMSec
    CS.MiniMapUtils.SetTopMiniMapIcons({
        { pos = x * 10000 + y, pointType = P.NPCDepotM, owner = SA_WorldPointOwner.Enemy },
        { pos = (x + 2) * 10000 + y, pointType = P.AllianceCSWar, owner = SA_AllianceCSWarCamp.Red, type = 5,
            state = SA_AllianceCSWarPosState.CS_BUILD_FIGHT, name = "Fort" } })
    CS.NewMiniMapMgr.Instance:SetTopMiniMapIcons()
    CS.MiniMapUtils.UpdateTopMiniMapIcons({ pos = (x + 4) * 10000 + y, pointType = P.WorldBoss, type = 2,
        state = SA_WorldBossState.BOSS_IN_NORMAL, srcPos = (x + 4) * 10000 + y, dstPos = (x + 4) * 10000 + y + 20,
        startTime = now, endTime = now + 60000 }, false)
end

return M
