/*
 * Holds shared animation settings and static helpers that turn a soldier id, boat type, level and
 * use into a prefab name, then into a GameObject. A soldier id goes through
 * ParseBoatTypeBySoldierID to a boat type, which the get methods map to a name. Battle and display
 * boats are taken from PoolManager, while ship groups and the primary boat are new copies from
 * TerrainManager's battle prefabs. Battle boats have their attack and aim flags reset before they
 * are returned. Every field is public, static and writable, so a change made by any caller is seen
 * by all others.
 */
using UnityEngine;

public class UVAnimConfig
{
    /// <summary>
    /// The value 5 matches the five soldier ids, 4001 to 4005, that ParseBoatTypeBySoldierID
    /// accepts.
    /// </summary>
    public static int soldierTypeNum = 5;
    /// <summary>
    /// Evaluates to about 0.0333 seconds.
    /// </summary>
    public static float TimePerFrame = 1.0f / 30.0f;

    //SK动画时间
    public static int SKAnimDataCount = 5;
    public static string SKAtkAnimName = "Attack";
    public static string SKAtkAnimName1 = "Attack_Idle";
    public static string SKAtkAnimName2 = "shoot_new";
    public static string SKSpecialIdleName1 = "alertness";
    /// <summary>
    /// Evaluates to 1.5 seconds.
    /// </summary>
    public static float SKAtkAnimDuraion1 = 3f / 2f;          //第一次攻击需要的时间
    /// <summary>
    /// Evaluates to about 1.167 seconds.
    /// </summary>
    public static float SKAtkAnimDuraion2 = 35f/30f;       //第二次起攻击需要的时间
    public static bool UseMerchantDebug = false;
    /// <summary>
    /// Evaluates to 2.0.
    /// </summary>
    public static float SKAtkAnimFrameRatio = 60f / 30f;    //SK的动画是30帧，而引擎是60fps
    public static int skeletonAnimCount = 0;


    //船的动画切割参数----------------------
    public static UVAnimStruct gunboat_stop = new UVAnimStruct(0, 7, 1.0f / 20);
    public static UVAnimStruct gunboat_special_stop = new UVAnimStruct(0, 79, 0.1f);
    //战斗中停止
    public static UVAnimStruct gunboat_stop_battle = new UVAnimStruct(0, 5, 0.175f);
    public static UVAnimStruct gunboat_move = new UVAnimStruct(0, 5, 1.0f / 20);
    public static UVAnimStruct gunboat_firstFire = new UVAnimStruct(0, 7, 0.08f);
    public static UVAnimStruct gunboat_fireLoop = new UVAnimStruct(0, 7, 0.08f);
    public static int gunboat_atk_frame = 1;
    public static UVAnimStruct submarine_stop = new UVAnimStruct(0, 7, 1.0f / 20);
    /// <summary>
    /// Dive uses 5 to 9 and rise uses 20 to 24, ranges apart from the 0-based ranges of stop and
    /// move.
    /// </summary>
    public static UVAnimStruct submarine_dive = new UVAnimStruct(5, 9, 0.175f);
    public static UVAnimStruct submarine_move = new UVAnimStruct(0, 5, 1.0f / 20);
    public static UVAnimStruct submarine_fire = new UVAnimStruct(0, 7, 0.04f, 0.2f, 0.8f, true);
    public static UVAnimStruct submarine_rise = new UVAnimStruct(20, 24, 0.175f);
    public static int submarine_atk_frame = 1;

    public static UVAnimStruct destroyer_stop = new UVAnimStruct(0, 7, 1.0f / 20);
    public static UVAnimStruct destroye_special_stop = new UVAnimStruct(0, 63, 0.1f);

    public static UVAnimStruct destroyer_move = new UVAnimStruct(0, 5, 1.0f / 20);
    public static UVAnimStruct destroyer_fire = new UVAnimStruct(0, 7, 0.08f);
    public static int destroyer_fire_frame = 1;

