-- The world map's purposes that the tutorial and the events start from Lua, run by the example after the start: the
-- player's own city comes onto the map and its pet hall unlocks (its level-up burst plays there); the repair titan
-- stands by the city's harbour with its repair works playing and its mission and progress pops; a challenge's blast
-- and an NPC raid's bombers come over the city, dropping bombs until their run ends; the world boss's show stage shows
-- boss types 2 and 3 (their models named here) until its show clip ends the show; the tutorial blinks
-- the centre tower's minimap icon and the own city, each telling Lua CSFTESetStepOK when its clip has played, and
-- places its NPC point, whose disappear state ends in NPCFTEPointDisappearEnd.
CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true
function LuaGetMarchMainShipPrefabName(id, isMonster, isDefend, isMaxStar, isSpec) return "MarchMainShip_1" end

local function vec(v)
    return string.format("(%.2f, %.2f, %.2f)", v.x, v.y, v.z)
end

local function frames(n)
    for i = 1, n do CS.UnityEngine.EngineLoop.Step() end
end

local U = CS.LuaWorldMapUtils.WorldMapUtils
local city = require("owncity").Enter()
local hq = city.myCity:GetComponent(typeof(CS.ForDemoFakeHeadQuaters))
print("pet hall locked: " .. tostring(hq.petHabitatLocked.activeSelf))
U.SetMycityPetHabitatState(false)
print("pet hall unlocked: " .. tostring(hq.petHabitat.activeSelf) .. ", burst at " .. vec(hq.transform:Find("unlockAnim").position))

-- The repair titan (main ship 1001) by the harbour: its works play, its mission tip and repair progress (3 of 10) show.
local W = CS.WorldMapMgr
W.CreateRepairTitanNearHarbor(1001)
W.SetTitanRepairAnimPlay(true)
W.SetShowRepairTitanMissionTip(table.concat({ 0, 1, "RepairTitan", "", "Reward", 7 }, "\1"))
W.SetShowRepairTitanProgress(table.concat({ 1, 1, "RepairTitanProgress", "", "3\2" .. "10", 8, "3\2" .. "10" }, "\1"))
frames(1)
local titan = W.getInstance():GetMyRepairTitan().transform
print("repair titan at " .. vec(titan.position) .. ", its model " .. titan:Find("Base/Mesh/Titan").name .. ", works playing: "
    .. tostring(titan:Find("Base/Mesh/Ornament"):GetComponent(typeof(CS.UnityEngine.Animation)).isPlaying))
local pops = CS.UIManager.GetInstance().CityUITrans
print("mission pop: " .. pops:get_Item(7):GetComponent(typeof(CS.UICity)).PopTrans.name .. ", progress: "
    .. pops:get_Item(8):GetComponent(typeof(CS.UICity)).PopTrans:GetComponent(typeof(CS.UICityRepairTitan)).numText.text)

-- A challenge's blast at the city, then an NPC raid: its bombers fly from the port over the city and drop bombs.
U.CreateNBattle(100030, CS.InvokeLua.Instance:GetLuaConst("SA_TroopPurpose.TROOP_PURPOSE_CHALLENGE"))
print("challenge blast: " .. tostring(city.myCity.transform:Find("BoomChallenge(Clone)") ~= nil))
U.CreateNBattle(100030, 0)
local raid = city.myCity:GetComponent(typeof(CS.NpcAttackCityControl))
local bombers = raid.effectPos.transform:GetChild(0)
print("bombers at " .. vec(bombers.position))
frames(30)
print("bombers after 1 s at " .. vec(bombers.position) .. ", bombs: " .. CS.ContainerMgr.Instance.FightFX:GetComponentsInChildren(typeof(CS.ThrowNpcAttackBomb)).Length)
frames(90)
print("raid over: " .. tostring(not bombers.gameObject.activeInHierarchy) .. ", challenge blast gone: " .. tostring(city.myCity.transform:Find("BoomChallenge(Clone)") == nil))

-- The world boss's show stage: boss type 2 (its lasers, missiles and cover), then type 3 (its shots, missiles, blast
-- and rage), each until the stage's show clip ends.
function LuaGetWorldBossPrefabName(bossType) return "WorldBossShow" .. bossType end
function LuaGetWorldBossBattlePrefabName(bossType) return "WorldBossShowBattle" .. bossType end
-- The tracks the bosses' simulated missiles and bullets fly (TrackMgr takes them from outside).
for _, track in ipairs({ "BossBattle_skill2_01", "BossBattle_skill2_02", "FVMotherShip6_C_Skill" }) do
    CS.TrackMgr.TrackInfoMap:set_Item(track, CS.UnityEngine.ScriptableObject.CreateInstance(typeof(CS.TrackInfo)))
end
local mgr = CS.WorldMapMgr.getInstance()
mgr:InitWorldBossStage()
local stage = mgr.m_worldBossStage
for _, bossType in ipairs({ 2, 3 }) do
    stage:SetParentActive(true)
    stage:ShowWorldBoss(bossType, false)
    frames(1)
    local boss = stage.worldBossRoot:GetChild(0)
    local anim = boss:GetComponentInChildren(typeof(CS.UnityEngine.Animator))
    print("world boss " .. bossType .. " (" .. boss.name .. ") in state " .. anim:GetInteger("state"))
    frames(225)
    print("  after 7.5 s (" .. stage.worldBossRoot:GetChild(1).name .. "): skill lasers " .. boss:GetComponentsInChildren(typeof(CS.FVWorldBossLaserControl)).Length
        .. ", shots in flight " .. CS.ContainerMgr.Instance.FightFX:GetComponentsInChildren(typeof(CS.FVMotherShipShootObjBase)).Length)
    frames(75)
    print("  after 10 s in state " .. anim:GetInteger("state"))
    frames(620)
    print("  show ended: " .. tostring(not stage.transform.parent.gameObject.activeSelf))
end

-- The tutorial: the centre tower's icon on the area minimap blinks, then the own city.
require("areaminimap").Show(330033, 70007)
local C = CS.CoroutineMgr.GetInstance()
C:FTEStartCTowerBlink()
frames(40)
print("centre tower blinked, Lua told: " .. tostring(received.CSFTESetStepOK ~= nil))
received.CSFTESetStepOK = nil
C:FTEStartMyCityBlink()
frames(40)
print("own city blinked, Lua told: " .. tostring(received.CSFTESetStepOK ~= nil))

-- The tutorial's NPC point at cell (12, 25) shows and disappears.
local npc = CS.NPCMgr.getInstance()
npc:FTECreatePoint(120025, "NPCShip", "NPC")
frames(1)
npc:FTEPlayDisappearAnim()
frames(20)
print("FTE point gone, Lua told: " .. tostring(received.NPCFTEPointDisappearEnd ~= nil))
