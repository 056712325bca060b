-- The overlay and moving-NPC jobs from Lua: a merchant route round the map's reef (its tile list comes back
-- through LuaSetMovingTileList), an NPC ship sailing it on server time, and the ship's tip reporting its
-- screen position (LuaUpdateTipPosView) each frame as the ship and the camera move.

CS.Loading.IsMap = true
CS.Loading.IsLoading = false
CS.WorldMapMgr.getInstance().hasEnterGame = true

local SEP = "\u{2}"

function LuaSetMovingTileList(pathID, list)
    local cells = {}
    for cell in string.gmatch(list, "[^" .. SEP .. "]+") do cells[#cells + 1] = cell end
    print("path " .. pathID .. " tiles: " .. table.concat(cells, " "))
end

tips = {}
function LuaUpdateTipPosView(key1, key2, vx, vy, scale, args, dbID)
    tips[#tips + 1] = { key1 = key1, key2 = key2, vx = vx, vy = vy }
end

local function frames(n)
    for i = 1, n do CS.UnityEngine.EngineLoop.Step() end
end

-- Path 3 from cell (10, 20) to cell (30, 20): the reef along x = 20 is sailed round.
local npc = CS.NPCMgr.getInstance()
npc:GetMovingTileList(3, 100020, 300020)

-- Ship 7 takes 10 s each way, starting now.
npc:AddNPC(3, 7, 100020, 300020, CS.GameUtils.ServerTimeMSec, "NPCShip", 10000)
npc:OnAddNPCEnd()
local ship = npc:GetNPCObject(3, 7)
frames(60)
print("ship after 2 s: " .. tostring(ship.transform.position))

-- The ship's tip: each frame its place on the screen goes to Lua.
npc:OnWorldNPCTipChanged(3, 7, 1, "Attack", "", 0)
frames(1)
local t = tips[#tips]
print(string.format("tip %s %s at %.3f, %.3f", t.key1, t.key2, t.vx, t.vy))
CS.CameraUtils.Instance:MoveToPosition(CS.UnityEngine.Vector2(20, 20), false)
frames(30)
t = tips[#tips]
print(string.format("after the camera moved: tip at %.3f, %.3f (%d reports)", t.vx, t.vy, #tips))
