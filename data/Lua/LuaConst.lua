-- The constants the C# side reads through InvokeLua.GetLuaConst("SA_Table.Name").
-- Values are distinct within each table; counts and ids keep their meaning
-- (ship asset id = main part * 1000 + level, the main part ending in the ship type 1..4).

SA_ActNpcType = {
    ANPC_AIR_DROP_STATION = 1,
    ANPC_ATLANTIS_RELIC = 2,
}

SA_AllianceCSWarAirDropPosState = {
    Close = 1,
    Open = 2,
    Sinking = 3,
}

SA_AllianceCSWarCamp = {
    Blue = 1,
    Red = 2,
    Unoccupied = 3,
}

SA_AllianceCSWarPosState = {
    CS_BUILD_FIGHT = 1,
    CS_BUILD_OCCUPY = 2,
    CS_BUILD_PROTECT = 3,
}

SA_Asset = {
    AllSoldierCount = 16,
    Cash = 1,
    DestroyerT1 = 4002001,
    DestroyerT2 = 4002002,
    DestroyerT3 = 4002003,
    DestroyerT4 = 4002004,
    Energy = 5,
    Food = 2,
    GunboatT1 = 4003001,
    GunboatT2 = 4003002,
    GunboatT3 = 4003003,
    GunboatT4 = 4003004,
    HovercraftT1 = 4001001,
    HovercraftT2 = 4001002,
    HovercraftT3 = 4001003,
    HovercraftT4 = 4001004,
    Oil = 3,
    SoldierLevel = 4,
    SoldierTypeCount = 4,
    Steel = 4,
    SubmarineT1 = 4004001,
    SubmarineT2 = 4004002,
    SubmarineT3 = 4004003,
    SubmarineT4 = 4004004,
}

SA_AssetCategory_New = {
    Soldier = 4,
}

SA_AssetMain = {
    Soldier = 4,
}

SA_AssetNoLevel = {
    Cash = 1001,
    DefenceWall = 1002,
    Destroyer = 4002,
    DockWorkshop = 1003,
    Embassy = 1004,
    EnergyFactory = 1005,
    EnergyTower = 1006,
    EquipmentCenter = 1007,
    EventCenter = 1008,
    Factory1 = 1009,
    Factory2 = 1010,
    Factory3 = 1011,
    Factory4 = 1012,
    Fishery = 1013,
    Gunboat = 4003,
    Gymnos = 1014,
    Headquarters = 1015,
    Hovercraft = 4001,
    MachineGunTower = 1016,
    MagnTower = 1017,
    Mission = 1018,
    Nest_Dog = 1019,
    Octopus = 1020,
    OnlineRewards = 1021,
    Ornament_Andrew = 1022,
    Ornament_Catarina = 1023,
    Ornament_Gerrard = 1024,
    Ornament_Matilda = 1025,
    Ornament_Palis = 1026,
    Plant1 = 1027,
    Plant2 = 1028,
    Plant3 = 1029,
    Rader = 1030,
    Refinery = 1031,
    RepairFactory = 1032,
    RepairTitan = 1033,
    ResearchCenter = 1034,
    Steelworks = 1035,
    Submarine = 4004,
    SupportPoint = 1036,
    ThanksGiving1 = 1037,
    ThanksGiving2 = 1038,
    ThumpTower = 1039,
    Villa = 1040,
}

SA_BaseState = {
    CanUnlock = 1,
    Locked = 2,
}

SA_BattleRange = {
    RANGE_ENEMY_ALL = 1,
}

SA_BuildingFlag = {
    CanUp = 1,
}

SA_BuildingUpgradeMenuType = {
    Create = 1,
    Creating = 2,
    Upgrading = 3,
}

SA_CityTowerState = {
    Discard = 1,
    FullDurable = 2,
    NeedRepair = 3,
}

SA_EquGroup = {
    Attack = 1,
    Control = 2,
    Defend = 3,
}

SA_EquRace = {
    God = 1,
    Human = 2,
    Machine = 3,
}

SA_FTEStep = {
    FTEBackCity = 1,
    FTELanding = 2,
}

SA_FavoritesType = {
    STOW_U_ATTACK = 1,
    STOW_U_OTHER = 2,
    STOW_U_PROTECT = 3,
    STOW_U_RESOURCE = 4,
}

SA_FortState = {
    STATE_OK = 1,
}

SA_Hero = {
    HeroCount = 8,
}

SA_HeroHeadAnimState = {
    Self_Cast_Skill = 1,
    Normal = 2,
}

SA_HeroRotaDirection = {
    Clockwise = 1,
}

SA_HeroState = {
    Not = 1,
}

SA_HeroSwitch = {
    MoveIn = 1,
}

SA_HitRatio = {
    CityShootShell_Ratio = 60,
    ShootBullet_Ratio = 70,
    ShootMissile_Ratio = 80,
    ShootShell_Ratio = 75,
    ShootTorpedo_Ratio = 85,
}

SA_MSEquip = {
    FactorGroup = 100,
}

