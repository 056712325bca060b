-- The map battle's job, run by the example after the start: an alliance boss point stands on the
-- map with a battle going on; one round lays out an attacking gunboat group and the point's
-- defending gunboats, each side aiming at the other, and the next round brings both sides' HP down.
-- The ships sail in, fire their shells and the HP eases down while the example runs on.
local W = CS.LuaWorldMapUtils.WorldMapUtils
local B = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils
local D = CS.LuaBattleDispatcherUtils

battle = { id = 7, tile = 10001, pos = 150025, attacker = 101, owner = 3 }

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

local function zeros(n)
    local t = {}
    for i = 1, n do t[i] = 0 end
    return t
end

-- One gunboat group (soldier type 3xxx), 20 ships of level 1, sailing in from the attacker's city.
local function gunboats(troopID, hp, isAttacker, isStart)
    return D.LuaDisplayData(troopID, 3001, hp, 1000, isAttacker, false, isStart, { 1 }, { 20 }, 1,
        zeros(33), zeros(33), isAttacker and "Raider" or "Kraken", 0, 130025, battle.owner, 2, 0, 0,
        isAttacker, false, 0)
end

-- Slot 2 of one side fires at slot 2 of the other.
local function fire(troopID, isAttacker, target)
    B.SetMapBattleAttackData(D.LuaMapTargetData(troopID, isAttacker, battle.id, 2, 0, target, { 2 }, { 0 }, { 1.0 }, { 0 }))
end

function BattleRound(atkHp, defHp, isStart)
    B.StartRefreshMapBattle(battle.id)
    B.SetMapBattleBoatsRefresh(gunboats(battle.attacker, atkHp, true, isStart), battle.id)
    B.SetMapBattleBoatsRefresh(gunboats(0, defHp, false, isStart), battle.id)
    B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(battle.id, true, battle.attacker, 1000, atkHp))
    B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(battle.id, false, 0, 1000, defHp))
    fire(battle.attacker, true, 0)
    fire(0, false, battle.attacker)
    B.EndRefreshMapBattle(battle.id)
    print(string.format("battle %d round: attacker %d hp, defender %d hp", battle.id, atkHp, defHp))
end

W.ParseAllianceBossPointInfo(CS.LuaWorldMapUtils.PointAllianceBoss("AllianceBoss", battle.tile, battle.pos,
    0, "Kraken", 0, "", battle.owner, battle.id, "", "AllianceBoss", 100, 5), "UpdateOceanPoint")
W.UpdateOceanPointsEnd(battle.tile)

BattleRound(1000, 1000, true)
BattleRound(600, 400, false)
