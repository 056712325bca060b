#pragma warning disable 219


namespace CSObjectWrap
{
    /// <summary>
    /// Holds no members; its only effect is the static constructor below, which runs on the first
    /// use of this type.
    /// </summary>
    public class XLua_Gen_Initer_Register__
    {
        /// <summary>
        /// The runtime runs a static constructor at most once per application domain, so the initer
        /// is added once however many Lua environments are created afterwards.
        /// </summary>
        static XLua_Gen_Initer_Register__()
        {
            // The callback receives an environment together with its translator, and the mapping
            // is recorded on that translator. Each call below only records a type and the method
            // that builds its Lua-side table. No wrap code runs here, so start-up cost does not
            // grow with the number of types listed.
            XLua.LuaEnv.AddIniter((luaenv, translator) => {
            // Each line pairs a type with the __Register of its matching Wrap class, and the two
            // must match. A wrong method would give scripts another type's members under this
            // type's name. Building happens on first script use, so the order of these lines does
            // not decide when any binding is built.
            translator.DelayWrapLoader(typeof(LuaAllianceCSWarUtils.AllianceCSWarUtils), LuaAllianceCSWarUtilsAllianceCSWarUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaTargetData), LuaBattleDispatcherUtilsLuaTargetDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaSkillData), LuaBattleDispatcherUtilsLuaSkillDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaMapTargetData), LuaBattleDispatcherUtilsLuaMapTargetDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaMapSkillData), LuaBattleDispatcherUtilsLuaMapSkillDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaCityTowerData), LuaBattleDispatcherUtilsLuaCityTowerDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaMapWeaponData), LuaBattleDispatcherUtilsLuaMapWeaponDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaDisplayData), LuaBattleDispatcherUtilsLuaDisplayDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaMainShipDisplayData), LuaBattleDispatcherUtilsLuaMainShipDisplayDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaTroopRemoveData), LuaBattleDispatcherUtilsLuaTroopRemoveDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaTroopHpData), LuaBattleDispatcherUtilsLuaTroopHpDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaDefTroppInfo), LuaBattleDispatcherUtilsLuaDefTroppInfoWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaRelicsBuffs), LuaBattleDispatcherUtilsLuaRelicsBuffsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.BattleDispatcherUtils), LuaBattleDispatcherUtilsBattleDispatcherUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(OctBattleDelegate), OctBattleDelegateWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.CoverData), XLuaStructCoverDataWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.MapCloudGrid), XLuaStructMapCloudGridWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleChapterSceneUtils.ChapterSceneData), LuaBattleChapterSceneUtilsChapterSceneDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleChapterSceneUtils.BattleChapterSceneUtils), LuaBattleChapterSceneUtilsBattleChapterSceneUtilsWrap.__Register);
            // ChapterItemData also appears under LuaMSChapterUtils. Registration is keyed by the
            // full Type, so the two stay separate and each has its own Wrap class.
            translator.DelayWrapLoader(typeof(LuaBattleChapterUtils.ChapterItemData), LuaBattleChapterUtilsChapterItemDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleChapterUtils.ChapterEnvData), LuaBattleChapterUtilsChapterEnvDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleChapterUtils.ChapterData), LuaBattleChapterUtilsChapterDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleChapterUtils.BattleChapterUtils), LuaBattleChapterUtilsBattleChapterUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaCloneOfficerUtils.CloneOfficerUtils), LuaCloneOfficerUtilsCloneOfficerUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaGachaUtils.GachaUtils), LuaGachaUtilsGachaUtilsWrap.__Register);
            // Same short name as the LuaBattleChapterUtils type registered above, but a distinct
            // Type with its own loader.
            translator.DelayWrapLoader(typeof(LuaMSChapterUtils.ChapterItemData), LuaMSChapterUtilsChapterItemDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaMSChapterUtils.ChapterScrollData), LuaMSChapterUtilsChapterScrollDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaMSChapterUtils.MSChapterUtils), LuaMSChapterUtilsMSChapterUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(MainShipEquData), MainShipEquDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaMainShipUtils.MainShipUtils), LuaMainShipUtilsMainShipUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaNetUtils.NetUtils), LuaNetUtilsNetUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaPetUtils.PetCommon), LuaPetUtilsPetCommonWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaPetUtils.PetUtils), LuaPetUtilsPetUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(ServerMapBridge), ServerMapBridgeWrap.__Register);
            translator.DelayWrapLoader(typeof(ServerInfo), ServerInfoWrap.__Register);
            translator.DelayWrapLoader(typeof(ServerMapUtils), ServerMapUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaSoundManager), XLuaSoundManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaTutorialUtils.TutorialUtils), LuaTutorialUtilsTutorialUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.MapTerritoryEgde), XLuaStructMapTerritoryEgdeWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.MapTerritoryData), XLuaStructMapTerritoryDataWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.MapTerritoryPointData), XLuaStructMapTerritoryPointDataWrap.__Register);
            translator.DelayWrapLoader(typeof(BaseMapUtils), BaseMapUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.MiniMapIconData), XLuaStructMiniMapIconDataWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.MiniTowerData), XLuaStructMiniTowerDataWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.MiniMapLuaData), XLuaStructMiniMapLuaDataWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.MiniMapIcon), XLuaStructMiniMapIconWrap.__Register);
            translator.DelayWrapLoader(typeof(MiniMapUtils), MiniMapUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaMarchUtils.MarchLuaData), LuaMarchUtilsMarchLuaDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaMarchUtils.TroopLineLuaData), LuaMarchUtilsTroopLineLuaDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaMarchUtils.MarchUtils), LuaMarchUtilsMarchUtilsWrap.__Register);
            // Each world-map point type is registered on its own line. A new point type gets this
            // lazy binding only once it has both its own Wrap class and an entry here.
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointCommon), LuaWorldMapUtilsPointCommonWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointTreasure), LuaWorldMapUtilsPointTreasureWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointTreasureMap), LuaWorldMapUtilsPointTreasureMapWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointIslandRes), LuaWorldMapUtilsPointIslandResWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointMTower), LuaWorldMapUtilsPointMTowerWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointBTower), LuaWorldMapUtilsPointBTowerWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointNPC), LuaWorldMapUtilsPointNPCWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointEmptyCity), LuaWorldMapUtilsPointEmptyCityWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointRes), LuaWorldMapUtilsPointResWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointFort), LuaWorldMapUtilsPointFortWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointCity), LuaWorldMapUtilsPointCityWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointMonster), LuaWorldMapUtilsPointMonsterWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceEliteBoss), LuaWorldMapUtilsPointAllianceEliteBossWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointPumpkinMonster), LuaWorldMapUtilsPointPumpkinMonsterWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointPumpkinClown), LuaWorldMapUtilsPointPumpkinClownWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointThanksGivingMonster), LuaWorldMapUtilsPointThanksGivingMonsterWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceBoss), LuaWorldMapUtilsPointAllianceBossWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceBossBattle), LuaWorldMapUtilsPointAllianceBossBattleWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointPetTrade), LuaWorldMapUtilsPointPetTradeWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointGveBoss), LuaWorldMapUtilsPointGveBossWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceFortress), LuaWorldMapUtilsPointAllianceFortressWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceFlag), LuaWorldMapUtilsPointAllianceFlagWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceDepot), LuaWorldMapUtilsPointAllianceDepotWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceRes), LuaWorldMapUtilsPointAllianceResWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceTurret), LuaWorldMapUtilsPointAllianceTurretWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointNPCAttackCityTower), LuaWorldMapUtilsPointNPCAttackCityTowerWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointSwirl), LuaWorldMapUtilsPointSwirlWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointSwirlMonster), LuaWorldMapUtilsPointSwirlMonsterWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointRelicCenter), LuaWorldMapUtilsPointRelicCenterWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointRelicNPC), LuaWorldMapUtilsPointRelicNPCWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointNPCDepotM), LuaWorldMapUtilsPointNPCDepotMWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointNPCDepotB), LuaWorldMapUtilsPointNPCDepotBWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointInvader), LuaWorldMapUtilsPointInvaderWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointUnknow), LuaWorldMapUtilsPointUnknowWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointResourceMonster), LuaWorldMapUtilsPointResourceMonsterWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointWorldBoss), LuaWorldMapUtilsPointWorldBossWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointBossDare), LuaWorldMapUtilsPointBossDareWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceCSWar), LuaWorldMapUtilsPointAllianceCSWarWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceCSAirDrop), LuaWorldMapUtilsPointAllianceCSAirDropWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceDock), LuaWorldMapUtilsPointAllianceDockWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.WorldMapUtils), LuaWorldMapUtilsWorldMapUtilsWrap.__Register);
            // Engine types go through the same lazy path as the game's own types. Removing one of
            // these lines drops only that type's entry and leaves the rest untouched.
            translator.DelayWrapLoader(typeof(UnityEngine.Debug), UnityEngineDebugWrap.__Register);
            translator.DelayWrapLoader(typeof(UnityEngine.Profiler), UnityEngineProfilerWrap.__Register);
            translator.DelayWrapLoader(typeof(InvokeCSharp), InvokeCSharpWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaPoolManager), XLuaPoolManagerWrap.__Register);
            translator.DelayWrapLoader(typeof(SPrefabConfig), SPrefabConfigWrap.__Register);
            });
        }
    }
}
