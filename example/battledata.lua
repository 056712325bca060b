-- The battle records the battle scripts send (battle.lua, chapterbattle.lua, battlepoints.lua,
-- citytowers.lua, mainships.lua, monsterships.lua), the rounds at a special point, a main ship's
-- rounds at an alliance boss point, and the main ships' tracks.
local D = CS.LuaBattleDispatcherUtils
local B = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils
local M = {}

-- A buff table: 33 slots, none set.
function M.zeros(n)
    local t = {}
    for i = 1, n do t[i] = 0 end
    return t
end

-- One gunboat group (soldier type 3xxx) of 20 level-1 ships on slot 2, out of 1000 HP; sailIn
-- makes a map battle's attackers sail in from srcPos.
function M.gunboats(troopID, hp, isAttacker, isStart, name, srcPos, owner, sailIn)
    return D.LuaDisplayData(troopID, 3001, hp, 1000, isAttacker, false, isStart, { 1 }, { 20 }, 1,
        M.zeros(33), M.zeros(33), name, 0, srcPos, owner, 2, 0, 0, sailIn, false, 0)
end

-- One carrier group (soldier type 4004xxx) of 2 level-7 carriers on slot 3, out of 1000 HP.
function M.carriers(troopID, hp, isAttacker, isStart, name, srcPos, owner, sailIn)
    return D.LuaDisplayData(troopID, 4004007, hp, 1000, isAttacker, false, isStart, { 7 }, { 2 }, 7,
        M.zeros(33), M.zeros(33), name, 0, srcPos, owner, 3, 0, 0, sailIn, false, 0)
end

-- Slot 2 of one side (or the main ship msID, on slot 4) fires at slot 2 of the target troop.
function M.target(troopID, isAttacker, battleID, targetTroopID, msID, delHp)
    local selfPos = msID and 4 or 2
    return D.LuaMapTargetData(troopID, isAttacker, battleID, selfPos, msID or 0, targetTroopID, { 2 }, { 0 }, { 1.0 }, { delHp or 0 })
end

