-- The LOD parts of the world map's objects from Lua, round the player's own city at cell (10, 30): an alliance flag,
-- an alliance boss with a battle (its raiders' troop icon on the minimap), a bombard tower, a relic's ground, a moving
-- NPC ship, the own and a rival city's buildings (the rival's unknown one too), an NPC raid's bombers and a scout's
-- march. On the map each shows; just under the minimap's height the ships and planes still show and the troop's icon
-- with them, scaled; farther out all go; the fortress warnings show by height. Then the map's island at (12, 12)
-- shows its port and its pets' habitat slots, which go below the city-port height.
CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true
function LuaGetMarchMainShipPrefabName(id, isMonster, isDefend, isMaxStar, isSpec) return "MarchMainShip_1" end

local U, P, Owner = CS.LuaWorldMapUtils.WorldMapUtils, CS.LuaWorldMapUtils, SA_WorldPointOwner
local mgr = CS.WorldMapMgr.getInstance()

local function frames(n)
    for i = 1, n do CS.UnityEngine.EngineLoop.Step() end
end

-- Each object whose LOD part is shown here, by name.
parts = {}

-- The own city (its headquarters) and, at (14, 30), a rival's with the headquarters and a building the map does not
-- know.
local city = require("owncity").Enter()
parts.Headquarters = city.myCity.transform:Find("CityBuildings"):GetChild(0).gameObject
local tile, pos = CS.WorldMapConfig.PosToViewTile(140030), 140030
U.ParseCityPointInfo(P.PointCity('City', tile, pos, 90001, 'Rival', 0, '', '', Owner.Enemy, 0, 1001, 0, 5, 0, '{}', 1, 0, 0,
    table.concat({ tile, pos, 90001, 1015, 10, 10, 1001, 20, 10 }, "\2"), '1', 0, 0, 5, 0, 0, 0, 0, 1, '', '', 0,
    CS.MainShipEquData(0, 0, 0, 0), false, 0, 0, -1, 0, {}), 'OnOceanPointAdded')
frames(2)
local rival = mgr:FindPointObject(mgr.mapInfo:get_Item(tile):get_Item(pos).gameObjectName).transform:Find("CityBuildings")
for i = 0, rival.childCount - 1 do
    local b = rival:GetChild(i)
    if b:GetComponent(typeof(CS.CityTileComponent)).m_buildingRes.name == "BuildingUnknow" then parts.Unknown = b.gameObject end
end

-- The points round the city, each added by its Parse function.
local function point(name, x, y, parse, record)
    local tile, pos = CS.WorldMapConfig.PosToViewTile(x * 10000 + y), x * 10000 + y
    U[parse](record(tile, pos), 'OnOceanPointAdded')
    frames(1)
    parts[name] = mgr:FindPointObject(mgr.mapInfo:get_Item(tile):get_Item(pos).gameObjectName)
    return pos
end
point('AllianceFlag', 12, 29, 'ParseAllianceFlagPointInfo', function(t, p)
    return P.PointAllianceFlag('AllianceFlag', t, p, 0, 'Flag', 0, '', Owner.Friendly, 0, '', '', 1, 'Flag', '0',
        SA_UnionBuild.BuildState_Done, 0, 0, 0, 1, true, 0, false)
end)
point('AllianceBoss', 8, 31, 'ParseAllianceBossPointInfo', function(t, p)
    return P.PointAllianceBoss('AllianceBoss', t, p, 0, 'Kraken', 0, '', Owner.Enemy, 7, '', '', 100, 5)
end)
point('BTower', 10, 33, 'ParseBTowerPointInfo', function(t, p)
    return P.PointBTower('BTower', t, p, 0, 'Tower', 0, '', Owner.Enemy, 0, '', '', 'BTowerView', 0, '0', 0, 0, 0)
end)
local relic = point('RelicCenter', 12, 32, 'ParseRelicCenterPointInfo', function(t, p)
    local seal = SA_RelicBPosState.RELIC_BPOS_SEAL
    return P.PointRelicCenter('RelicCenter', t, p, 0, 'Relic', 0, '', Owner.Enemy, 0, '', '', '', 1, '0',
        { seal, seal, seal, seal }, 0, 0, '', { 1000, 1000, 1000, 0, CS.GameUtils.ServerTimeMSec })
end)
parts.RelicCenter = nil
parts.RelicBaseElement = mgr.m_relicBaseElement:get_Item(relic).gameObject

-- Battle 7 at the alliance boss: the raiders' troop gets its icon on the minimap.
local B, data = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils, require("battledata")
B.StartRefreshMapBattle(7)
B.SetMapBattleBoatsRefresh(data.gunboats(101, 1000, true, true, "Raider", 80029, Owner.Enemy, true), 7)
B.EndRefreshMapBattle(7)
troopIcon = parts.AllianceBoss.transform:Find("Base"):GetComponent(typeof(CS.FVMapBattleField)).troopIcon:get_Item(101)

