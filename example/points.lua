-- Every point kind from Lua: each point in the list below is added (OnOceanPointAdded), changed
-- (OnOceanPointChanged) and deleted (OnOceanPointDeleted) through its Parse<Kind>PointInfo, and shows
-- its states on the way (a resource site's owner flag, ...); between change and delete the chests open. A test may
-- set POINTS_STEPWISE before running the file, then call AddPoints, ChangePoints, OpenChests and DeletePoints itself.

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

local U = CS.LuaWorldMapUtils.WorldMapUtils
local P = CS.LuaWorldMapUtils
local Owner = SA_WorldPointOwner

-- A point's view tile and cell key from its cell.
local function cell(x, y)
    local pos = x * 10000 + y
    return CS.WorldMapConfig.PosToViewTile(pos), pos
end

-- The states a point shows, read off its object.
local function FlagState(obj)
    local point = obj:GetComponent(typeof(CS.ForDemoFakeBase))
    local base = point.mapFlagBase
    if base == nil or not base.activeSelf then return "no flag" end
    return "flag " .. point:GetFlagMaterial().mainTexture.name
end

local function HpState(obj)
    local info = obj.transform:Find("mapHpInfo")
    if info == nil or not info.gameObject.activeSelf then return "no hp bar" end
    info = info:GetComponent(typeof(CS.MapHpInfo))
    local bar = info.HPBar:GetComponent(typeof(CS.HpBarComponent))
    return "hp " .. bar:getHp() .. "/" .. bar:getMaxHp()
end

-- The owner's flag a monster shows over its resource icons.
local function ResourceFlagState(obj)
    local point = obj:GetComponent(typeof(CS.ForDemoFakeBase))
    local icons = point.mapFlagBaseResource
    if icons == nil or not icons.activeSelf then return "no flag" end
    return "flag " .. point:GetFlagMaterial().mainTexture.name .. " with resource icons"
end

-- An alliance building's state: being built until a minute from now, or done once changed.
function Build(done) return done and SA_UnionBuild.BuildState_Done or SA_UnionBuild.BuildState_Building end
function BuildEnd() return CS.GameUtils.ServerTimeMSec + 60000 end

local function BuildState(obj)
    local effect = obj.transform:Find("allianceBuilding_effect")
    return (effect ~= nil and effect.gameObject.activeSelf) and "being built" or "built"
end

-- Which of the relic's guardian lasers shine (the relic's ground stands at its centre, 300028).
function Lasers(obj)
    local ok, element = CS.WorldMapMgr.getInstance().m_relicBaseElement:TryGetValue(300028)
    if not ok then return 0 end
    local shining = {}
    for i = 0, 3 do
        if Count(element.m_lasersPos[i].transform, "RelicNPCLaser") > 0 then shining[#shining + 1] = i + 1 end
    end
    return table.concat(shining, " ")
end

-- How many children of a transform bear the name.
function Count(trans, name)
    local n = 0
    for i = 0, trans.childCount - 1 do
        if trans:GetChild(i).name == name and trans:GetChild(i).gameObject.activeSelf then n = n + 1 end
    end
    return n
end

-- How many boats each of a monster's fleets shows.
function Fleets(obj)
    local fleets = obj:GetComponent(typeof(CS.MonsterCreateBoats)).m_ships
    local shown = {}
    for i = 0, fleets.Length - 1 do
        local n = 0
        for j = 0, fleets[i].m_ships.Length - 1 do
            local boat = fleets[i].m_ships[j]
            if boat ~= nil and boat.activeSelf then n = n + 1 end
        end
        shown[#shown + 1] = n
    end
    return table.concat(shown, " ")
end

local function GatherState(obj)
    local pop = obj:GetComponent(typeof(CS.AllianceResPoint)).gatherIcon
    if pop == nil or not pop.activeSelf then return "no gatherers" end
    return "gatherers " .. pop:GetComponent(typeof(CS.UIMapAllyMinePop)).selfAmount.text
end

-- A resource site's record (its owner is the point's, or its new owner once changed; a change moves it to another
-- strategy side).
local function ResRecord(p, changed)
    return P.PointRes('Res', p.tile, p.pos, 0, 'Res', 0, '', changed and p.newOwner or p.owner, 0, 3, 1, changed and 2 or 1, '', 0, 0, 0, 0, '', '', 0, 0)
end

-- A war airdrop's record (its owner is its camp) and the clip its animator plays with its flag.
local function AirDropRecord(p, changed)
    local state = p.open and SA_AllianceCSWarAirDropPosState.Open or SA_AllianceCSWarAirDropPosState.Close
    return P.PointAllianceCSAirDrop('AllianceCSAirDrop', p.tile, p.pos, 0, 'Airdrop', 0, '', p.camp, changed and 5 or 0, '', '', '', state, {})
end

local function AirDropState(obj)
    local animator = obj:GetComponent(typeof(CS.AllianceCSAirDropPoint)).meshCom.m_animator
    return "plays " .. animator:GetCurrentAnimationClipState(0)[0].clip.name .. ", " .. FlagState(obj)
end

-- A sleeping guardian's pop over it, shown or not.
local function LeisurePopState(obj)
    local pops = CS.UnityEngine.Object.FindObjectsOfType(typeof(CS.LodUIMapLeisurePop))
    for i = 0, pops.Length - 1 do
        if pops[i].targetPoint ~= nil and pops[i].targetPoint.gameObject == obj then return "its pop shows" end
    end
    return "no pop"
end

-- The tip pop over a point (the city pop kept under its cell).
local function TipPopState(obj)
    local c = obj:GetComponent(typeof(CS.ForDemoFakeBase)).c_pos
    local ok, pop = CS.UIManager.GetInstance().CityUITrans:TryGetValue(math.floor(c.x) * 10000 + math.floor(c.y))
    return ok and ("tip " .. pop:GetComponent(typeof(CS.UICity)).PopTrans.name) or "no tip"
end

-- Whether a large NPC depot's attack effect plays.
local function AttackState(obj)
    local effect = obj:GetComponent(typeof(CS.NPCDepotBPoint)).mesh:GetComponent(typeof(CS.NewNPCDepotBBase)).m_attackEffect
    return effect.gameObject.activeSelf and effect.isPlaying and "attacking" or "not attacking"
end

-- Each point: its kind, its cell, its Parse function and its record (changed or not).
Points = {
    -- Resource sites owned by me, a friend and an enemy: each shows its owner's flag (an enemy's once its
    -- record changes: the flag is drawn afresh then).
    { kind = 'Res', x = 20, y = 20, parse = 'ParseResPointInfo', record = ResRecord, owner = Owner.Mine, state = FlagState },
    { kind = 'Res', x = 22, y = 20, parse = 'ParseResPointInfo', record = ResRecord, owner = Owner.Friendly, state = FlagState },
    { kind = 'Res', x = 24, y = 20, parse = 'ParseResPointInfo', record = ResRecord, owner = Owner.Enemy, state = FlagState },
    -- A large NPC depot, damaged (its HP bar shows); changed, it is in battle and fires (its guardian's fire clip plays
    -- the attack effect).
    { kind = 'NPCDepotB', x = 30, y = 20, parse = 'ParseNPCDepotBPointInfo', record = function(p, changed)
        return P.PointNPCDepotB('NPCDepotB', p.tile, p.pos, 0, 'Depot', 0, '', Owner.Enemy, changed and 7 or 0, '', '', 3, 90, { 1000, 400 })
    end, state = function(obj) return HpState(obj) .. ", " .. obj:GetComponent(typeof(CS.NPCDepotBPoint)).curState:ToString() .. ", " .. AttackState(obj) end },
    -- A small NPC depot.
    { kind = 'NPCDepotM', x = 32, y = 20, parse = 'ParseNPCDepotMPointInfo', record = function(p, changed)
        return P.PointNPCDepotM('NPCDepotM', p.tile, p.pos, 0, 'Supply', 0, '', Owner.Enemy, 0, '', '', changed and 'Open %1' or '', { BuildEnd(), 0 })
    end },
    -- An empty city: the monster point that holds its battle.
    { kind = 'EmptyCity', x = 34, y = 20, parse = 'ParseEmptyCityPointInfo', record = function(p, changed)
        return P.PointEmptyCity('EmptyCity', p.tile, p.pos, 0, 'Ruins', 0, '', Owner.Enemy, 0, changed and 1 or 0, '', '', 1, 0, 0)
    end },
    -- A tower held by a friend's alliance; seen from the map's height its birds circle it.
    { kind = 'MTower', x = 20, y = 24, parse = 'ParseMTowerPointInfo', record = function(p, changed)
        return P.PointMTower('MTower', p.tile, p.pos, 0, 'Tower', 0, '', Owner.Friendly, 0, '', '', changed and '2' or '0', 1, 0, 'North', 0, 0, 0, 0, { 0 })
    end, state = function(obj) return "birds " .. Count(obj:GetComponentInChildren(typeof(CS.MapCityBuilding)).transform, "BirdBlack") end },
    -- Alliance buildings: a fortress, a depot and a resource site being built (their scaffolding shows; the
    -- site's gatherers' pop counts three), a dock and a turret; changed, they are done.
    { kind = 'AllianceFortress', x = 24, y = 24, parse = 'ParseAllianceFortressPointInfo', record = function(p, changed)
        return P.PointAllianceFortress('AllianceFortress', p.tile, p.pos, 0, 'Fort', 0, '', Owner.Mine, 0, '', '', 1, 'Keep', '2', Build(changed), BuildEnd(), 0, 0, 1, false)
    end, state = BuildState },
    { kind = 'AllianceDepot', x = 28, y = 24, parse = 'ParseAllianceDepotPointInfo', record = function(p, changed)
        return P.PointAllianceDepot('AllianceDepot', p.tile, p.pos, 0, 'Depot', 0, '', Owner.Mine, 0, '', '', 1, 'Store', '2', Build(changed), BuildEnd(), 0)
    end, state = BuildState },
    { kind = 'AllianceRes', x = 32, y = 24, parse = 'ParseAllianceResPointInfo', record = function(p, changed)
        return P.PointAllianceRes('AllianceRes', p.tile, p.pos, 0, 'Mine', 0, '', Owner.Mine, 0, '', '', 1, 'Mine', '2', Build(changed), BuildEnd(), 0, 1, 0, changed and 0 or 3)
    end, state = function(obj) return BuildState(obj) .. ", " .. GatherState(obj) end },
    { kind = 'AllianceDock', x = 28, y = 28, parse = 'ParseAllianceDockPointInfo', record = function(p, changed)
        return P.PointAllianceDock('AllianceDock', p.tile, p.pos, 0, 'Dock', 0, '', Owner.Mine, 0, '', '', 1, 'Dock', '2', Build(true), 0, 0, 0, 1, false, changed and 2 or 0, { 0 })
    end, state = function(obj) return "anim state " .. obj:GetComponent(typeof(CS.AllianceDockPoint)).meshCom.m_animator:GetInteger("state") end },
    -- War airdrops: the blue camp's closed, the red camp's open under its camp's flag (a change only tells them of
    -- a battle). Deleted, each plays its sinking clip and goes at its end.
    { kind = 'AllianceCSAirDrop', x = 26, y = 28, parse = 'ParseAllianceCSAirDropPointInfo', record = AirDropRecord,
        camp = SA_AllianceCSWarCamp.Blue, open = false, state = AirDropState },
    { kind = 'AllianceCSAirDrop', x = 26, y = 32, parse = 'ParseAllianceCSAirDropPointInfo', record = AirDropRecord,
        camp = SA_AllianceCSWarCamp.Red, open = true, state = AirDropState },
    { kind = 'AllianceTurret', x = 20, y = 28, parse = 'ParseAllianceTurretPointInfo', record = function(p, changed)
        return P.PointAllianceTurret('AllianceTurret', p.tile, p.pos, 0, 'Turret', 0, '', Owner.Mine, 0, '', '', 1, 'Gun', '2', Build(true), 0, 0, 0)
    end },
    -- A relic centre, damaged (its HP bar shows), with its first guardian awake (that guardian's laser shines);
    -- changed, the second wakes too. Its third guardian is awake beside it (its laser shines); changed, it is
    -- sealed for good and dies (its laser goes out).
    { kind = 'RelicCenter', x = 30, y = 28, parse = 'ParseRelicCenterPointInfo', record = function(p, changed)
        local wake, seal = SA_RelicBPosState.RELIC_BPOS_WAKE, SA_RelicBPosState.RELIC_BPOS_SEAL
        return P.PointRelicCenter('RelicCenter', p.tile, p.pos, 0, 'Relic', 0, '', Owner.Enemy, 0, '', '', '', 1, '0',
            { wake, changed and wake or seal, seal, seal }, 0, 0, '', { 800, 1000, 1000, 0, CS.GameUtils.ServerTimeMSec })
    end, state = function(obj) return HpState(obj) .. ", lasers " .. Lasers(obj) end },
    { kind = 'RelicNPC', x = 30, y = 26, parse = 'ParseRelicNPCPointInfo', record = function(p, changed)
        return P.PointRelicNPC('RelicNPC', p.tile, p.pos, 0, 'Guardian', 0, '', Owner.Enemy, 0, '', '', 300028, 1, 3,
            changed and SA_RelicBPosState.RELIC_BPOS_PERMANENT_SEAL or SA_RelicBPosState.RELIC_BPOS_WAKE, 0, '', { 300, 1000 })
    end, state = function(obj) return HpState(obj) .. ", " .. obj:GetComponent(typeof(CS.RelicNPCPoint)).curState:ToString() end },
    -- An alliance's elite boss of mine, damaged: its owner's flag, its HP bar and its level show, and its four
    -- fleets a boat for each 100 of their display numbers; changed, it is a level higher and its fleets grow.
    { kind = 'AllianceEliteBoss', x = 26, y = 30, parse = 'ParseAllianceEliteBossPointInfo', record = function(p, changed)
        return P.PointAllianceEliteBoss('AllianceEliteBoss', p.tile, p.pos, 0, 'Elite', 0, '', Owner.Mine, 0, changed and 6 or 5, 0, 1, 0,
            '', '', 0, changed and { 300, 200, 100, 400, 0 } or { 100, 100, 100, 100, 0 }, 0, '', { 1000, 700 })
    end, state = function(obj)
        local level = obj.transform:Find("LevelNumber/Resource_Lv_Point"):GetChild(0):GetComponent(typeof(CS.MapElementLevelNumber))
        return FlagState(obj) .. ", " .. HpState(obj) .. ", level " .. level.m_text.text .. ", fleets " .. Fleets(obj)
    end },
    -- A fort on a city's island; changed, it shows its state: broken.
    { kind = 'Fort', x = 24, y = 28, parse = 'ParseFortPointInfo', record = function(p, changed)
        return P.PointFort('Fort', p.tile, p.pos, 0, 'Fort', 0, '', Owner.Enemy, 0, 1, changed and 2 or 1, 0, 0, 0, 0, 0)
    end, state = function(obj)
        local model = obj:GetComponent(typeof(CS.FortPoint)).fortMesh.transform:GetChild(0)
        local whole, broken = model:GetChild(0).gameObject.activeSelf, model:GetChild(1).gameObject.activeSelf
        return whole == broken and "as built" or (whole and "whole" or "broken")
    end },
    -- An NPC and a treasure-map dig site (its reward shows when it goes).
    { kind = 'NPC', x = 14, y = 16, parse = 'ParseNPCPointInfo', record = function(p, changed)
        return P.PointNPC('NPC', p.tile, p.pos, 0, 'Pirate', 0, '', Owner.Enemy, 0, '', '', changed and 1 or 0, '', '', 0, 0, '', '', '')
    end },
    { kind = 'TreasureMap', x = 16, y = 16, parse = 'ParseTreasureMapPointInfo', record = function(p, changed)
        return P.PointTreasureMap('TreasureMap', p.tile, p.pos, 0, 'Chest', 0, '', 0, 0, '', '', changed and 1 or 0, '', '', 0)
    end },
    { kind = 'GveBoss', x = 18, y = 16, parse = 'ParseGveBossPointInfo', record = function(p, changed)
        return P.PointGveBoss('GveBoss', p.tile, p.pos, 0, 'Leviathan', 0, '', Owner.Enemy, 0, '', '', changed and 2 or 1)
    end },
    { kind = 'IslandRes', x = 20, y = 16, parse = 'ParseIslandResPointInfo', record = function(p, changed)
        return P.PointIslandRes('IslandRes', p.tile, p.pos, 0, 'Ore', 0, '', 0, 0, 1, changed and 2 or 1, '', '', '', 0, 0)
    end },
    { kind = 'PetTrade', x = 22, y = 16, parse = 'ParsePetTradePointInfo', record = function(p, changed)
        return P.PointPetTrade('PetTrade', p.tile, p.pos, '', '')
    end },
    -- A swirl of the second kind.
    { kind = 'Swirl', x = 12, y = 18, parse = 'ParseSwirlPointInfo', record = function(p, changed)
        return P.PointSwirl('Swirl', p.tile, p.pos, 0, 'Swirl', 0, '', 0, 0, '', '', 2)
    end, state = function(obj) return obj:GetComponent(typeof(CS.SwirlPoint)).swirl1.activeSelf and "swirl 1" or "swirl 2" end },
    -- A swirl monster idling, turned 90 degrees.
    { kind = 'SwirlMonster', x = 14, y = 18, parse = 'ParseSwirlMonsterPointInfo', record = function(p, changed)
        return P.PointSwirlMonster('SwirlMonster', p.tile, p.pos, 0, 'Eddy', 0, '', Owner.Enemy, 0, '', '', 3, 90)
    end, state = function(obj)
        local point = obj:GetComponent(typeof(CS.SwirlMonsterPoint))
        return point.m_curState:ToString() .. ", turned " .. math.floor(point.mesh.transform:GetChild(0).localEulerAngles.y + 0.5)
    end },
    -- An unknown area of size 3 (its middle footprint) with its tip pop.
    { kind = 'Unknow', x = 16, y = 18, parse = 'ParseUnknowPointInfo', record = function(p, changed)
        return P.PointUnknow('Unknow', p.tile, p.pos, 0, '', 0, '', 0, 0, '', '', 3)
    end, state = function(obj) return (obj:GetComponent(typeof(CS.UnknowPoint)).size3.activeSelf and "size 3" or "not size 3") .. ", " .. TipPopState(obj) end },
    -- A pumpkin monster idling; changed, it is in battle and attacks.
    { kind = 'PumpkinMonster', x = 18, y = 18, parse = 'ParsePumpkinMonsterPointInfo', record = function(p, changed)
        return P.PointPumpkinMonster('PumpkinMonster', p.tile, p.pos, 0, 'Pumpkin', 0, '', Owner.Enemy, changed and 9 or 0, {}, '', '')
    end, state = function(obj)
        local anims = obj:GetComponent(typeof(CS.PumpkinMonsterPoint)).mesh:GetComponent(typeof(CS.PumpkinMonster)).m_anims
        return anims:IsPlaying('attach') and "attacks" or (anims:IsPlaying('idle') and "idles" or "still")
    end },
    -- A type-2 world boss charging (its effect grows, its countdown shows the last seconds), damaged (its HP
    -- bar shows); changed, it is in battle.
    { kind = 'WorldBoss', x = 14, y = 14, parse = 'ParseWorldBossPointInfo', record = function(p, changed)
        local now = CS.GameUtils.ServerTimeMSec
        return P.PointWorldBoss('WorldBoss', p.tile, p.pos, 0, 'Kraken', 0, '', Owner.Enemy, changed and 8 or 0, '', '', 10, 0,
            { 1000, 600, now + 60000, 0, now + 5000, 0, 20000 }, SA_WorldBossState.BOSS_IN_NORMAL, 2)
    end, state = function(obj)
        local countdown = CS.UnityEngine.Object.FindObjectOfType(typeof(CS.UIMapCountdown))
        return HpState(obj) .. ", countdown " .. (countdown.m_baseObj.activeSelf and countdown.m_baseText.text or "hidden")
    end },
    -- A boss of the dare in its normal state.
    { kind = 'BossDare', x = 16, y = 14, parse = 'ParseBossDarePointInfo', record = function(p, changed)
        return P.PointBossDare('BossDare', p.tile, p.pos, 0, 'Dare', 0, '', Owner.Enemy, changed and 8 or 0, '', '', 5, SA_WorldBossState.BOSS_IN_NORMAL, 0)
    end, state = function(obj)
        return "state " .. obj:GetComponent(typeof(CS.BossDarePoint)).meshCom.m_animator:GetInteger("state")
    end },
    -- An invaders' camp of size 3, damaged.
    { kind = 'Invader', x = 18, y = 14, parse = 'ParseInvaderPointInfo', record = function(p, changed)
        return P.PointInvader('Invader', p.tile, p.pos, 0, 'Raiders', 0, '', Owner.Enemy, 0, '', '', 3, { 800, 300, 0, 3, 0 })
    end, state = HpState },
    -- The holiday monster under its owner's flag with its resource icons.
    { kind = 'ThanksGivingMonster', x = 20, y = 18, parse = 'ParseThanksGivingMonsterPointInfo', record = function(p, changed)
        return P.PointThanksGivingMonster('ThanksGivingMonster', p.tile, p.pos, 0, 'Turkey', 0, '', Owner.Enemy, changed and 9 or 0, {}, '', '', { 0, 1 })
    end, state = ResourceFlagState },
    -- A resource monster; changed, damaged, it shows its HP bar and its owner's flag with its resource icons.
    { kind = 'ResourceMonster', x = 24, y = 18, parse = 'ParseResourceMonsterPointInfo', record = function(p, changed)
        return P.PointResourceMonster('ResourceMonster', p.tile, p.pos, 0, 'Crab', 0, '', Owner.Enemy, 0, '', '', 4, 45, { 1000, 500, 1 })
    end, state = function(obj)
        return HpState(obj) .. ", " .. ResourceFlagState(obj) .. ", " .. obj:GetComponent(typeof(CS.ResourceMonsterPoint)).curState:ToString()
    end },
    -- A jack-in-the-box that goes off in 90 s: its countdown, chat bubble and HP bar (a quarter left) show;
    -- changed, it is in battle and fires.
    { kind = 'PumpkinClown', x = 22, y = 18, parse = 'ParsePumpkinClownPointInfo', record = function(p, changed)
        return P.PointPumpkinClown('PumpkinClown', p.tile, p.pos, 0, 'Jack', 0, '', Owner.Enemy, changed and 9 or 0, { 'Boo!', 'Trick or treat?' }, '', '',
            { 1200, 300, CS.GameUtils.ServerTimeMSec + 90000 })
    end, state = function(obj)
        local c = obj:GetComponent(typeof(CS.PumpkinClownPoint)).c_pos
        local pos = math.floor(c.x) * 10000 + math.floor(c.y)
        local ui = CS.UIManager.GetInstance()
        return "chat " .. ui.MapChatContents:get_Item(pos):GetComponent(typeof(CS.UIMapChatContent)).m_text.text
            .. ", hp bar " .. ui.MapSpecialHeathBarContents:get_Item(pos):GetComponent(typeof(CS.UIMapSpecialHeathBar)).m_heathBar.fillAmount
    end },
    -- An enemy's resource site that becomes mine: once changed it shows my flag.
    { kind = 'Res', x = 26, y = 20, parse = 'ParseResPointInfo', record = ResRecord, owner = Owner.Enemy, newOwner = Owner.Mine, state = FlagState },
    -- The relic's fourth guardian, sealed: it sleeps under its pop.
    { kind = 'RelicNPC', x = 26, y = 22, parse = 'ParseRelicNPCPointInfo', record = function(p, changed)
        return P.PointRelicNPC('RelicNPC', p.tile, p.pos, 0, 'Guardian', 0, '', Owner.Enemy, 0, '', '', 300028, 1, 4, SA_RelicBPosState.RELIC_BPOS_SEAL, 0, '', { 1000, 1000 })
    end, state = function(obj) return obj:GetComponent(typeof(CS.RelicNPCPoint)).curState:ToString() .. ", " .. LeisurePopState(obj) end },
    -- The tower of an NPC attack on a city, its mesh scaled to the camera's height.
    { kind = 'NPCAttackCityTower', x = 28, y = 20, parse = 'ParseNPCAttackCityTowerPointInfo', record = function(p, changed)
        return P.PointNPCAttackCityTower('NPCAttackCityTower', p.tile, p.pos, 0, 'Tower', 0, '', Owner.Enemy, 0, '', '')
    end, state = function(obj)
        return string.format("mesh scaled %.2f", obj:GetComponent(typeof(CS.NPCAttackCityTowerPoint)).mesh.transform.localScale.x)
    end },
    -- A treasure whose chest opens (OpenChests) as a treasure map's does.
    { kind = 'Treasure', x = 12, y = 16, parse = 'ParseTreasurePointInfo', record = function(p, changed)
        return P.PointTreasure('Treasure', p.tile, p.pos, 0, 'Chest', 0, '', 0, 0, '', '')
    end },
}