    public static UVAnimStruct aircraft_stop = new UVAnimStruct(0, 7, 1.0f / 20);
    public static UVAnimStruct aircraft_move = new UVAnimStruct(0, 5, 1.0f / 20);
    public static UVAnimStruct aircraft_fire = new UVAnimStruct(0, 7, 0.08f, 0.2f, 0.8f, true);
    public static int aircraft_fire_frame = 1;

    public static UVAnimStruct motherShip = new UVAnimStruct(0, 24, 0.1f);

    //采集船
    public static UVAnimStruct resourcetruck_move = new UVAnimStruct(0, 15, 0.175f);
    /// <summary>
    /// Normal ships and resource trucks share the same 0 to 15 range and 0.175 value.
    /// </summary>
    public static UVAnimStruct normalship_move = new UVAnimStruct(0, 15, 0.175f);
    /// <summary>
    /// Fishing ships, like resource ships below, split their numbers into 0 to 11 and 12 to 24.
    /// </summary>
    public static UVAnimStruct fishingship_move = new UVAnimStruct(0, 11, 0.175f);
    public static UVAnimStruct fishingship_down = new UVAnimStruct(12, 24, 0.175f);
    public static UVAnimStruct resourceship_full_move = new UVAnimStruct(0, 11, 0.175f);
    public static UVAnimStruct resourceship_empty_move = new UVAnimStruct(12, 24, 0.175f);

    //采集特效
    public static UVAnimStruct collectEffect_Food = new UVAnimStruct(0, 7, 0.2f);
    public static UVAnimStruct collectEffect_Steel = new UVAnimStruct(8, 15, 0.2f);
    public static UVAnimStruct collectEffect_Cash = new UVAnimStruct(16, 23, 0.2f);
    public static UVAnimStruct collectEffect_Oil = new UVAnimStruct(24, 31, 0.2f);
    public static UVAnimStruct collectEffect_Energy = new UVAnimStruct(32, 39, 0.2f);

    /// <summary>
    /// Holds the same value as the first argument of collectEffect_Oil.
    /// </summary>
    public static int collectEffect_OilStartFrame = 24;
    //-------------------------------------

    //地图建筑动画配置------------
    public static UVAnimStruct TRoad = new UVAnimStruct(0, 0, 0.1f);
    public static UVAnimStruct BaseRoad = new UVAnimStruct(1, 1, 0.1f);
    public static UVAnimStruct CrossRoad = new UVAnimStruct(2, 2, 0.1f);
    public static UVAnimStruct StrayRoad = new UVAnimStruct(3, 3, 0.1f);
    public static UVAnimStruct CornerRoad = new UVAnimStruct(4, 4, 0.1f);

    //人物动画
    public static UVAnimStruct Worker_DownLeft = new UVAnimStruct(0, 3, 0.1f, 0.0f, 0.0f, true);
    public static UVAnimStruct Worker_Left = new UVAnimStruct(4, 7, 0.1f, 0.0f, 0.0f, true);
    public static UVAnimStruct Worker_UpLeft = new UVAnimStruct(8, 11, 0.1f, 0.0f, 0.0f, true);
    public static UVAnimStruct Worker_Up = new UVAnimStruct(12, 15, 0.1f, 0.0f, 0.0f, true);
    public static UVAnimStruct Worker_UpRight = new UVAnimStruct(16, 19, 0.1f, 0.0f, 0.0f, true);
    public static UVAnimStruct Worker_Right = new UVAnimStruct(20, 23, 0.1f, 0.0f, 0.0f, true);
    public static UVAnimStruct Worker_DownRight = new UVAnimStruct(24, 27, 0.1f, 0.0f, 0.0f, true);
    public static UVAnimStruct Worker_Down = new UVAnimStruct(28, 31, 0.1f, 0.0f, 0.0f, true);

    /// <summary>
    /// Spans 0 to 31, the union of the eight direction blocks above.
    /// </summary>
    public static UVAnimStruct Worker_all = new UVAnimStruct(0 ,31 , 0.1f, 0.0f, 0.0f, true);
    //----------

