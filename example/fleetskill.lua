-- The older battle system's boat types and skill (BattleObjCreatorMap), run by the example after
-- the start: at an alliance boss point staged by the older creator, destroyers (soldier type
-- 4001xxx), submarines (4002xxx) and carriers (4004xxx) attack the point's gunboats (4003xxx) and its
-- octopus troop (4005xxx, whose flagship is the octopus). Each type fires what its shooter fires: missiles,
-- torpedoes, planes that drop plane shells on their target, shells. Then the attackers' flagship
-- casts its skill: bombers take off from its halo and fly out toward the defenders.
local W = CS.LuaWorldMapUtils.WorldMapUtils

skill = { id = 12, tile = 10001, pos = 170025, fired = {}, landed = {}, bombers = {} }

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

-- What each shooter fires, by pool name.
local shots = { "missile", "torpedo", "spine_aircraftplane_battle", "planeshell", "shell" }
for _, name in ipairs(shots) do
    skill.fired[name] = 0
    skill.landed[name] = 0
end

-- Each frame: a shot newly out of the pool is fired; one whose hit or miss burst goes off landed.
local seen = {}
local function watchShots()
    local now = {}
    local out = CS.PoolManager.GetObjects()
    for i = 0, out.Count - 1 do
        local shot = out[i]
        if skill.fired[shot.name] and not shot:Equals(nil) then
            local id = shot:GetInstanceID()
            local s = seen[id]
            if not s then
                s = {}
                skill.fired[shot.name] = skill.fired[shot.name] + 1
            end
            now[id] = s
            for j = 0, shot.transform.childCount - 1 do
                local burst = shot.transform:GetChild(j)
                local ps = burst:GetComponent(typeof(CS.UnityEngine.ParticleSystem))
                if not s.landed and ps and ps.isPlaying and burst.name ~= "FVShellTrail(Clone)" then
                    s.landed = true
                    skill.landed[shot.name] = skill.landed[shot.name] + 1
                end
            end
        end
    end
    seen = now
end

local function frames(n)
    for i = 1, n do
        CS.UnityEngine.EngineLoop.Step()
        watchShots()
    end
end

-- One troop report: a fleet of power 900 (nine boats) of the soldier type on slot pos of its side,
-- out of 1000 HP, level maxLevel; a side's first troop also names its flagship's boat type (1-based).
local function troop(id, soldierType, pos, isAttacker, maxLevel, flagship, name)
    skill.creator:MapBattleCreateBoat(id, soldierType, pos, 1000, 1000, isAttacker and 1 or 0, 0, true, true, name, 0, "1",
        id, 0, 900, flagship, 0, 0, maxLevel, 1, 0, 0)
end

W.ParseAllianceBossPointInfo(CS.LuaWorldMapUtils.PointAllianceBoss("AllianceBoss", skill.tile, skill.pos,
    0, "Kraken", 0, "", 3, skill.id, "", "AllianceBossFleet", 100, 5), "UpdateOceanPoint")
W.UpdateOceanPointsEnd(skill.tile)
frames(1)
skill.creator = CS.WorldMapMgr.getInstance():FindeMapBattleByBattleID(skill.id)

skill.creator:StartMapBattleRefresh()
troop(301, 4001001, 0, true, 1, 1, "Destroyers")
troop(302, 4002005, 1, true, 5, 1, "Submarines")
troop(303, 4004010, 3, true, 10, 1, "Carriers")
troop(401, 4005001, 0, false, 1, 5, "Kraken")
troop(402, 4003003, 2, false, 3, 5, "Gunboats")
skill.creator:EndMapBattleRefresh()
print("fleets in: destroyers, submarines, carriers against the octopus and gunboats")

-- The fleets sail in (about 8 s) and fight for 20 s in all.
frames(1200)
for _, name in ipairs(shots) do
    print(string.format("%s: fired %d, landed %d", name, skill.fired[name], skill.landed[name]))
end

-- The attackers' flagship casts its skill at the defenders' flagship: its bombers take off from its
-- halo and fly out over the defenders' flagship (the distance to it is noted every 10 frames).
local halo = skill.creator.AtkHalos[0].transform
local target = skill.creator.DefHalos[0].transform
CS.WorldMapMgr.getInstance():MapBattleCastSkill(skill.id, 1, 0, 0, 1, 100)
for i = 1, 8 do
    frames(10)
    local group = halo:Find("BomberGroup")
    if group then
        skill.bombers[i] = CS.UnityEngine.Vector3.Distance(group.position, target.position)
        print(string.format("bombers %.2f from the defenders' flagship", skill.bombers[i]))
    end
end
