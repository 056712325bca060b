-- The tutorial's map battle, run by the example after the start: the FTE stage loads; its battle
-- point (a battle field with the older creator beside it) gets the tutorial battle, the scripted
-- troops arrive, the server's first round on the point reaches the creator, which tells Lua the
-- step is done, and its zoom to the battle starts round 1. Each round's end tells Lua
-- (CSFTESetStepOK) at rounds 1, 2 and 5, where the tutorial's step starts the next round; rounds 3
-- and 4 go on by themselves. The server's later rounds are handed on to the tutorial battle.
local W = CS.LuaWorldMapUtils.WorldMapUtils
local T = CS.TutorialMgr.getInstance()

tutorial = { id = 11, tile = 10001, pos = 150025, rounds = {}, steps = {} }

function LuaGetMainShipPrefabName(msID, isMonster, isDefend, isMaxStar) return "FVMotherShip_1" end
function LuaGetSkillNameBySkillID(skillID) return "Laser Barrage" end
function LuaGetFTESkillIDByShipID(msID) return 1000200 end
function LuaOnCustomBundleLoadEnd(name, arg) if name == "WorldMapFTE" then tutorial.fteLoaded = true end end

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

-- The messages C# sent this frame (main.lua keeps the last of each): a round to start, a step done.
local function frame()
    CS.UnityEngine.EngineLoop.Step()
    if received.TutorialBattleRound then
        local round = tonumber(received.TutorialBattleRound)
        received.TutorialBattleRound = nil
        tutorial.rounds[#tutorial.rounds + 1] = round
        print("tutorial round " .. round)
        tutorial.battle:StartBattleRound(round)
    end
    if received.CSFTESetStepOK then
        received.CSFTESetStepOK = nil
        tutorial.steps[#tutorial.steps + 1] = T.m_BattleRound
        print("step done at round " .. T.m_BattleRound)
        if T.m_BattleRound == 1 or T.m_BattleRound == 2 then
            T:AddRound()
        end
    end
end

-- The server's round on the point, to the creator found by the battle: one allied gunboat fleet.
local function serverRound(hp, isNew)
    local creator = CS.WorldMapMgr.getInstance():FindeMapBattleByBattleID(tutorial.id)
    creator:StartMapBattleRefresh()
    creator:MapBattleCreateBoat(201, 3001, 2, hp, 1000, 1, 0, isNew, isNew, "Ally", 0, "1", 201, 0, 900, 3, 0, 0, 1, 1, 0, 0)
    creator:EndMapBattleRefresh()
end

CS.BundleManager.Instance:LoadFTEStage()
for i = 1, 300 do
    if tutorial.fteLoaded then break end
    frame()
end

W.ParseAllianceBossPointInfo(CS.LuaWorldMapUtils.PointAllianceBoss("AllianceBoss", tutorial.tile, tutorial.pos,
    0, "Hydra", 0, "", 3, tutorial.id, "", "AllianceBossTutorial", 100, 5), "UpdateOceanPoint")
W.UpdateOceanPointsEnd(tutorial.tile)
frame()

local field = CS.WorldMapMgr.getInstance():FindeMapFVBattleByBattleID(tutorial.id)
tutorial.battle = field.gameObject:AddComponent(typeof(CS.TutorialMapBattleNew))
tutorial.battle.m_shipCreator = field
tutorial.battle.m_atkNames = { "Ally 1", "Ally 2", "Ally 3" }
tutorial.battle:InitBattleDataOffLine()
T.inTutorialMapBattleNew = true
T:setInTutorialMapBattle(true, tutorial.battle)
print("tutorial battle's creator: " .. tostring(T.m_shipCreator))

-- The scripted troops arrive, then the server's first round.
for i = 0, 3 do
    tutorial.battle:CreateBoatsForTutorialBattle(i)
end
frame()
serverRound(1000, true)
frame()
T.m_shipCreator:SetTutorialZoomToBattle()

-- The rounds run to the last step; the server's rounds go on meanwhile.
for i = 1, 3000 do
    frame()
    if i % 150 == 0 then serverRound(800, false) end
    if tutorial.steps[#tutorial.steps] == 5 then break end
end
print("tutorial rounds " .. table.concat(tutorial.rounds, ",") .. ", steps done at rounds " .. table.concat(tutorial.steps, ","))