    //复活节兔子
    public static UVAnimStruct Easter_Rabbit_Anim = new UVAnimStruct(0, 24, 0.25f);

    public static UVAnimStruct Building_Anim = new UVAnimStruct(0, 35, 0.1f);
    public static UVAnimStruct Building_Radar = new UVAnimStruct(0, 8, 0.01f);

    public static UVAnimStruct Building_LabTelescope = new UVAnimStruct(0, 35, 0.1f);

    public static UVAnimStruct Building_RepairFactory = new UVAnimStruct(0, 15, 0.08f);
    public static UVAnimStruct Building_Refinery = new UVAnimStruct(0, 15, 0.1f);
    public static UVAnimStruct Building_ShipyardFan = new UVAnimStruct(0, 7, 0.25f);  //风车改8帧

    public static UVAnimStruct Building_AirCraftFan = new UVAnimStruct(0, 8, 0.25f);  //风车
    public static UVAnimStruct Building_FarmPig = new UVAnimStruct(0, 15, 0.1f);

    public static UVAnimStruct Building_SupplyPointFlag = new UVAnimStruct(0, 15, 0.25f);
    public static UVAnimStruct Building_AllianceCenterFlag = new UVAnimStruct(0, 15, 0.25f);
    public static UVAnimStruct Building_SteelWorkFlag = new UVAnimStruct(0, 8, 0.25f);
    public static UVAnimStruct Building_EventCenterFlag = new UVAnimStruct(0, 8, 0.25f);
    public static UVAnimStruct Building_Tower_Canon = new UVAnimStruct(0, 11, 0.01f);

    public static UVAnimStruct Building_Headquarters = new UVAnimStruct(0, 4, 0.01f);

    public static UVAnimStruct Building_EquipmentCenter = new UVAnimStruct(27, 29, 0.5f);
    /// <summary>
    /// Academy flags use 36-44 and 45-53, the same two ranges as the Embassy entries but in swapped
    /// order.
    /// </summary>
    public static UVAnimStruct Building_AcademyFlag1 = new UVAnimStruct(36, 44, 0.25f);
    public static UVAnimStruct Building_AcademyFlag2 = new UVAnimStruct(45, 53, 0.25f);
    /// <summary>
    /// The two factories use 63-70 and 54-61; index 62 lies between them and is used by no entry
    /// here.
    /// </summary>
    public static UVAnimStruct Building_Factory1 = new UVAnimStruct(63, 70, 0.25f); // Factory A，陆军工厂
    public static UVAnimStruct Building_Factory2 = new UVAnimStruct(54, 61, 0.25f); // Factory B，海军工厂
    public static UVAnimStruct Building_ResearchCenter = new UVAnimStruct(0, 4, 0.02f);  //研发实验室灯光
    public static UVAnimStruct Building_Steelworks = new UVAnimStruct(0, 7, 0.4f);
    public static UVAnimStruct Building_Embassy1 = new UVAnimStruct(45, 53, 0.4f);
    public static UVAnimStruct Building_Embassy2 = new UVAnimStruct(36, 44, 0.4f); 
    public static UVAnimStruct Building_Rader = new UVAnimStruct(72, 79, 0.05f);

    public static UVAnimStruct Building_DockWorkshop = new UVAnimStruct(0, 15, 0.2f);

    //城市炮动画
    public static UVAnimStruct Building_CityTowerGun = new UVAnimStruct(0, 12, 0.2f);
    public static UVAnimStruct Building_CityTowerCannon = new UVAnimStruct(0, 10, 0.2f);
    public static UVAnimStruct Building_CityTowerTesla = new UVAnimStruct(0, 10, 0.2f);
    public static UVAnimStruct Building_CityTowerEnergy = new UVAnimStruct(0, 10, 0.2f);

