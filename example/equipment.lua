-- The main ships' equipment job, run by the example after the start: alliance boss points stand on
-- the map one after another (the camera on each), each with a battle going on; four troops raid
-- a point from four sides, each troop's main ship fitted with one equipment piece on its middle
-- part (a left and a right one). One round lays them out against the point's defenders (gunboats
-- and destroyers) and sends each ship's equipment its targets: the attack and control pieces the
-- defenders' gunboats, the shields, the field and the repairing piece their own troop. A second
-- of battle later the pieces fire: beams and missiles fly, pieces dive at their target and back,
-- shields rise over their troops; Lua watches each piece reach its target. Then a chapter's main
-- ship fires its temporary (transformed) equipment.
local W = CS.LuaWorldMapUtils.WorldMapUtils
local B = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils
local D = CS.LuaBattleDispatcherUtils
local data = require "battledata"

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

local G, H, M = SA_EquRace.God, SA_EquRace.Human, SA_EquRace.Machine
local A, C, F = SA_EquGroup.Attack, SA_EquGroup.Control, SA_EquGroup.Defend

-- Every piece: its race, group and index, its 2D model, whether it works on its own troop, and
-- the shield buff its ship holds (ShipGroupBuffs: human 11, god 13, the machines' defence 22).
-- A diving piece comes down within its dive radius of the target, a shield piece shields its
-- troop, a field piece lays its field on its troop's centre; the others' shots reach the target.
-- Index 25 of the god attack pieces fires at every target it is given (it gets both groups).
pieces = {
    { G, A, 1, "GodAttack" },
    { G, C, 1, "GodControl", dive = 0 },
    { G, F, 1, "GodShield", own = true, buff = 13, shield = true },
    { H, A, 1, "HumanAttack" },
    { H, A, 2, "HumanAttack2" },
    { H, C, 1, "HumanControl" },
    { H, F, 1, "HumanShipShield", own = true, buff = 11, shield = true },
    { M, A, 1, "MechanicsAttack", dive = 1 },
    { M, C, 1, "MechanicsControl" },
    { M, F, 1, "MechanicsDefend", own = true, buff = 22, shield = true },
    { G, A, 25, "EQT_Emma_Att_O_1" },
    { G, A, 26, "EQT_Emma_Att_P_1" },
    { G, C, 2, "EQT_Emma_Ctl_B_1", own = true, buff = 13, shield = true },
    { G, F, 2, "EQT_Emma_Def_B_1", dive = 0.1 },
    { M, A, 2, "EQT_Garbage_Att_O_1", dive = 1 },
    { M, C, 2, "EQT_Garbage_Ctl_B_1" },
    { M, F, 2, "EQT_Garbage_Def_O_1" },
    { M, F, 3, "EQT_Garbage_Def_P_1", own = true, buff = 22, shield = true },
    { H, A, 3, "EQT_Human_Att_B_1" },
    { H, A, 4, "EQT_Human_Att_O_1" },
    { H, C, 2, "EQT_Human_Ctl_P_1", own = true, field = true },
    { H, F, 2, "EQT_Human_Def_B_1", own = true, dive = 0.1 },
}

function LuaGet2DEquipNameDir(race, group, index)
    for _, p in ipairs(pieces) do
        if p[1] == race and p[2] == group and p[3] == index then return p[4] end
    end
    return ""
end
function LuaGetMainShipPrefabName(msID, isMonster, isDefend, isMaxStar) return "FVMotherShip_" .. msID end

-- The four sides the raiders come from (their home cells, relative to the point).
local sides = { { -2, 0 }, { 2, 0 }, { 0, -2 }, { 0, 2 } }

-- The defenders' destroyers (soldier type 1xxx stands on slot 0).
local function destroyers(hp, pos, owner)
    return D.LuaDisplayData(0, 1001, hp, 1000, false, false, true, { 1 }, { 20 }, 1,
        data.zeros(33), data.zeros(33), "Kraken", 0, pos, owner, 0, 0, 0, false, false, 0)
end

-- A raiding troop's main ship (msID 1, slot 4) with its piece on the middle part (2), and the
-- shield buff the piece's shield holds on (the ship's list carries its state second: buff i
-- stands at i + 2).
local function mainShip(troopID, srcPos, owner, p)
    local buffs = data.zeros(33)
    if p.buff then buffs[p.buff + 2] = 1 end
    return D.LuaMainShipDisplayData(troopID, 1, false, 4, 1000, 1000, true, false, true, buffs, data.zeros(33),
        "Raider", 0, srcPos, owner, 0, 0, false, false, 0, CS.MainShipEquData(p[1], p[2], 2, p[3]), CS.MainShipEquData(0, 0, 0, 0))
