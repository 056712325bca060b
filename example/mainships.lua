-- Main ships of every type in a map battle and in a chapter battle, run by the example after the
-- start. At an alliance boss point each ship in turn leads a troop (its own troop id) against the
-- point's gunboats: the first round lays it out and it fires its shot at the defenders; the second
-- brings both sides' HP down and it casts its skill; a ship with a second skill casts that in a third
-- round; then its troop leaves the battle. Then the battle chapter's stage loads and each ship in
-- turn leads the chapter's troop at an island the same way, the battle ending after it. Each frame
-- Lua sees where each weapon's shots and effects are and counts those at their target (a shot at
-- its aim, a beam's far end, a trail pointing at it, a burst or mark at it) and whether a missile
-- salvo kicked the ship back, and the damage numbers that pop up over the troops in the rounds the
-- ship casts a skill; it reads the map troop's HP each second and is told the chapter troop's as it
-- eases.
local B = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils
local D = CS.LuaBattleDispatcherUtils
local V = CS.UnityEngine.Vector3
local data = require "battledata"

-- The ships by id (MainShipPrefabs): 2 to 22 the types of that number (11, 15, 18 and 20 carry
-- the shared Scylla3 and Scylla5 skills, no skill, and the generic missiles; 21 type 1's own), and
-- whether the ship has a second skill.
ships = {}
for id = 2, 22 do
    ships[#ships + 1] = { id = id, second = id == 7 or id == 8 or id == 10 or id == 12 or id == 19 or id == 21 }
end
-- In the map battle type 19 fires its shot at two of the point's groups (its gunboats and carriers).
ships[19 - 1].slots = { 2, 3 }
battle = { id = 31, tile = 10001, pos = 150025, owner = 3, skill = 1000300, skill2 = 1000201 }

function LuaGetMainShipPrefabName(msID, isMonster, isDefend, isMaxStar) return "FVMotherShip_" .. msID end
function LuaGetSkillNameBySkillID(skillID) return "Skill " .. skillID end
-- The share of a healing beam's damage its ship gets back.
function LuaGetBattleAddScale(skillID) return 0.1 end

-- The tracks the ships' missiles fly.
data.mainShipTracks()

data.bossPoint(battle)

local Laser, Number = typeof(CS.FVMotherShipLaserControl), typeof(CS.MapBattleMeastureSkill)

local function ground(p) return V(p.x, 0, p.z) end
local function near(p, q) return V.Distance(ground(p), ground(q)) < 0.3 end

-- Whether the point p, or the point as far along the object's heading as the target is away, is
-- at one of the weapon's targets.
local function reaches(w, t, p, alongHeading)
    local targets = w.m_targets
    for i = 0, targets.Count - 1 do
        local aim = targets[i]
        if near(p, aim) then return true end
        if alongHeading and near(t.position + t.forward * V.Distance(ground(t.position), ground(aim)), aim) then return true end
    end
    return false
end

-- The ship's weapons: its shot, its skill, and the skill's second skill or its skills.
local function weaponsOf(h)
    local list = { h.m_shoot, h.m_skill }
    local t = h.m_skill:GetType()
    local second = t:GetField("m_skill2")
    if second then list[#list + 1] = second:GetValue(h.m_skill) end
    local all = t:GetField("m_skills")
    if all then
        local skills = all:GetValue(h.m_skill)
        for i = 0, skills.Length - 1 do list[#list + 1] = skills[i] end
    end
    return list
end

-- The effects a weapon shows itself (a burst at the target, a trail or a mark): each counts when
-- it is out and at (or heading for) a target, a mark also round its own ship.
local function effectReached(w, ship)
    for _, field in ipairs({ "m_explodeObj", "m_bulletObj", "m_aimParticle" }) do
        local f = w:GetType():GetField(field)
        local o = f and f:GetValue(w)
        if o and o.activeInHierarchy then
            if reaches(w, o.transform, o.transform.position, field == "m_bulletObj") then return true end
            if field == "m_aimParticle" and near(o.transform.position, ship.transform.position) then return true end
        end
    end
    return false
end

-- One frame of the ship s in the battle r (its map or chapter record): each weapon whose shots
-- (those it keeps in flight) or effects are at their target counts a hit.
local function watch(s, r)
    for _, w in ipairs(r.weapons) do
        local name, hit = w:GetType().Name, effectReached(w, r.handle)
        local shots = w.m_allShootObj
        for i = 0, (shots and shots.Length or 0) - 1 do
            local o = shots[i]
            if o and o.gameObject.activeInHierarchy then
                local t = o.transform
                if Laser:IsInstanceOfType(o) then
                    hit = hit or reaches(w, t, t:TransformPoint(V(0, 0, 2)), false) or reaches(w, t, t.position, false)
                else
                    hit = hit or reaches(w, t, t.position, false)
                end
            end
        end
        if hit then r.hits[name] = (r.hits[name] or 0) + 1 end
    end
    -- Which of its targets (by their index) the ship's shots reached, each at the target it aimed at.
    local shots, targets = r.handle.m_shoot.m_allShootObj, r.handle.m_shoot.m_targets
    r.shotAt = r.shotAt or {}
    for i = 0, (shots and shots.Length or 0) - 1 do
        local o = shots[i]
        if o and o.gameObject.activeInHierarchy and near(o.transform.position, o.targetPos) then
            for j = 0, targets.Count - 1 do
                if near(o.targetPos, targets[j]) then r.shotAt[j + 1] = true end
            end
        end
    end
    -- A missile salvo kicks the ship back (types 2, 5 and the generic missiles).
    -- and how far the kick took it from where it stood (the track's shove astern is 0.004).
    local recoil = r.handle.m_recoil
    if recoil and recoil.m_hasRecoil then
        r.recoiled = true
        r.recoilDrift = math.max(r.recoilDrift or 0, V.Distance(r.handle.transform.position, recoil.selfPos))
    end
end

-- The damage numbers pop up on the battle canvas: those that came up since the last frame.
local canvas, numbersSeen
local function newNumbers(list)
    canvas = canvas or CS.FVHandleBase.GetCanvasRoot().transform
    for i = numbersSeen or canvas.childCount, canvas.childCount - 1 do
        local number = canvas:GetChild(i):GetComponent(Number)
        if number and list then list[#list + 1] = number.curHp:GetComponent(typeof(CS.UnityEngine.UI.Text)).text end
    end
    numbersSeen = canvas.childCount
end

-- Five seconds of the battle r: the map battle's HP is read from the troop each second, the
-- chapter's comes in by LuaOnChapterBattleHpInfoChange; in a round with a skill cast the damage
-- numbers shown are kept.
local function frames(s, r, skill)
    for f = 1, 150 do
        CS.UnityEngine.EngineLoop.Step()
        watch(s, r)
        newNumbers(skill and r.numbers)
        if r.troop and f % 30 == 0 then r.hp[#r.hp + 1] = r.troop.combat.m_hpDisplay end
    end
end

-- The ship's record in a battle once it stands there: its handle and weapons.
local function stands(r, handle)
    r.handle = handle
    r.weapons = r.weapons or weaponsOf(handle)
    r.classes = {}
    for i, w in ipairs(r.weapons) do r.classes[i] = w:GetType().Name end
end

-- One round of the ship's troop against the point's gunboats in the map battle (battledata's
-- shipRound): the ship fires at their slot (2) and casts the skill given at it (skill 1000201 at
-- their troop's centre).
local function round(s, atkHp, defHp, isStart, skill)
    local r = s.map
    r.troop = data.shipRound(battle, s, atkHp, defHp, isStart, skill)
    stands(r, r.troop:GetMSByMSID(s.id))
    frames(s, r, skill)
end

-- One round of the chapter's troop (100), led by the ship, against the island's gunboats.
local function chapterRound(s, atkHp, defHp, isStart, skill)
    local r = s.chapter
    B.StartChapterBattleRefresh()
    B.SetChapterBattleMainShipRefresh(data.mainShip(chapter.troop, s.id, atkHp, isStart, "Fleet", chapter.island, 2,
        CS.MainShipEquData(0, 0, 0, 0)))
    B.SetChapterBattleBoatsRefresh(data.gunboats(0, defHp, false, isStart, "Pirates", chapter.island, 2, false))
    B.SetChapterBattleTroopHpInfo(D.LuaTroopHpData(0, true, chapter.troop, 1000, atkHp))
    B.SetChapterBattleTroopHpInfo(D.LuaTroopHpData(0, false, 0, 1000, defHp))
    B.SetChapterTarget(data.target(chapter.troop, true, 0, 0, s.id, 120))
    if skill then
        B.SetChapterSkillData(D.LuaMapSkillData(chapter.troop, skill, true, 0, 4, s.id, { 0 }, { 2 }, { 0 }, { 150 }, 0))
    end
    B.EndChapterBattleRefresh()
    local ships = CS.UnityEngine.Object.FindObjectsOfType(typeof(CS.FVMotherShipHandle))
    for i = 0, ships.Length - 1 do
        if ships[i].m_msID == s.id and ships[i].m_troopHandle then stands(r, ships[i]) end
    end
    frames(s, r, skill)
end

-- Each ship's shot, skill and second skill, in three rounds (the last only for a second skill).
local function fight(s, r, oneRound)
    oneRound(s, 1000, 1000, true)
    oneRound(s, 600, 400, false, battle.skill)
    if s.second then oneRound(s, 500, 300, false, battle.skill2) end
    local seen = {}
    for i, name in ipairs(r.classes) do seen[i] = name .. " " .. (r.hits[name] or 0) end
    if s.slots and r == s.map then seen[#seen + 1] = "shot at targets " .. tostring(r.shotAt[1]) .. " " .. tostring(r.shotAt[2]) end
    print(string.format("main ship %d: %s; hp %d; skill rounds' numbers %s; recoil drift %s", s.id, table.concat(seen, ", "), r.hp[#r.hp],
        table.concat(r.numbers, " "), tostring(r.recoilDrift)))
end

print("map battle")
for _, s in ipairs(ships) do
    s.troopID, s.map, s.chapter = 200 + s.id, { hits = {}, hp = {}, numbers = {} }, { hits = {}, hp = {}, numbers = {} }
    fight(s, s.map, round)
    B.RemoveTroopInBattle(D.LuaTroopRemoveData(battle.id, s.troopID))
end

-- Then the chapter battle: the battle chapter's stage loads and the fleet stands at an island;
-- each ship in turn leads the chapter's troop there, and the battle ends after it.
chapter = { island = 100012, troop = 100 }
function LuaOnCustomBundleLoadEnd(name, arg)
    if name == "BattleChapter" then chapter.loaded = true end
end
function LuaOnChapterBattleHpInfoChange(isAttack, hp, maxHp)
    if isAttack and chapter.ship then chapter.ship.chapter.hp[#chapter.ship.chapter.hp + 1] = hp end
end
CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()
for f = 1, 300 do
    if chapter.loaded then break end
    CS.UnityEngine.EngineLoop.Step()
end
CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils.SetChapterSceneInfo(chapter.island, { chapter.island }, { 9 }, { false }, { 1 }, { 1 }, { false })
print("chapter battle")
for _, s in ipairs(ships) do
    chapter.ship = s
    fight(s, s.chapter, chapterRound)
    B.SetChapterBattleEnd()
end
chapter.ship = nil
