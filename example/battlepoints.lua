-- Map battles at the special points, run by the example after the start: a rival city whose two
-- magnetic towers rise on its island's foundations and beam the raiders, and a relic centre and
-- one of its guardians whose relic defences fight them off, and a world boss. Each battle takes two rounds: the first lays the raiding gunboats out on the
-- point's own ring (a carrier stands in for each raiding troop beside the defender) at full HP,
-- the second brings both sides' HP down; Lua reads the HP the battle shows as it eases, and
-- counts the beams and planes in the air.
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

local function bossDefend(b)
    B.SetDefTroopInfo(D.LuaDefTroppInfo(b.id, b.name, 0, b.owner, true))
end
-- A type-1 world boss at cell (20, 25), in battle: the raiders stand on the small boss's ring, and
-- the boss model Lua names stands in for the defenders.
function LuaGetWorldBossBattlePrefabName(bossType) return "FVMotherShip_1" end
boss = { id = 22, name = 'Kraken', pos = 200025, attacker = 102, owner = 1 }
boss.tile = CS.WorldMapConfig.PosToViewTile(boss.pos)
CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(boss.pos), true)
local now = CS.GameUtils.ServerTimeMSec
W.ParseWorldBossPointInfo(CS.LuaWorldMapUtils.PointWorldBoss('WorldBoss', boss.tile, boss.pos, 0, 'Kraken', 0, '', boss.owner, boss.id,
    '', '', 10, 0, { 1000, 1000, now, 0, now, 0, 20000 }, SA_WorldBossState.BOSS_IN_NORMAL, 1), 'UpdateOceanPoint')
W.UpdateOceanPointsEnd(boss.tile)
round(boss, 1000, 1000, true, bossDefend)
round(boss, 600, 400, false, bossDefend)
-- What the boss's battle stood on and who defended it, read before the camera moves on.
boss.layout = boss.field.battlePoint.name
boss.bossDefends = boss.field.DefendTroop == boss.field.DefendTroop.worldBossDefend.m_troopHandle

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

for _, b in ipairs({ city, relic, guardian, boss }) do
    local last = b.hp[#b.hp]
    print(string.format("battle %d: attacker %d hp, defender %d hp; %d beams, %d planes", b.id, last.atk, last.def,
        b.shots.MSLaser or 0, b.shots.FVAirPlane or 0))
end