end

local function near(a, b, d)
    local dx, dz = a.x - b.x, a.z - b.z
    return dx * dx + dz * dz <= d * d
end

-- Whether a piece's shot (a missile, or a beam's far end) is at one of the piece's targets.
local function shotAt(p, shot)
    local at = shot.transform.position
    if shot:GetComponent(typeof(CS.FVMotherShipLaserControl)) then
        at = at + shot.transform.forward * (2 * shot.transform.localScale.z)
    end
    for _, t in ipairs(p.targets) do
        if near(at, t, 0.3) then return true end
    end
    return false
end

-- What the battle's pieces did this frame: a shot of a piece (from its pool, or one it carries)
-- reached one of its targets, a diving piece came down on one, a shield piece's troop stands
-- shielded, a field lies over its troop.
local function watch(list)
    local byWeapon = {}
    for _, p in ipairs(list) do
        local w = p.weapons
        for i = 0, w.Length - 1 do
            byWeapon[w[i].gameObject:GetInstanceID()] = p
            local at = w[i].transform.position
            for _, t in ipairs(p.targets) do
                if p.dive and near(at, t, p.dive + 0.05) then p.hit = true end
            end
            local carried = w[i]:GetComponentsInChildren(typeof(CS.FVMotherShipShootObjBase))
            for j = 0, carried.Length - 1 do
                if shotAt(p, carried[j]) then p.hit = true end
            end
            if p.field and w[i].m_shieldObj and near(w[i].m_shieldObj.transform.position, p.ms.m_troopHandle.troopCenterPos, 0.05) then p.hit = true end
        end
        if p.shield and p.ms.m_troopHandle:CheckIsBeProtect(w[0].m_equRace) then p.hit = true end
    end
    local out = CS.PoolManager.GetObjects()
    for i = 0, out.Count - 1 do
        local o = out[i]
        if o.activeInHierarchy then
            local shot = o:GetComponent(typeof(CS.FVMotherShipShootObjBase))
            local laser = o:GetComponent(typeof(CS.FVMotherShipLaserControl))
            local mother = (shot and shot.m_mother) or (laser and laser.m_mother)
            local p = mother and byWeapon[mother.gameObject:GetInstanceID()]
            if p and shotAt(p, o) then p.hit = true end
        end
    end
end

-- The pieces on a ship's mount, and the targets the round gave them.
function fitted(p, mount)
    p.weapons, p.targets = mount.m_weapon, {}
    for j = 0, mount.m_targets.Count - 1 do p.targets[j + 1] = mount.m_targets[j] end
end

function watchFor(list, frames)
    for f = 1, frames do
        CS.UnityEngine.EngineLoop.Step()
        watch(list)
    end
end

