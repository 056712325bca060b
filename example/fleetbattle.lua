-- The older battle system's job (BattleObjCreatorMap and its ShipGroupZoom fleets), run by the
-- example after the start: an alliance boss point whose battle is staged by the older creator; a
-- raiding gunboat fleet and the point's defending fleet sail in from their reinforcement points,
-- turning (each boat's sheet follows its facing), and fire shells at each other on their sheets'
-- attack frame; then the defenders' HP drops to nothing and their boats go down one by one; when
-- the point's battle ends the field is cleared.
local W = CS.LuaWorldMapUtils.WorldMapUtils

fleet = { id = 9, tile = 10001, pos = 170025, facings = {}, shipsLeft = {} }

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

-- The boats' shells, watched each frame: one newly out of the pool is a shot fired (where it
-- starts is noted); its hit or miss burst going off is where it landed: how far it flew, and how
-- far that is from the nearest boat of either fleet; one gone from the pool's list went back. (Shells
-- an earlier scene destroyed stay in the pool's list until the pool starts over: they are skipped.)
fleet.shots = { fired = 0, landed = 0, shortest = 1e9, besideBoat = 0, back = 0 }
local flying = {}

local function nearestBoat(pos)
    local best = 1e9
    for _, side in ipairs({ fleet.creator.AttackPosObj, fleet.creator.DefendPosObj }) do
        local g = side[2] and side[2]:GetComponent(typeof(CS.ShipGroupZoom))
        for i = 0, 8 do
            local ship = g and g.m_ships and g.m_ships[i]
            if ship then best = math.min(best, CS.UnityEngine.Vector3.Distance(ship.transform.position, pos)) end
        end
    end
    return best
end

local function watchShells()
    local now = {}
    local out = CS.PoolManager.GetObjects()
    for i = 0, out.Count - 1 do
        local shell = out[i]
        if shell.name == "shell" and not shell:Equals(nil) then
            local id = shell:GetInstanceID()
            local shot = flying[id]
            if not shot then
                shot = { from = shell.transform.position }
                fleet.shots.fired = fleet.shots.fired + 1
            end
            now[id] = shot
            for j = 0, shell.transform.childCount - 1 do
                local burst = shell.transform:GetChild(j)
                local ps = burst:GetComponent(typeof(CS.UnityEngine.ParticleSystem))
                if not shot.landed and ps and ps.isPlaying and burst.name ~= "FVShellTrail(Clone)" then
                    shot.landed = true
                    fleet.shots.landed = fleet.shots.landed + 1
                    local at = burst.position
                    fleet.shots.shortest = math.min(fleet.shots.shortest, CS.UnityEngine.Vector3.Distance(shot.from, at))
                    if nearestBoat(at) < 0.08 then fleet.shots.besideBoat = fleet.shots.besideBoat + 1 end
                end
            end
        end
    end
    for id in pairs(flying) do
        if not now[id] then fleet.shots.back = fleet.shots.back + 1 end
    end
    flying = now
end

local function frames(n)
    for i = 1, n do
        CS.UnityEngine.EngineLoop.Step()
        if fleet.creator then watchShells() end
    end
end

local function group(isAttacker)
    local slots = isAttacker and fleet.creator.AttackPosObj or fleet.creator.DefendPosObj
    return slots[2]:GetComponent(typeof(CS.ShipGroupZoom))
end

-- One troop report: a gunboat fleet (soldier type 3xxx) of power 900 (nine ships shown) on slot 2 of
-- its side, out of 1000 HP, flagship type 3 (gunboat).
local function troop(id, hp, isAttacker, isNew, name)
    fleet.creator:MapBattleCreateBoat(id, 3001, 2, hp, 1000, isAttacker and 1 or 0, 0, isNew, isNew, name, 0, "1",
        id, 0, 900, 3, 0, 0, 1, 1, 0, 0)
end

function FleetRound(atkHp, defHp, isNew)
    fleet.creator:StartMapBattleRefresh()
    troop(201, atkHp, true, isNew, "Raider")
    troop(202, defHp, false, isNew, "Kraken")
    fleet.creator:EndMapBattleRefresh()
    print(string.format("fleet battle %d round: attacker %d hp, defender %d hp", fleet.id, atkHp, defHp))
end

W.ParseAllianceBossPointInfo(CS.LuaWorldMapUtils.PointAllianceBoss("AllianceBoss", fleet.tile, fleet.pos,
    0, "Kraken", 0, "", 3, fleet.id, "", "AllianceBossFleet", 100, 5), "UpdateOceanPoint")
W.UpdateOceanPointsEnd(fleet.tile)
frames(1)
fleet.creator = CS.WorldMapMgr.getInstance():FindeMapBattleByBattleID(fleet.id)

-- Both fleets come in; the sheet one raider shows is noted each frame while it sails to its slot
-- and turns to face the point.
FleetRound(1000, 1000, true)
-- Each boat of a fleet carries its own shooter, mover and facing picker.
fleet.armed = 0
for i = 0, 8 do
    local ship = group(true).m_ships[i]
    if ship and ship:GetComponent(typeof(CS.UVShootShells)) and ship:GetComponent(typeof(CS.UVMoveComponent))
        and ship:GetComponent(typeof(CS.P_MapMonsterChangeMat)) then
        fleet.armed = fleet.armed + 1
    end
end
local boat = group(true).m_ships[4]
local mover = boat:GetComponent(typeof(CS.UVMoveComponent))
local sheet = boat:GetComponent(typeof(CS.P_MapMonsterChangeMat)).p_Obj:GetComponent(typeof(CS.UnityEngine.MeshRenderer))
for i = 0, 600 do
    if i > 0 then frames(1) end
    local name = sheet.sharedMaterial.name
    if fleet.facings[#fleet.facings] ~= name then
        fleet.facings[#fleet.facings + 1] = name
        print("raider turns: " .. name)
    end
    if i > 0 and mover.m_state == 1 and not mover.IsMoving then
        fleet.sailFrames = i
        print("raider in its slot after " .. i .. " frames")
        break
    end
end

-- The defenders are wiped out: their boats go down as the HP eases to 0.
FleetRound(700, 0, false)
for i = 1, 5 do
    frames(30)
    fleet.shipsLeft[i] = group(false).m_shipNum
    print("defending boats left: " .. fleet.shipsLeft[i])
end

fleet.raidersLeft = group(true).m_shipNum
print("raiding boats left: " .. fleet.raidersLeft)
-- The shells still out land and go back to the pool.
frames(300)
print(string.format("shells fired %d, landed %d (%d beside a boat, the shortest flight %.2f), back in the pool %d",
    fleet.shots.fired, fleet.shots.landed, fleet.shots.besideBoat, fleet.shots.shortest, fleet.shots.back))

-- The point's battle ends: the field is cleared.
W.OnBattleNotify("end", fleet.id, fleet.pos, fleet.tile)
frames(3)
print("fleet battle over")
