-- Map battles at the special points, run by the example after the start: a rival city whose two
-- magnetic towers rise on its island's foundations and beam the raiders, and a relic centre and
-- one of its guardians whose relic defences fight them off, and the small and both big world
-- bosses, each with its own shot and skills. Each battle takes two rounds (a boss's more, one for
-- each of its skills): the first lays the raiding gunboats out on the point's own ring (a carrier stands in for each raiding troop beside the defender) at full HP,
-- the second brings both sides' HP down; Lua reads the HP the battle shows as it eases, and
-- counts the beams, planes and a boss's missiles and lasers in the air.
local W = CS.LuaWorldMapUtils.WorldMapUtils
local B = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils
local D = CS.LuaBattleDispatcherUtils
local data = require "battledata"

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

local SEP1, SEP2 = "\1", "\2"

-- Each battle's troops; what Lua saw of its HP and what flew are kept on it (battledata.round).
city = { id = 21, pos = 150025, attacker = 101, owner = 3, tower = 1017005 }

local round = data.round

-- The boss defends, casting the skills S of b.casts (skill 300T00S of boss type T, cast S - 1) at
-- the raiders.
local function bossDefend(b)
    B.SetDefTroopInfo(D.LuaDefTroppInfo(b.id, b.name, 0, b.owner, true))
    for _, s in ipairs(b.casts or {}) do
        B.SetMapBattleSkillData(D.LuaMapSkillData(0, 3000000 + b.type * 1000 + s, false, b.id, 4, 0, { b.attacker }, { 2 }, { 0 }, { 50 }, 0))
    end
end
-- World bosses in battle: the raiders stand on the small boss's ring (type 1, at cell (20, 25)) or
-- a big boss's (types 2 and 3, at cells (20, 30) and (25, 30)), and the boss's battle model Lua names
-- defends with its own shot (the battle tells the small boss's lasers the quarter their target is
-- in) and skills (type 3's on its model's clips).
function LuaGetWorldBossBattlePrefabName(bossType) return "WorldBossShowBattle" .. bossType end
function LuaGetSkillNameBySkillID(skillID) return "Skill " .. skillID end
-- The tracks the bosses' missiles fly (TrackMgr takes them from outside).
for _, track in ipairs({ "WorldBossSmall_skill1_01", "WorldBossSmall_skill1_02", "BossBattle_skill2_01", "BossBattle_skill2_02",
    "FVMotherShip6_C_Skill" }) do
    CS.TrackMgr.TrackInfoMap:set_Item(track, CS.UnityEngine.ScriptableObject.CreateInstance(typeof(CS.TrackInfo)))
end
boss = { id = 22, name = 'Kraken', pos = 200025, attacker = 102, owner = 1, type = 1 }
bigBoss = { id = 25, name = 'Leviathan', pos = 200030, attacker = 105, owner = 1, type = 2 }
spiderBoss = { id = 26, name = 'Spider', pos = 250030, attacker = 106, owner = 1, type = 3 }
for _, b in ipairs({ boss, bigBoss, spiderBoss }) do
    b.tile = CS.WorldMapConfig.PosToViewTile(b.pos)
    CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(b.pos), true)
    local now = CS.GameUtils.ServerTimeMSec
    W.ParseWorldBossPointInfo(CS.LuaWorldMapUtils.PointWorldBoss('WorldBoss', b.tile, b.pos, 0, b.name, 0, '', b.owner, b.id,
        '', '', 10, 0, { 1000, 1000, now, 0, now, 0, 20000 }, SA_WorldBossState.BOSS_IN_NORMAL, b.type), 'UpdateOceanPoint')
    W.UpdateOceanPointsEnd(b.tile)
    round(b, 1000, 1000, true, bossDefend)
    -- The second round casts all its skills; type 3's each wait on their clip, which a later trigger
    -- of the same frame would replace, so it casts one a round.
    local casts = b.type == 1 and { 1, 2 } or { 1, 2, 3, 4 }
    for i = 1, b.type == 3 and #casts or 1 do
        b.casts = b.type == 3 and { casts[i] } or casts
        round(b, 600, 400, false, bossDefend)
    end
    data.frames(b, 60) -- its last volleys land
    -- What the boss's battle stood on and who defended it, read before the camera moves on.
    b.layout = b.field.battlePoint.name
    b.defend = b.field.DefendTroop.worldBossDefend
    b.bossDefends = b.field.DefendTroop == b.defend.m_troopHandle
    -- Where the raiders' gunboats (the boss's target) stand from the boss.
    local raiders, at = b.field.AttackTroopList:get_Item(b.attacker):GetShipGroupByPos(2).m_display.m_centerObj.position, b.field.transform.position
    b.raidersX, b.raidersZ = raiders.x - at.x, raiders.z - at.z
