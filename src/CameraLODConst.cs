/// <summary>
/// Holds only compile-time constants: bit masks, thresholds, scale bounds and paired Min/Max
/// ranges. C# copies each const into every caller at compile time, so changing one means rebuilding
/// those callers. LodInfo beside it is a value type whose == and != compare its integer, float and
/// state fields together.
/// </summary>
public class CameraLODConst
{
    /// <summary>
    /// Because it is const, a test on this flag is folded away at compile time.
    /// </summary>
    public const bool k_isOnlyUseNewCamera = false;

    /// <summary>
    /// Each mask is a distinct power of two, so masks combine with | and are tested with &amp;;
    /// Building|Npc gives 9.
    /// </summary>
    public const int k_BuildingMask = 1;
    public const int k_MonsterMask = 2;
    public const int k_ResMask = 4;
    public const int k_NpcMask = 8;

    //水面的lod
    public const float k_WaterMinLod = 30.0f;
    /// <summary>
    /// Water thresholds ascend: 30, 80, 140, 180, 320.
    /// </summary>
    public const float k_WaterMinLod_1 = 80f;
    public const float k_WaterMidLod = 140.0f;
    public const float k_WaterMaxLod = 180.0f;
    public const float k_WaterMaxLod_1 = 320.0f;

    //动态对象相关的Lod
    public const int k_dynObjLodFar = 300;
    /// <summary>
    /// These two are int, unlike the float thresholds around them.
    /// </summary>
    public const int k_dynObjLodMid = 200;
    public const float k_NPCHideLod = 150.0f;
    public const float k_ResHideLod = 150.0f;
    public const float k_MonsterHideLod = 176.0f;

    public const float k_MiniMapAreaLod = 80f;
    public const float k_MiniMapLod = 176f;
    public const float k_MiniMapPreUpdateLod = 180.0f;
    public const float k_MiniMapUpdateOceanLod = 140.0f; //小地图更新水面的预备lod
    /// <summary>
    /// Every Min constant in this class is below its matching Max, e.g. area 120 to 140 and icon 50
    /// to 140.
    /// </summary>
    public const float k_MiniMapAreaMaxLod = 140.0f;
    public const float k_MiniMapAreaMinLod = 120.0f;
    public const float k_MiniMapIconMaxLod = 140.0f;
    public const float k_MiniMapIconMinLod = 50.0f;
    public const float k_MiniMapIslandMaxLod = 95.0f;
    public const float k_MiniMapIslandMinLod = 75.0f;
    public const float k_MiniMapAreaNameMaxLod = 95.0f;
    public const float k_MiniMapAreaNameMinLod = 75.0f;
    public const float k_MiniMapCloudMaxLod = 140.0f;
    public const float k_MiniMapCloudMinLod = 65.0f;

    //小地图区域半透明效果相关的Lod
    public const float k_MiniMapIconMinScale = 0.1f;
    public const float k_MiniMapIconMaxScale = 1.0f;
    public const float k_MiniMapNewIconMinScale = 0.1f;
    public const float k_MiniMapNewIconMaxScale = 0.6f;
    public const float k_MiniMapMemIconMinScale = 0.13f;
    public const float k_MiniMapMemIconMaxScale = 1.0f;

    //泛光Lod
    public const float k_BloomLod = 186.0f;
    
    //海草用的Lod
    public const float k_ReefMidMaxLod = 195.0f;
    public const float k_ReefMidMinLod = 176.0f;

    public const float k_ReefDistortMaxLod = 320.0f;
    public const float k_ReefDistortMinLod = 190.0f;

    //小地图，航母上云的lod
    public const float k_MapCloudDownMaxLod = 205.0f;
    public const float k_MapCloudDownMinLod = 197.0f;
    public const float k_MapCloudUpMaxLod = 195.0f;
    public const float k_MapCloudUpMinLod = 190.0f;
    public const float k_MapCloudUpAlphaLod = 165.0f;
    public const float k_MapCloudUpHideLod = 150.0f;

    //城堡的冰壳的保护罩显示Lod
    public const float k_CityShieldHideLod = 176.0f;

    //世界地图上野怪的显示消失lod
    public const float k_MapMonsterHideLod = 150.0f;

    //地图上城堡的等级的lod
    public const float k_CityNameHideLod = 150.0f;
    public const float k_MapCityFarLod = 250.0f;
    public const float k_CityIslandHideLod = 187.0f;
    public const float k_CityNameHideHiLod = 300.0f;

