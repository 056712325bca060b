-- A rival city's towers of every kind in a map battle, run by the example after the start: on the
-- island's four foundations stand a magnetic tower (beams), an energy tower (missiles), a
-- machine-gun tower (salvoes) and a thump tower (bombard shells); over three rounds each fires its
-- own shots at the raiders, and Lua counts them as they come out of the pool and reads the HP.
local W = CS.LuaWorldMapUtils.WorldMapUtils
local B = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils
local D = CS.LuaBattleDispatcherUtils
local data = require "battledata"

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

-- The tracks the towers' shots fly (TrackMgr takes them from outside): the energy tower's
-- missiles, the machine-gun tower's bullets and the thump tower's shells.
for _, track in ipairs({ "Foundation04_01", "Foundation03_01", "FVMotherShip6_C_Skill" }) do
    CS.TrackMgr.TrackInfoMap:set_Item(track, CS.UnityEngine.ScriptableObject.CreateInstance(typeof(CS.TrackInfo)))
end

-- The rival city at cell (15, 25) and its towers, one of each kind (level 5), by foundation.
city = { id = 21, pos = 150025, attacker = 101, owner = 3,
    towers = { SA_AssetNoLevel.MagnTower, SA_AssetNoLevel.EnergyTower, SA_AssetNoLevel.MachineGunTower, SA_AssetNoLevel.ThumpTower } }
city.tile = CS.WorldMapConfig.PosToViewTile(city.pos)
CS.CityBuildingMgr.getInstance():InitBuildingInfo(table.concat({ 1015, 5, 5, 1 }, "\1"), false)
CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(city.pos), true)
W.ParseCityPointInfo(CS.LuaWorldMapUtils.PointCity('City', city.tile, city.pos, 90003, 'Rival', 0, '', '', city.owner, city.id,
    1001, 0, 5, 0, '{}', 1, 0, 0, table.concat({ city.tile, city.pos, 90003, 1015, 10, 10 }, "\2"), '1', 0, 0, 5, 0, 0, 0, 0, 1, '', '', 0,
    CS.MainShipEquData(0, 0, 0, 0), false, 0, 0, -1, 0, {}), 'UpdateOceanPoint')
W.UpdateOceanPointsEnd(city.tile)
local function cityTowers(b)
    B.SetDefTroopInfo(D.LuaDefTroppInfo(b.id, "Rival", 0, b.owner, false))
    for pos, kind in ipairs(b.towers) do
        B.SetCityTowerInfo(D.LuaCityTowerData(b.id, kind * 1000 + 5, pos, 500, { b.attacker }))
    end
end
data.round(city, 1000, 1000, true, cityTowers)
data.round(city, 800, 700, false, cityTowers)
data.round(city, 600, 400, false, cityTowers)

local last = city.hp[#city.hp]
print(string.format("city %d: attacker %d hp, defender %d hp; %d beams, %d missiles, %d bullets, %d shells", city.id, last.atk, last.def,
    city.shots.MSLaser or 0, city.shots.FVCityTowerDefendShoot2Missile or 0, city.shots.FVCityTowerBullet or 0, city.shots.FVCityTowerShell or 0))