    /// <summary>
    /// Each attack entry starts where its idle entry above ends; for example, the gun idles on 0-12
    /// and attacks on 12-15, while the cannon attacks on the single index 10.
    /// </summary>
    public static UVAnimStruct Building_CityTowerAttackGun = new UVAnimStruct(12, 15, 0.2f);
    public static UVAnimStruct Building_CityTowerAttackCannon = new UVAnimStruct(10, 10, 0.2f);
    public static UVAnimStruct Building_CityTowerAttackTesla = new UVAnimStruct(10, 14, 0.2f);
    public static UVAnimStruct Building_CityTowerAttackEnergy = new UVAnimStruct(10, 14, 0.2f);

    //新手教学-机械臂
    public static UVAnimStruct FTE_RobotArm = new UVAnimStruct(0, 7, 0.1f);
    
    public static UVAnimStruct Building_Default = new UVAnimStruct(-1, -1, 0);
    //--------------------------
    //新兵营--修理厂
    public static UVAnimStruct Chapter_Repair = new UVAnimStruct(0, 25, 0.1f);
    //---
    //Online联盟礼包 拆礼物动画
    public static UVAnimStruct OnlineBoxOpen = new UVAnimStruct(0, 8, 0.25f);
    //---
    public static int spineAnimIndex = 0;
    /// <summary>
    /// Fifteen names: tiers 1 to 5 for destroyer, gunboat and submarine, in that order. They have
    /// the same form as the non-monster names that getBattleBoatObjByBoatType builds for those
    /// three types.
    /// </summary>
    public static string[] spineAnims = new string[15]
    {
        "spine_destroyerT1",
        "spine_destroyerT2",
        "spine_destroyerT3",
        "spine_destroyerT4",
        "spine_destroyerT5",
        "spine_gunboatT1",
        "spine_gunboatT2",
        "spine_gunboatT3",
        "spine_gunboatT4",
        "spine_gunboatT5",
        "spine_submarineT1",
        "spine_submarineT2",
        "spine_submarineT3",
        "spine_submarineT4",
        "spine_submarineT5",
    };
    //-------------------------------------

    //获得boatType
    public static UVAnimBoatType ParseBoatTypeBySoldierID(int id)
    {
        // Ids 4001 to 4005 map in order to destroyer, submarine, gunboat, aircraft and octopus.
        switch (id)
        {
            case 4001:
                return UVAnimBoatType.destroyer;

            case 4002:
                return UVAnimBoatType.submarine;

            case 4003:
                return UVAnimBoatType.gunboat;

            case 4004:
                return UVAnimBoatType.aircraft;
            case 4005:
                return UVAnimBoatType.octopus;
            // Any other id is logged and treated as a gunboat, so callers always get a usable
            // type.
            default:
                {
                    Debug.LogError("unknown boat type");
                    return UVAnimBoatType.gunboat;
                }
        }
    }