-- The battle at one point (cell x, 25) with up to four pieces, one a troop; the camera looks at
-- it while the pieces fire.
local function battleAt(id, x, list)
    local pos = x * 10000 + 25
    local owner = 3
    local tile = CS.WorldMapConfig.PosToViewTile(pos)
    CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(pos), true)
    W.ParseAllianceBossPointInfo(CS.LuaWorldMapUtils.PointAllianceBoss("AllianceBoss", tile, pos,
        0, "Kraken", 0, "", owner, id, "", "AllianceBoss", 100, 5), "UpdateOceanPoint")
    W.UpdateOceanPointsEnd(tile)
    B.StartRefreshMapBattle(id)
    B.SetMapBattleBoatsRefresh(data.gunboats(0, 1000, false, true, "Kraken", pos, owner, false), id)
    B.SetMapBattleBoatsRefresh(destroyers(1000, pos, owner), id)
    for i, p in ipairs(list) do
        p.battle, p.troop = id, id * 100 + i
        local srcPos = (x + sides[i][1]) * 10000 + 25 + sides[i][2]
        B.SetMapBattleBoatsRefresh(data.gunboats(p.troop, 1000, true, true, "Raider", srcPos, owner, false), id)
        B.SetMapBattleMainShipRefresh(mainShip(p.troop, srcPos, owner, p), id)
        B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(id, true, p.troop, 2000, 2000))
        local target = p.own and p.troop or 0
        local slots = p[3] == 25 and { 2, 0 } or { 2 }
        local troops, msIDs, hurt = {}, {}, {}
        for j = 1, #slots do troops[j], msIDs[j], hurt[j] = target, 0, 80 end
        B.SetMapBattleWeaponData(D.LuaMapWeaponData(p.troop, id, true, false, 1, troops, slots, msIDs, hurt, data.zeros(8), data.zeros(2)))
    end
    B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(id, false, 0, 2000, 2000))
    B.EndRefreshMapBattle(id)
    local field = CS.WorldMapMgr.getInstance():FindeMapFVBattleByBattleID(id)
    for _, p in ipairs(list) do
        p.ms = field.AttackTroopList:get_Item(p.troop):GetMSByMSID(1)
        fitted(p, p.ms.m_weapon)
    end
    watchFor(list, 240)
end

for b = 1, math.ceil(#pieces / 4) do
    local list = {}
    for i = 1, 4 do list[i] = pieces[(b - 1) * 4 + i] end
    battleAt(30 + b, 10 + 5 * b, list)
end
for _, p in ipairs(pieces) do
    print(string.format("%s (troop %d): %s", p[4], p.troop, p.hit and "reached its target" or "did not reach its target"))
end

-- A chapter battle at an island: the chapter's troop 100 (its gunboats and its main ship) against
-- the island's defenders; the main ship is in the middle of its transformation, so its equipment
-- is the temporary piece (a missile pair on its middle part), which fires at the defenders'
-- gunboats.
local U = CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils
chapter = { island = 100012, troop = 100, piece = { H, A, 4, "EQT_Human_Att_O_1" } }
function LuaOnCustomBundleLoadEnd(name, arg)
    if name == "BattleChapter" then chapter.loaded = true end
end
CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()
while not chapter.loaded do CS.UnityEngine.EngineLoop.Step() end
U.SetChapterSceneInfo(chapter.island, { chapter.island }, { 9 }, { false }, { 1 }, { 1 }, { false })
local p = chapter.piece
-- The first round lays the fleet out, the second fires: the ship's temporary piece gets its target.
local function chapterRound(isStart)
    B.StartChapterBattleRefresh()
    B.SetChapterBattleBoatsRefresh(data.gunboats(chapter.troop, 1000, true, isStart, "Fleet", chapter.island, 2, false))
    B.SetChapterBattleBoatsRefresh(data.gunboats(0, 1000, false, isStart, "Pirates", chapter.island, 2, false))
    B.SetChapterBattleMainShipRefresh(D.LuaMainShipDisplayData(chapter.troop, 1, false, 4, 1000, 1000, true, false, isStart, data.zeros(33),
        data.zeros(33), "Fleet", 0, chapter.island, 2, 0, 0, false, false, 0, CS.MainShipEquData(0, 0, 0, 0), CS.MainShipEquData(p[1], p[2], 2, p[3])))
    B.SetChapterBattleTroopHpInfo(D.LuaTroopHpData(0, true, chapter.troop, 2000, 2000))
    B.SetChapterBattleTroopHpInfo(D.LuaTroopHpData(0, false, 0, 1000, 1000))
    if not isStart then
        B.SetChapterBattleWeaponData(D.LuaMapWeaponData(chapter.troop, 0, true, true, 1, { 0 }, { 2 }, { 0 }, { 80 }, data.zeros(8), data.zeros(2)))
    end
    B.EndChapterBattleRefresh()
end
chapterRound(true)
chapterRound(false)
local field = CS.UnityEngine.Object.FindObjectOfType(typeof(CS.FVChapterBattleField))
p.ms = field.AttackTroopList:get_Item(chapter.troop):GetMSByMSID(1)
fitted(p, p.ms.m_weaponTemp)
watchFor({ p }, 240)
print(string.format("%s (the chapter ship's temporary piece): %s", p[4], p.hit and "reached its target" or "did not reach its target"))
