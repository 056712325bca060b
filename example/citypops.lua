-- The pops over the own city (dotnet run --project example -- example/citypops.lua), run by the example after the
-- start: the buildings' tips (mission, building, repair, scout, alliance help) each show their pop, a pet's and the
-- pet hall's pops, the chapter portal's pop, the collect pops (a tap tells Lua), the shipyard's merchant ship
-- sailing in to dock under its marker and its notice board, and a discarded tower showing its damage and repair pop.
CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true
function LuaGetMarchMainShipPrefabName(id, isMonster, isDefend, isMaxStar, isSpec) return "MarchMainShip_1" end
-- The buildings whose pops were tapped, as C# tells Lua.
tapped = {}
function LuaTouchUnionHelp(dbID, assetID)
    tapped.help = dbID
    print(string.format("Lua told: alliance help tapped on building %d", dbID))
end
function LuaTouchBuildingPop(dbID, assetID)
    tapped.collect = dbID
    print(string.format("Lua told: collect pop tapped on building %d", dbID))
end

local function frames(n) for i = 1, n do CS.UnityEngine.EngineLoop.Step() end end
local pops = CS.UIManager.GetInstance().CityUITrans
local function pop(dbID) return pops:get_Item(dbID):GetComponent(typeof(CS.UICity)).PopTrans end

local city = require("owncity").Enter()
CS.LuaWorldMapUtils.WorldMapUtils.SetMycityPetHabitatState(false)
local B = CS.CityBuildingMgr.getInstance()
local function tap(dbID)
    local p = B:GetBuildingComponent(dbID).transform.position
    B:CheckSelectBuilding(p.x, p.z)
end
B:InitBuildingInfo(table.concat({ 1001, 3, 3, 1, 1017, 1, 1, 1 }, "\1"), false)

-- Building tips (dbid, shown, key1, key2, args[, extra]): each key1 gets its pop "UICity<key1>Pop"; the help pop
-- shows its count, and a tap on its building tells Lua.
local tips = { { 41, "Mission", "Research" }, { 42, "Building", "Completed" }, { 43, "RepairEFX", "Repair" },
    { 44, "ScoutBuilding", "Scout" }, { 45, "Help", "AllianceHelp", 3 } }
for i, t in ipairs(tips) do
    B:OnBuildingChanged(table.concat({ t[1], 1001001, 5 * i, 5, 0, 0 }, "\1"))
    B:HandleBuildingTip(table.concat({ t[1], 1, t[2], "Building", t[3], t[4] }, "\1"))
end
frames(1)
for _, t in ipairs(tips) do print(t[2] .. " tip: " .. pop(t[1]).name) end
print("help count: " .. pop(45):GetComponent(typeof(CS.UICityAllianceHelp)).numText.text)
tap(45)

-- A pet out (its pop cycles the out pets' logos), and the pet hall with its pets out.
local P = CS.LuaPetUtils.PetUtils
P.RemoveAllPets()
P.OnEnterCitySetPetHomePos(1001, 100030, 0, 1)
P.CreatePet(1000001, 2, 0.03)
CS.PetManager.getInstance():HandlePetTip(table.concat({ 1000001, 1, "Pet", "Out", "1000001\2" .. "1000002" }, "\1"))
P.HandlePetBuildingTip(table.concat({ -2902, 1, "PetBuild", "PetHall", 0, 0, "PetOut" }, "\1"))
-- The chapter portal's tip.
CS.LuaBattleChapterUtils.BattleChapterUtils.SetShowChapterTip(true, "BattleChapter", "Chapter", "5", 9001)
frames(1)
print("pet pop: " .. pop(1000001).name .. " with " .. pop(1000001):GetComponent(typeof(CS.UICityPetInfoPop)).petIDs.Length .. " pets, pet hall pop: "
    .. pop(-2902).name .. " pets out shown: " .. tostring(pop(-2902):GetComponent(typeof(CS.UICityPetBuildPop)).petOut.gameObject.activeSelf)
    .. ", chapter pop: " .. pop(9001).name)

-- Collect pops: resources (dbid and amount) and a built ship (dbid, soldier); a tap on the ship's, then it bursts
-- with the number collected.
B:OnBuildingChanged(table.concat({ 46, 1001001, 30, 30, 0, 0, 47, 1001001, 35, 30, 0, 0 }, "\1"))
B:NeedCollectPOP({ "46\2" .. "30" })
B:NeedCollectShipPOP({ "47", "4001003" })
print("collect pops: " .. pop(46).name .. ", " .. pop(47).name)
tap(47)
B:RemoveCollectShipPOP({ "47", "7" })
print("ship collected: " .. pop(47):GetComponent(typeof(CS.UICityPopCollectShip)).NumText.text)

-- The shipyard's merchant ship sails in (3 s) and docks under its marker; its notice board stands by the yard.
local yard = city.cityShipyard
yard:CheckCreateMerchantShip()
yard:CheckCreateMerchantBoard()
frames(100)
print("merchant ship docked: " .. tostring(yard.merchantShipMove.m_state == 1) .. ", marker: " .. yard.merchantShipMove.tipCom.ui_MapUI.name
    .. ", board marker: " .. yard.merchantBoard:GetComponent(typeof(CS.TipPos)).ui_MapUI.name)

-- A tower on the island's first foundation that Lua says is discarded: its damage model and effect, and its repair tip.
-- (C# keeps the Lua function it got first: the state is read from towerState, so a later script can repair the tower.)
towerState = "Discard"
function LuaGetCityTowerState(dbID) return CS.InvokeLua.Instance:GetLuaConst("SA_CityTowerState." .. towerState) end
B:OnBuildingChanged(table.concat({ 51, 1017001, 1, 1, 0, 0 }, "\1"))
frames(1)
local tower = B:GetBuildingComponent(51).m_buildingRes.transform
print("tower damage: " .. tower:Find("CityTowerDamage(Clone)"):GetComponent(typeof(CS.UnityEngine.Renderer)).sharedMaterial.name
    .. ", effect shown: " .. tostring(tower:Find("CityTowerDamageEfx(Clone)").gameObject.activeSelf) .. ", tip: " .. pop(51).name)