end

-- The rival city at cell (15, 25), in battle: its headquarters and island, and the towers on
-- the island's two foundations.
city.tile = CS.WorldMapConfig.PosToViewTile(city.pos)
CS.CityBuildingMgr.getInstance():InitBuildingInfo(table.concat({ 1015, 5, 5, 1 }, SEP1), false)
CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(city.pos), true)
W.ParseCityPointInfo(CS.LuaWorldMapUtils.PointCity('City', city.tile, city.pos, 90003, 'Rival', 0, '', '', city.owner, city.id,
    1001, 0, 5, 0, '{}', 1, 0, 0, table.concat({ city.tile, city.pos, 90003, 1015, 10, 10 }, SEP2), '1', 0, 0, 5, 0, 0, 0, 0, 1, '', '', 0,
    CS.MainShipEquData(0, 0, 0, 0), false, 0, 0, -1, 0, {}), 'UpdateOceanPoint')
W.UpdateOceanPointsEnd(city.tile)
local function cityTowers(b)
    B.SetDefTroopInfo(D.LuaDefTroppInfo(b.id, "Rival", 0, b.owner, false))
    for pos = 1, 2 do
        B.SetCityTowerInfo(D.LuaCityTowerData(b.id, b.tower, pos, 500, { b.attacker }))
    end
end
round(city, 1000, 1000, true, cityTowers)
round(city, 600, 400, false, cityTowers)

local function special(b)
    B.SetDefTroopInfo(D.LuaDefTroppInfo(b.id, b.name, 0, b.owner, true))
end
-- A relic centre at cell (25, 25) with its four guardians sealed, and one of its guardians (the
-- second, at cell (27, 25)), each in battle: their relic defence beams the raiders. While the
-- centre's battle goes on, the second guardian wakes (RELIC_BPOS_WAKE): the centre shows its label.
function LuaGetRelicNpcWakeContent(index) return "Guardian " .. (index + 1) .. " wakes" end
local Seal, Wake = SA_RelicBPosState.RELIC_BPOS_SEAL, SA_RelicBPosState.RELIC_BPOS_WAKE
relic = { id = 23, name = 'Relic', pos = 250025, attacker = 103, owner = 1 }
guardian = { id = 24, name = 'Guardian', pos = 270025, attacker = 104, owner = 1 }
local function relicCentre(states, funType)
    W.ParseRelicCenterPointInfo(CS.LuaWorldMapUtils.PointRelicCenter('RelicCenter', relic.tile, relic.pos, 0, 'Relic', 0, '', relic.owner,
        relic.id, '', '', '', 1, '1', states, 0, 0, '', { 1000, 1000, 0, 0, 0 }), funType)
end
relic.tile = CS.WorldMapConfig.PosToViewTile(relic.pos)
guardian.tile = CS.WorldMapConfig.PosToViewTile(guardian.pos)
CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(relic.pos), true)
relicCentre({ Seal, Seal, Seal, Seal }, 'UpdateOceanPoint')
W.ParseRelicNPCPointInfo(CS.LuaWorldMapUtils.PointRelicNPC('RelicNPC', guardian.tile, guardian.pos, 0, 'Guardian', 0, '', guardian.owner,
    guardian.id, '', '', relic.pos, 1, 2, Wake, 0, '', { 1000, 1000, 0, 0, 0 }), 'UpdateOceanPoint')
W.UpdateOceanPointsEnd(relic.tile)
W.UpdateOceanPointsEnd(guardian.tile)
round(relic, 1000, 1000, true, special)
relicCentre({ Seal, Wake, Seal, Seal }, 'OnOceanPointChanged')
local labels = CS.UnityEngine.Object.FindObjectsOfType(typeof(CS.MapUIShipSkillActive))
for i = 0, labels.Length - 1 do
    if labels[i].name == "RelicUINpcWakeActive(Clone)" then relic.woke = labels[i].nameText:GetComponent(typeof(CS.UnityEngine.UI.Text)).text end
end
round(relic, 600, 400, false, special)
round(guardian, 1000, 1000, true, special)
round(guardian, 600, 400, false, special)

for _, b in ipairs({ city, relic, guardian, boss, bigBoss, spiderBoss }) do
    local last = b.hp[#b.hp]
    print(string.format("battle %d: attacker %d hp, defender %d hp; %d beams, %d planes, %d boss missiles, %d boss lasers", b.id,
        last.atk, last.def, b.shots.MSLaser or 0, b.shots.FVAirPlane or 0, b.shots.WorldBossShowMissile or 0, b.shots.WorldBossLaser or 0))
end
