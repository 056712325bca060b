-- The game texts the C# side reads through InvokeLua.GetGameText(key).

GameText = {
    LC_COMMON_ALLIANCE_Build_Building = "Building",
    LC_COMMON_ALLIANCE_Build_Canceling = "Canceling",
    LC_COMMON_ALLIANCE_Build_Damaged = "Damaged",
    LC_COMMON_ALLIANCE_Build_State_NoWork = "Not working",
    LC_COMMON_ALLIANCE_Build_State_OnFire = "On fire",
    LC_COMMON_ALLIANCE_Build_State_Repairing = "Repairing",
    LC_COMMON_ALLIANCE_Build_State_Undone = "Unfinished",
    LC_COMMON_ALL_TEXT_UNIT_TIME_DAY = "{0}d",
    LC_COMMON_TOTEM_ENEMY_RECOVERY_TIME = "Recovers in {0}",
    LC_EVENT_building_status_in_fight = "In battle",
    LC_EVENT_building_status_in_idle = "Idle",
    LC_EVENT_building_status_occupation = "Occupying",
    LC_EVENT_building_status_occupied = "Occupied",
    LC_EVENT_building_status_protected = "Protected",
    LC_FTE_NAME_allies_1 = "Ally 1",
    LC_FTE_NAME_allies_2 = "Ally 2",
    LC_FTE_NAME_allies_3 = "Ally 3",
    LC_FTE_NAME_allies_4 = "Ally 4",
    LC_FTE_NAME_allies_5 = "Ally 5",
    LC_FTE_NAME_allies_6 = "Ally 6",
    LC_FTE_NAME_allies_7 = "Ally 7",
    LC_FTE_NAME_allies_8 = "Ally 8",
    LC_MAP_Tower_No_Ally_Name = "No alliance",
    LC_MAP_Tower_status_Occued = "Occupied",
    LC_MAP_Tower_status_protected = "Protected",
}

-- A key without a text reads as the key itself.
function GetGameText(key)
    return GameText[key] or key
end

-- Lines that C# prints through InvokeLua.UnityPrint.
function UnityPrint(info)
    print("[Unity] " .. tostring(info))
end
