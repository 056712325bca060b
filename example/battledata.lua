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

-- One carrier group (soldier type 4004xxx) of 2 level-7 carriers on slot 3, out of 1000 HP.
function M.carriers(troopID, hp, isAttacker, isStart, name, srcPos, owner, sailIn)
    return D.LuaDisplayData(troopID, 4004007, hp, 1000, isAttacker, false, isStart, { 7 }, { 2 }, 7,
        M.zeros(33), M.zeros(33), name, 0, srcPos, owner, 3, 0, 0, sailIn, false, 0)
end

-- Slot 2 of one side (or the main ship msID, on slot 4) fires at slot 2 of the target troop.
function M.target(troopID, isAttacker, battleID, targetTroopID, msID, delHp)
    local selfPos = msID and 4 or 2
    return D.LuaMapTargetData(troopID, isAttacker, battleID, selfPos, msID or 0, targetTroopID, { 2 }, { 0 }, { 1.0 }, { delHp or 0 })
end

-- The main ship msID on slot 4 of an attacking troop, out of 1000 HP, with the given equipment
-- (MainShipEquData) on its front and no transformed (temporary) equipment.
function M.mainShip(troopID, msID, hp, isStart, name, srcPos, owner, equipment)
    return D.LuaMainShipDisplayData(troopID, msID, false, 4, hp, 1000, true, false, isStart, M.zeros(33), M.zeros(33),
        name, 0, srcPos, owner, 0, 0, false, false, 0, equipment, CS.MainShipEquData(0, 0, 0, 0))
end

return M