-- The main ship msID on slot 4 of an attacking troop (a monster's when isMonster), out of 1000 HP,
-- with the given equipment (MainShipEquData) on its front and no transformed (temporary) equipment.
function M.mainShip(troopID, msID, hp, isStart, name, srcPos, owner, equipment, isMonster)
    return D.LuaMainShipDisplayData(troopID, msID, false, 4, hp, 1000, true, isMonster or false, isStart, M.zeros(33), M.zeros(33),
        name, 0, srcPos, owner, 0, 0, false, false, 0, equipment, CS.MainShipEquData(0, 0, 0, 0))
end

-- Runs n frames of the map battle b: what comes out of the pool (beams, planes, shots; a destroyed
-- one no longer) is counted by name as it appears, and both sides' HP (attacker and defender) is
-- read each second.
function M.frames(b, n)
    local seen = {}
    for f = 1, n do
        CS.UnityEngine.EngineLoop.Step()
        local out = CS.PoolManager.GetObjects()
        for i = 0, out.Count - 1 do
            local o = out[i]
            if not o:Equals(nil) and o.activeSelf then
                local id = o:GetInstanceID()
                if not b.flying[id] then
                    b.shots[o.name] = (b.shots[o.name] or 0) + 1
                    -- and by what fired it (a turret, a boss's shot or one of its skills)
                    local shot = o:GetComponent(typeof(CS.FVMotherShipShootObjBase))
                    local from = shot and shot.m_mother and shot.m_mother:GetType().Name
                    if from then b.from[from] = (b.from[from] or 0) + 1 end
                end
                seen[id] = true
            end
        end
        b.flying = seen
        if f % 30 == 0 then
            b.hp[#b.hp + 1] = { atk = b.field.AttackTroopList:get_Item(b.attacker).combat.m_hpDisplay,
                def = b.field.DefendTroop.combat.m_hpDisplay }
        end
    end
end

-- One round at a special point: the raiders' gunboats and both sides' HP; the defender's name
-- (which brings in the point's own defender); then what the point adds (its towers); each side
-- aims at the other; then three seconds of the battle.
function M.round(b, atkHp, defHp, isStart, defend)
    B.StartRefreshMapBattle(b.id)
    B.SetMapBattleBoatsRefresh(M.gunboats(b.attacker, atkHp, true, isStart, "Raider", 130025, b.owner, true), b.id)
    B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(b.id, true, b.attacker, 1000, atkHp))
    B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(b.id, false, 0, 1000, defHp))
    defend(b)
    B.SetMapBattleAttackData(M.target(b.attacker, true, b.id, 0))
    B.SetMapBattleAttackData(M.target(0, false, b.id, b.attacker))
    B.EndRefreshMapBattle(b.id)
    b.field = b.field or CS.WorldMapMgr.getInstance():FindeMapFVBattleByBattleID(b.id)
    b.hp, b.shots, b.flying, b.from = b.hp or {}, b.shots or {}, b.flying or {}, b.from or {}
    M.frames(b, 90)
end

-- The alliance boss point of battle b (its tile, pos, owner and id) on the map, in battle.
function M.bossPoint(b)
    CS.Loading.IsMap = true
    CS.Loading.IsLoading = false
    CS.WorldMapMgr.getInstance().hasEnterGame = true
    local W = CS.LuaWorldMapUtils.WorldMapUtils
    W.ParseAllianceBossPointInfo(CS.LuaWorldMapUtils.PointAllianceBoss("AllianceBoss", b.tile, b.pos,
        0, "Kraken", 0, "", b.owner, b.id, "", "AllianceBoss", 100, 5), "UpdateOceanPoint")
    W.UpdateOceanPointsEnd(b.tile)
end

-- One round of ship s's troop (s.troopID, its main ship s.id, a monster's when s.isMonster)
-- against the gunboats of battle b's alliance boss point: the ship fires at their slot (2), or at
-- each of the slots s.slots names, and casts the skill given at it. Returns the troop.
function M.shipRound(b, s, atkHp, defHp, isStart, skill)
    B.StartRefreshMapBattle(b.id)
    B.SetMapBattleMainShipRefresh(M.mainShip(s.troopID, s.id, atkHp, isStart, "Fleet " .. s.id, 130025, b.owner,
        CS.MainShipEquData(0, 0, 0, 0), s.isMonster), b.id)
    B.SetMapBattleBoatsRefresh(M.gunboats(0, defHp, false, isStart, "Kraken", 130025, b.owner, false), b.id)
    B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(b.id, true, s.troopID, 1000, atkHp))
    B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(b.id, false, 0, 1000, defHp))
    if s.slots then
        -- a ship aiming at more than one of their slots (carriers stand on slot 3)
        B.SetMapBattleBoatsRefresh(M.carriers(0, defHp, false, isStart, "Kraken", 130025, b.owner, false), b.id)
        local n, ms, per, hurt = #s.slots, {}, {}, {}
        for i = 1, n do ms[i], per[i], hurt[i] = 0, 1.0 / n, 120 end
        B.SetMapBattleAttackData(D.LuaMapTargetData(s.troopID, true, b.id, 4, s.id, 0, s.slots, ms, per, hurt))
    else
        B.SetMapBattleAttackData(M.target(s.troopID, true, b.id, 0, s.id, 120))
    end
    if skill then
        B.SetMapBattleSkillData(D.LuaMapSkillData(s.troopID, skill, true, b.id, 4, s.id, { 0 }, { 2 }, { 0 }, { 150 }, 0))
    end
    B.EndRefreshMapBattle(b.id)
    return CS.WorldMapMgr.getInstance():FindeMapFVBattleByBattleID(b.id).AttackTroopList:get_Item(s.troopID)
end

-- The tracks the main ships' missiles fly (TrackMgr takes them from outside, by the names the
-- ships' classes ask for): each straight to its target.
function M.mainShipTracks()
    local tracks = { "FVMotherShip1_C_Skill", "FVMotherShip3_C_Skill1", "FVMotherShip3_C_Skill2", "FVMothership4_Skill_Test",
        "FVMotherShip6_C_Skill", "FVMotherShip7_C_Skill1", "FVMotherShip7_C_Skill2", "FVMothership12_C_Skill_1",
        "FVMothership13_C_Skill_1", "FVShipWeaponManAttack_trajectory01", "FVMotherShipScylla3_skill01_effect", "MSMissileTrack" }
    for i = 1, 4 do
        tracks[#tracks + 1] = "FVMotherShip4_C_Shoot" .. i
        tracks[#tracks + 1] = "FVMotherShip7_C_Skill2_" .. (i - 1)
        tracks[#tracks + 1] = "MotherShip14_0" .. i
    end
    for i = 1, 3 do tracks[#tracks + 1] = "mothership8_skill1_" .. i end
    for _, track in ipairs(tracks) do
        CS.TrackMgr.TrackInfoMap:set_Item(track, CS.UnityEngine.ScriptableObject.CreateInstance(typeof(CS.TrackInfo)))
    end
end

return M
