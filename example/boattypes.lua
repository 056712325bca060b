-- Each boat type's own shots in a map battle, run by the example after the start: at an alliance
-- boss point a troop of destroyers (soldier type 1xxx) and submarines (2xxx) with its main ship
-- fights the point's octopus (5xxx, a monster's). The destroyers fire missiles, the submarines
-- torpedoes, the octopus throws a shell from each tentacle on its attack clip; the main ship's
-- skill banner shows, then hides as its clip ends. Lua keeps where each shot landed.
local W = CS.LuaWorldMapUtils.WorldMapUtils
local B = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils
local D = CS.LuaBattleDispatcherUtils
local data = require "battledata"

battle = { id = 9, tile = 10001, pos = 150025, attacker = 101, owner = 3, ms = 1, skill = 1000200, landed = {} }

function LuaGetMainShipPrefabName(msID, isMonster, isDefend, isMaxStar) return "FVMotherShip_" .. msID end
function LuaGetSkillNameBySkillID(skillID) return "Laser Barrage" end

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

-- A group of 20 level-1 boats of soldierType on slot `slot`, out of 1000 HP: the attackers' sail
-- in, the defenders' are the monster's.
local function group(troopID, soldierType, slot, hp, isAttacker, isStart)
    return D.LuaDisplayData(troopID, soldierType, hp, 1000, isAttacker, not isAttacker, isStart, { 1 }, { 20 }, 1,
        data.zeros(33), data.zeros(33), isAttacker and "Raider" or "Kraken", 0, 130025, battle.owner, slot, 0, 0, isAttacker, false, 0)
end

-- Slot `slot` of one side aims at slot `at` of the other.
local function aim(troopID, isAttacker, slot, targetTroopID, at)
    return D.LuaMapTargetData(troopID, isAttacker, battle.id, slot, 0, targetTroopID, { at }, { 0 }, { 1.0 }, { 0 })
end

function BattleRound(atkHp, defHp, isStart)
    B.StartRefreshMapBattle(battle.id)
    B.SetMapBattleBoatsRefresh(group(battle.attacker, 1001, 0, atkHp, true, isStart), battle.id)
    B.SetMapBattleBoatsRefresh(group(battle.attacker, 2001, 1, atkHp, true, isStart), battle.id)
    B.SetMapBattleBoatsRefresh(group(0, 5001, 2, defHp, false, isStart), battle.id)
    B.SetMapBattleMainShipRefresh(data.mainShip(battle.attacker, battle.ms, atkHp, isStart, "Raider", 130025, battle.owner,
        CS.MainShipEquData(0, 0, 0, 0)), battle.id)
    B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(battle.id, true, battle.attacker, 3000, 3 * atkHp))
    B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(battle.id, false, 0, 1000, defHp))
    B.SetMapBattleAttackData(aim(battle.attacker, true, 0, 0, 2))
    B.SetMapBattleAttackData(aim(battle.attacker, true, 1, 0, 2))
    B.SetMapBattleAttackData(aim(0, false, 2, battle.attacker, 0))
    if not isStart then
        B.SetMapBattleSkillData(D.LuaMapSkillData(battle.attacker, battle.skill, true, battle.id, 4, battle.ms,
            { 0 }, { 2 }, { 0 }, { 150 }, 0))
    end
    B.EndRefreshMapBattle(battle.id)
end

W.ParseAllianceBossPointInfo(CS.LuaWorldMapUtils.PointAllianceBoss("AllianceBoss", battle.tile, battle.pos,
    0, "Kraken", 0, "", battle.owner, battle.id, "", "AllianceBoss", 100, 5), "UpdateOceanPoint")
W.UpdateOceanPointsEnd(battle.tile)

BattleRound(1000, 1000, true)
BattleRound(600, 400, false)
local field = CS.WorldMapMgr.getInstance():FindeMapFVBattleByBattleID(battle.id)
local banner = field.AttackTroopList:get_Item(battle.attacker):GetMSByMSID(battle.ms).skillInfoAnim.skillInfo
battle.bannerShown = banner.activeSelf

-- Fifteen seconds of the battle (a torpedo runs for ten): each shot is kept (by name) where it was when it landed.
local landed = {}
for f = 1, 450 do
    CS.UnityEngine.EngineLoop.Step()
    local out = CS.PoolManager.GetObjects()
    for i = 0, out.Count - 1 do
        local shot = out[i]:GetComponent(typeof(CS.FVNormalShipShootObjBase))
        if shot and out[i].activeSelf and shot.m_isDead and not landed[shot] then
            landed[shot] = true
            local spots = battle.landed[out[i].name] or {}
            spots[#spots + 1] = shot.transform.position
            battle.landed[out[i].name] = spots
        end
    end
end
battle.bannerShown = battle.bannerShown and not banner.activeSelf

for name, spots in pairs(battle.landed) do
    print(name .. " landed " .. #spots .. " times")
end
print("skill banner shown, then hidden: " .. tostring(battle.bannerShown))