-- A merchant ship sailing from (8, 28) to (12, 28) in a minute, an NPC raid's bombers over the city and a scout flying
-- from the city to (14, 32).
local npc = CS.NPCMgr.getInstance()
npc:AddNPC(50, 50, 80028, 120028, CS.GameUtils.ServerTimeMSec, "NPCShip", 60000)
npc:OnAddNPCEnd()
parts.NPCShip = npc:GetNPCObject(50, 50)
U.CreateNBattle(100030, 0)
parts.Bombers = city.myCity:GetComponentInChildren(typeof(CS.MonsterPlaneControl)).gameObject
CS.LuaMarchUtils.MarchUtils.ParseUpdateMarch(CS.LuaMarchUtils.MarchLuaData(9, 90, 10, 30, 14, 32, 60000, 0, 2,
    SA_MarchType.ScoutDepart, 1, 0, 0, false, 0, '', 0, 0, 0, 0, 0, 0, { 0, 0, 0, 0 }, { 0, 0, 0 }, { 0, 0, 0 }, { 0, 0, 0, 0 },
    1, '', nil, { 1, 1, 1, 1 }, 0, 60000, '', 0, 0, nil, { 0, 0, 0 }, nil, { false, false, false }, { 0, 0, 0, 0, 0 }, nil, ''))
frames(2)
parts.Scout = mgr:FindTroopByMarchId(9):GetComponentInChildren(typeof(CS.LodScoutTroop)).gameObject

-- Which parts their LOD parts show.
function Shown()
    local shown = {}
    for name, obj in pairs(parts) do
        if obj.activeSelf then shown[#shown + 1] = name end
    end
    table.sort(shown)
    return #shown > 0 and table.concat(shown, ", ") or "none"
end

-- Whether the island shows its port, and how many locked habitats its slots hold.
function IslandShown()
    local habitat = island:Find("SlotsPetHabitat")
    return "port " .. tostring(island:Find("SlotsPort").gameObject.activeSelf) .. ", habitats "
        .. (habitat.gameObject.activeSelf and habitat:GetComponentsInChildren(typeof(CS.PoolObject)).Length or 0)
end

local function zoom(dis)
    CS.CameraUtils.Instance:ZoomToDis(dis, nil, 0.5, 0.5, 0)
    frames(10)
end

-- What shows at each step, by the step's name, as printed.
seen = {}
local function see(step, what)
    seen[step] = what
    print(step .. ": " .. what)
end

zoom(CS.CameraLODConst.m_defaultMapDis)
see("on the map", Shown())
-- Just under the minimap's height the ships and planes still show, and the troop's icon at its scale.
zoom(165)
see("in the minimap", string.format("%s, troop icon shown %s at scale %.2f", Shown(),
    tostring(troopIcon.gameObject.activeSelf), troopIcon.objBase.transform.localScale.x))
zoom(230)
see("farther out", Shown() .. ", troop icon shown " .. tostring(troopIcon.gameObject.activeSelf))

-- The fortress warnings under attack: the map's shows from the towers' height up to the minimap's, the high minimap's
-- below the towers' height.
CS.MiniMapUtils.SetMapLowFortressIcons({ { pos = 120030, subType = 2 } })
CS.MiniMapUtils.SetMapHighFortressIcons({ { pos = 80030, subType = 4 } })
local warnings = CS.NewMiniMapMgr.Instance.m_towersIconParent.transform
local function warned()
    return "map's " .. tostring(warnings:Find("mapFortress").gameObject.activeSelf) .. ", high minimap's "
        .. tostring(warnings:Find("MiniMapFortress").gameObject.activeSelf)
end
frames(1)
see("warnings in the minimap", warned())
zoom(400)
see("warnings far out", warned())

-- The map's island at (12, 12) with its port and habitats, then zoomed out, still above the minimap.
zoom(CS.CameraLODConst.m_defaultMapDis)
CS.CameraUtils.Instance:MoveToPosition(CS.WorldMapConfig.CoordinateToPos(120012), true)
frames(10)
island = CS.UnityEngine.Object.FindObjectOfType(typeof(CS.LodIsland)).transform
see("at the island", IslandShown())
zoom(140)
see("zoomed out", IslandShown())

-- The raid flies on until its run ends (its bombers back in their pool and its bombs burst).
local raid = city.myCity:GetComponent(typeof(CS.NpcAttackCityControl))
for i = 1, 300 do
    if not raid.enabled then break end
    frames(1)
end
print("raid over: " .. tostring(not raid.enabled))