    //世界地图 靠近城市时，海上玩家不显示
    public const float k_OceanPointHideLowLod = 193.5f;

    // 盾牌看到全部的时候的Lod
    public const float k_ShieldFarNormal = 199.5f;

    // 世界BOSS的ICON消失的Lod最小
    public const float k_WorldBossShieldHideLodMin = 176.0f;
    // 世界BOSS的ICON消失的Lod最大
    public const float k_WorldBossShieldHideLodMax = 190.0f;

    // 世界地图上城镇建筑物距离消除的Lod
    public const float k_CityBuildingHideLod = 310.0f;

    public const float m_zoomMin = 14.3f;
    public const float m_zoomMax = 24.0f;
    public const float m_fovMin = 1.776f;
    public const float m_fovMax = 4.88f;

    /// <summary>
    /// Default distances ascend from 18.671 to 13775, so the minimap values sit far beyond the city
    /// and map defaults.
    /// </summary>
    public const float m_defaultCityDis = 18.671f;
    public const float m_defaultMapDis = 75.0f;
    public const float m_tutorialHydraDis = 100.0f;
    public const float m_defaultMiniMapDis = 780.0f;
    public const float m_defaultEnterGameDis = 40f;
    public const float m_maxMiniMapDis = 3500f;
    public const float m_selectAreaMinimapDis = 13775f;
    public const float m_towerActMiniMapDis = 880f;

    public const float k_MapBuildingInitDis = 120.0f;
    /// <summary>
    /// The building range, 57.5 to 122.5, contains the initial value of 120.
    /// </summary>
    public const float k_MapBuildingMaxDis = 122.5f;
    public const float k_MapBuildingMinDis = 57.5f;

    public const float k_islandMapLod = 300.0f;
	public const float k_isCityPortLod = 193.0f;

    public const float k_TroopFarLod = 200.0f;
    public const float k_BattleEnterCity = 315f;

    //Scale Level Control
    //--Id
    public const float k_ResScaleOneHeight = 100f;
    public const float k_NPCShipScaleOneHeight = 47f;
    public const float k_ResShipScaleOneHeight = 55f;
    public const float k_CityNameScaleOneHeight = 30f;
    public const float k_CityBuildingOneHeight = 24f;
    public const float k_CityResPopOneHeight = 21f;
    public const float k_TroopInfoScaleOneHeight = 30f;
    public const float k_PlantScaleOneHeight = 20f;
    public const float k_UISuperMineScaleOneHeight = 45f;
    
    // inertance
    public const float k_Scale_Inertance_Height_Level_0 = 20f;
    public const float k_Scale_Inertance_Height_Level_1 = 230f;
    public const float k_Scale_Inertance_Height_Level_2 = 500f;
    public const float k_Scale_Inertance_Target_Level_0 = 100f;
    public const float k_Scale_Inertance_Target_Level_1 = 700f;
    public const float k_Scale_Inertance_Target_Level_2 = 3500f;

    public const float k_LowMiniMapFortressLodMax = 176f;
    public const float k_LowMiniMapFortressLodMin = 140f;
    public const float k_ShowMiniMapMemberLodMin = 150f;
    public const float k_MapAllianceTerritory_level_min = 100f;
    public const float k_MapAllianceTerritory_level_max = 176f;
    public const float k_ShowMiniMapBaseIconLodForceClose = 186f;

    /// <summary>
    /// Base icon minimums drop by level, 176, 170, 160, 105, 10, all below the force-close value of
    /// 186.
    /// </summary>
    public const float k_ShowMiniMapBaseIconLodMin = 176f;
    public const float k_ShowMiniMapBaseIconLodMinLevel2 = 170f;
    public const float k_ShowMiniMapBaseIconLodMinLevel3 = 160f;
    public const float k_ShowMiniMapBaseIconLodMinLevel4 = 105f;
    public const float k_ShowMiniMapBaseIconLodMinLevel5 = 10f;
}

/// <summary>
/// Equality is exact on all three fields, so flod values of 1.0f and 0.9999999f make two infos
/// unequal even with the same lod.
/// </summary>
public struct LodInfo
{
    public int lod;
    public float flod;
    public ELodState lodState;

    public static bool operator ==(LodInfo l, LodInfo r)
    {
        return l.lod == r.lod && l.flod == r.flod && l.lodState == r.lodState;
    }

    /// <summary>
    /// Defined as the negation of == so the two operators cannot disagree.
    /// </summary>
    public static bool operator !=(LodInfo l, LodInfo r)
    {
        return !(l == r);
    }
}
