-- The home city part's jobs from Lua (dotnet run --project example -- example/city.lua).

-- Hero heads: on the battle map the head is spawned hidden, shown for a hero and given a state.
CS.Loading.IsCity = false
local icons = CS.HeroIconMgr.getInstance()
icons:Init()
icons:ShowHeroIcon(2)
icons:SetHeroHeadState(CS.InvokeLua.Instance:GetLuaConst("SA_HeroHeadAnimState.Self_Cast_Skill"))
local head = CS.UnityEngine.Object.FindObjectOfType(typeof(CS.HeroHead))
print("hero head 2 shown: " .. tostring(head.heroHeads[1].activeSelf) .. ", head 1 shown: " .. tostring(head.heroHeads[0].activeSelf))
icons:HideHeroIcon()
CS.Loading.IsCity = true

-- City layout: the city's tile markers (the CityRelated prefab "CityTiles", 40 x 40 in row
-- order) become the manager's tiles; then the building sizes (main id, tile width, height, all
-- built) and the buildings (dbID, asset id, 1-based tile x, y, state, flag) as the server sends
-- them.
local M = CS.CityBuildingMgr.getInstance()
local tiles = CS.UnityEngine.Object.Instantiate(CS.TerrainManager.getInstance():GetCityRelatedPrefabByName("CityTiles"))
M.m_allTileParent = tiles
M.m_allTile:Clear()
for i = 0, tiles.transform.childCount - 1 do
    M.m_allTile:Add(tiles.transform:GetChild(i).gameObject)
end
M:InitBuildingInfo(table.concat({ 1001, 3, 3, 1, 1020, 4, 4, 1, 1019, 2, 2, 1, 1021, 2, 2, 1 }, "\1"))
M:InitAllTileMap(CS.UnityEngine.Vector3.zero)
M:OnBuildingChanged(table.concat({ 11, 1001001, 5, 5, 0, 1, 12, 1020001, 10, 5, 0, 0 }, "\1"))
local side = CS.CityTileConfig.CityTileSide
local b = M:GetBuildingComponent(11)
print("building 11 centred at " .. b.transform.position.x / side .. ", " .. b.transform.position.z / side .. " tile sides")

-- A tap selects it (PopMenu), a drag of two tiles moves it (SetDragBuilding), letting go sends
-- MoveBuilding; a long press on the other one sends SetBuildingInfo.
M:CheckHoldBuilding(5.5 * side, 5.5 * side)
M:SetBuildingViewPos(11)
CS.MainCameraController.Instance.m_isHoldBuilding = true
M:UpdateHold(7.5 * side, 5.5 * side)
CS.UnityEngine.EngineLoop.Step()
M:CheckCancelHolding()
CS.MainCameraController.Instance.m_isHoldBuilding = false
M:CheckHoldBuilding(11 * side, 7 * side, false, true)
print("building 11 now at tile x " .. M:GetBuildingComponent(11).m_tiles[0].coordX)

-- A dog nest gets its dog; the online-rewards box drops, lands at its clip's end and Lua is told
-- (PopOnlineReward), and so again at a second drop.
M:OnBuildingChanged(table.concat({ 21, 1019001, 15, 15, 0, 0, 22, 1021001, 20, 15, 0, 0 }, "\1"))
print("dog nest has its dog: " .. tostring(M:GetBuildingComponent(21).transform:FindChild("CityDog") ~= nil))
M:GetBuildingComponent(22):StartOnlineBox()
for i = 1, 40 do CS.UnityEngine.EngineLoop.Step() end
print("online box landed: " .. tostring(not M:GetBuildingComponent(22):IsOnlineBoxAnimPlay()))
M:GetBuildingComponent(22):StartOnlineBox()
for i = 1, 40 do CS.UnityEngine.EngineLoop.Step() end
print("online box landed again: " .. tostring(not M:GetBuildingComponent(22):IsOnlineBoxAnimPlay()))
-- The dog's clips follow each other: each one's end tells DogControl which comes next.
local dog = M:GetBuildingComponent(21).transform:FindChild("CityDog"):GetComponent(typeof(CS.DogControl))
local clips = { tostring(dog.nowAnim) }
for i = 1, 300 do
    CS.UnityEngine.EngineLoop.Step()
    if clips[#clips] ~= tostring(dog.nowAnim) then clips[#clips + 1] = tostring(dog.nowAnim) end
end
print("dog's clips: " .. table.concat(clips, ", "))

-- Pets: two pets in their home, one walks; the pet stage shows a hungry pet and an apple is thrown
-- to it, which it eats when the apple lands (its eating particles show); the feed popups go at their clip's end.
local P = CS.LuaPetUtils.PetUtils
P.RemoveAllPets()
P.OnEnterCitySetPetHomePos(1001, 100030, 0, 1)
P.CreatePet(1000001, 2, 0.03)
P.CreatePet(1000002, 2, 0.03)
P.SetPetMoveRandom(1000001, 3)
P.ShowPetPopMenu(1000002)
CS.PetManager.getInstance():GetPetViewPos(1000002)
local S = CS.PetStageShowMgr.getInstance()
S:ShowPetStage(1000001, CS.InvokeLua.Instance:GetLuaConst("SA_PetState.PET_STATE_OUT"), true)
S:ThrowOut3DPetFood(1, true)
for i = 1, 20 do CS.UnityEngine.EngineLoop.Step() end
local pet = S.m_petStage.m_curPet:GetComponent(typeof(CS.PetHighBase))
print("pet on the stage eating: " .. tostring(pet.self_animation:IsPlaying("eat_start") or pet.self_animation:IsPlaying("eat_idle")) .. ", still hungry: " .. tostring(pet.m_isHungry))
S:ShowFeedNormalEFX("+25")
print("feed popup: " .. S.m_petStage.m_canvas:GetComponentInChildren(typeof(CS.PetFeedEFX)).textObj:GetComponent(typeof(CS.UnityEngine.UI.Text)).text)
S:ShowFeedExcellentEFX("+50")
for i = 1, 40 do CS.UnityEngine.EngineLoop.Step() end
print("eating particles shown: " .. tostring(S.m_petStage.m_curPet:GetComponent(typeof(CS.PetEvents)).EatingParticles[1].gameObject.activeSelf))
print("feed popups gone: " .. tostring(not S.m_petStage.m_feedExcellentEFX.activeSelf and S.m_petStage.m_canvas:GetComponentsInChildren(typeof(CS.PetFeedEFX), true).Length == 1))

-- Hero unlock: the hero show plays the hero's camera clip, whose events tell Lua each step.
CS.NewHeroShowMgr.getInstance():SetHeroIDs({ 3001 })
CS.BundleManager.Instance:LoadHeroBase()
for i = 1, 10 do CS.UnityEngine.EngineLoop.Step() end
CS.NewHeroShowMgr.getInstance().HeroShow:ShowHero(0)
for i = 1, 10 do CS.UnityEngine.EngineLoop.Step() end
CS.NewHeroShowMgr.getInstance().HeroShow:PlayUnlockAnim()
for i = 1, 150 do CS.UnityEngine.EngineLoop.Step() end

-- Stages loaded on demand: the clone-officer stage, and the debug panel when the debug config asks.
function LuaOnCustomBundleLoadEnd(name, arg) print("loaded: " .. name) end
function LuaGetDebugConfig(name) return name == "isDebugUI" end
CS.BundleManager.Instance:LoadCloneOfficerStage()
CS.BundleManager.Instance:LoadDebug()
for i = 1, 10 do CS.UnityEngine.EngineLoop.Step() end
print("debug panel: " .. tostring(CS.DebugUI.Instance ~= nil))
