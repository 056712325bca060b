/*
 * Handles messages and queries for the world map: ally map-mark labels, camera following of
 * troops, map-to-viewport conversions reported to Lua, map and terrain switching, lookups of the
 * player's headquarters objects, NPC and challenge attack effects on cities, and alliance
 * territory outlines. Territory building runs CreateSingleMapTerritory or
 * SetSingleMapTerritoryData into GetEdgePointList. That calls GetEdgeLineList to build a
 * head-to-tails edge map, walks the map into loops, and turns each loop into corner points with
 * GetCornerPoint. These helpers fill and return shared member collections that are cleared on the
 * next call, so callers use each result before calling again. Mark objects are tracked in
 * UIManager.MapMarksUITrans by coordinate key, and UpdateMapMarkUI and ClearMapMarkUI keep that
 * dictionary in step with the scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MapEditor;

public partial class WorldMapMgr
{
    /// <summary>
    /// args[0] is the mark's coordinate key and args[1] the translated text. Only a mark already
    /// registered in MapMarksUITrans is updated. A missing key, a destroyed transform or a missing
    /// popup component makes the call do nothing, and int.Parse throws on a non-numeric key.
    /// </summary>
    public void UpdateMapMarkUiMapTranslate(string[] args)
    {

        int key = int.Parse(args[0]);
        string text = args[1];
        if (UIManager.GetInstance().MapMarksUITrans.ContainsKey(key))
        {
            Transform ui_trans = UIManager.GetInstance().MapMarksUITrans[key];
            if (ui_trans != null)
            {
                UIMapAllyMarkDescriptionPop uiMapAllyMarkDescriptionPop = ui_trans.GetComponent<UIMapAllyMarkDescriptionPop>();
                if (uiMapAllyMarkDescriptionPop != null)
                {
                    uiMapAllyMarkDescriptionPop.SetTranslateText(text);
                }
            }
        }
    }
    public void UpdateMapMarkUI(string[] args)
    {
        // args[0] equal to 1 shows or updates the mark; any other value removes it. args[1] is the
        // coordinate key used both for placement and as the dictionary key.
        int visible = int.Parse(args[0]);
        int key = int.Parse(args[1]);
        if (visible == 1)
        {
            // Show layout: args[2] text, args[3] and args[4] origin position and terrain id,
            // args[5] height, args[6] user id, args[7] minimap visibility flag.
            string text = args[2];
            int origin_pos = int.Parse(args[3]);
            int origin_terrain_id = int.Parse(args[4]);
            float newy = float.Parse(args[5]);
            string userID = args[6];
            int miniMapVisible = int.Parse(args[7]);
            if (UIManager.GetInstance().MapMarksUITrans.ContainsKey(key))
            {
                Transform ui_trans = UIManager.GetInstance().MapMarksUITrans[key];
                if (ui_trans != null)
                {
                    Vector2 markPos = WorldMapConfig.CoordinateToPos(key);
                    // -1 in either origin field means no island slot offset is added, so the mark
                    // sits on the tile's own position.
                    if (origin_pos != -1 && origin_terrain_id != -1)
                    {
                        Vector2 showOffPos = TerrainManager.getInstance().GetShowOffPos(origin_pos, origin_terrain_id);
                        markPos += showOffPos;
                    }
                    // The map's 2D position maps to world x and z, with the height taken from
                    // args[5]. It is then shifted half a unit along +x and -z, for example markPos
                    // (10, 20) with newy 2 gives (10.5, 2, 19.5).
                    ui_trans.transform.position = new Vector3(markPos.x, newy, markPos.y) + new Vector3(0.5f, 0, -0.5f);
                    UIMapAllyMarkDescriptionPop uiMapAllyMarkDescriptionPop = ui_trans.GetComponent<UIMapAllyMarkDescriptionPop>();
                    if (uiMapAllyMarkDescriptionPop != null)
                    {
                        uiMapAllyMarkDescriptionPop.SetMaskObj(text, userID, false);
                        uiMapAllyMarkDescriptionPop.SetRealMiniMapObj(miniMapVisible);
                        uiMapAllyMarkDescriptionPop.SetOffsetY(newy);
                        uiMapAllyMarkDescriptionPop.SetKey(key);
                    }
                }
            }
            else
            {
                // No mark exists for this key yet, so a new mark object is taken from UIManager
                // and set up the same way as an existing one.
                GameObject mark_go = UIManager.GetInstance().GetMapMaskUIObj();
                if (mark_go != null)
                {
                    Vector2 markPos = WorldMapConfig.CoordinateToPos(key);
                    if (origin_pos != -1 && origin_terrain_id != -1)
                    {
                        Vector2 showOffPos = TerrainManager.getInstance().GetShowOffPos(origin_pos, origin_terrain_id);
                        markPos += showOffPos;
                    }
                    mark_go.transform.position = new Vector3(markPos.x, newy, markPos.y) + new Vector3(0.5f, 0, -0.5f);
                    UIMapAllyMarkDescriptionPop uiMapAllyMarkDescriptionPop = mark_go.GetComponent<UIMapAllyMarkDescriptionPop>();
                    if (uiMapAllyMarkDescriptionPop != null)
                    {
                        uiMapAllyMarkDescriptionPop.SetMaskObj(text, userID, false);
                        uiMapAllyMarkDescriptionPop.SetRealMiniMapObj(miniMapVisible);
                        uiMapAllyMarkDescriptionPop.SetOffsetY(newy);
                        uiMapAllyMarkDescriptionPop.SetKey(key);
                    }
                    // The object is registered only when one was obtained. If GetMapMaskUIObj
                    // returns null, nothing is stored and the next show message tries again.
                    UIManager.GetInstance().MapMarksUITrans.Add(key, mark_go.transform);
                }
            }
        }
        else
        {
            if (UIManager.GetInstance().MapMarksUITrans.ContainsKey(key))
            {
                Transform ui_trans = UIManager.GetInstance().MapMarksUITrans[key];
                if (ui_trans != null)
                {
                    UIMapAllyMarkDescriptionPop uiMapAllyMarkDescriptionPop = ui_trans.GetComponent<UIMapAllyMarkDescriptionPop>();
                    // The popup's own Destroy runs before its GameObject is destroyed, while the
                    // component is still reachable.
                    uiMapAllyMarkDescriptionPop.Destroy();
                    UnityEngine.Object.Destroy(ui_trans.gameObject);
                }
                // The key is removed even when the stored transform is already null, so a stale
                // entry does not block a later show from creating a new mark.
                UIManager.GetInstance().MapMarksUITrans.Remove(key);
            }
        }
    }
    public void ClearMapMarkUI()
    {
        // destroy all points
        Dictionary<int, Transform> temp = UIManager.GetInstance().MapMarksUITrans;
        // Each mark is destroyed while enumerating the values, and the dictionary is cleared only
        // after the loop because changing it during enumeration would invalidate the enumerator.
        Dictionary<int, Transform>.ValueCollection valueCol = temp.Values;
        Dictionary<int, Transform>.ValueCollection.Enumerator enumerator = valueCol.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Transform ui_trans = enumerator.Current;
            // Null entries are skipped because their objects are already gone, and they are still
            // dropped by the Clear below.
            if (ui_trans == null) continue;
            UIMapAllyMarkDescriptionPop uiMapAllyMarkDescriptionPop = ui_trans.GetComponent<UIMapAllyMarkDescriptionPop>();
            uiMapAllyMarkDescriptionPop.Destroy();
            UnityEngine.Object.Destroy(ui_trans.gameObject);
        }
        temp.Clear();
    }
    ///////////////////////////////////////////////////////////
    // fake battle
    public void DestroyFakeBattle(GameObject obj)
    {
        // attack effect
        GameObject boom = RunParticle(obj.transform.position,
                       "PveBoom", new Vector3(0, 0.5f, 0));
        // The explosion sound is attached to the particle object that RunParticle spawned half a
        // unit above the base.
        SoundManager.getInstance().Play3DFakeSound("sfx_map_base_explosion", boom, false);

        // destroy position
        DestroyPoint(obj, false);

        // The base object must carry ForDemoFakeBase. Its battle id is reset to 0 after the point
        // is destroyed.
        ForDemoFakeBase fakeBase = obj.GetComponent<ForDemoFakeBase>();
        fakeBase.battleID = 0;       
    }
    // for multi server
    public bool isInMyMap() {
        // The current map counts as the player's own when its id equals the role's server id,
        // because map ids and server ids are compared directly.
        return IsSameMap(getInstance().curMapID, RoleMgr.CurrentRole.serverID);
    }
    public bool IsSameMap(int mapID, int serverID) {
        return mapID == serverID;
    }

    // Following for troop.
    private void FollowingTroopCallBack()
    {
        // Runs when the zoom started by StartFollowingTroop finishes. It follows the troop stored
        // in the FocusTroopCallBack fields at the distance the camera now has, and does nothing if
        // the stored transform is gone.
        if (CameraUtils.Instance.FocusTroopCallBackTrans != null)
        {
            CameraUtils.Instance.CameraFollow(CameraUtils.Instance.FocusTroopCallBackTroopID, CameraUtils.Instance.FocusTroopCallBackTrans, 
                                              CameraUtils.Instance.CameraCtr.curCameraDis, CameraUtils.Instance.FocusTroopCallBackMoveSpeed);
        }
    }
    /// <summary>
    /// A troop id with no troop found does nothing. Otherwise the target is stored first so the
    /// zoom callback can use it.
    /// </summary>
    public void StartFollowingTroop(long troopId, bool isQuickMove = true)
    {
        Troop troop = FindTroopByTroopId(troopId);
        if (troop != null)
        {
            // Follow speed is 0.7 for a quick move and 0.4 otherwise. The same value is used both
            // for a direct follow and for the follow after the zoom.
            CameraUtils.Instance.FocusTroopCallBackMoveSpeed = isQuickMove ? 0.7f : 0.4f;
            CameraUtils.Instance.FocusTroopCallBackTrans = troop.transform;
            CameraUtils.Instance.FocusTroopCallBackTroopID = troopId;
            // City
            if (CameraUtils.Instance.CameraCtr.curMenuState == EMenuState.City)
            {
                // In city view the camera first zooms to distance 75, and only the zoom callback
                // starts the follow. Map view follows right away at the current distance.
                CameraUtils.Instance.StopCamera();
                CameraUtils.Instance.CameraCtr.m_movezoom = MainCameraController.MoveOrZoom.ZoomFirst;
                CameraUtils.Instance.ZoomToDis(
                                               75f, 
                                               FollowingTroopCallBack, 
                                               0.5f, 
                                               0.5f, 3);
            }
            // Map
            else if (CameraUtils.Instance.CameraCtr.curMenuState == EMenuState.Map)
            {
                CameraUtils.Instance.StopCamera();
                CameraUtils.Instance.CameraFollow(troopId, troop.transform, CameraUtils.Instance.CameraCtr.curCameraDis, CameraUtils.Instance.FocusTroopCallBackMoveSpeed);
            }
            // Minimap
            else if (CameraUtils.Instance.CameraCtr.curMenuState == EMenuState.MiniMap)
            {
                // Minimap view takes the same zoom-then-follow path as city view. In any other
                // menu state the target fields are stored but the camera is not moved.
                CameraUtils.Instance.StopCamera();
                CameraUtils.Instance.CameraCtr.m_movezoom = MainCameraController.MoveOrZoom.ZoomFirst;
                CameraUtils.Instance.ZoomToDis(
                                               75f, 
                                               FollowingTroopCallBack, 
                                               0.5f, 
                                               0.5f, 3);
            }
        }
    }

    public void OnPointHeadIconChanged(string[] arg)
    {
        // arg[0] is the point's position key, arg[1] the map id it is stored under in mapInfo, and
        // arg[2] the new head icon string.
        int pos = int.Parse(arg[0]);
        int mapID = int.Parse(arg[1]);
        string oldHeadIcon = arg[2];
        String[] terrImg = oldHeadIcon.Split(new char[1] { '\x2' });

        // Get Map
        Dictionary<int, CPointBase> mapTile;
        // An unknown map id or position ends the call without changing anything.
        if (!mapInfo.TryGetValue(mapID, out mapTile)) return;        

        // Get point
        CPointBase pointInfo;
        if (!mapTile.TryGetValue(pos, out pointInfo)) return;

        // The scene object is only touched while the map is shown and not loading. Otherwise only
        // a later rebuild of the point can pick up the icon.
        if (Loading.IsMap && !Loading.IsLoading)
        {
            // find point in scence
            string destPoit = pointInfo.gameObjectName;
            // An empty gameObjectName means the point has no object in the scene to update.
            if (destPoit != String.Empty)
            {
                GameObject currPoint = FindPointObject(destPoit);
                if (currPoint != null)
                {
                    ForDemoFakeBase forDemo = currPoint.GetComponent<ForDemoFakeBase>();
                    if (forDemo != null)
                    {
                        // The whole head icon string is passed on unsplit.
                        forDemo.SetOwnerHeadIcon(oldHeadIcon);
                    }
                }
            }
        }
    }
    public Vector2 GetWorldView(int pos, string pointType, int iType, int slotID)
    {
        int serverID;
        int maptile = 0;
        // pos packs a server id and a tile index, and DecMapKey splits it so CoordinateToPos can
        // place the tile.
        WorldMapConfig.DecMapKey(pos, out serverID, out maptile);
        Vector2 orignPos = WorldMapConfig.CoordinateToPos(serverID, maptile);
        // City and island resource points sit in slots offset from the tile position, so their
        // island type and slot id add GetShowOffPos to the tile position.
        if ("City" == pointType ||
            "EmptyIslandRes" == pointType ||
            "IslandRes" == pointType)
        {
            // Calculate Offset Pos;
            Vector2 offPos = TerrainManager.getInstance().GetShowOffPos(iType, slotID);
            orignPos = WorldMapConfig.CoordinateToPos(serverID, maptile) + offPos;
        }

        // The point is projected at ground height y = 0 through Camera.main. The result is a
        // viewport position where (0,0) is the bottom-left and (1,1) the top-right of the screen.
        Vector3 viewPoint = Camera.main.WorldToViewportPoint(new Vector3(orignPos.x, 0f, orignPos.y));
        return new Vector2(viewPoint.x, viewPoint.y);
    }

    // lua
    public void LocatePosition(string[] args)
    {
        // args hold the packed position, point type, island type and slot id. Unlike GetWorldView,
        // only "City" gets the slot offset here.
        int pos = int.Parse(args[0]);
        string pointType = args[1];
        int iType = int.Parse(args[2]);
        int slotID = int.Parse(args[3]);
        int serverID;
        int maptile = 0;
        WorldMapConfig.DecMapKey(pos, out serverID, out maptile);
        Vector2 orignPos = WorldMapConfig.CoordinateToPos(serverID, maptile);
        if ("City" == pointType)
        {
            // Calculate Offset Pos;
            Vector2 offPos = TerrainManager.getInstance().GetShowOffPos(iType, slotID);
            orignPos = WorldMapConfig.CoordinateToPos(serverID, maptile) + offPos;
        }

        Vector3 viewPoint = Camera.main.WorldToViewportPoint(new Vector3(orignPos.x, 0f, orignPos.y));
        // y is flipped with 1 - y so Lua gets a top-left origin. Invariant culture keeps '.' as
        // the decimal mark, and '\x1' separates the two numbers. For example, viewport (0.25, 0.8)
        // is sent as 0.25 and 0.2.
        string result = (viewPoint.x).ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x1' + (1 - viewPoint.y).ToString(System.Globalization.CultureInfo.InvariantCulture);
        LuaMessageMgr.SendMessage("FocusPointView", result);
    }

    /// <summary>
    /// Same conversion as LocatePosition for the tile position alone with no slot offset, reported
    /// under its own message name.
    /// </summary>
    public void LocateTowerPosition(string[] args)
    {
        int pos = int.Parse(args[0]);
        int serverID;
        int maptile = 0;
        WorldMapConfig.DecMapKey(pos, out serverID, out maptile);

        Vector2 orignPos = WorldMapConfig.CoordinateToPos(serverID, maptile);
        Vector3 viewPoint = Camera.main.WorldToViewportPoint(new Vector3(orignPos.x, 0f, orignPos.y));
        string result = (viewPoint.x).ToString(System.Globalization.CultureInfo.InvariantCulture) + '\x1' + (1 - viewPoint.y).ToString(System.Globalization.CultureInfo.InvariantCulture);
        LuaMessageMgr.SendMessage("FocusTowerPointView", result);
    }

    /// <summary>
    /// Each part reacts only when its value changes. The terrain-id part is skipped for the default
    /// -1.
    /// </summary>
    public void SetMap(int mapID, int mapType, int terrainID=-1)
    {
        if (curMapID != mapID)
        {
            curMapID = mapID;

            // Both minimap managers are told about a new map id even when the terrain mesh bundle
            // is not built yet.
            Singleton<MiniMapMgr>.Instance.OnMapChanged();
            NewMiniMapMgr.Instance.OnMapChanged();

            // Terrain is reloaded only once the terrain mesh bundle is built. Before that, only
            // curMapID changes here, and OnMapIDChanged has to be called when the bundle is ready.
            if (BundleManager.Instance.GetBundleState((int)MapBundleType.TerrainMesh) == (int)BundleManager.BuildState.BundleDone)
            {
                OnMapIDChanged();
            }
        }            
        if (curMapType != mapType)
        {
            curMapType = mapType;
            if (BundleManager.Instance.GetBundleState((int)MapBundleType.TerrainMesh) == (int)BundleManager.BuildState.BundleDone)
            {
                // Applies the new type's island water mask to the ocean tiles, under the same
                // bundle condition as the map id.
                OnMapTypeChanged();
            }
        }

        if (terrainID != -1 && curTerrainID != terrainID)
        {
            curTerrainID = terrainID;
            // A new terrain id resets the scale of the new minimap.
            NewMiniMapMgr.Instance.ResetMiniMapScale();
        }
    }
    public void OnMapIDChanged()
    {
        BundleManager.Instance.LoadTerrain(curMapID);
    }
    public void OnMapTypeChanged()
    {
        TerrainManager.TypeInfo typeInfo = TerrainManager.getInstance().GetMapTypeInfo(curMapType);
        CreateOceanTile.SetMask(typeInfo.islandWaterMask);
    }

    // 收到更新OceanPoint的消息
    public void HandleMapDataFunctionByType(string funType)
    {
        // Dispatches by message name. A name that matches none of the three cases is ignored.
        if (funType=="UpdateOceanPoint") {

            CoroutineMgr.GetInstance().UpdateOceanPoint();
        }
        else if (funType=="OnOceanPointAdded") {

            getInstance().OnOceanPointAdded();
        } else if (funType == "OnOceanPointChanged") {

            getInstance().OnOceanPointChanged();
        }


    }
    /// <summary>
    /// Leaves all three area selection flags off.
    /// </summary>
    public void ResetSelectAreaFlag()
    {
        bNeedSelectAreaFlag = false;
        bIsInSelectAreaPhaseFlag = false;
        bIsZoomMiniMapArea = false;
    }
    #region Base
    public void FocusToCityFlag()
    {
        // The flag's world x and z become the 2D centre the city camera moves to. This needs
        // utilsMyCity and its headquarters to be set.
        GameObject flag = utilsMyCity.headQuater.cityFlag.gameObject;
        Vector3 flag_pos = flag.transform.position;
        Vector2 loc_center = new Vector2(flag_pos.x, flag_pos.z);
        CameraUtils.Instance.MoveToPositionCity(loc_center, false, 0.2f, null);
    }

    public ForDemoFakeHeadQuaters GetMyHQBase()
    {
        // Returns null when there is no city helper or no city object, and otherwise the
        // headquarters component, which may itself be null.
        if (getInstance().utilsMyCity != null)
        {
            GameObject myCity = getInstance().utilsMyCity.myCity;
            if (myCity != null)
                return myCity.GetComponent<ForDemoFakeHeadQuaters>();
        }
        return null;
    }
    public ForDemoFakeHeadQuaters GetFakeBase()
    {
        // Same lookup as GetMyHQBase, reading utilsMyCity directly.
        GameObject myCity = getInstance().utilsMyCity.myCity;
        if (myCity != null)
            return myCity.GetComponent<ForDemoFakeHeadQuaters>();
        return null;
    }
    public Vector3 GetMyCityPos()
    {
        // Vector3.zero is returned when any link is missing, so callers cannot tell it apart from
        // a city placed at the origin.
        if (utilsMyCity == null || utilsMyCity.headQuater == null || utilsMyCity.headQuater.island == null)
        {
            return Vector3.zero;
        }
        return utilsMyCity.headQuater.island.position;
    }
    public Vector3 GetMyFlagPos()
    {
        ForDemoFakeHeadQuaters myHQ = GetMyHQBase();
        if (myHQ != null)
        {
            // Returns the world position of the headquarters' flag, or Vector3.zero when there is
            // no headquarters.
            return myHQ.cityFlag.transform.position;
        }
        return Vector3.zero;
    }




    public GameObject GetMyPortal()
    {
        ForDemoFakeHeadQuaters myHQ = GetMyHQBase();
        if (myHQ != null)
        {
            // The portal hangs off the Island_1P component on the headquarters' island. A missing
            // component or portal gives null.
            Island_1P island = myHQ.island.GetComponent<Island_1P>();
            if (island != null && island.portal != null)
            {
                return island.portal;
            }
        }
        return null;
    }
    public Vector3 GetMyPortalPos()
    {
        GameObject obj = GetMyPortal();
        if (obj != null)
        {
            return obj.transform.position;
        }
        return Vector3.zero;
    }

    public GameObject GetMyCSBattleEntry()
    {
        ForDemoFakeHeadQuaters myHQ = GetMyHQBase();
        if (myHQ != null)
        {
            // Same lookup path as GetMyPortal, for the cross-server battle entry object.
            Island_1P island = myHQ.island.GetComponent<Island_1P>();
            if (island != null && island.csBattleEntry != null)
            {
                return island.csBattleEntry;
            }
        }
        return null;
    }
    public Vector3 GetMyCSBattleEntryPos()
    {
        GameObject obj = GetMyCSBattleEntry();
        if (obj != null)
        {
            return obj.transform.position;
        }
        return Vector3.zero;
    }
    public GameObject GetMyRepairTitan()
    {
        ForDemoFakeHeadQuaters myHQ = GetMyHQBase();
        if (myHQ == null)
        {
            return null;
        }
        // The repair object is read straight from the headquarters and may be null.
        return myHQ.repairTitanObj;
    }
    public Vector3 GetMyRepairTitanPos()
    {
        GameObject obj = GetMyRepairTitan();
        if (obj != null)
        {
            return obj.transform.position;
        }
        return Vector3.zero;
    }
    #endregion
    public void CreateNBattle(int pos)
    {
        // Points are stored per view tile and then by position, so the position is first mapped to
        // its view tile.
        int mapID = WorldMapConfig.PosToViewTile(pos);

        Dictionary<int, CPointBase> mapTile;
        if (!mapInfo.TryGetValue(mapID, out mapTile)) return;
        CPointBase pointInfo;
        if (!mapTile.TryGetValue(pos, out pointInfo)) return;
        string pointType = pointInfo.pointType;
        // check needs troop pos & show range
        if (Loading.IsMap && !Loading.IsLoading
            && IsNeedShow(pos) && pointType == "City"
            && CameraUtils.Instance.CameraCtr.curLodInfo.lodState != ELodState.MiniMap)
        {
            // Gets the city's ocean point object. It must carry ForDemoFakeHeadQuaters.
            GameObject createPoint = GetOceanPointByInfo(pointInfo, false, false);
            ForDemoFakeHeadQuaters hq = createPoint.GetComponent<ForDemoFakeHeadQuaters>();
            if (hq.npcAttackCityControl != null)
            {
                if (hq.npcAttackCityControl.effectPos == null)
                {
                    // An empty anchor for the attack effect is created once under the city and
                    // reused on later calls.
                    GameObject effectPos = new GameObject("ncpAttackEffect");
                    effectPos.transform.parent = createPoint.transform;

                    hq.npcAttackCityControl.effectPos = effectPos;
                }
                Transform tf = hq.npcAttackCityControl.effectPos.transform;
                // The anchor goes to the port's world position first. Its local position is then
                // read so the turn toward the island slot direction and the 0.15 shift along the
                // turned local x axis start from the port.
                tf.position = hq.CalPortPos();
                Vector3 temp = tf.localPosition;
                tf.localEulerAngles = ShipyardControl.GetSoldierAngle((IslandSlotDir)(hq.Dir));
                tf.localPosition = temp + tf.localRotation * new Vector3(0.15f, 0f, 0f);
                hq.npcAttackCityControl.ShowAttackAni();
            }
        }
    }

    public void CreateChallengeBattle(int pos)
    {
        // Uses the same lookup and show conditions as CreateNBattle.
        int mapID = WorldMapConfig.PosToViewTile(pos);

        Dictionary<int, CPointBase> mapTile;
        if (!mapInfo.TryGetValue(mapID, out mapTile)) return;
        CPointBase pointInfo;
        if (!mapTile.TryGetValue(pos, out pointInfo)) return;
        string pointType = pointInfo.pointType;
        // check needs troop pos & show range
        if (Loading.IsMap && !Loading.IsLoading
            && IsNeedShow(pos) && pointType == "City"
            && CameraUtils.Instance.CameraCtr.curLodInfo.lodState != ELodState.MiniMap)
        {
            GameObject createPoint = GetOceanPointByInfo(pointInfo, false, false);
            ForDemoFakeHeadQuaters hq = createPoint.GetComponent<ForDemoFakeHeadQuaters>();
            if (hq.npcAttackCityControl != null)
            {
                if (hq.npcAttackCityControl.effectPos == null)
                {
                    // Spawned only while effectPos is null. The instance sits at the city's local
                    // origin and effectPos is not assigned here.
                    GameObject prefab = BundleManager.Instance.GetObject("WorldMapEnv", "BoomChallenge", true) as GameObject;
                    GameObject obj = UnityEngine.Object.Instantiate(prefab) as GameObject;
                    obj.transform.parent = createPoint.transform;
                    obj.transform.localPosition = Vector3.zero;
                }
            }
        }
    }

    // 按border信息获取边线数据
    public Dictionary<Vector3, VectorSet> GetEdgeLineList(int centerPos, XLuaStruct.MapTerritoryEgde[] edges)
    {
        // m_lineList is shared and returned as is. With no edges the result is an empty map.
        m_lineList.Clear();

        Vector2 center = WorldMapConfig.CoordinateToPos(centerPos);
        if (edges.Length > 0)
        {
            for (int i = 0; i < edges.Length; ++i)
            {
                // edge.pos packs x * 10000 + y, for example 1230456 gives tile (123, 456).
                XLuaStruct.MapTerritoryEgde edge = edges[i];

                // Offsets are relative to centerPos because the territory object is later placed
                // at the center position. The Vector2 form keeps the half-unit offset of a tile
                // whose x + y is odd (the int form truncates it), as IntToVector3List does.
                Vector2 poff = WorldMapConfig.CoordinateToPos(new Vector2(edge.pos / 10000, edge.pos % 10000)) - center;

                foreach (string borderType in edge.edgeTypes)
                {
                    Vector3 head;
                    Vector3 tail;
                    // The border type gives one edge segment, head and tail, beside the tile.
                    GetEdgrOffPosByType(borderType, poff, out head, out tail);

                    // Several segments can start at the same head, so each head keeps a VectorSet
                    // of tails, each tagged with its border type.
                    bool contains = m_lineList.ContainsKey(head);
                    if (!contains)
                    {
                        VectorSet item = new VectorSet();
                        item.Add(tail, borderType);
                        m_lineList.Add(head, item);
                    }
                    else
                    {
                        // update
                        VectorSet keepItem = m_lineList[head];
                        keepItem.Add(tail, borderType);
                        m_lineList[head] = keepItem;
                    }
                }
            }
        }
        return m_lineList;
    }
    // 按顶点顺序重新排列v1，v2，计算相应的索引顺序
    private Dictionary<Vector3, int> GetSortedDictByValue(Dictionary<Vector3, int> src, List<Vector3> outKeys, List<int> outValues)
    {
        // Insertion-sorts the entries into the member keys and values lists by ascending value,
        // then rebuilds src in that order. For example, {A:2, B:0, C:1} gives keys [B, C, A] and
        // values [0, 1, 2]. A new value goes before the first value that is greater or equal.
        keys.Clear();
        values.Clear();

        Dictionary<Vector3, int>.Enumerator enumerator = src.GetEnumerator();
        while (enumerator.MoveNext())
        {
            Vector3 key = enumerator.Current.Key;
            int value = enumerator.Current.Value;
            if (values.Count == 0)
            {
                values.Add(value);
                keys.Add(key);
            }
            else
            {
                int j = 0;
                for (int count = values.Count; j < count; j++)
                {
                    if (values[j] >= value)
                    {
                        break;
                    }
                }
                values.Insert(j, value);
                keys.Insert(j, key);
            }
        }
        src.Clear();
        for (int i = 0, count = keys.Count; i < count; i++)
        {
            src.Add(keys[i], values[i]);
        }

        // Assigning parameters does not reach the caller, so callers read the sorted order from
        // the member keys and values lists.
        outKeys = keys;
        outValues = values;
        return src;
    }
    /// <summary>
    /// Turns edge segments into point loops by walking head to tail and removing each segment it
    /// uses. It has two outputs. The plain output keeps each walk as one loop. The noAcross output
    /// cuts out a closed sub-loop whenever the walk returns to a point it already visited. Both
    /// outputs are flat lists with per-loop counts, and they are member lists cleared on the next
    /// call.
    /// </summary>
    public void GetEdgePointList(int centerPos, XLuaStruct.MapTerritoryEgde[] edges, out int[] pointIndex, out int[] pointIndex_noAcross, out List<Vector3> pointList, out List<Vector3> pointList_noAcross)
    {
        Dictionary<Vector3, VectorSet> linkMap = GetEdgeLineList(centerPos, edges);

        pointIndexList.Clear();
        pointLists.Clear();
        list.Clear();
        pointLists_noAcross.Clear();
        pointIndexList_noAcross.Clear();
        list_noAcross.Clear();

        // Each outer pass starts a new walk from any head still holding segments. Every step
        // removes one segment, so the loop ends.
        while (linkMap.Keys.Count != 0)
        {
            VectorSet vectorSet;
            Dictionary<Vector3, VectorSet>.KeyCollection.Enumerator keyEnumerator = linkMap.Keys.GetEnumerator();
            Vector3 head = Vector3.zero;
            int expectIndex = -1;
            while (keyEnumerator.MoveNext())
            {
                head = keyEnumerator.Current;
                break;
            }
            // The walk goes on while the current head still has segments. The break after one step
            // sends the tail back here as the new head.
            while (linkMap.TryGetValue(head, out vectorSet))
            {
                int index = 0;
                while (index < vectorSet.Count)
                {
                    // The tail comes from VectorSet's two-argument indexer, using the index
                    // returned by the previous Remove. expectIndex is -1 at the start of each
                    // walk.
                    Vector3 tail = vectorSet[index, expectIndex];

                    // Reaching an already visited head closes a sub-loop. Visit indices stay
                    // contiguous from 0, so after sorting, a head's index is also its place in
                    // keys. For a walk A, B, C then B again, the indices are A0 B1 C2, so
                    // startIndex is 1 and [B, C] is cut out.
                    if (list_noAcross.ContainsKey(head))
                    {
                        list_noAcross = GetSortedDictByValue(list_noAcross, keys, values);
                        int startIndex;
                        list_noAcross.TryGetValue(head, out startIndex);
                        int rangeCount = list_noAcross.Count - startIndex;
                        List<Vector3> loopPoints = keys.GetRange(startIndex, rangeCount);
                        for (int m = 0; m < loopPoints.Count; m++)
                        {
                            // The cut-out points are dropped, so the remaining indices again run
                            // from 0 up to startIndex - 1. The revisited head is re-added below
                            // with index startIndex.
                            list_noAcross.Remove(loopPoints[m]);
                        }
                        loopPoints = GetCornerPoint(MapAllianceTerritory.CornerType.Right, loopPoints);
                        pointLists_noAcross.AddRange(loopPoints);
                        pointIndexList_noAcross.Add(loopPoints.Count);
                    }
                    // list records every visited head, repeats included, so the plain output keeps
                    // the full walk.
                    list.Add(head);
                    list_noAcross[head] = list_noAcross.Count;
                    // Remove hands back the index the next step's indexer uses. A head with no
                    // tails left leaves linkMap.
                    expectIndex = vectorSet.Remove(tail);
                    if (vectorSet.Count == 0)
                    {
                        linkMap.Remove(head);
                    }
                    else
                    {
                        linkMap[head] = vectorSet;
                    }
                    head = tail;
                    break;
                }
            }
            if (list.Count > 0)
            {
                // The count per loop is stored so the flat point list can be split back into
                // loops.
                List<Vector3> cornerPoints = GetCornerPoint(MapAllianceTerritory.CornerType.Right, list);
                pointLists.AddRange(cornerPoints);
                pointIndexList.Add(cornerPoints.Count);
                list.Clear();
            }
            if (list_noAcross.Count <= 0)
            {
                continue;
            }
            // The points that were not cut out form one more loop, read in visit order from the
            // member keys list.
            list_noAcross = GetSortedDictByValue(list_noAcross, keys, values);
            List<Vector3> cornerPointsNoAcross = GetCornerPoint(MapAllianceTerritory.CornerType.Right, keys);
            pointLists_noAcross.AddRange(cornerPointsNoAcross);
            pointIndexList_noAcross.Add(cornerPointsNoAcross.Count);
            list_noAcross.Clear();
        }

        // pointList and pointList_noAcross are the member lists themselves, not copies.
        pointIndex = pointIndexList.ToArray();
        pointIndex_noAcross = pointIndexList_noAcross.ToArray();
        pointList = pointLists;
        pointList_noAcross = pointLists_noAcross;

    }
    public List<Vector3> DeleteUselessTerritoryPoint(List<Vector3> list)
    {
        m_uselessTerritoryPointIndex.Clear();
        // Marks each point that is collinear with its neighbours, with the first and last points
        // wrapping around. Every test uses the neighbours from the unchanged list.
        for (int i = 0, count = list.Count; i < count; i++)
        {
            if (GameUtils.Vertex.IsParallel(list[i], list[(i - 1 + count) % count], list[(i + 1) % count]))
            {
                m_uselessTerritoryPointIndex.Add(i);
            }
        }

        // Removing from the highest marked index down keeps the lower marked indices valid. The
        // list is changed in place and returned.
        for (int j = m_uselessTerritoryPointIndex.Count - 1; j >= 0; j--)
        {
            list.RemoveAt(m_uselessTerritoryPointIndex[j]);
        }
        return list;
    }

    public List<Vector3> GetCornerPoint(MapAllianceTerritory.CornerType type, List<Vector3> list, int[] pointsIndex = null)
    {
        m_cornerPtList.Clear();
        // pointsIndex holds the lengths of consecutive loops in list. Null treats the whole list
        // as one loop through the shared m_indexSingle.
        if (pointsIndex == null)
        {
            m_indexSingle[0] = list.Count;
            pointsIndex = m_indexSingle;
        }

        int offset = 0;
        for (int i = 0; i < pointsIndex.Length; i++)
        {
            int j = 0;
            int count = pointsIndex[i];
            for (; j < pointsIndex[i]; j++)
            {
                Vector3 current = list[j + offset];
                // Neighbours wrap within the point's own loop. offset is where the loop starts in
                // the flat list.
                Vector3 prev = list[(j - 1 + count) % count + offset];
                Vector3 next = list[(j + 1 + count) % count + offset];
                bool isParallel = GameUtils.Vertex.IsParallel(current, prev, next);
                // Collinear points are dropped. Right corners keep the point as is, and Rounded
                // corners replace it with seven points.
                if (!isParallel)
                {
                    if (type == MapAllianceTerritory.CornerType.Rounded)
                    {
                        Vector3 toPrev = (prev - current).normalized;
                        Vector3 toNext = (next - current).normalized;
                        Vector3 bisector = toNext + toPrev;
                        float divisor = 2;
                        float angle = GameUtils.Vertex.GetAngle(current, prev, next);
                        // The arc centre sits along the sum of the two edge directions, divided by
                        // 2 or, for an angle exactly 135, by 1.5. For a right angle with toPrev
                        // (1,0,0) and toNext (0,0,1), the centre is (0.5,0,0.5).
                        if (angle == 135)
                        {
                            divisor = 1.5f;
                        }
                        Vector3 arcCenter = current + bisector / divisor;
                        // The arc starts and ends 10/21 of a unit along each edge. The five middle
                        // points lie 0.5 from the arc centre, so for the right-angle example the
                        // corner point becomes about (0.146, 0, 0.146).
                        m_cornerPtList.Add(current + (toPrev / 21f * 10f));
                        m_cornerPtList.Add(arcCenter + ((current + toPrev / 3f) - arcCenter).normalized / 2f);
                        m_cornerPtList.Add(arcCenter + ((current + toPrev / 5f) - arcCenter).normalized / 2f);
                        m_cornerPtList.Add(arcCenter + (current - arcCenter).normalized / 2f);
                        m_cornerPtList.Add(arcCenter + ((current + toNext / 5f) - arcCenter).normalized / 2f);
                        m_cornerPtList.Add(arcCenter + ((current + toNext / 3f) - arcCenter).normalized / 2f);
                        m_cornerPtList.Add(current + (toNext / 21f * 10f));
                    }
                    else
                    {
                        m_cornerPtList.Add(current);
                    }
                }
            }
            offset += pointsIndex[i];
        }
        return m_cornerPtList;
    }

    /// 直接设置数据（外部数据存储没使用，update的时候使用）
    public void SetSingleMapTerritoryData(GameObject obj, XLuaStruct.MapTerritoryData info)
    {
        int[] pointIndex;
        int[] pointIndex_noAcross;
        List<Vector3> pointList;
        List<Vector3> pointList_noAcross;
        // Builds the outline for an object the caller already has, without registering it in
        // m_mapTerritoryInfo.
        GetEdgePointList(info.centerPos, info.edges, out pointIndex, out pointIndex_noAcross, out pointList, out pointList_noAcross);

        MapAllianceTerritory terr = obj.GetComponent<MapAllianceTerritory>();

        Vector2 pos = WorldMapConfig.CoordinateToPos(info.centerPos);
        // The object is placed at the centre tile because GetEdgeLineList computed every point
        // relative to it.
        obj.transform.position = new Vector3(pos.x, 0, pos.y);
        terr.SetTerritoryData(info);

        terr.SetMesh((int)TerritoryShowType.MapAllianceTerritory, pointList, pointIndex, pointList_noAcross, pointIndex_noAcross, false);
        // The colour comes from the hex string with full alpha.
        terr.SetOriginColorAndHi(GameUtils.HexToColor(info.color, 1f), 1f, false);
        terr.SetMaterial();

        terr.SetPlayAnim(info.isSelect);
    }

    /// 创建（根据territorySType设置对应的数据）
    public void CreateSingleMapTerritory(int territorySType, XLuaStruct.MapTerritoryData info)
    {
        int[] pointIndex;
        int[] pointIndex_noAcross;
        List<Vector3> pointList;
        List<Vector3> pointList_noAcross;
        GetEdgePointList(info.centerPos, info.edges, out pointIndex, out pointIndex_noAcross, out pointList, out pointList_noAcross);
        CreateSingleMapTerritoryObject(territorySType, info, pointIndex, pointIndex_noAcross, pointList, pointList_noAcross);
    }

    public void CreateSingleMapTerritoryObject(int territorySType, XLuaStruct.MapTerritoryData info,
                                                int[] pointIndex, int[] pointIndex_noAccess, List<Vector3> pointList, List<Vector3> pointList_noAccess)
    {
        Dictionary<int, MapAllianceTerritory> list;
        // Territories are stored per show type, then per union id, then per territory key. A union
        // seen for the first time gets its own dictionary.
        m_mapTerritoryInfo[territorySType].TryGetValue(info.unionID, out list);

        GameObject obj = null;
        if (list == null)
        {
            list = new Dictionary<int, MapAllianceTerritory>();
            m_mapTerritoryInfo[territorySType].Add(info.unionID, list);
        }

        int territoryKey = GetTerritoryKeyByInfo(info);
        MapAllianceTerritory terr;
        list.TryGetValue(territoryKey, out terr);
        // With no stored territory, one is spawned from the pool, using a different prefab for the
        // minimap types depending on whether the build is done.
        if (terr == null)
        {
            if (territorySType == (int)TerritoryShowType.MapAllianceTerritory)
            {
                obj = PoolManager.Spawn("MapAllianceTerritory", false);
            }
            else
            {
                if (info.isBuildDone)
                    obj = PoolManager.Spawn("MiniMapAllianceTerritory", false);
                else
                    obj = PoolManager.Spawn("MiniMapAllianceTerritoryNoBuildDone", false);
            }
            terr = obj.GetComponent<MapAllianceTerritory>();

            // Patching problem:
            // 重复创建（两个Update协程同时做的创建）
            terr.ResetData();
            // Patching End.
            obj.transform.parent = ContainerMgr.Instance.Territory[territorySType];
            list.Add(territoryKey, terr);
        }
        else
        {
            obj = terr.transform.gameObject;
        }
        // An existing entry is rebuilt in place with the new centre, mesh, colour and selection
        // state.
        if (obj != null && terr != null)
        {
            Vector2 pos = WorldMapConfig.CoordinateToPos(info.centerPos);
            obj.transform.position = new Vector3(pos.x, 0, pos.y);
            terr.SetTerritoryData(info);
            terr.SetMesh(territorySType, pointList, 
                         pointIndex, pointList_noAccess, pointIndex_noAccess, true);
            terr.SetOriginColorAndHi(GameUtils.HexToColor(info.color, 1f), 1f, false);
            terr.SetPlayAnim(info.isSelect);
            terr.SetMaterial();
            // Pool objects are spawned inactive, and new and reused objects are only activated
            // after setup.
            obj.SetActive(true);
        }
        else
        {
            Debug.LogError("MapAllianceTerritory is null territorySType = " + territorySType + " ID = " + territoryKey);
        }
    }

}