    //获得船的显示组（包含虚线框背景和一个BattleBoat）
    public static GameObject getBattleBoatGroupByBoatType(UVAnimBoatType boatType, bool isAttacker, UVAnimUseType useType = UVAnimUseType.Normal)
    {
        // An empty name after the switch means that no case matched the type.
        string groupName = string.Empty;
        switch (boatType)
        {
            case UVAnimBoatType.gunboat:
                {
                    // In each case, Shipyard gives "Shipyard" plus the soldier id, ShipyardMove
                    // gives "ShipyardMove" plus the id, and every other use type gives the
                    // ShipGroup name.
                    if (useType == UVAnimUseType.Shipyard)
                    {
                        groupName = "Shipyard4003";
                    }
                    else if (useType == UVAnimUseType.ShipyardMove)
                    {
                        groupName = "ShipyardMove4003";
                    }
                    else
                    {
                        groupName = "ShipGroupGunboat";
                    }
                }
                break;
            case UVAnimBoatType.submarine:
                {
                    if (useType == UVAnimUseType.Shipyard)
                    {
                        groupName = "Shipyard4002";
                    }
                    else if (useType == UVAnimUseType.ShipyardMove)
                    {
                        groupName = "ShipyardMove4002";
                    }
                    else
                    {
                        groupName = "ShipGroupSubmarine";
                    }
                }
                break;
            case UVAnimBoatType.destroyer:
                {
                    if (useType == UVAnimUseType.Shipyard)
                    {
                        groupName = "Shipyard4001";
                    }
                    else if (useType == UVAnimUseType.ShipyardMove)
                    {
                        groupName = "ShipyardMove4001";
                    }else
                    {
                        groupName = "ShipGroupDestroyer";
                    }
                }
                break;
            case UVAnimBoatType.aircraft:
                {
                    if (useType == UVAnimUseType.Shipyard)
                    {
                        groupName = "Shipyard4004";
                    }
                    else if (useType == UVAnimUseType.ShipyardMove)
                    {
                        groupName = "ShipyardMove4004";
                    }
                    else
                    {
                        groupName = "ShipGroupAircraft";
                    }
                }
                break;
            // swirlMonster reuses the aircraft names in all three use types.
            case UVAnimBoatType.swirlMonster:
                {
                    if (useType == UVAnimUseType.Shipyard)
                    {
                        groupName = "Shipyard4004";
                    }
                    else if (useType == UVAnimUseType.ShipyardMove)
                    {
                        groupName = "ShipyardMove4004";
                    }
                    else
                    {
                        groupName = "ShipGroupAircraft";
                    }
                }
                break;
        }
        // Octopus, aircraftPlane, motherShip and any other type without a case reach here with an
        // empty name.
        if (groupName != string.Empty)
        {
            // Instantiate makes a new copy on each call. The prefab must carry ShipGroupZoom, or
            // GetComponent returns null and the next line throws.
            GameObject shipGroup = (GameObject)GameObject.Instantiate(TerrainManager.getInstance().GetMapBattlePrefabByName(groupName));

            shipGroup.GetComponent<ShipGroupZoom>().m_isAttacker = isAttacker;

            return shipGroup;
        }
        else
        {
            // The type is logged as its integer value, then the gunboat group is built in its
            // place.
            Debug.LogError("unknown boat type: " + (int)boatType);
            groupName = "ShipGroupGunboat";
            GameObject shipGroup = (GameObject)GameObject.Instantiate(TerrainManager.getInstance().GetMapBattlePrefabByName(groupName));

            shipGroup.GetComponent<ShipGroupZoom>().m_isAttacker = isAttacker;

            return shipGroup;
        }
    }

    //获得母舰 - 临时从对象池取的
    public static GameObject getMainShipObjByBoatType(UVAnimBoatType boatType, bool isMonster, int mainShipLevel = 1)
    {
        //使用对象池。
        GameObject result1 = PoolManager.Spawn("FVMotherShipMarch1");
        // None of the three parameters is read, so every call spawns the same pooled name.
        if (result1 == null)
        {
            Debug.LogError("spawn FVMotherShipMarch1 is null");
        }
        Common.SetObjectVisible(result1.transform, true);
        return result1;
    }

