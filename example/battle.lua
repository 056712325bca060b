-- The map battle's job, run by the example after the start: an alliance boss point stands on the
-- map with a battle going on; one round lays out an attacking gunboat group and carrier group with
-- their main ship and the point's defending gunboats, each side aiming at the other, and the next
-- round brings both sides' HP down while the main ship casts its laser skill and aims its
-- equipment. The ships sail in, fire their shells and beams, the carriers launch planes that drop
-- their shells on the defenders, and the HP eases down while the example runs on.
local W = CS.LuaWorldMapUtils.WorldMapUtils
local B = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils
local D = CS.LuaBattleDispatcherUtils
local data = require "battledata"

battle = { id = 7, tile = 10001, pos = 150025, attacker = 101, owner = 3, ms = 1, skill = 1000200 }

function LuaGetMainShipPrefabName(msID, isMonster, isDefend, isMaxStar) return "FVMotherShip_" .. msID end
-- Any main ship id (MainShipPrefabs) fights here: the tracks its missiles fly.
data.mainShipTracks()
function LuaGetSkillNameBySkillID(skillID) return "Laser Barrage" end
function LuaGet2DEquipNameDir(group, attr, index) return "EQT_Emma_Att_P_1" end

-- The main ship's front equipment: a Human attack turret.
local C = CS.InvokeLua.Instance
local turret = CS.MainShipEquData(C:GetLuaConst("SA_EquRace.Human"), C:GetLuaConst("SA_EquGroup.Attack"), 1, 7)

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

function BattleRound(atkHp, defHp, isStart)
    B.StartRefreshMapBattle(battle.id)
    B.SetMapBattleBoatsRefresh(data.gunboats(battle.attacker, atkHp, true, isStart, "Raider", 130025, battle.owner, true), battle.id)
    B.SetMapBattleBoatsRefresh(data.carriers(battle.attacker, atkHp, true, isStart, "Raider", 130025, battle.owner, true), battle.id)
    B.SetMapBattleBoatsRefresh(data.gunboats(0, defHp, false, isStart, "Kraken", 130025, battle.owner, false), battle.id)
    B.SetMapBattleMainShipRefresh(data.mainShip(battle.attacker, battle.ms, atkHp, isStart, "Raider", 130025, battle.owner, turret), battle.id)
    B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(battle.id, true, battle.attacker, 3000, 3 * atkHp))
    B.SetMapBattleTroopHpInfo(D.LuaTroopHpData(battle.id, false, 0, 1000, defHp))
    B.SetMapBattleAttackData(data.target(battle.attacker, true, battle.id, 0))
    B.SetMapBattleAttackData(D.LuaMapTargetData(battle.attacker, true, battle.id, 3, 0, 0, { 2 }, { 0 }, { 1.0 }, { 0 }))
    B.SetMapBattleAttackData(data.target(0, false, battle.id, battle.attacker))
    B.SetMapBattleAttackData(data.target(battle.attacker, true, battle.id, 0, battle.ms, 120))
    if not isStart then
        B.SetMapBattleSkillData(D.LuaMapSkillData(battle.attacker, battle.skill, true, battle.id, 4, battle.ms,
            { 0 }, { 2 }, { 0 }, { 150 }, 0))
        B.SetMapBattleWeaponData(D.LuaMapWeaponData(battle.attacker, battle.id, true, false, battle.ms,
            { 0 }, { 2 }, { 0 }, { 80 }, data.zeros(8), data.zeros(8)))
    end
    B.EndRefreshMapBattle(battle.id)
    print(string.format("battle %d round: attacker %d hp, defender %d hp", battle.id, atkHp, defHp))
end

W.ParseAllianceBossPointInfo(CS.LuaWorldMapUtils.PointAllianceBoss("AllianceBoss", battle.tile, battle.pos,
    0, "Kraken", 0, "", battle.owner, battle.id, "", "AllianceBoss", 100, 5), "UpdateOceanPoint")
W.UpdateOceanPointsEnd(battle.tile)

BattleRound(1000, 1000, true)
BattleRound(600, 400, false)
