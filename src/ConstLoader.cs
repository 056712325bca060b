/*
 * Holds a fixed set of named string-to-int tables, each a static dictionary that starts empty and
 * is filled at run time. Init registers every table in AllConst under a key spelled exactly like
 * its field, so the same dictionary object can be reached either as a static field or by its name.
 * SetConst looks up a table by that name and adds one name/value pair unless the name is already
 * present. It runs Init first when AllConst is still empty. Code that reads a field directly sees
 * whatever SetConst has written, because both routes share one instance per table.
 */
using System.Collections.Generic;
/// <summary>
/// A static class, so there is exactly one copy of every table for the whole application domain,
/// shared by all callers. Values written once stay for the rest of the process. Nothing in this
/// class removes or resets an entry, so there is no built-in way to keep two separate sets of
/// values side by side.
/// </summary>
public static class ConstLoader {
	/// <summary>
	/// Each of the tables declared from here down is created empty by its initializer and stays
	/// empty until something writes into it. Nothing in this class inserts values on its own.
	/// readonly only stops a field from being pointed at a different dictionary. Any code that can
	/// reach the field may still add, change or remove entries directly, and such writes skip the
	/// keep-the-first-value check that SetConst applies.
	/// </summary>
	public static readonly Dictionary<string, int> SA_BuildingAnim = new Dictionary<string, int> ();
	/// <summary>
	/// Entry names inside every table use the default string comparer, which is ordinal and
	/// case-sensitive. Passing "A" and then "a" to SetConst for the same table stores two separate
	/// entries. A name that was never set is simply absent, so reading it with the indexer throws
	/// KeyNotFoundException; TryGetValue or ContainsKey avoid that.
	/// </summary>
	public static readonly Dictionary<string, int> SA_BuildingEffect = new Dictionary<string, int> ();
	/// <summary>
	/// SA_ChatRoomData and SA_ChatRoom further down are two distinct dictionaries with distinct
	/// keys in AllConst. A value set under one name is not visible through the other.
	/// </summary>
	public static readonly Dictionary<string, int> SA_ChatRoomData = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_HQInfoDetail = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_HQInfoOrder = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionListInfo = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ResInfoDetailMessage = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ShipDetailMessage = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ShopItemData = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_UpgradeDetailMessage = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_UpgradeReqItemMessage = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_UpgradeReqTitleMessage = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_UpgradeRewardItemMessage = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_UpgradeRewardTitleMessage = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_FlashOrder = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_FlashPopWeight = new Dictionary<string, int> ();
	/// <summary>
	/// LogLevelType carries no SA_ prefix, and its AllConst key is the same unprefixed text.
	/// SetConst must therefore receive "LogLevelType" exactly; a prefixed spelling is not
	/// registered and makes the lookup throw.
	/// </summary>
	public static readonly Dictionary<string, int> LogLevelType = new Dictionary<string, int> ();
	/// <summary>
	/// The registered key repeats this field's spelling letter for letter. Callers of SetConst must
	/// match it exactly, since outer keys are compared case-sensitively as well.
	/// </summary>
	public static readonly Dictionary<string, int> SA_AavatarErrorCode = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_AccountType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_AchiMissionInfoType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ActiveSkill = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Alliance = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_AllianceUpdateAck = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Asset = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_AssetCate = new Dictionary<string, int> ();
	/// <summary>
	/// SA_Asset, SA_AssetCate, SA_AssetCategory, SA_AssetMain, SA_AssetNoLevel and
	/// SA_AssetNoLevelMain are six independent dictionaries. Writing through one of these names
	/// never fills another, even where one name is a prefix of another. The same holds for SA_Buffs
	/// and SA_BuffType and for SA_Building and its longer relatives below.
	/// </summary>
	public static readonly Dictionary<string, int> SA_AssetCategory = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_AssetMain = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_AssetNoLevel = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_AssetNoLevelMain = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_AutoTranslateType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BattleControl = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BattleDialog = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BattleHero = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BattleRange = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BottomType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuffEffect = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuffSource = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuffType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Buffs = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuglyType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Building = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuildingFlag = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuildingInfo = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuildingList = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuildingPopMenu = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuildingQueueEndType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuildingReqType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuildingSlot = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuildingState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuildingUpgradeInfo = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuildingUpgradeMenuType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_BuyItem = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_CameraType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ChargeType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ChatInviteState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ChatMoreType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ChatRoom = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_CityBuildingState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_CityBuildingTabType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_CityBuildingTaskType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_CityBuildingUIType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_CityKeeperType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_CitySlotState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_CityTopUi = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_CloseType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_CommonAlert = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_CommonTipID = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ConditionHint = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ContactUSType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_DefaultSlot = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_DefenceCenter = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Dependence = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_DetectType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Device = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_DeviceClass = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Direction = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Emergency = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ErrorCode = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ErrorCodeShowType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Event = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_FTEMaskType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_FTENicknameState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_FTEStep = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_FTEType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_FavoritesType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Friends = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Function = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_GeneralMenuType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_GiftFromType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_GovermentDetailType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Gymnos = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_HeadQuarters = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_HeadQuartersDetailType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Hero = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_HeroHeadAnimState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_HeroIconAnim = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_HeroRotaDirection = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_HeroShow = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_HeroState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_HeroSwitch = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_HitRatio = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Island = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_IslandBuildingState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_IslandFlags = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_IslandMenuContent = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_IslandMenuType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_IslandSlotType = new Dictionary<string, int> ();
	/// <summary>
	/// SA_IslandSlotTypeServer is a separate table from SA_IslandSlotType just above. Each has its
	/// own AllConst key, so a pair stored under one of them is not copied to the other.
	/// </summary>
	public static readonly Dictionary<string, int> SA_IslandSlotTypeServer = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_IslandTroopState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ItemShop = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_KVEBoss = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_LeaderBoard = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_LoadingState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_LoadingStep = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_LoadingType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_LoginMainType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_LoginPopErrorType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_LoginPopType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_LoginType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_LookUpRankType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MCPlayType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Mail = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MailSoldierType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MainMissionAutomatState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MainMissionAutomatType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MapConst = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MapNPCEffect = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MapRewardMenuType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MarchType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MenuMainType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Mission = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionActionType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionDailyState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionDataType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionEmoji = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionID = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionPopMenuType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionProBarType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionPuzzleType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionStep = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionSubType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MissionType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_MovingShipType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_NPCEvent = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_NPCState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_NoticeType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_OccupyType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Option = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PVE = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PVENoteType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Parcel = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PayIconType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PhysicsFlags = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PlayerIcon = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PlayerInfo = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PlayerInfoType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PlayerNameError = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PlayerNetState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PlayerTalentState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PlayerTalentType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PointType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PopInfotype = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PosFlag = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PosType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PositionState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Proto = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PushType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_PveFleetType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Queue = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_QueueBarState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_QueueItemType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_QueueType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_QuitTeamType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_RateEvent = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_RenderOptionType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_RenderType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Res = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ResBuildingFunction = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ResBuildingInfoDetailState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Research = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Rewards = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SOLDIER_CREATE = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ScoutTecEffects = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ScoutUIType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Script = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SelectItem = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SendTroopType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ShipType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ShipYard = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ShipyardListBoxType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Shop = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SkillEffect = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SkillEnable = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SkillRange = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SkillState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SkillType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SkillUpgradeState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Soldier = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SoldierType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SpecialEffect = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SpeedUpItemType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_StateType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_StringChecker = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Subao = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_System = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TalkHintType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TeamConst = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TeamEditMenuType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TeamInviteType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TeamMatchType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TeamMemberType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TeamMenuType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TeamPlayerState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TeamType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TechnologyLoad = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TechnologyType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TechnologyUpgradeMenuType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TextTipConflict = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TipContentTypes = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TipTypes = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TitleType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Tower = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TowerMenuType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TrackName = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TransactionItemType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TransactionTabType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TroopDifficulty = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TroopSide = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TroopState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Tutorial = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_UiTips = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_UnionPosition = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_UnionPrivilege = new Dictionary<string, int> ();
	/// <summary>
	/// The AllConst key for this table uses this exact spelling too. A SetConst call written with a
	/// different spelling of the name does not find it.
	/// </summary>
	public static readonly Dictionary<string, int> SA_UpgradeBuildingAssset = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_UpgradeType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_VIP = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_VideoState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_ViewState = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_WatchTowerType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_WorldMapLimit = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_WorldMenuType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_WorldPointOwner = new Dictionary<string, int> ();
	/// <summary>
	/// SubAutomat, like LogLevelType and CommandType two lines down, is registered under its
	/// unprefixed name. Lookups must use that exact text.
	/// </summary>
	public static readonly Dictionary<string, int> SubAutomat = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_TempConst = new Dictionary<string, int> ();
	/// <summary>
	/// CommandType is unprefixed. Its key in AllConst is "CommandType" as written.
	/// </summary>
	public static readonly Dictionary<string, int> CommandType = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_Condition = new Dictionary<string, int> ();
	public static readonly Dictionary<string, int> SA_SwitchType = new Dictionary<string, int> ();
	/// <summary>
	/// The outer registry maps each table name to the very dictionary object held in the matching
	/// field, not a copy. An entry added through AllConst is therefore visible through the field,
	/// and the reverse also holds. Its keys are compared case-sensitively. It is empty until Init
	/// runs, and SetConst treats that emptiness as the only sign that registration has not yet
	/// happened. Like every field here it is assigned by a static initializer, so it and all tables
	/// exist before Init or SetConst can run. Declaring it last changes nothing.
	/// </summary>
	public static readonly Dictionary<string, Dictionary<string, int>> AllConst = new Dictionary<string, Dictionary<string, int>> ();
	/// <summary>
	/// Registers each table under its name with Dictionary.Add, which throws ArgumentException when
	/// a key is already present. A second call therefore fails on its first Add, for
	/// "SA_BuildingAnim", and leaves AllConst unchanged. That includes a direct call made after
	/// SetConst has already triggered registration. Calling it once before any SetConst is fine;
	/// SetConst then skips its own call because the count is no longer zero. Init never touches the
	/// inner tables, so entries written straight into a field before registration are still there
	/// afterwards.
	/// </summary>
	public static void Init()
	{
		// The keys are written out as string literals, not derived from the fields. Renaming a
		// field therefore leaves its key unchanged, and the two can drift apart. A new table needs
		// both a field declaration above and a matching Add here. Without the Add, SetConst throws
		// KeyNotFoundException for that name while the field itself still exists and stays empty.
		AllConst.Add ("SA_BuildingAnim", SA_BuildingAnim);
		// Registrations follow the same order as the field declarations. This order has no effect
		// on lookups, which go by key. Keeping the two lists parallel makes it easy to check that
		// every field has exactly one Add with its own name.
		AllConst.Add ("SA_BuildingEffect", SA_BuildingEffect);
		AllConst.Add ("SA_ChatRoomData", SA_ChatRoomData);
		AllConst.Add ("SA_HQInfoDetail", SA_HQInfoDetail);
		AllConst.Add ("SA_HQInfoOrder", SA_HQInfoOrder);
		AllConst.Add ("SA_MissionListInfo", SA_MissionListInfo);
		AllConst.Add ("SA_ResInfoDetailMessage", SA_ResInfoDetailMessage);
		AllConst.Add ("SA_ShipDetailMessage", SA_ShipDetailMessage);
		AllConst.Add ("SA_ShopItemData", SA_ShopItemData);
		AllConst.Add ("SA_UpgradeDetailMessage", SA_UpgradeDetailMessage);
		AllConst.Add ("SA_UpgradeReqItemMessage", SA_UpgradeReqItemMessage);
		AllConst.Add ("SA_UpgradeReqTitleMessage", SA_UpgradeReqTitleMessage);
		AllConst.Add ("SA_UpgradeRewardItemMessage", SA_UpgradeRewardItemMessage);
		AllConst.Add ("SA_UpgradeRewardTitleMessage", SA_UpgradeRewardTitleMessage);
		AllConst.Add ("SA_FlashOrder", SA_FlashOrder);
		AllConst.Add ("SA_FlashPopWeight", SA_FlashPopWeight);
		AllConst.Add ("LogLevelType", LogLevelType);
		AllConst.Add ("SA_AavatarErrorCode", SA_AavatarErrorCode);
		AllConst.Add ("SA_AccountType", SA_AccountType);
		AllConst.Add ("SA_AchiMissionInfoType", SA_AchiMissionInfoType);
		AllConst.Add ("SA_ActiveSkill", SA_ActiveSkill);
		AllConst.Add ("SA_Alliance", SA_Alliance);
		AllConst.Add ("SA_AllianceUpdateAck", SA_AllianceUpdateAck);
		AllConst.Add ("SA_Asset", SA_Asset);
		AllConst.Add ("SA_AssetCate", SA_AssetCate);
		AllConst.Add ("SA_AssetCategory", SA_AssetCategory);
		AllConst.Add ("SA_AssetMain", SA_AssetMain);
		AllConst.Add ("SA_AssetNoLevel", SA_AssetNoLevel);
		AllConst.Add ("SA_AssetNoLevelMain", SA_AssetNoLevelMain);
		AllConst.Add ("SA_AutoTranslateType", SA_AutoTranslateType);
		AllConst.Add ("SA_BattleControl", SA_BattleControl);
		AllConst.Add ("SA_BattleDialog", SA_BattleDialog);
		AllConst.Add ("SA_BattleHero", SA_BattleHero);
		AllConst.Add ("SA_BattleRange", SA_BattleRange);
		AllConst.Add ("SA_BottomType", SA_BottomType);
		AllConst.Add ("SA_BuffEffect", SA_BuffEffect);
		AllConst.Add ("SA_BuffSource", SA_BuffSource);
		AllConst.Add ("SA_BuffType", SA_BuffType);
		AllConst.Add ("SA_Buffs", SA_Buffs);
		AllConst.Add ("SA_BuglyType", SA_BuglyType);
		AllConst.Add ("SA_Building", SA_Building);
		AllConst.Add ("SA_BuildingFlag", SA_BuildingFlag);
		AllConst.Add ("SA_BuildingInfo", SA_BuildingInfo);
		AllConst.Add ("SA_BuildingList", SA_BuildingList);
		AllConst.Add ("SA_BuildingPopMenu", SA_BuildingPopMenu);
		AllConst.Add ("SA_BuildingQueueEndType", SA_BuildingQueueEndType);
		AllConst.Add ("SA_BuildingReqType", SA_BuildingReqType);
		AllConst.Add ("SA_BuildingSlot", SA_BuildingSlot);
		AllConst.Add ("SA_BuildingState", SA_BuildingState);
		AllConst.Add ("SA_BuildingUpgradeInfo", SA_BuildingUpgradeInfo);
		AllConst.Add ("SA_BuildingUpgradeMenuType", SA_BuildingUpgradeMenuType);
		AllConst.Add ("SA_BuyItem", SA_BuyItem);
		AllConst.Add ("SA_CameraType", SA_CameraType);
		AllConst.Add ("SA_ChargeType", SA_ChargeType);
		AllConst.Add ("SA_ChatInviteState", SA_ChatInviteState);
		AllConst.Add ("SA_ChatMoreType", SA_ChatMoreType);
		AllConst.Add ("SA_ChatRoom", SA_ChatRoom);
		AllConst.Add ("SA_CityBuildingState", SA_CityBuildingState);
		AllConst.Add ("SA_CityBuildingTabType", SA_CityBuildingTabType);
		AllConst.Add ("SA_CityBuildingTaskType", SA_CityBuildingTaskType);
		AllConst.Add ("SA_CityBuildingUIType", SA_CityBuildingUIType);
		AllConst.Add ("SA_CityKeeperType", SA_CityKeeperType);
		AllConst.Add ("SA_CitySlotState", SA_CitySlotState);
		AllConst.Add ("SA_CityTopUi", SA_CityTopUi);
		AllConst.Add ("SA_CloseType", SA_CloseType);
		AllConst.Add ("SA_CommonAlert", SA_CommonAlert);
		AllConst.Add ("SA_CommonTipID", SA_CommonTipID);
		AllConst.Add ("SA_ConditionHint", SA_ConditionHint);
		AllConst.Add ("SA_ContactUSType", SA_ContactUSType);
		AllConst.Add ("SA_DefaultSlot", SA_DefaultSlot);
		AllConst.Add ("SA_DefenceCenter", SA_DefenceCenter);
		AllConst.Add ("SA_Dependence", SA_Dependence);
		AllConst.Add ("SA_DetectType", SA_DetectType);
		AllConst.Add ("SA_Device", SA_Device);
		AllConst.Add ("SA_DeviceClass", SA_DeviceClass);
		AllConst.Add ("SA_Direction", SA_Direction);
		AllConst.Add ("SA_Emergency", SA_Emergency);
		AllConst.Add ("SA_ErrorCode", SA_ErrorCode);
		AllConst.Add ("SA_ErrorCodeShowType", SA_ErrorCodeShowType);
		AllConst.Add ("SA_Event", SA_Event);
		AllConst.Add ("SA_FTEMaskType", SA_FTEMaskType);
		AllConst.Add ("SA_FTENicknameState", SA_FTENicknameState);
		AllConst.Add ("SA_FTEStep", SA_FTEStep);
		AllConst.Add ("SA_FTEType", SA_FTEType);
		AllConst.Add ("SA_FavoritesType", SA_FavoritesType);
		AllConst.Add ("SA_Friends", SA_Friends);
		AllConst.Add ("SA_Function", SA_Function);
		AllConst.Add ("SA_GeneralMenuType", SA_GeneralMenuType);
		AllConst.Add ("SA_GiftFromType", SA_GiftFromType);
		AllConst.Add ("SA_GovermentDetailType", SA_GovermentDetailType);
		AllConst.Add ("SA_Gymnos", SA_Gymnos);
		AllConst.Add ("SA_HeadQuarters", SA_HeadQuarters);
		AllConst.Add ("SA_HeadQuartersDetailType", SA_HeadQuartersDetailType);
		AllConst.Add ("SA_Hero", SA_Hero);
		AllConst.Add ("SA_HeroHeadAnimState", SA_HeroHeadAnimState);
		AllConst.Add ("SA_HeroIconAnim", SA_HeroIconAnim);
		AllConst.Add ("SA_HeroRotaDirection", SA_HeroRotaDirection);
		AllConst.Add ("SA_HeroShow", SA_HeroShow);
		AllConst.Add ("SA_HeroState", SA_HeroState);
		AllConst.Add ("SA_HeroSwitch", SA_HeroSwitch);
		AllConst.Add ("SA_HitRatio", SA_HitRatio);
		AllConst.Add ("SA_Island", SA_Island);
		AllConst.Add ("SA_IslandBuildingState", SA_IslandBuildingState);
		AllConst.Add ("SA_IslandFlags", SA_IslandFlags);
		AllConst.Add ("SA_IslandMenuContent", SA_IslandMenuContent);
		AllConst.Add ("SA_IslandMenuType", SA_IslandMenuType);
		AllConst.Add ("SA_IslandSlotType", SA_IslandSlotType);
		AllConst.Add ("SA_IslandSlotTypeServer", SA_IslandSlotTypeServer);
		AllConst.Add ("SA_IslandTroopState", SA_IslandTroopState);
		AllConst.Add ("SA_ItemShop", SA_ItemShop);
		AllConst.Add ("SA_KVEBoss", SA_KVEBoss);
		AllConst.Add ("SA_LeaderBoard", SA_LeaderBoard);
		AllConst.Add ("SA_LoadingState", SA_LoadingState);
		AllConst.Add ("SA_LoadingStep", SA_LoadingStep);
		AllConst.Add ("SA_LoadingType", SA_LoadingType);
		AllConst.Add ("SA_LoginMainType", SA_LoginMainType);
		AllConst.Add ("SA_LoginPopErrorType", SA_LoginPopErrorType);
		AllConst.Add ("SA_LoginPopType", SA_LoginPopType);
		AllConst.Add ("SA_LoginType", SA_LoginType);
		AllConst.Add ("SA_LookUpRankType", SA_LookUpRankType);
		AllConst.Add ("SA_MCPlayType", SA_MCPlayType);
		AllConst.Add ("SA_Mail", SA_Mail);
		AllConst.Add ("SA_MailSoldierType", SA_MailSoldierType);
		AllConst.Add ("SA_MainMissionAutomatState", SA_MainMissionAutomatState);
		AllConst.Add ("SA_MainMissionAutomatType", SA_MainMissionAutomatType);
		AllConst.Add ("SA_MapConst", SA_MapConst);
		AllConst.Add ("SA_MapNPCEffect", SA_MapNPCEffect);
		AllConst.Add ("SA_MapRewardMenuType", SA_MapRewardMenuType);
		AllConst.Add ("SA_MarchType", SA_MarchType);
		AllConst.Add ("SA_MenuMainType", SA_MenuMainType);
		AllConst.Add ("SA_Mission", SA_Mission);
		AllConst.Add ("SA_MissionActionType", SA_MissionActionType);
		AllConst.Add ("SA_MissionDailyState", SA_MissionDailyState);
		AllConst.Add ("SA_MissionDataType", SA_MissionDataType);
		AllConst.Add ("SA_MissionEmoji", SA_MissionEmoji);
		AllConst.Add ("SA_MissionID", SA_MissionID);
		AllConst.Add ("SA_MissionPopMenuType", SA_MissionPopMenuType);
		AllConst.Add ("SA_MissionProBarType", SA_MissionProBarType);
		AllConst.Add ("SA_MissionPuzzleType", SA_MissionPuzzleType);
		AllConst.Add ("SA_MissionState", SA_MissionState);
		AllConst.Add ("SA_MissionStep", SA_MissionStep);
		AllConst.Add ("SA_MissionSubType", SA_MissionSubType);
		AllConst.Add ("SA_MissionType", SA_MissionType);
		AllConst.Add ("SA_MovingShipType", SA_MovingShipType);
		AllConst.Add ("SA_NPCEvent", SA_NPCEvent);
		AllConst.Add ("SA_NPCState", SA_NPCState);
		AllConst.Add ("SA_NoticeType", SA_NoticeType);
		AllConst.Add ("SA_OccupyType", SA_OccupyType);
		AllConst.Add ("SA_Option", SA_Option);
		AllConst.Add ("SA_PVE", SA_PVE);
		AllConst.Add ("SA_PVENoteType", SA_PVENoteType);
		AllConst.Add ("SA_Parcel", SA_Parcel);
		AllConst.Add ("SA_PayIconType", SA_PayIconType);
		AllConst.Add ("SA_PhysicsFlags", SA_PhysicsFlags);
		AllConst.Add ("SA_PlayerIcon", SA_PlayerIcon);
		AllConst.Add ("SA_PlayerInfo", SA_PlayerInfo);
		AllConst.Add ("SA_PlayerInfoType", SA_PlayerInfoType);
		AllConst.Add ("SA_PlayerNameError", SA_PlayerNameError);
		AllConst.Add ("SA_PlayerNetState", SA_PlayerNetState);
		AllConst.Add ("SA_PlayerTalentState", SA_PlayerTalentState);
		AllConst.Add ("SA_PlayerTalentType", SA_PlayerTalentType);
		AllConst.Add ("SA_PointType", SA_PointType);
		AllConst.Add ("SA_PopInfotype", SA_PopInfotype);
		AllConst.Add ("SA_PosFlag", SA_PosFlag);
		AllConst.Add ("SA_PosType", SA_PosType);
		AllConst.Add ("SA_PositionState", SA_PositionState);
		AllConst.Add ("SA_Proto", SA_Proto);
		AllConst.Add ("SA_PushType", SA_PushType);
		AllConst.Add ("SA_PveFleetType", SA_PveFleetType);
		AllConst.Add ("SA_Queue", SA_Queue);
		AllConst.Add ("SA_QueueBarState", SA_QueueBarState);
		AllConst.Add ("SA_QueueItemType", SA_QueueItemType);
		AllConst.Add ("SA_QueueType", SA_QueueType);
		AllConst.Add ("SA_QuitTeamType", SA_QuitTeamType);
		AllConst.Add ("SA_RateEvent", SA_RateEvent);
		AllConst.Add ("SA_RenderOptionType", SA_RenderOptionType);
		AllConst.Add ("SA_RenderType", SA_RenderType);
		AllConst.Add ("SA_Res", SA_Res);
		AllConst.Add ("SA_ResBuildingFunction", SA_ResBuildingFunction);
		AllConst.Add ("SA_ResBuildingInfoDetailState", SA_ResBuildingInfoDetailState);
		AllConst.Add ("SA_Research", SA_Research);
		AllConst.Add ("SA_Rewards", SA_Rewards);
		AllConst.Add ("SA_SOLDIER_CREATE", SA_SOLDIER_CREATE);
		AllConst.Add ("SA_ScoutTecEffects", SA_ScoutTecEffects);
		AllConst.Add ("SA_ScoutUIType", SA_ScoutUIType);
		AllConst.Add ("SA_Script", SA_Script);
		AllConst.Add ("SA_SelectItem", SA_SelectItem);
		AllConst.Add ("SA_SendTroopType", SA_SendTroopType);
		AllConst.Add ("SA_ShipType", SA_ShipType);
		AllConst.Add ("SA_ShipYard", SA_ShipYard);
		AllConst.Add ("SA_ShipyardListBoxType", SA_ShipyardListBoxType);
		AllConst.Add ("SA_Shop", SA_Shop);
		AllConst.Add ("SA_SkillEffect", SA_SkillEffect);
		AllConst.Add ("SA_SkillEnable", SA_SkillEnable);
		AllConst.Add ("SA_SkillRange", SA_SkillRange);
		AllConst.Add ("SA_SkillState", SA_SkillState);
		AllConst.Add ("SA_SkillType", SA_SkillType);
		AllConst.Add ("SA_SkillUpgradeState", SA_SkillUpgradeState);
		AllConst.Add ("SA_Soldier", SA_Soldier);
		AllConst.Add ("SA_SoldierType", SA_SoldierType);
		AllConst.Add ("SA_SpecialEffect", SA_SpecialEffect);
		AllConst.Add ("SA_SpeedUpItemType", SA_SpeedUpItemType);
		AllConst.Add ("SA_StateType", SA_StateType);
		AllConst.Add ("SA_StringChecker", SA_StringChecker);
		AllConst.Add ("SA_Subao", SA_Subao);
		AllConst.Add ("SA_System", SA_System);
		AllConst.Add ("SA_TalkHintType", SA_TalkHintType);
		AllConst.Add ("SA_TeamConst", SA_TeamConst);
		AllConst.Add ("SA_TeamEditMenuType", SA_TeamEditMenuType);
		AllConst.Add ("SA_TeamInviteType", SA_TeamInviteType);
		AllConst.Add ("SA_TeamMatchType", SA_TeamMatchType);
		AllConst.Add ("SA_TeamMemberType", SA_TeamMemberType);
		AllConst.Add ("SA_TeamMenuType", SA_TeamMenuType);
		AllConst.Add ("SA_TeamPlayerState", SA_TeamPlayerState);
		AllConst.Add ("SA_TeamType", SA_TeamType);
		AllConst.Add ("SA_TechnologyLoad", SA_TechnologyLoad);
		AllConst.Add ("SA_TechnologyType", SA_TechnologyType);
		AllConst.Add ("SA_TechnologyUpgradeMenuType", SA_TechnologyUpgradeMenuType);
		AllConst.Add ("SA_TextTipConflict", SA_TextTipConflict);
		AllConst.Add ("SA_TipContentTypes", SA_TipContentTypes);
		AllConst.Add ("SA_TipTypes", SA_TipTypes);
		AllConst.Add ("SA_TitleType", SA_TitleType);
		AllConst.Add ("SA_Tower", SA_Tower);
		AllConst.Add ("SA_TowerMenuType", SA_TowerMenuType);
		AllConst.Add ("SA_TrackName", SA_TrackName);
		AllConst.Add ("SA_TransactionItemType", SA_TransactionItemType);
		AllConst.Add ("SA_TransactionTabType", SA_TransactionTabType);
		AllConst.Add ("SA_TroopDifficulty", SA_TroopDifficulty);
		AllConst.Add ("SA_TroopSide", SA_TroopSide);
		AllConst.Add ("SA_TroopState", SA_TroopState);
		AllConst.Add ("SA_Tutorial", SA_Tutorial);
		AllConst.Add ("SA_UiTips", SA_UiTips);
		AllConst.Add ("SA_UnionPosition", SA_UnionPosition);
		AllConst.Add ("SA_UnionPrivilege", SA_UnionPrivilege);
		AllConst.Add ("SA_UpgradeBuildingAssset", SA_UpgradeBuildingAssset);
		AllConst.Add ("SA_UpgradeType", SA_UpgradeType);
		AllConst.Add ("SA_VIP", SA_VIP);
		AllConst.Add ("SA_VideoState", SA_VideoState);
		AllConst.Add ("SA_ViewState", SA_ViewState);
		AllConst.Add ("SA_WatchTowerType", SA_WatchTowerType);
		AllConst.Add ("SA_WorldMapLimit", SA_WorldMapLimit);
		AllConst.Add ("SA_WorldMenuType", SA_WorldMenuType);
		AllConst.Add ("SA_WorldPointOwner", SA_WorldPointOwner);
		// The registered key is the bare field name, with no prefix added.
		AllConst.Add ("SubAutomat", SubAutomat);
		AllConst.Add ("SA_TempConst", SA_TempConst);
		AllConst.Add ("CommandType", CommandType);
		AllConst.Add ("SA_Condition", SA_Condition);
		// This is the last registration. Once it completes, AllConst holds one entry for each of
		// the 248 fields declared above, and that non-zero count is what keeps SetConst from
		// calling Init again.
		AllConst.Add ("SA_SwitchType", SA_SwitchType);
	}
	/// <summary>
	/// Adds the pair (v2, value) to the table registered under the name v1. Worked example: on a
	/// fresh process, SetConst("SA_Hero", "A", 5) runs Init, finds SA_Hero, sees no "A" and stores
	/// 5. A later SetConst("SA_Hero", "A", 7) finds "A" already present and does nothing, so
	/// SA_Hero["A"] stays 5. The method returns nothing and raises nothing for an ignored value, so
	/// a caller cannot tell whether its value was stored.
	/// </summary>
	public static void SetConst(string v1,string v2,int value)
	{
		// Lazy registration: the first call runs Init, so callers never need to call it
		// themselves. The test looks only at the count. Any entry already in AllConst, however it
		// got there, makes this step skip Init, and names that Init would have added then stay
		// unregistered.
		if (AllConst.Count == 0)
			Init ();
		// AllConst[v1] uses the indexer. It throws KeyNotFoundException when v1 is not a
		// registered name, and ArgumentNullException when v1 is null. The match is case-sensitive,
		// so "sa_hero" fails where "SA_Hero" succeeds. A null v2 makes ContainsKey throw
		// ArgumentNullException. When a call throws, nothing is added to any table.
		if(!AllConst[v1].ContainsKey(v2))
			AllConst [v1].Add(v2,value);
	}
}