    //获得战场中战舰 - 临时从对象池取的
    public static GameObject getBattleBoatObjByBoatType(UVAnimBoatType boatType, bool isMonster, int boatLevel = 1)
    {
        string prefabName = string.Empty;

        // Non-monster levels of zero or below become 1, while monster levels are left for the
        // range check below.
        if (boatLevel <= 0 && !isMonster)
        {
            boatLevel = 1;
        }

        // A level above 10 wraps by modulo: 13 becomes 3, and 20 becomes 0, which the next check
        // then raises to 1.
        if (boatLevel > 10)
        {
            Debug.LogError("Boat level is:" + boatLevel);
            boatLevel = boatLevel % 10;
        }

        // After this check the level is always between 1 and 10.
        if (boatLevel > 10 || boatLevel < 1)
        {
            // The error is skipped only when the tutorial is offline and the boat is a monster.
            if (!TutorialMgr.getInstance().IsTutorialOffLine() || !isMonster)
            {
                Debug.LogError("Mistake boat level" + boatLevel);
            }
            boatLevel = 1;
        }

        // Pairs levels into five tiers: 1 and 2 give 1, 3 gives 2, 9 and 10 give 5, matching the
        // T1 to T5 names.
        boatLevel = Mathf.FloorToInt((float)(boatLevel + 1) / 2);
        switch (boatType)
        {
            case UVAnimBoatType.gunboat:
                // Monster prefab names do not depend on the level.
                if (isMonster) prefabName = "spine_E_gunboat";
                else
                {
                    //炮艇
                    prefabName = "spine_gunboatT" + boatLevel;
                }
                break;
            case UVAnimBoatType.submarine:
                {
                    if (isMonster) prefabName = "spine_E_submarine";
                    else
                    {
                        //潜艇
                        prefabName = "spine_submarineT" + boatLevel;
                    }

                }
                break;
            case UVAnimBoatType.destroyer:
                {
                    if (isMonster) prefabName = "spine_E_destroyer";
                    else
                    {
                        //驱逐
                        prefabName = "spine_destroyerT" + boatLevel;
                    }
                }
                break;
            case UVAnimBoatType.aircraft:
                {
                    if (isMonster) prefabName = "spine_E_aircraft";
                    else
                    {
                        //航母船舰
                        prefabName = "spine_aircraftT" + boatLevel;
                    }
                }
                break;
            // The plane name ignores the level for both sides.
            case UVAnimBoatType.aircraftPlane:
                {
                    if (isMonster) prefabName = "spine_aircraftplane_e_battle";
                    else
                    {
                        //航母飞机单位
                        prefabName = "spine_aircraftplane_battle";
                    }
                }
                break;
            // Both sides use the same octopus prefab.
            case UVAnimBoatType.octopus: //章鱼怪物
                {
                    if (isMonster) prefabName = "spine_E_octopus";
                    else
                    {
                        //章鱼怪物
                        prefabName = "spine_E_octopus";
                    }
                }
                break;
        }
        // swirlMonster and motherShip have no case here, so they log an error and return null.
        if (prefabName != string.Empty)
        {
            GameObject result = PoolManager.Spawn(prefabName);
            if (result == null)
            {
                Debug.LogError("spawn " + prefabName + " is null");
            }
            // A boat taken from the pool starts with its attack animation off, no idle wait set
            // and aiming off, whatever state it had before.
            UVShootBase sb = result.GetComponent<UVShootBase>();
            if (sb != null && sb.m_anim != null)
            {
                sb.isMonster = isMonster;
                sb.m_anim.isPlayAttack = false;
                sb.m_anim.m_isAtkAnim = false;
                sb.m_idleWaitTime = -1;
            }
            UVAimComponent ac = result.GetComponent<UVAimComponent>();
            if (ac != null)
            {
                ac.m_isAiming = false;
            }
            // Visibility is set after the reset, so the boat is shown only once its flags are
            // cleared.
            Common.SetObjectVisible(result.transform, true);
            return result;
        }
        else
        {
            Debug.LogError("unknown boat type");
            return null;
        }
    }

    //获得特殊船的Object
    public static GameObject getSpecialBattleBoatObjByPrefabName(string prefabName, bool isMonster)
    {
        // Only the empty string is rejected; the name is passed to the pool as given.
        if (prefabName != string.Empty)
        {
            GameObject result = PoolManager.Spawn(prefabName);
            if (result == null)
            {
                Debug.LogError("spawn " + prefabName + " is null");
            }
            // Applies the same reset as getBattleBoatObjByBoatType.
            UVShootBase sb = result.GetComponent<UVShootBase>();
            if (sb != null && sb.m_anim != null)
            {
                sb.isMonster = isMonster;
                sb.m_anim.isPlayAttack = false;
                sb.m_anim.m_isAtkAnim = false;
                sb.m_idleWaitTime = -1;
            }
            UVAimComponent ac = result.GetComponent<UVAimComponent>();
            if (ac != null)
            {
                ac.m_isAiming = false;
            }
            
            Common.SetObjectVisible(result.transform, true);
            return result;
        }
        else
        {
            Debug.LogError("unknown SpecialBattleBoat " + prefabName);
            return null;
        }
    }

