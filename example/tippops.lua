-- The own city's pops going when their tips are cleared (dotnet run --project example -- example/tippops.lua), run by
-- the example after the start: after example/citypops.lua has brought up the pops, Lua refreshes the pet hall's
-- pets-out list, the discarded tower is repaired (its repair tip cleared) and the chapter portal's tip is taken off.
require("citypops")
local pops = CS.UIManager.GetInstance().CityUITrans
-- The city pops still under the canvas root whose pop has this name.
local function shown(name)
    local n, all = 0, CS.UIManager.GetInstance():GetCanvasRoot():GetComponentsInChildren(typeof(CS.UICity), true)
    for i = 0, all.Length - 1 do
        if all[i].PopTrans.name == name then n = n + 1 end
    end
    return n
end

local petOut = pops:get_Item(-2902):GetComponent(typeof(CS.UICity)).PopTrans:GetComponent(typeof(CS.UICityPetBuildPop)).petOut
CS.LuaPetUtils.PetUtils.SetPetBuildingTipInfo(table.concat({ -2902, "1000001\2" .. "1000002\2" .. "1000003" }, "\1"))
print("pet hall pets out: " .. petOut.petIDs.Length)

local before = shown("UICityMissionPop(Clone)") .. " mission (buildings 41 and 51), " .. shown("UICityBattleChapterPop(Clone)") .. " chapter"
towerState = "FullDurable"
CS.CityBuildingMgr.getInstance():OnBuildingChanged(table.concat({ 51, 1017001, 1, 1, 0, 0 }, "\1"))
CS.LuaBattleChapterUtils.BattleChapterUtils.SetShowChapterTip(false, "BattleChapter", "Chapter", "5", 9001)
CS.UnityEngine.EngineLoop.Step()
print("pops before: " .. before .. "; after clearing: " .. shown("UICityMissionPop(Clone)") .. " mission, "
    .. shown("UICityBattleChapterPop(Clone)") .. " chapter; tower's and portal's pops kept: " .. tostring(pops:ContainsKey(51))
    .. ", " .. tostring(pops:ContainsKey(9001)))
