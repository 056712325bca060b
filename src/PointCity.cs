/*
 * Drives a player's city on the world map. InitPoint builds it fully: it attaches a player-info
 * object, reads status end times from the cityStatus JSON, and sets name, union icon, position and
 * ownership. For the current player's own city it also sets up building, troop and shipyard
 * handling. Island, skin, portal, pet habitat, flag, docked ship and PVP range come after.
 * UpdatePoint is a lighter refresh of colour, level, skin, portal, shield time, battle IDs, union
 * icon and player info. Status keys are Lua constants turned into strings, so the JSON keys must
 * match them.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using LitJson;

public class PointCity
{

				public static void UpdatePoint(CPointBase info, GameObject obj)
				{
								ForDemoFakeHeadQuaters demoPoint = obj.GetComponent<ForDemoFakeHeadQuaters>();
								CPointCity cityPoint = info as CPointCity;
								WorldMapMgr mgr = WorldMapMgr.getInstance();
								if (demoPoint != null) {
												string cityStatus;
												info.TryGet<string>("cityStatus", out cityStatus);
												// cityStatus is parsed as a JSON object; the
												// IDictionary view is used only to test which keys
												// exist.
												JsonData jd = JsonMapper.ToObject(cityStatus);
												System.Collections.IDictionary d = jd;
												demoPoint.owner = info.owner;

												// City text colour takes the owner and the union
												// side, with the second argument true, unlike the
												// other point types.
												Color color = MiniMapMgr.GetTxtColorByOwner(demoPoint.owner, true, cityPoint.unionSide);
												TxtBtn txtBtn = demoPoint.txt.GetComponent<TxtBtn>();
												txtBtn.SetColor(color);

												int level;
												info.TryGet<int>("level", out level);
												demoPoint.SetLevelNumber(level, "Resource_Lv_Point");

												int skinIndex = cityPoint.skinIndex;
												demoPoint.SetSkin(skinIndex);

												int portalIndex = cityPoint.portalIndex;
												demoPoint.SetPortal(portalIndex);

												// Concatenating onto string.Empty turns the Lua
												// constant into the string form used as a JSON key.
												string shieldKey = string.Empty + InvokeLua.Instance.GetLuaConst("SA_Proto.CITY_STATUS_SHIELD");

												if (d.Contains(shieldKey)) {
																// The value is parsed from its string form; an
																// absent key gives an end time of 0.
																demoPoint.shieldEndTime = double.Parse(jd[shieldKey].ToString());
												} else {
																demoPoint.shieldEndTime = 0;
												}
												// newBattleID is always updated. When the manager
												// hides objects for battle, the method returns here,
												// so oldBattleID, union icon and player info wait
												// for a later update.
												demoPoint.newBattleID = info.battleID;
												if (mgr.hideObjectForBattle)
																return;
												demoPoint.oldBattleID = info.battleID;

												int unionIcon;
												info.TryGet<int>("unionIcon", out unionIcon);
												long unionID = info.unionID;
												UnionIcon icon = demoPoint.unionIconBase.GetComponent<UnionIcon>();
												// The icon is hidden in both branches; only a
												// non-zero union ID also gets its icon set.
												if (unionID == 0) {
																icon.SetShowIcon(false);
												} else {
																icon.SetShowIcon(false);
																WorldMapMgr.SetUnionIcon(icon, unionIcon);
												}

												demoPoint.SetPlayerInfo(cityPoint);
								}
				}

				public static void InitPoint(CPointBase info, GameObject obj)
				{
								ForDemoFakeHeadQuaters demoPoint = obj.GetComponent<ForDemoFakeHeadQuaters>();
								CPointCity cityPoint = info as CPointCity;
								WorldMapMgr mgr = WorldMapMgr.getInstance();


								if (demoPoint != null) {
												// The city starts marked as outside the camera view.
												LodCity lod = obj.GetComponent<LodCity>();
												if (lod)
																lod.SetInCameraView(false);

												// The player-info object is created once per city
												// object and reused on later calls.
												// mgr.myPlayerIconInfo is replaced each time a new
												// one is created.
												if (demoPoint.playerInfo == null) {
																GameObject playerInfoClone = BattleConfig.GetPlayInfoObj();
																demoPoint.playerInfo = playerInfoClone;

																mgr.myPlayerIconInfo = playerInfoClone.GetComponent<PlayerInfo>();
																if (lod)
																				lod.playinfo = playerInfoClone.GetComponent<LodPlayerInfo>();
												}

												Transform trans = demoPoint.playerInfo.transform;
												// The player info is parented under this city on
												// every call, and its icon and text are taken from
												// it.
												trans.parent = demoPoint.transform;
												PlayerInfo player_info = trans.GetComponent<PlayerInfo>();
												demoPoint.playerIcon = player_info.playerIcon;
												demoPoint.txt = player_info.playerTxt;
												// The union icon is the child named "icon" under the
												// name text.
												demoPoint.unionIconBase = demoPoint.txt.transform.FindChild("icon").gameObject;
												demoPoint.cityLevel = cityPoint.level;
												demoPoint.strategySide = cityPoint.strategySide;
												demoPoint.battleID = info.battleID;
												demoPoint.defendLevel = cityPoint.defenceLv;
												demoPoint.needBurnState = cityPoint.needBurnState;
												{//侦查标识
																int scoutState = cityPoint.scoutState;
																if (scoutState > 0) {
																				demoPoint.SetScoutState(true);
																} else {
																				demoPoint.SetScoutState(false);
																}
												}
												#region 同步定点状态
												// Each of the four status keys gives its end time,
												// or 0 when absent. UpdateSpecialState runs only
												// after all four are set.
												string cityStatus = cityPoint.cityStatus;
												JsonData jd = JsonMapper.ToObject(cityStatus);
												System.Collections.IDictionary d = jd;
												string burnKey = string.Empty + InvokeLua.Instance.GetLuaConst("SA_Proto.CITY_STATUS_BURN");
												string smokeKey = string.Empty + InvokeLua.Instance.GetLuaConst("SA_Proto.CITY_STATUS_SMOKE");
												string shieldKey = string.Empty + InvokeLua.Instance.GetLuaConst("SA_Proto.CITY_STATUS_SHIELD");
												string antiScoutKey = string.Empty + InvokeLua.Instance.GetLuaConst("SA_Proto.CITY_STATUS_ANTISCOUT");

												if (d.Contains(burnKey)) {
																demoPoint.burnEndTime = double.Parse(jd[burnKey].ToString());
												} else {
																demoPoint.burnEndTime = 0;
												}
												if (d.Contains(smokeKey)) {
																demoPoint.smokeEndTime = double.Parse(jd[smokeKey].ToString());
												} else {
																demoPoint.smokeEndTime = 0;
												}
												if (d.Contains(shieldKey)) {
																demoPoint.shieldEndTime = double.Parse(jd[shieldKey].ToString());
												} else {
																demoPoint.shieldEndTime = 0;
												}
												if (d.Contains(antiScoutKey)) {
																demoPoint.antiScoutEndTime = double.Parse(jd[antiScoutKey].ToString());
												} else {
																demoPoint.antiScoutEndTime = 0;
												}
												demoPoint.UpdateSpecialState();
												#endregion

												#region 同步名称
												if (demoPoint.txt != null) {
																string name = info.name;
																string unionName = string.Empty;
																if (demoPoint.unionID != 0) {
																				unionName = "[" + info.unionFlag + "]";
																}

																TxtBtn txtBtn = demoPoint.txt.GetComponent<TxtBtn>();
																string unionSubName = cityPoint.unionSubName;
																// For example, sub name "S" and name "Bob" give
																// m_name "[S]Bob"; an empty sub name leaves "Bob".
																if (unionSubName != string.Empty) {
																				txtBtn.m_name = "[" + unionSubName + "]" + name;
																} else {
																				txtBtn.m_name = name;
																}
																txtBtn.m_unionName = unionName;
																txtBtn.SetText(txtBtn.m_unionName, txtBtn.m_name, false);

																Color color = MiniMapMgr.GetTxtColorByOwner(demoPoint.owner, true, cityPoint.unionSide);
																// When the owner equals the Lua constant for the
																// player's own point, the info is flagged as the
																// player's city and its transform is handed to the
																// minimap.
																if (demoPoint.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine")) {
																				demoPoint.playerInfo.GetComponent<PlayerInfo>().isMycity = true;
																				NewMiniMapMgr.Instance.MyCityTrans = obj.transform;
																}
																txtBtn.SetColor(color);
																// The text stays hidden while the manager hides
																// objects for battle.
																if (!mgr.hideObjectForBattle)
																{
																				demoPoint.ShowText();
																}
												}
												#endregion

												#region 同步联盟图标
												if (demoPoint.unionIconBase != null) {
																int unionIcon = cityPoint.unionIcon;
																long unionID = info.unionID;
																// The icon base is hidden first; a union icon is
																// assigned only for a non-zero union ID.
																demoPoint.unionIconBase.SetActive(false);
																if (unionID != 0) {
																				UnionIcon icon = demoPoint.unionIconBase.GetComponent<UnionIcon>();
																				WorldMapMgr.SetUnionIcon(icon, unionIcon);
																}
												}
												# endregion

												#region 同步位置
												int islandType = cityPoint.islandType;
												int slotId = cityPoint.slotId;
												// World position is the decoded map coordinate plus
												// an island and slot offset, with height from the
												// terrain. For example, coordinate (100, 200),
												// offset (1, -2) and y 3 give (101, 3, 198). posOld
												// keeps the unshifted coordinate for placing the
												// habitat, flag and ship.
												float y = TerrainManager.getInstance().GetMapObjectOffY(islandType, slotId);
												Vector2 offPos = TerrainManager.getInstance().GetShowOffPos(islandType, slotId);
												Vector2 posOld = WorldMapConfig.CoordinateToPos(info.pos);
												Vector2 pos = WorldMapConfig.CoordinateToPos(info.pos) + offPos;
												Vector3 posNew = new Vector3(pos.x, y, pos.y);
												obj.transform.position = posNew;
												#endregion

												#region 更新dic key -> position
												int c_x = 0;
												int c_y = 0;
												// DecMapKey splits the packed position into grid x
												// and y, stored as c_pos.
												WorldMapConfig.DecMapKey(info.pos, out c_x, out c_y);
												demoPoint.c_pos = new Vector2(c_x, c_y);
												#endregion

												#region 同步归属信息
												demoPoint.playerID = info.playerID;
												demoPoint.unionID = info.unionID;
												demoPoint.owner = info.owner;
												demoPoint.islandType = islandType;
												demoPoint.slotId = slotId;
												demoPoint.cityPos = posNew;
												#endregion
												#region 
												Transform baseTrans = obj.transform.Find("Base");
												Base cacheBase = baseTrans.GetComponent<Base>();
												// These steps run only for the current role's own
												// city. Buildings are moved only when c_pos differs
												// from the stored position, but troops, shipyard,
												// manager references and the Lua OnCityReSet call
												// run on every InitPoint.
												if (demoPoint.playerID == RoleMgr.CurrentRole.playerID) {
																if (CityBuildingMgr.getInstance().m_myCityPointPos != demoPoint.c_pos) {
																				CityBuildingMgr.getInstance().m_myCityPointPos = demoPoint.c_pos;
																				CityBuildingMgr.getInstance().FixCityBuildingsPos(demoPoint);
																}
																demoPoint.InitPlayerSendTroop();
																demoPoint.InitPlayerShipyard();
																mgr.myMapCity = demoPoint.m_mapCityBuild;
																// A new UtilsMyCity replaces any earlier one on each
																// call.
																mgr.utilsMyCity = new UtilsMyCity();
																mgr.utilsMyCity.SetMyCity(obj);
                                swf2D.xLuaEnv.DoString("ShipyardMgrNew:OnCityReSet()", "chunk", null);

												}

												MapCityBuilding cityBase = baseTrans.GetComponent<MapCityBuilding>();
												if (cityBase != null) {
																// The base direction comes from the city's Dir and
																// its height from the same terrain y used for the
																// position.
																cityBase.m_baseDir = CityBuildingMgr.getInstance().GetCityBaseDir(demoPoint.Dir);
																cityBase.m_baseHeight = y;
																cityBase.SetSlot(demoPoint.islandType, demoPoint.slotId);

																// Other players' buildings are offset by -0.5 on x
																// and z and registered with the manager; the own
																// city's buildings are not registered here.
																if (demoPoint.playerID != RoleMgr.CurrentRole.playerID) {
																				cityBase.m_cityBuildings.transform.localPosition = new Vector3(-0.5f, 0, -0.5f);
																				mgr.AddMapBuilding(info, cityBase);
																}
												}
												#endregion
												#region 小屋子，跳楼机

												#region 设置玩家信息
												demoPoint.SetPlayerInfo(cityPoint);
												#endregion
												#region 同步岛屿
												demoPoint.CreateIsland(info.playerID, info.pos);
												#endregion
												#region 同步皮肤
												int skinIndex = cityPoint.skinIndex;
												demoPoint.SetSkin(skinIndex);
												#endregion
												#region 同步传送门
												int portalIndex = cityPoint.portalIndex;
												demoPoint.SetPortal(portalIndex);
												#endregion

												#region 同步小屋位置
												// hasPet is any positive count, allPetUnlock only
												// exactly 1, and the habitat counts as closed for
												// any positive value.
												bool hasPet = cityPoint.hasPet > 0;
												bool allPetUnlock = cityPoint.allPetUnlock == 1;
												int islandPos = cityPoint.islandPos;

                        bool habitatClosed = cityPoint.habitatFTEClose>0;//小屋是否关闭

                        // A habitat is created only when none exists yet, so later calls reuse it.
                        if (demoPoint.petHabitat == null)
																{
																				mgr.SetCityPetHabitat(obj, islandPos, demoPoint.islandType, demoPoint.slotId, demoPoint, posOld);
                        }

                        // Three cases: with a pet, an open habitat and IsTutorialOffLine false,
                        // the habitat is set up and the egg nest shown until every pet is
                        // unlocked. A closed habitat, or no pet while IsTutorialOffLine is false,
                        // takes the locked path. With IsTutorialOffLine true and the habitat open,
                        // neither branch runs.
                        if (hasPet && !TutorialMgr.getInstance().IsTutorialOffLine() && !habitatClosed)
																{

																				mgr.SetCityPetHabitatCol(demoPoint);
																				demoPoint.SetPetHabitatState(false);
																				if (demoPoint.petHabitat != null) {
																								Transform eggNest = demoPoint.petHabitat.transform.FindChild("egg_nest");
																								if (eggNest) {
																												eggNest.gameObject.SetActive(!allPetUnlock);
																								}
																				}
                        }
                        else if (!hasPet && !TutorialMgr.getInstance().IsTutorialOffLine()
                            || habitatClosed)
                        {

                            // && binds tighter than ||, so a closed habitat always takes this
                            // locked path whatever the pet and tutorial state.
                            mgr.SetCityPetHabitatLockCol(obj, islandPos, demoPoint.islandType, demoPoint.slotId, demoPoint, posOld);
                            demoPoint.SetPetHabitatState(true);
                        }
                        #endregion

                        #region 同步小旗子
                        int flagId = cityPoint.flagId;
                        // The flag is placed from the unshifted position, like the habitat.
                        mgr.SetCityFlag(obj, islandPos, demoPoint.islandType, demoPoint.slotId, demoPoint, posOld, flagId);
												#endregion

												#region 同步主船

												int mainShipID = cityPoint.mainShipID;
												bool isMaxStar = cityPoint.isMaxStar;
												MainShipEquData equipData = cityPoint.equipData;
												// The docked main ship is set from its ID, star flag
												// and equipment, again at the unshifted position.
												mgr.SetStayShip(obj, demoPoint, posOld, mainShipID, equipData, info.playerID, isMaxStar);
												#endregion

												#endregion

												#region 同步pvp范围
												// The PVP range is set up last, after position and
												// ownership are in place.
												demoPoint.InitCityRange();
												#endregion


								}
				}
}