    //用于Slot 和英雄展示
    public static GameObject getDisplayBoatObjByBoatType(UVAnimBoatType boatType, bool isMonster, int boatLevel = 1)
    {
        string prefabName = string.Empty;

        if (boatLevel <= 0 && !isMonster)
        {
            boatLevel = 1;
        }

        // Unlike the battle version, there is no second range check and no pairing into tiers:
        // level 4 gives "spine_gunboatT4_display" here but T2 in battle, and 20 wraps to 0.
        if (boatLevel > 10)
        {
            Debug.LogError("Boat level is:" + boatLevel);
            boatLevel = boatLevel % 10;
        }

        switch (boatType)
        {
            case UVAnimBoatType.gunboat:
                if (isMonster) prefabName = "spine_E_gunboat_display";
                else
                {
                    //炮艇
                    prefabName = "spine_gunboatT" + boatLevel + "_display";
                }
                break;
            case UVAnimBoatType.submarine:
                {
                    if (isMonster) prefabName = "spine_E_submarine_display";
                    else
                    {
                        //潜艇
                        prefabName = "spine_submarineT" + boatLevel + "_display";
                    }

                }
                break;
            case UVAnimBoatType.destroyer:
                {
                    if (isMonster) prefabName = "spine_E_destroyer_display";
                    else
                    {
                        //驱逐
                        prefabName = "spine_destroyerT" + boatLevel + "_display";
                    }
                }
                break;
            case UVAnimBoatType.aircraft:
                {
                    if (isMonster) prefabName = "spine_E_aircraft_display";
                    else
                    {
                        //航母船舰
                        prefabName = "spine_aircraftT" + boatLevel + "_display";
                    }
                }
                break;
            case UVAnimBoatType.octopus: //章鱼怪物
                {
                    if (isMonster) prefabName = "spine_E_octopus";
                    else
                    {
                        //章鱼怪物
                        prefabName = "spine_E_octopus";
                    }
                }
                break;
            // The mother ship puts the level straight into the name, for example level 3 gives
            // "spine_motherShip3_display".
            case UVAnimBoatType.motherShip:
                {
                    if (isMonster) prefabName = string.Format("spine_E_motherShip{0}_display", boatLevel);
                    else
                    {
                        //来点母舰吧
                        prefabName = string.Format("spine_motherShip{0}_display", boatLevel);
                    }
                    break;
                }
        }
        // swirlMonster and aircraftPlane have no case here, so they log an error and return null.
        if (prefabName != string.Empty)
        {
            // No flags are reset and no visibility is set; the pooled object is returned as it
            // comes.
            GameObject result = PoolManager.Spawn(prefabName);
            if (result == null)
            {
                Debug.LogError("spawn " + prefabName + " is null");
            }
            return result;
        }
        else
        {
            Debug.LogError("unknown boat type");
            return null;
        }
    }

    public static GameObject getBattleBoatPrimary()
    {
        // Makes a new copy on each call.
        return (GameObject)GameObject.Instantiate(TerrainManager.getInstance().GetMapBattlePrefabByName("BattleBoatPrimary"));
    }

    //某些尺寸的船在战场上需要显示成另一个相对大小
    public static float GetRelateScaleByBoatType(UVAnimBoatType boatType, bool m_isElite = false)
    {
        // Elite boats get a 1.5 multiplier on top of the base value.
        float times = 1.0f;
        if (m_isElite)
        {
            times = 1.5f;
        }

        // Every branch returns 0.9 times the multiplier, so the result is 0.9 for normal boats and
        // 1.35 for elite boats, whatever the type.
        switch (boatType)
        {
            case UVAnimBoatType.gunboat:
                return 0.9f * times;
            case UVAnimBoatType.submarine:
                return 0.9f * times;
            case UVAnimBoatType.destroyer:
                return 0.9f * times;
            case UVAnimBoatType.aircraft:
                return 0.9f * times;
            case UVAnimBoatType.octopus:
                return 0.9f * times;
            default:
                return 0.9f * times;
        }
    }
}