SA_MainShipShape = {
    Factor = 100,
    MaxStar = 5,
}

SA_MapNPCEffect = {
    Fire = 1,
    Float = 2,
    MovingWave = 3,
    OpenBox = 4,
    Probe = 5,
    Transparent = 6,
}

SA_MarchType = {
    BattleComp = 1,
    CollectEnded = 2,
    IslandMarch = 3,
    NpcAttackCity = 4,
    Rally = 5,
    ScoutBack = 6,
    ScoutDepart = 7,
    SupportRes = 8,
    SupportResBack = 9,
}

SA_MiniMapABuildShowState = {
    Build = 1,
    Burn = 2,
    Noactive = 3,
    Other = 4,
}

SA_NPCDepot = {
    NPCDepotMSize = 9,
}

SA_OccupyType = {
    Res = 1,
}

SA_PetState = {
    PET_STATE_EGG = 1,
    PET_STATE_OUT = 2,
}

SA_PosType = {
    Island = 1,
    bTower = 2,
    bTowerGate = 3,
    mTower = 4,
    mTowerGate = 5,
}

SA_PositionState = {
    AirDrop = 1,
    AllianceBoss = 2,
    AllianceCSWar = 3,
    AllianceDepot = 4,
    AllianceDock = 5,
    AllianceEliteBoss = 6,
    AllianceFlag = 7,
    AllianceFortress = 8,
    AllianceRes = 9,
    AllianceTurret = 10,
    BossDare = 11,
    City = 12,
    GveBoss = 13,
    Invader = 14,
    Monster = 15,
    NPCDepotB = 16,
    NPCDepotM = 17,
    PetTrade = 18,
    PumpkinClown = 19,
    PumpkinMonster = 20,
    RelicCenter = 21,
    RelicNPC = 22,
    ResMonster = 23,
    Resource = 24,
    STowerM = 25,
    Swirl = 26,
    SwirlMonster = 27,
    ThanksGivingMonster = 28,
    WorldBoss = 29,
}

SA_Proto = {
    CITY_STATUS_ANTISCOUT = 1,
    CITY_STATUS_BURN = 2,
    CITY_STATUS_SHIELD = 3,
    CITY_STATUS_SMOKE = 4,
    STRATEGY_SIDE_ATTACKER = 5,
    STRATEGY_SIDE_DEFENDER = 6,
    STRATEGY_SIDE_THRID = 7,
}

SA_RelicBPosState = {
    RELIC_BPOS_PERMANENT_SEAL = 1,
    RELIC_BPOS_SEAL = 2,
    RELIC_BPOS_WAKE = 3,
    RELIC_BPOS_WAKE_WAIT = 4,
}

SA_RelicMPosState = {
    RELIC_MPOS_LOCK = 1,
    RELIC_MPOS_PROTECT = 2,
}

SA_SelectAreaType = {
    AroundArea = 1,
}

SA_ShipYard = {
    ShipMaxSend = 5,
    ShipMaxShow = 10,
}

SA_SkillEffect = {
    EFFECT_DAMAGE_3BOMB = 1,
    EFFECT_DAMAGE_3MISSILE = 2,
    EFFECT_DAMAGE_GASBOMB = 3,
    EFFECT_DAMAGE_THUNDER = 4,
    EFFECT_DEFENCE_UP = 5,
    EFFECT_DEFENCE_UP_HERO = 6,
    EFFECT_SHIELD_ON = 7,
}

SA_TerritoryType = {
    BUILD_DONE_ACTIVE = 1,
    BUILD_DONE_UNACTIVE = 2,
    BUILD_NOT_DONE_ACTIVE = 3,
}

SA_TroopPurpose = {
    TROOP_PURPOSE_CHALLENGE = 1,
}

SA_TroopState = {
    TROOP_BATTLE_STATE = 1,
    TROOP_CHALLENGE_STATE = 2,
    TROOP_COLLECT_STATE = 3,
    TROOP_DIALOGUE_NPC_STATE = 4,
    TROOP_MARCH_STATE = 5,
    TROOP_OUT_BATTLE_STATE = 6,
    TROOP_PROBE_STATE = 7,
    TROOP_STAY_STATE = 8,
    TROOP_SUPPORT_STATE = 9,
    TROOP_TRADE_STATE = 10,
    TROOP_TREAS_STATE = 11,
    TROOP_UB_BUILD = 12,
}

SA_UnionBuild = {
    BuildState_Building = 1,
    BuildState_Done = 2,
    BuildState_Removing = 3,
}

SA_WorldBossState = {
    BOSS_IN_HIDE = 1,
    BOSS_IN_NORMAL = 2,
    BOSS_IN_PROTECT = 3,
}

SA_WorldPointOwner = {
    Enemy = 1,
    EnemyBySetting = 2,
    Friendly = 3,
    FriendlyBySetting = 4,
    Mine = 5,
    Neutral = 6,
    Unoccupied = 7,
    UnoccupiedLock = 8,
}

SA_ZVZRelation = {
    EnemyServer = 1,
}
