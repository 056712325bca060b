#pragma warning disable 219


namespace CSObjectWrap
{
    /// <summary>
    /// Holds no state or members; its only job is to run the static constructor below once.
    /// </summary>
    public class XLua_Gen_Initer_Register__
    {
        /// <summary>
        /// Runs once per application domain, when the class is first used, so the initer has to be
        /// added before any LuaEnv that needs these types is created; environments built earlier
        /// get none of these loaders.
        /// </summary>
        static XLua_Gen_Initer_Register__()
        {
            // The lambda captures nothing, so one instance serves every environment, and
            // translator is the per-environment object that keeps each type's loader until its
            // first use.
            XLua.LuaEnv.AddIniter((luaenv, translator) => {
            // Each call passes the type and a method group for its wrap class's __Register, which
            // converts to the loader delegate; the method is not invoked here, so this list stays
            // cheap at startup even as it grows.
            translator.DelayWrapLoader(typeof(LuaAllianceCSWarUtils.AllianceCSWarUtils), LuaAllianceCSWarUtilsAllianceCSWarUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaMapTargetData), LuaBattleDispatcherUtilsLuaMapTargetDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaMapWeaponData), LuaBattleDispatcherUtilsLuaMapWeaponDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleDispatcherUtils.LuaRelicsBuffs), LuaBattleDispatcherUtilsLuaRelicsBuffsWrap.__Register);
            // Types outside a namespace are listed by bare name, and every wrap class name here is
            // the full type name with the dots removed plus Wrap.
            translator.DelayWrapLoader(typeof(OctBattleDelegate), OctBattleDelegateWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleChapterSceneUtils.BattleChapterSceneUtils), LuaBattleChapterSceneUtilsBattleChapterSceneUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleChapterUtils.ChapterItemData), LuaBattleChapterUtilsChapterItemDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaBattleChapterUtils.ChapterEnvData), LuaBattleChapterUtilsChapterEnvDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaMSChapterUtils.MSChapterUtils), LuaMSChapterUtilsMSChapterUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(MainShipEquData), MainShipEquDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaMainShipUtils.MainShipUtils), LuaMainShipUtilsMainShipUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaNetUtils.NetUtils), LuaNetUtilsNetUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaPetUtils.PetCommon), LuaPetUtilsPetCommonWrap.__Register);
            translator.DelayWrapLoader(typeof(ServerMapBridge), ServerMapBridgeWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaSoundManager), XLuaSoundManagerWrap.__Register);
            // Namespaced entries follow the same rule, so XLuaStruct.MiniMapIcon maps to
            // XLuaStructMiniMapIconWrap; adding a type takes both its generated wrap class and a
            // line in this list.
            translator.DelayWrapLoader(typeof(XLuaStruct.MapTerritoryPointData), XLuaStructMapTerritoryPointDataWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.MiniMapIconData), XLuaStructMiniMapIconDataWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.MiniMapLuaData), XLuaStructMiniMapLuaDataWrap.__Register);
            translator.DelayWrapLoader(typeof(XLuaStruct.MiniMapIcon), XLuaStructMiniMapIconWrap.__Register);
            translator.DelayWrapLoader(typeof(MiniMapUtils), MiniMapUtilsWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaMarchUtils.TroopLineLuaData), LuaMarchUtilsTroopLineLuaDataWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaMarchUtils.MarchUtils), LuaMarchUtilsMarchUtilsWrap.__Register);
            // The order of these calls does not change the outcome while each type appears once,
            // since loading happens per type on demand and not in list order.
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointBTower), LuaWorldMapUtilsPointBTowerWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointEmptyCity), LuaWorldMapUtilsPointEmptyCityWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointFort), LuaWorldMapUtilsPointFortWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointCity), LuaWorldMapUtilsPointCityWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceBoss), LuaWorldMapUtilsPointAllianceBossWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceBossBattle), LuaWorldMapUtilsPointAllianceBossBattleWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceFlag), LuaWorldMapUtilsPointAllianceFlagWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceTurret), LuaWorldMapUtilsPointAllianceTurretWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointNPCAttackCityTower), LuaWorldMapUtilsPointNPCAttackCityTowerWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointRelicCenter), LuaWorldMapUtilsPointRelicCenterWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointNPCDepotM), LuaWorldMapUtilsPointNPCDepotMWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointNPCDepotB), LuaWorldMapUtilsPointNPCDepotBWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointUnknow), LuaWorldMapUtilsPointUnknowWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointWorldBoss), LuaWorldMapUtilsPointWorldBossWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointBossDare), LuaWorldMapUtilsPointBossDareWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceCSWar), LuaWorldMapUtilsPointAllianceCSWarWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceCSAirDrop), LuaWorldMapUtilsPointAllianceCSAirDropWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.PointAllianceDock), LuaWorldMapUtilsPointAllianceDockWrap.__Register);
            translator.DelayWrapLoader(typeof(LuaWorldMapUtils.WorldMapUtils), LuaWorldMapUtilsWorldMapUtilsWrap.__Register);
            // Like the others, this wrap is registered only when Lua first refers to the type in a
            // given environment, so an exception inside __Register surfaces then and not at
            // startup.
            translator.DelayWrapLoader(typeof(InvokeCSharp), InvokeCSharpWrap.__Register);
            });
        }
    }
}
