-- The chapter battle's job, run by the example after the start: the battle chapter's stage loads,
-- the fleet stands at an island, and two rounds are fought there (the chapter's own troop 100
-- against the island's defenders). While the HP eases down the chapter field reports both sides'
-- HP back here; when the defenders' HP has come down to the last round's value, the battle ends.
local U = CS.LuaBattleChapterSceneUtils.BattleChapterSceneUtils
local B = CS.LuaBattleDispatcherUtils.BattleDispatcherUtils
local D = CS.LuaBattleDispatcherUtils
local data = require "battledata"

chapter = { island = 100012, troop = 100, defHp = 300 }
hpReports = {}

function ChapterRound(atkHp, defHp, isStart)
    B.StartChapterBattleRefresh()
    B.SetChapterBattleBoatsRefresh(data.gunboats(chapter.troop, atkHp, true, isStart, "Fleet", chapter.island, 2, false))
    B.SetChapterBattleBoatsRefresh(data.gunboats(0, defHp, false, isStart, "Pirates", chapter.island, 2, false))
    B.SetChapterBattleTroopHpInfo(D.LuaTroopHpData(0, true, chapter.troop, 1000, atkHp))
    B.SetChapterBattleTroopHpInfo(D.LuaTroopHpData(0, false, 0, 1000, defHp))
    B.SetChapterTarget(data.target(chapter.troop, true, 0, 0))
    B.SetChapterTarget(data.target(0, false, 0, chapter.troop))
    B.EndChapterBattleRefresh()
end

function LuaOnChapterBattleHpInfoChange(isAttack, hp, maxHp)
    hpReports[#hpReports + 1] = { isAttack = isAttack, hp = hp, maxHp = maxHp }
    print(string.format("%s hp %d/%d", isAttack and "fleet" or "defenders", hp, maxHp))
    if not isAttack and hp == chapter.defHp then
        B.SetChapterBattleEnd()
        chapter.ended = true
        print("chapter battle ended")
    end
end

function LuaOnCustomBundleLoadEnd(name, arg)
    if name == "BattleChapter" then
        U.SetChapterSceneInfo(chapter.island, { chapter.island }, { 9 }, { false }, { 1 }, { 1 }, { false })
        ChapterRound(1000, 1000, true)
        ChapterRound(700, chapter.defHp, false)
    end
end

CS.LuaBattleChapterUtils.BattleChapterUtils.StartLoadStage()
