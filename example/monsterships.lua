-- The monsters' main ships in a map battle, run by the example after the start: at an alliance
-- boss point each monster ship in turn leads a monster troop (its own troop id) against the point's
-- gunboats: kind 1's, 2's and 3's attack, control and defence ships (ids 4 to 6, 10 to 12 and 16 to
-- 18). The first round lays it out and it fires its shot at the defenders; the second brings both
-- sides' HP down and it casts its skill (1100000 + 200 x its id); then its troop leaves the battle.
-- Lua counts the shots that come out of the pool by what fired them, sees each second which of
-- its weapons show their burst or glow, and reads both sides' HP.
local B = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils
local D = CS.LuaBattleDispatcherUtils
local data = require "battledata"

ships = {}
for kind = 1, 3 do
    for flavour = 0, 2 do ships[#ships + 1] = { id = 6 * (kind - 1) + 4 + flavour, isMonster = true } end
end
battle = { id = 41, tile = 10001, pos = 150025, owner = 3 }

function LuaGetMainShipPrefabName(msID, isMonster, isDefend, isMaxStar)
    return (isMonster and "FVMonsterMotherShip_" or "FVMotherShip_") .. msID
end
function LuaGetSkillNameBySkillID(skillID) return "Skill " .. skillID end

-- The tracks the monsters' missiles fly (TrackMgr takes them from outside).
for i = 1, 3 do
    CS.TrackMgr.TrackInfoMap:set_Item("monster_jj_03_0" .. i, CS.UnityEngine.ScriptableObject.CreateInstance(typeof(CS.TrackInfo)))
end

data.bossPoint(battle)

-- The ship's weapons: its shot, and the skills under its skills' control with their second skills.
local function weaponsOf(h)
    local list = { h.m_shoot }
    local skills = h.m_skill.m_skills
    for i = 0, skills.Length - 1 do
        local w = skills[i]
        list[#list + 1] = w
        for _, name in ipairs({ "m_atkSkill2", "m_skill2" }) do
            local f = w:GetType():GetField(name)
            if f then list[#list + 1] = f:GetValue(w) end
        end
    end
    return list
end

-- Which weapons show their own effect: a beam's burst at the target, a defence's glow.
local function watch(s)
    for _, w in ipairs(s.weapons) do
        for _, name in ipairs({ "m_explodeObj", "m_skillShowObj" }) do
            local f = w:GetType():GetField(name)
            local o = f and f:GetValue(w)
            if o and o.activeInHierarchy then s.shown[w:GetType().Name] = true end
        end
    end
end

-- One round of the monster's troop against the point's gunboats (battledata's shipRound); five
-- seconds of the battle follow.
local function round(s, atkHp, defHp, isStart, skill)
    local troop = data.shipRound(battle, s, atkHp, defHp, isStart, skill)
    s.field = troop.battleField
    s.handle = troop:GetMSByMSID(s.id)
    s.weapons = s.weapons or weaponsOf(s.handle)
    for i = 1, 5 do
        data.frames(s, 30)
        watch(s)
    end
end

for _, s in ipairs(ships) do
    s.troopID, s.hp, s.shots, s.flying, s.from, s.shown = 300 + s.id, {}, {}, {}, {}, {}
    s.attacker = s.troopID
    round(s, 1000, 1000, true)
    round(s, 600, 400, false, 1100000 + 200 * s.id)
    B.RemoveTroopInBattle(D.LuaTroopRemoveData(battle.id, s.troopID))
    local seen = {}
    for _, w in ipairs(s.weapons) do
        local name = w:GetType().Name
        seen[#seen + 1] = name .. " " .. (s.from[name] or 0) .. (s.shown[name] and " shown" or "")
    end
    print(string.format("monster ship %d: %s; hp %d / %d", s.id, table.concat(seen, ", "), s.hp[#s.hp].atk, s.hp[#s.hp].def))
end
