-- The battle records both battle scripts send (battle.lua, chapterbattle.lua).
local D = CS.LuaBattleDispatcherUtils
local M = {}

-- A buff table: 33 slots, none set.
function M.zeros(n)
    local t = {}
    for i = 1, n do t[i] = 0 end
    return t
end

-- One gunboat group (soldier type 3xxx) of 20 level-1 ships on slot 2, out of 1000 HP; sailIn
-- makes a map battle's attackers sail in from srcPos.
function M.gunboats(troopID, hp, isAttacker, isStart, name, srcPos, owner, sailIn)
    return D.LuaDisplayData(troopID, 3001, hp, 1000, isAttacker, false, isStart, { 1 }, { 20 }, 1,
        M.zeros(33), M.zeros(33), name, 0, srcPos, owner, 2, 0, 0, sailIn, false, 0)
end

-- Slot 2 of one side fires at slot 2 of the target troop.
function M.target(troopID, isAttacker, battleID, targetTroopID)
    return D.LuaMapTargetData(troopID, isAttacker, battleID, 2, 0, targetTroopID, { 2 }, { 0 }, { 1.0 }, { 0 })
end

return M
