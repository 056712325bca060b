/*
 * Declares the delegate signatures that C# code uses to call functions written in Lua. The XLua
 * CSharpCallLua attribute marks each one so the XLua library can build the bridge that converts
 * arguments and return values between the two languages. A Lua function is bound to one of these
 * types and then invoked like any C# delegate.
 */
using UnityEngine;
using XLua;

[CSharpCallLua]
public delegate int LuaGachaAniEnd();

[CSharpCallLua]
public delegate void LuaBattleChapterMainShipMoveEnd();

[CSharpCallLua]
public delegate void LuaChapterBoxOpened();

[CSharpCallLua]
public delegate bool LuaCheckIsAllianceCSWarMap();

[CSharpCallLua]
public delegate void LuaClickChapterPoint(int pos);

[CSharpCallLua]
public delegate string LuaClickMSChapterItem(string type, int index, float viewX, float ViewY);

/// <summary>
/// Player IDs travel as double, which holds whole numbers exactly only up to 2^53, so larger IDs
/// would be rounded.
/// </summary>
[CSharpCallLua]
public delegate void LuaClickOtherPet(double playerID, int petid);

[CSharpCallLua]
public delegate void LuaCollectRes(double buildingDbID, double assetID);

[CSharpCallLua]
public delegate bool LuaFTEIsInQuest(int id);

[CSharpCallLua]
public delegate bool LuaFTENPTutorialIsDone();

[CSharpCallLua]
public delegate string LuaGet2DEquipNameDir(int group, int attr, int index);

[CSharpCallLua]
public delegate int LuaGetAllianceCSWarMapID();

/// <summary>
/// With XLua, out parameters are filled from the Lua function's return values in order, so the Lua
/// side returns the anims array first and then the sound string.
/// </summary>
[CSharpCallLua]
public delegate void LuaGetAnimConfig(int petid, string GroupName, out string[] anims, out string sound);

[CSharpCallLua]
public delegate float LuaGetBattleAddScale(int skillID);

[CSharpCallLua]
public delegate string LuaGetBattleMissContent();

[CSharpCallLua]
public delegate string LuaGetChapterPointTxt(int pointType);

[CSharpCallLua]
public delegate bool LuaGetChapterUnlock();

[CSharpCallLua]
public delegate int LuaGetCityDefenseCreatePos();

[CSharpCallLua]
public delegate int LuaGetCityTowerExterior(int assetId);

[CSharpCallLua]
public delegate int LuaGetCityTowerState(double dbID);

[CSharpCallLua]
public delegate string LuaGetCurAllianceEliteBossPrefabName();

/// <summary>
/// id defaults to -1 on the C# side, so callers that omit it still pass -1 to Lua; the Lua result
/// is converted into the MapTerritoryData struct.
/// </summary>
[CSharpCallLua]
public delegate XLuaStruct.MapTerritoryData LuaGetCurSelectedTileTerritory(int centerPos, int buildType, bool isSelect, int id = -1);

[CSharpCallLua]
public delegate bool LuaGetDebugConfig(string configName);

[CSharpCallLua]
public delegate string LuaGetEquipNameDir(int group, int attr, int quality, int index, int pos);

[CSharpCallLua]
public delegate int LuaGetFTESkillIDByShipID(int mainShipID);

[CSharpCallLua]
public delegate int LuaGetJokerBoxValidRange(int boxType);

/// <summary>
/// The language comes back through an out int that is filled from the Lua function's return value.
/// </summary>
[CSharpCallLua]
public delegate void LuaGetLanguage(out int language);

[CSharpCallLua]
public delegate int LuaGetMainShipBSType(int assetID);

[CSharpCallLua]
public delegate string LuaGetMainShipPrefabName(int msID, bool isMonster, bool isDefend, bool isMaxStar);

[CSharpCallLua]
public delegate int LuaGetMainShipSoundID(int assetID);

[CSharpCallLua]
public delegate string LuaGetMarchMainShipPrefabName(int msID, bool isMonster, bool isDefend, bool isMaxStar, bool isSpec);

[CSharpCallLua]
public delegate string LuaGetRelicNpcWakeContent(int id);

[CSharpCallLua]
public delegate void LuaGetResMapText(out string[] levels, out string levelText);

/// <summary>
/// isOK is an int, not a bool, and is filled from the Lua function's return value.
/// </summary>
[CSharpCallLua]
public delegate void LuaGetSeleceTileIsEmpty(int pos, int buildType, bool isCenter, out int isOK);

[CSharpCallLua]
public delegate int LuaGetSelfCityLevel();

[CSharpCallLua]
public delegate int LuaGetSkillIconBySkillID(int skillID);