for _, p in ipairs(Points) do
    p.tile, p.pos = cell(p.x, p.y)
end

local function frames(n)
    for i = 1, n do CS.UnityEngine.EngineLoop.Step() end
end

-- The scene object of a point, or nil.
function PointObject(p)
    local mgr = CS.WorldMapMgr.getInstance()
    local ok, tile = mgr.mapInfo:TryGetValue(p.tile)
    if not ok then return nil end
    local found, info = tile:TryGetValue(p.pos)
    if not found then return nil end
    return mgr:FindPointObject(info.gameObjectName)
end

-- The object of the n-th point of a kind in the list (the first by default).
function FindPoint(kind, n)
    n = n or 1
    for _, p in ipairs(Points) do
        if p.kind == kind then
            n = n - 1
            if n == 0 then return PointObject(p) end
        end
    end
    return nil
end

-- Each point's record (as added or changed) goes through its Parse function.
local function ParsePoints(changed, funType)
    for _, p in ipairs(Points) do
        U[p.parse](p:record(changed), funType)
    end
    frames(3)
end

function AddPoints() ParsePoints(false, 'OnOceanPointAdded') end

function ChangePoints() ParsePoints(true, 'OnOceanPointChanged') end

-- The chests of the treasure map's site and the treasure open (Lua's OnMapGetReward): each shows its reward to Lua
-- (ShowMapGetReward) when its open clip ends; Rewards keeps what each sent, by kind.
Rewards = {}
function OpenChests()
    local mgr = CS.WorldMapMgr.getInstance()
    for _, p in ipairs(Points) do
        if p.kind == 'TreasureMap' or p.kind == 'Treasure' then
            received.ShowMapGetReward = nil
            mgr:OnMapGetReward({ p.kind, tostring(p.tile), tostring(p.pos) })
            frames(32)
            Rewards[p.kind] = received.ShowMapGetReward
            print("chest of the " .. p.kind .. " opened: reward at " .. tostring(Rewards[p.kind]):gsub("\1", " "))
        end
    end
end

function DeletePoints()
    for _, p in ipairs(Points) do
        U.OnOceanPointDeleted(p.kind, p.tile, p.pos, 0)
    end
    frames(3)
end

-- Prints each point's object and the state it shows.
function ShowPoints(when)
    for _, p in ipairs(Points) do
        local obj = PointObject(p)
        if obj == nil then
            print(when .. ": " .. p.kind .. " at " .. p.pos .. ": no object")
        else
            print(when .. ": " .. p.kind .. " at " .. p.pos .. ": " .. obj.name .. (p.state and (", " .. p.state(obj)) or ""))
        end
    end
end

if not POINTS_STEPWISE then
    AddPoints()
    ShowPoints("added")
    ChangePoints()
    ShowPoints("changed")
    OpenChests()
    DeletePoints()
    ShowPoints("deleted")
end
