-- The chapter part's jobs, run by the example after the start: each bundle load's end starts the
-- next step, and what comes back is printed. (The octopus battle turns the main camera off while it
-- runs, so it is not mixed in here; tests/Game.Tests/ChapterTests.cs runs it on its own.)
local U = CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils

function LuaOnCustomBundleLoadEnd(name, arg)
    print("bundle loaded: " .. name .. " " .. arg)
    if name == "BattleChapter" then
        -- An island, a merchant ship, a monster, a box, a blue boss (model 2), a portal and a repair point.
        U.SetChapterSceneInfo(100010, { 100012, 120012, 140012, 160012, 180012, 200012, 220012 }, { 9, 3, 1, 10, 11, 12, 7 },
            { false, false, false, false, false, false, false }, { 1, 1, 1, 1, 2, 1, 1 }, { 1, 1, 1, 1, 2, 1, 1 }, { false, false, false, false, false, false, false })
        print("chapter points placed: " .. CS.BattleChapterSceneMgr.Instance.m_points.Count)
        -- The fog round the fleet (8 x 8 cells of a tile), the fleet's cell and the island's cleared;
        -- the cover over the scene, open at two cells; the box opens.
        U.InitMapCloud(100010, 8, 8, { { posKey = 100010, state = 0 } }, 1)
        U.SetMapCloudMask({ { posKey = 100012, state = 0 } })
        U.SetCoverInfos({ { x = 0, y = 0 }, { x = 1, y = 0 } })
        local cover = CS.BattleChapterSceneMgr.Instance.m_layerCover
        print("cover open at cell (0, 0): " .. tostring(cover.render.sharedMaterial:GetTexture("_MaskTex"):GetPixel(13, 14).r == 0))
        U.OpenBox(160012)
        U.MoveToTargetPos({ 100010, 100011, 100012 }, { 100010, 100012 }, false)
        -- The chapter's minimap, 4 x 3 cells: an active event (type 5) in the first cell and a done one (type 14)
        -- in the seventh; the others stay hidden under the mask.
        U.OpenMiniMap()
        U.SetMiniMapSize(4, 3)
        U.SetMiniMapData(0, 5, 1, true)
        U.SetMiniMapData(6, 14, 0, true)
        U.RefreshMiniMap()
        local miniMap = CS.BattleChapterMiniMapMgr.Instance.MiniMap
        local mask = miniMap.rangeQuad:GetComponent(typeof(CS.UnityEngine.Renderer)).sharedMaterial:GetTexture("_MaskTex")
        print("chapter minimap " .. miniMap.width .. " x " .. miniMap.height .. ": first cell shown " .. tostring(mask:GetPixel(0, 2).r == 1)
            .. ", second hidden " .. tostring(mask:GetPixel(1, 2).r == 0) .. ", icon vertices "
            .. miniMap.transform:Find("icon"):GetComponent(typeof(CS.UnityEngine.MeshFilter)).sharedMesh.vertexCount)
        CS.LuaMSChapterUtils.MSChapterUtils.StartLoadScroll(1)
    elseif name == "MSChapterScroll" then
        CS.LuaMSChapterUtils.MSChapterUtils.SetScrollData(1, 100020, { id = 1, unlock = 2, items = {
            { index = 1, id = 101, txt = "Reef", type = 0, state = 1 },
            { index = 2, id = 102, txt = "Strait", type = 1, state = 1 },
        } })
        U.FTE_clickScroll(1, 2)
    elseif name == "WorldMapFTE" then
        CS.TutorialMgr.getInstance().m_fteStage:GetComponent(typeof(CS.FTEStage)):StartBlackAni(true)
    elseif name == "AllianceCSWar" then
        -- A war point of the loaded bundle, unoccupied and protected for a minute and a half, with its
        -- alliance's union icon.
        CS.Loading.IsMap = true
        CS.Loading.IsLoading = false
        CS.WorldMapMgr.getInstance().hasEnterGame = true
        local now = CS.GameUtils.ServerTimeMSec
        local W = CS.LuaWorldMapUtils.WorldMapUtils
        W.ParseAllianceCSWarPointInfo(CS.LuaWorldMapUtils.PointAllianceCSWar("AllianceCSWar", 10002, 100020, 0, "Jammer", 7, "ABC", 3, 0,
            "100020", "Alliance_Jammer", "ABC", "506304005", CS.InvokeLua.Instance:GetLuaConst("SA_AllianceCSWarPosState.CS_BUILD_PROTECT"), 1, { now + 90000, 0 }), "UpdateOceanPoint")
        W.UpdateOceanPointsEnd(10002)
    end
end

function LuaOnMapPointAddOK(pos)
    local mgr = CS.WorldMapMgr.getInstance()
    local point = mgr:FindPointObject(mgr.mapInfo:get_Item(10002):get_Item(pos).gameObjectName):GetComponent(typeof(CS.AllianceCSWarPoint))
    print("war point " .. pos .. ": state " .. point.mesh:GetComponent(typeof(CS.UnityEngine.Animator)):GetInteger("state")
        .. ", shield " .. tostring(point.transform:Find("MTowerShield") ~= nil) .. ", name " .. point.buildInfoBar.playerTxt:GetComponent(typeof(CS.UnityEngine.TextMesh)).text
        .. ", union icon " .. tostring(point.buildInfoBar.unionIconBase.activeSelf))
    CS.AllianceCSWarMgr.DestroyWar()
    print("war bundle disposed")
end

function LuaRefreshNebCloud(posKey) print("fleet enters cell " .. posKey) end
function LuaBattleChapterMainShipMoveEnd()
    print("fleet arrived")
    U.FTE_GetMonsterPos(120012)
    print("repair point's UV frame: " .. CS.BattleChapterSceneMgr.Instance.m_points:get_Item(220012):GetComponent(typeof(CS.ChapterEventPoint)).m_uvAnim.m_uvAnim)
    -- The chapter map stage: three stage items (stars earned, the last locked) and the flagship sailing from the first
    -- to the second.
    local C = CS.LuaBattleChapterUtils.BattleChapterUtils
    C.SetShowBattleChapter(true)
    local items = {}
    for i = 1, 3 do
        items[i] = { index = i, id = 100 + i, starCnt = 3 - i, state = i == 3 and CS.InvokeLua.Instance:GetLuaConst("SA_BaseState.Locked") or 0,
            level = i * 5, color = "ffffff", colorShadow = "000000",
            env = { name = "BattleChapterItem", position = { 0, 0, i * 4 }, rotation = { 0, 0, 0 }, scale = { 1, 1, 1 } } }
    end
    C.SetChapterData({ mainShipModel = 100, current = 1, shipPrefix = "FVMotherShip_", items = items, reefs = {}, clouds = {}, env = {}, dots = {} })
    C.MoveMainShipToStage(2)
end
function LuaOnChapterMainShipMoveEnd()
    print("flagship at chapter stage " .. CS.UnityEngine.Object.FindObjectOfType(typeof(CS.BattleChapterMap)).currentIndex)
end
function LuaChapterBoxOpened() print("chapter box opened") end
function LuaClickMSChapterItem(t, id, x, y) print("scroll item clicked: " .. t .. " " .. id) end

CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()
CS.BundleManager.Instance:LoadFTEStage()
CS.LuaAllianceCSWarUtils.AllianceCSWarUtils.StartLoadAllianceCSWar()