/// <summary>
/// This skill ID is a long, while the other skill lookups here take an int.
/// </summary>
[CSharpCallLua]
public delegate string LuaGetSkillNameBySkillID(long skillID);

/// <summary>
/// Lua returns two values, which map in order to iType and then slotID.
/// </summary>
[CSharpCallLua]
public delegate void LuaGetSlotInfo(int pos, out int iType, out int slotID);

[CSharpCallLua]
public delegate int LuaGetTerrainID(int mapID);

[CSharpCallLua]
public delegate string LuaGetTroopMainShipIcon(int mainShipID);

[CSharpCallLua]
public delegate string LuaGetWorldBossBattlePrefabName(int bossType);

[CSharpCallLua]
public delegate string LuaGetWorldBossPrefabName(int bossType);

[CSharpCallLua]
public delegate bool LuaIsAllianceCSWarMap(int mapID);

[CSharpCallLua]
public delegate bool LuaIsInGetMainShip();

[CSharpCallLua]
public delegate bool LuaIsNearByCity(int pos);

[CSharpCallLua]
public delegate bool LuaIsNearByPointType(int pos, string pointType);

[CSharpCallLua]
public delegate void LuaOctBattleOnHit();

[CSharpCallLua]
public delegate void LuaOctOnMonsterDisappear();

[CSharpCallLua]
public delegate void LuaOctOnMonsterOccured();

/// <summary>
/// Hp values are long, so totals beyond the int range pass without overflow.
/// </summary>
[CSharpCallLua]
public delegate void LuaOnChapterBattleHpInfoChange(bool isAttack, long lostHp, long maxHp);

[CSharpCallLua]
public delegate void LuaOnChapterMainShipMoveEnd();

[CSharpCallLua]
public delegate void LuaOnClickServerBlockCenter(int blockID);

/// <summary>
/// arg defaults to an empty string, so the Lua handler always receives a second argument.
/// </summary>
[CSharpCallLua]
public delegate void LuaOnCustomBundleLoadEnd(string bundleName, string arg = "");

[CSharpCallLua]
public delegate void LuaOnEggQuestSelected(int petid);

[CSharpCallLua]
public delegate string LuaOnHalloweenGachaEnd();

[CSharpCallLua]
public delegate string LuaOnHalloweenGachaStaying();

[CSharpCallLua]
public delegate void LuaOnMapPointAddOK(int pos);

[CSharpCallLua]
public delegate void LuaOnMapPointDelete(int pos);

[CSharpCallLua]
public delegate void LuaOnPetAnimPlayEnd(int petid, string animName);

[CSharpCallLua]
public delegate void LuaOnPetClicked(int petid);

[CSharpCallLua]
public delegate void LuaOnPetSelected(int petid);

[CSharpCallLua]
public delegate void LuaOnPetUnSelected(int petid);

[CSharpCallLua]
public delegate string LuaRecordTouchOrRelease(int posx, int posy, bool isTouch);

[CSharpCallLua]
public delegate void LuaRefreshCloud();

[CSharpCallLua]
public delegate void LuaRefreshNebCloud(int posKey);

/// <summary>
/// Server IDs arrive as a LuaTable, which refers to a table held in the Lua state rather than a
/// converted C# collection.
/// </summary>
[CSharpCallLua]
public delegate void LuaSendServerInfoReq(LuaTable serverIDs);

[CSharpCallLua]
public delegate void LuaSetDebugConfig(string configName, bool value);

[CSharpCallLua]
public delegate int LuaSetLoadingCloud();

[CSharpCallLua]
public delegate void LuaSetMoveTypeInChapterBattle();

[CSharpCallLua]
public delegate void LuaSetMovingTileList(int pathId, string pathList);

[CSharpCallLua]
public delegate void LuaSetPosView(string key, int pos, float viewX, float viewY, string args);

[CSharpCallLua]
public delegate void LuaSetSkillPause(int time);

[CSharpCallLua]
public delegate void LuaShowServerDetail(int serverID);

[CSharpCallLua]
public delegate void LuaShowServerList(bool show);

[CSharpCallLua]
public delegate void LuaSwitchMapViewReq(bool switchOn);

[CSharpCallLua]
public delegate void LuaTouchBuildingPop(double buildingDbID, double assetID);

/// <summary>
/// This has the same signature as LuaTouchBuildingPop and LuaCollectRes but is a separate delegate
/// type, so an instance of one cannot be assigned to a variable of another.
/// </summary>
[CSharpCallLua]
public delegate void LuaTouchUnionHelp(double buildingDbID, double assetID);
