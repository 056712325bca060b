-- The minimap part's jobs from Lua: the server-selection map (blocks, the server-info request, a selection),
-- the view requests the ocean and the minimap send when the camera moves, and the minimap's answer: the points
-- round the view, whose icons the C# side places (with the alliance's buildings, their states, a swirl, and the
-- event and alliance-war points, whose icons show by the camera's height); the
-- area/tower minimap (the map's areas, their border and the towers' icons, example/areaminimap.lua); an alliance's
-- territory outline (example/territory.lua), an alliance's map mark, a fortress's warning, a member's city, and an
-- area picked in the select-area phase; the icons' alpha materials; then, on the minimap, a second area picked (cleared
-- and picked again), the own troops' markers, a tower held by an alliance, fortress warnings of the map and the high
-- minimap, dark seas and the arrow's click.

function LuaSendServerInfoReq(ids)
    local t = {}
    for i = 1, #ids do t[#t + 1] = ids[i] end
    print("server infos asked for: " .. table.concat(t, ","))
end
function LuaUpdateWorldMapView(x, y) print("world map view: " .. x .. "," .. y) end
function LuaUpdateMiniMapView(x, y, flod)
    print("minimap view: " .. x .. "," .. y .. " lod " .. flod)
    require("minimappoints").Answer(x, y)
    require("minimappoints").AllianceAnswer(x, y)
    require("minimappoints").EventAnswer(x, y)
end
function LuaOnMapPointAddOK(pos) print("minimap icon placed for point " .. pos) end

CS.ServerMapBridge.SetServerCount(20)
CS.ServerMapBridge.OpenServerMap()
CS.ServerMapBridge.SetMapSize(3)
CS.ServerMapBridge.SetViewSize(1)
CS.ServerMapBridge.SelectServer(17)
local map = CS.UnityEngine.GameObject.Find("ServerMap(Clone)")
local block = map:GetComponentInChildren(typeof(CS.ServerBlock))
print("block " .. block.blockID .. ", server 17 selected: " .. tostring(block.transform:Find("area_0_3") ~= nil))
CS.ServerMapBridge.CloseServerMap()

-- On the world map (what entering it sets), the camera zooms out below the minimap's height: the next frames
-- switch to the minimap, which asks for its view.
CS.Loading.IsMap = true
CS.WorldMapMgr.getInstance().hasEnterGame = true
CS.CameraUtils.Instance:ZoomToDis(230, nil, 0.5, 0.5, 0)

-- Alliance 7's territory: the 3 x 3 tiles round (20, 20), drawn as one rounded outline.
local T = require "territory"
CS.BaseMapUtils.SetMapTerritoryDatas({ T.Data(20, 20, 1, 7, "FF0000", true) })
local territory = CS.ContainerMgr.Instance.Territory[0]:GetComponentInChildren(typeof(CS.MapAllianceTerritory))
print("territory outline vertices: " .. territory.m_corner:GetComponent(typeof(CS.UnityEngine.MeshFilter)).sharedMesh.vertexCount)

-- The area/tower minimap: the map's areas and their border, the centre tower of area 1 and a tower of area 2.
require("areaminimap").Show(330033, 70007)
local towers = CS.NewMiniMapMgr.Instance.m_towersIconParent.transform
for i = 0, towers.childCount - 1 do
    local t = towers:GetChild(i)
    print("minimap " .. t.name .. " at " .. tostring(t.position))
end

-- An alliance's attack mark on tile (18, 22): its pop, its mask on the map and its mark on the real minimap.
CS.WorldMapMgr.getInstance():UpdateMapMarkUI({ "1", "180022", "MapAllyMaskAttack", "-1", "-1", "0", "Attack here",
    tostring(SA_FavoritesType.STOW_U_ATTACK) })
print("ally mark at " .. tostring(CS.UIManager.GetInstance().MapMarksUITrans:get_Item(180022).position))

-- The alliance's fortress under attack at (12, 12) (its warning on the area minimap) and a member's city at (14, 12) on
-- the real minimap.
CS.MiniMapUtils.SetMiniMapAFortressIcons({ { pos = 120012, subType = SA_WorldPointOwner.Friendly } })
CS.MiniMapUtils.SetMapMembersIcons({ { pos = 140012, subType = SA_WorldPointOwner.Friendly } })
print("fortress warning shown: " .. tostring(CS.NewMiniMapMgr.Instance.m_towersIconParent.transform:Find("MiniMapAFortressIcon").gameObject.activeSelf))
print("member city at " .. tostring(CS.MiniMapMgr.Instance.realMapCityParent.transform:Find("MiniRealMapCityIcon").position))

