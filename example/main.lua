-- The game's Lua side as the start needs it: it answers what the C# start waits for and
-- prints every message C# sends.

local SEP = "\1"

-- The login answer: who the player is and where (id, name, pos, mapID, mapType, unionID,
-- mapIslandID, islandType, slotId).
-- A test may set loginRole (the same fields) to log in another player.
local ROLE = table.concat({ "1001", "Captain", "100030", "1", "1", "0", "30001", "0", "1" }, SEP)

local function OnConfigLoaded()
    CS.LuaWorldMapUtils.WorldMapUtils.UpdateRoleInfo(loginRole or ROLE)
    -- The map limits: the whole 40 x 40 map (cells 1..40 on both axes), no border margin.
    CS.WorldMapConfig.SetMapLimit(10001, 400040, 0)

    local channels = {
        { count = 4, is3D = false, isBGM = false, isMul = true },
        { count = 2, is3D = false, isBGM = true, isMul = false },
        { count = 4, is3D = true, isBGM = false, isMul = true },
    }
    local sounds = {
        sfx_amb_base = { name = "sfx_amb_base", isBGM = false, isLoop = true, is2D = true, priority = 1, channel = 0 },
        bgm_map = { name = "bgm_map", isBGM = true, isLoop = true, is2D = true, priority = 2, channel = 1 },
        sfx_map_teleport = { name = "sfx_map_teleport", isBGM = false, isLoop = false, is2D = true, priority = 1, channel = 0 },
        -- A city teleporting in and away (played as 2D sounds).
        sfx_map_teleport_up = { name = "sfx_map_teleport_up", isBGM = false, isLoop = false, is2D = true, priority = 1, channel = 0 },
        sfx_map_teleport_down = { name = "sfx_map_teleport_down", isBGM = false, isLoop = false, is2D = true, priority = 1, channel = 0 },
        -- The city/map theme (SoundManager's BGM channel is the one this sound is on) and the battle theme.
        Maintheme_BGM1 = { name = "Maintheme_BGM1", isBGM = true, isLoop = false, is2D = true, priority = 2, channel = 1 },
        m_battle_1 = { name = "m_battle_1", isBGM = true, isLoop = true, is2D = true, priority = 3, channel = 1 },
        sfx_building_drop_wrong = { name = "sfx_building_drop_wrong", isBGM = false, isLoop = false, is2D = true, priority = 1, channel = 0 },
        -- A burning city's fire, near and far.
        sfx_amb_burning_close = { name = "sfx_amb_burning_close", isBGM = false, isLoop = true, is2D = true, priority = 1, channel = 0 },
        sfx_amb_burning_far = { name = "sfx_amb_burning_far", isBGM = false, isLoop = true, is2D = true, priority = 1, channel = 0 },
    }
    CS.XLuaSoundManager.SetSoundConfig(channels, sounds)
end

local handlers = {
    LoadBundle_Config = OnConfigLoaded,
    DataLoadingDone = function()
        dataLoadingDone = true
        print("DataLoadingDone")
    end,
}

-- The last argument of each message received, by message name.
received = {}

-- Every message from LuaMessageMgr.SendMessage arrives here.
function OnMessage(name, arg)
    received[name] = arg
    print("[C#->Lua] " .. name .. " " .. tostring(arg):gsub(SEP, "|"))
    local handler = handlers[name]
    if handler then
        handler(arg)
    end
end

-- Functions C# fetches through LuaMessageWrapper ("Lua" + LuaMessageID name).
function LuaGetTerrainID(mapID)
    return 1
end

function LuaGetDebugConfig(name)
    return false
end

-- The player's map is no cross-server alliance war map.
function LuaCheckIsAllianceCSWarMap()
    return false
end

-- The bundles in the package are version 1; the user has agreed and the game has begun.
CS.BundleManager.Instance:SetBundleVersion(1)
local bcm = CS.BundleConfigManager.Instance
bcm.isStart = true
bcm.isBegin = true
bcm.isUserAgree = true