-- The select-area phase: the player picks area 1, which blinks.
CS.WorldMapMgr.bIsInSelectAreaPhaseFlag = true
CS.NewMiniMapMgr.Instance:SelectArea(1)
local area = CS.NewMiniMapMgr.Instance.m_holder.transform:Find("Area/dist1")
print("picked area blinks: " .. tostring(area:GetComponent(typeof(CS.UnityEngine.Animation)):IsPlaying("areaAnim")))
CS.WorldMapMgr.bIsInSelectAreaPhaseFlag = false

-- The event points' icons (minimappoints.lua's EventAnswer), each of its kind's class: far out only the big ones show
-- (fortress, war point, hydra's big depot, resource monster, relic centre), and just under the minimap's height all
-- of them with their level texts.
local function showIcons()
    for i = 1, 30 do CS.UnityEngine.EngineLoop.Step() end
    local shown = {}
    local it = CS.MiniMapMgr.Instance.pointsCom:GetEnumerator()
    while it:MoveNext() do
        local icon = it.Current.Value
        if icon.gameObject.activeSelf then
            local txt = (icon.txtObj.activeSelf and icon.txtMesh.text ~= "") and (" " .. icon.txtMesh.text) or ""
            shown[#shown + 1] = icon:GetType().Name .. txt
        end
    end
    table.sort(shown)
    print("minimap lod " .. math.floor(CS.MainCameraController.Instance.curLodInfo.flod) .. ": " .. table.concat(shown, ", "))
end
showIcons()
CS.CameraUtils.Instance:ZoomToDis(165, nil, 0.5, 0.5, 0)
showIcons()

-- The icons' shared materials (gather, member city, troop state, tower, swirl and building-state ones) fade together
-- with the camera's height: the alpha list is rebuilt from them.
CS.MiniMapMgr.Instance:ResetAlphaMaterials()
print("minimap alpha materials: " .. CS.MiniMapMgr.Instance.m_alphaMaterials.Count)

-- The real minimap's top icons: the hydra's hoard, a war point under attack with its name bar, and a moving world
-- boss, whose small icon shows its heading; then the boss leaves.
require("minimappoints").TopIcons(10, 10)
for i = 1, 30 do CS.UnityEngine.EngineLoop.Step() end
local top = CS.MiniMapMgr.Instance.pointRootAlwaysShow.transform
local war = top:Find("AllianceCSWar"):GetComponentInChildren(typeof(CS.MiniRealMapACSWar))
local boss = top:Find("WorldBoss"):GetComponentInChildren(typeof(CS.MiniRealMapWorldBoss))
local function material(obj) return obj:GetComponent(typeof(CS.UnityEngine.Renderer)).sharedMaterial.name end
print("hoard shown: " .. tostring(CS.MiniMapMgr.Instance.realMapAllyMarkParent:GetComponentInChildren(typeof(CS.MiniRealMapHydraHoard)) ~= nil)
    .. ", war point's bar: " .. war.objBase.transform:Find("buildInfo"):GetComponent(typeof(CS.MiniMapInfoBar)).Txt:GetComponent(typeof(CS.UnityEngine.TextMesh)).text
    .. ", world boss " .. material(boss.logo) .. " heading " .. material(boss.m_mapIcon.logo) .. " at " .. tostring(boss.transform.position))
CS.MiniMapUtils.UpdateTopMiniMapIcons({ pos = 140010, pointType = SA_PositionState.WorldBoss }, true)
print("world boss left: " .. tostring(not boss.gameObject.activeSelf))

local function frames(n) for i = 1, n do CS.UnityEngine.EngineLoop.Step() end end
local mgr = CS.NewMiniMapMgr.Instance
local function at(t) return string.format("(%g, %g)", t.position.x, t.position.z) end

-- The select-area phase again: picking area 2 stops area 1's blink, and clearing the pick stops area 2's.
local function blinks(id)
    local anim = mgr.m_holder.transform:Find("Area/dist" .. id):GetComponent(typeof(CS.UnityEngine.Animation))
    return anim ~= nil and anim:IsPlaying("areaAnim")
end
CS.WorldMapMgr.bIsInSelectAreaPhaseFlag = true
mgr:SelectArea(2)
frames(1)
print("area 2 picked: area 1 blinks " .. tostring(blinks(1)) .. ", area 2 blinks " .. tostring(blinks(2)))
mgr:ClearSelectArea()
frames(1)
print("pick cleared: area 2 blinks " .. tostring(blinks(2)))
mgr:SelectArea(2)
frames(1)
print("area 2 picked again: blinks " .. tostring(blinks(2)))
CS.WorldMapMgr.bIsInSelectAreaPhaseFlag = false

-- The player's own troops (march, hero, static, tile, state, icon, square icon, point type): a hero's fleet
-- standing at (12, 15) and a pet's at (15, 12), each marked on the minimap by the own city.
mgr:UpdateSelfTroopInfo({ "11", "3001", "1", "120015", "1", "2013001", "0", "1", "12", "3002", "1", "150012", "2", "pet7", "1", "2" })
local city = mgr.heroIcon:GetComponent(typeof(CS.MiniMapCity))
for i = 0, 1 do
    local info = city.allHeroIcon[i]:GetComponent(typeof(CS.UIMapIconTroopInfo))
    print("own troop " .. (i + 1) .. " marked at " .. at(info.transform) .. ", shown " .. tostring(info.needShow)
        .. ", pet logo " .. tostring(info.PetLogo.gameObject.activeSelf))
end

-- The centre tower held by alliance "ABC": its alliance pop over the tower, with the alliance's emblem.
CS.MiniMapUtils.SetMiniMapTowerIcons({ { pos = 330033, type = 4, owner = SA_WorldPointOwner.Friendly, icon = 506304005, unionName = "ABC" } })
mgr:SetMiniMapTowerIcons()
local pop = CS.UIManager.GetInstance().MiniMapAFUITrans:get_Item(330033):GetComponent(typeof(CS.UIMapAllianceInfoPop))
print("tower held by " .. pop.text.text .. ", emblem shown " .. tostring(pop.unionIconBase.activeSelf))

-- Fortresses under attack: one on the map at (12, 12) (owner 2) and one on the high minimap at (16, 16) (owner 4).
CS.MiniMapUtils.SetMapLowFortressIcons({ { pos = 120012, subType = 2 } })
CS.MiniMapUtils.SetMapHighFortressIcons({ { pos = 160016, subType = 4 } })
for _, name in ipairs({ "mapFortress", "MiniMapFortress" }) do
    local f = mgr.m_towersIconParent.transform:Find(name):GetComponent(typeof(CS.MiniMapFortressIcon))
    print(name .. " warning at " .. at(f.transform) .. " for owner " .. f.owner .. ", logo shown " .. tostring(f.logo.activeSelf))
end

-- Dark seas on the minimap: a plain rounded one and one with an edge band.
mgr:CreateDarkSeaMiniMapIcon(CS.UnityEngine.Vector3(10, 0, 10), 20, 10, 2, 4)
mgr:CreateDarkSeaMiniMapIcon(CS.UnityEngine.Vector3(-10, 0, 10), 20, 10, 1, 1, 2, 4)
local stage = mgr.m_holder.transform:Find("MiniMapBGStage")
for i = 0, stage.childCount - 1 do
    local sea = stage:GetChild(i)
    if sea.name == "BlackSea_Icon" then
        print("dark sea at " .. at(sea) .. ", " .. sea:GetComponent(typeof(CS.UnityEngine.MeshFilter)).sharedMesh.vertexCount
            .. " vertices, material " .. sea:GetComponent(typeof(CS.UnityEngine.Renderer)).sharedMaterial.name)
    end
end

-- The minimap's arrow, clicked: the real minimap opens larger.
local arrow = mgr.m_holder.transform:Find("MiniMapUI/MiniMapGUI/CanvasArrow/Base/ArrowIcon"):GetComponent(typeof(CS.UnityEngine.UI.Button))
local width = mgr.MiniMapCamera.rect.width
arrow:OnPointerClick(CS.UnityEngine.EventSystems.PointerEventData())
print(string.format("arrow clicked: real minimap open %s, its width %.2f -> %.2f of the screen", tostring(mgr.IsOpenRealMiniMap), width,
    mgr.MiniMapCamera.rect.width))
