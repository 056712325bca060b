/*
 * Keeps the ocean map's scene objects in step with the point records in mapInfo, which maps tile
 * keys to dictionaries of position keys and CPointBase records. UpdateOceanPointsEnd runs as a
 * coroutine after the view moves. It empties tiles more than one tile away, merges the tile data
 * staged in tmpMapInfo, and then calls OnFirstOceanPointsEnd to attach the player's own city
 * buildings. OnOceanPointAdded and OnOceanPointChanged both read the shared mapDataInfo record, so
 * it must be filled before either runs. OnOceanPointDeleted and OnBattleNotify take their keys as
 * arguments. Scene objects are built or refreshed through GetOceanPointByInfo only while the map
 * scene is active and not loading.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class WorldMapMgr {

    /// <summary>
    /// Coroutine that finishes a view change in two passes. The first pass walks mapInfo and
    /// empties every tile outside the 3x3 block around the view tile. The second pass walks
    /// tmpMapInfo, drops positions the new data no longer has, and stores the new records. The
    /// function yields after every second stored point, so a large batch is spread over frames. At
    /// the end it decrements isLoadOceanTile and runs OnFirstOceanPointsEnd.
    /// </summary>
    public IEnumerator UpdateOceanPointsEnd(int viewTileKey)
    {   
        // The view tile is stored before any work, so other code sees the new view while the
        // coroutine is still yielding.
        m_viewTileKey = viewTileKey;
        int viewTileX = 0;
        int viewTileY = 0;
        WorldMapConfig.DecMapKey(viewTileKey, out viewTileX, out viewTileY);

        Dictionary<int, Dictionary<int, CPointBase>>.Enumerator iter = mapInfo.GetEnumerator();
        while (iter.MoveNext()) {
            int tileKey = iter.Current.Key;
            Dictionary<int, CPointBase> infos = iter.Current.Value;

            int tileX = 0;
            int tileY = 0;
            WorldMapConfig.DecMapKey(tileKey, out tileX, out tileY);
            // A tile is out of range when it is more than one tile away on either axis. With view
            // tile (10,10), tile (11,9) is kept and tile (12,10) is emptied.
            if (Mathf.Abs(viewTileX - tileX) > 1 || Mathf.Abs(viewTileY - tileY) > 1) {
                Dictionary<int, CPointBase>.Enumerator infoIter = infos.GetEnumerator();
                while (infoIter.MoveNext())
                {
                    int posKey = infoIter.Current.Key;
                    CPointBase info = infoIter.Current.Value;
                    string objName = info.gameObjectName;
                    // An empty name means no scene object was built for this record, so there is
                    // nothing to destroy.
                    if (objName != string.Empty) {
                        GameObject obj = FindPointObject(objName);
                        //如果是自己的基地就不能destory
                        if(IsMyCity(info))
                            continue;
                        if (obj != null) {
                            DestroyPoint(obj, false);
                        }
                    }
                }
                // The pool is handed the tile's records before the dictionary is emptied. The tile
                // key stays in mapInfo with an empty dictionary and is not removed.
                PointPoolMgr.Instance.Clear(mapInfo[tileKey]);
                mapInfo[tileKey].Clear();
            }
            else if (needUseBackMapInfo && !tmpMapInfo.ContainsKey(tileKey)) {
                tmpMapInfo[tileKey] = new Dictionary<int, CPointBase>(mapInfo[tileKey]);
            }
        }
		// The flag lasts for one call only, so the next call stages no tiles unless it is set
		// again.
		if(needUseBackMapInfo) needUseBackMapInfo = false;
        // 对太大的视野进行过滤
        Dictionary<int, Dictionary<int, CPointBase>>.Enumerator tmpIter = tmpMapInfo.GetEnumerator();
        // Keys to delete are collected first and removed after the loop. Removing from infoVal
        // while enumerating it would invalidate the enumerator.
        ArrayList toRemove = new ArrayList();
        while (tmpIter.MoveNext()) {
            int tileKey = tmpIter.Current.Key;
            Dictionary<int, CPointBase> infos = tmpIter.Current.Value;
            Dictionary<int, CPointBase> infoVal;
            // For a tile already held, every position missing from the staged data is treated as
            // gone.
            if (mapInfo.TryGetValue(tileKey, out infoVal)) {
                
                toRemove.Clear();
                Dictionary<int, CPointBase>.Enumerator infoIter = infoVal.GetEnumerator();
                while (infoIter.MoveNext())
                {
                    int posKey = infoIter.Current.Key;
                    CPointBase info = infoIter.Current.Value;
                    if (!infos.ContainsKey(posKey)) {
                        string objName = info.gameObjectName;
                        if (objName != string.Empty) {
                            // 移除对象
                            GameObject obj = FindPointObject(objName);
                            // The own city's object is kept here too, but its record still loses
                            // its object names and returns to the pool.
                            if (obj != null && !IsMyCity(info)) {
                                DestroyPoint(obj, false);
                            }
                            // Clearing the names detaches the record from any object before it
                            // goes back to the pool.
                            info.gameObjectName = string.Empty;
                            info.gameObjectPrefName = string.Empty;
                        }
                        toRemove.Add(posKey);
                    }
                }
                foreach (int posKey in toRemove)
                {
                    CPointBase p = infoVal[posKey];
                    PointPoolMgr.Instance.Despawn(p);
                    infoVal.Remove(posKey);
                }
            } else {
                // A staged tile that mapInfo does not hold yet starts as an empty dictionary and
                // is filled by the loop below.
                mapInfo[tileKey] = new Dictionary<int, CPointBase>();
            } 
            // returnFlag alternates between 0 and 1. With five staged points, the coroutine yields
            // after the second and fourth, so it takes three frames.
            int returnFlag = 0;
            Dictionary<int, CPointBase>.Enumerator infosIter = infos.GetEnumerator();
            while (infosIter.MoveNext())
            {
                int posKey = infosIter.Current.Key;
                CPointBase info = infosIter.Current.Value;
                
                if (!mapInfo.ContainsKey(tileKey)) {
                    mapInfo[tileKey] = new Dictionary<int, CPointBase>();
                }
                // When the position already has a record, the new record replaces it but inherits
                // its object and prefab names. The scene object already tied to that position
                // stays linked to the data.
                if (mapInfo[tileKey].ContainsKey(posKey)) {
                    string objName = mapInfo[tileKey][posKey].gameObjectName;
                    string objPrefName = mapInfo[tileKey][posKey].gameObjectPrefName;
                    mapInfo[tileKey][posKey] = info;
                    info.gameObjectName = objName;
                    info.gameObjectPrefName = objPrefName;
                } else {
                    mapInfo[tileKey][posKey] = info;
                }
                // The odd-looking `!Loading.IsLoading == true` is simply "not loading". IsNeedShow
                // always returns true, so the show decision depends only on the loading state.
                if(Loading.IsMap && !Loading.IsLoading == true && IsNeedShow(posKey) == true)
                    GetOceanPointByInfo(info, false);
                // The Lua callback is looked up and called once per stored point, whether or not
                // an object was shown. It is skipped only when no Lua handler is registered.
                LuaOnMapPointAddOK mapPointAddOKFunction = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnMapPointAddOK>(LuaMessageID.OnMapPointAddOK);
                if (mapPointAddOKFunction != null){
                    mapPointAddOKFunction(posKey);
                }               
                if (returnFlag == 0) {
                    returnFlag++;
                } else {
                    yield return null;
                    returnFlag = 0;
                }
            }
        }
        // The staged data is consumed at this point, so a later call merges only what has been
        // staged since.
        tmpMapInfo.Clear();
        // Counts down one pending tile load. The counter is not checked here.
        isLoadOceanTile--;
        OnFirstOceanPointsEnd();
        
    }

    /// <summary>
    /// Runs at the end of every UpdateOceanPointsEnd. In area-selection mode it sets a fixed camera
    /// distance and shows the minimap selection view. Otherwise it moves the player's building
    /// container under the city point object, but only while that container still has no parent.
    /// After the first successful move, the container is replaced by a child of the city object, so
    /// later calls skip that branch.
    /// </summary>
    public void OnFirstOceanPointsEnd()
    {
        if (bNeedSelectAreaFlag)
        {
            // The distance is set first so that UpdateCameraView applies it.
            CameraUtils.Instance.CameraCtr.curCameraDis = 13775;
            CameraUtils.Instance.CameraCtr.UpdateCameraView();
            NewMiniMapMgr.Instance.SetMiniMapCloudShow(bNeedSelectAreaFlag);
            NewMiniMapMgr.Instance.SetSelectAreaCtowerShow();
        }
        else if (ContainerMgr.Instance.MyBuilding.transform.parent == null)
        {
            // City objects are found by the name "City_" plus the role's position key. In the
            // offline tutorial, the fake city coordinate is used instead.
            GameObject cityObj = GameUtils.FindResRootObject(resourcePointRoot.transform, "City_" + RoleMgr.CurrentRole.pos);
            if (TutorialMgr.getInstance().IsTutorialOffLine() == true)
            {
                cityObj = GameUtils.FindResRootObject(resourcePointRoot.transform, "City_" + TutorialConfig.fakeMyCityCoord);
            }
            if (cityObj != null)
            {
                GameObject buildingPoint = cityObj.transform.FindChild("CityBuildings").gameObject;
                if (buildingPoint != null)
                {
                    // The children are copied into a list first, because reparenting a child while
                    // iterating the transform changes the collection being walked.
                    List<Transform> all_child = new List<Transform>();
                    foreach (Transform trans in ContainerMgr.Instance.MyBuilding.transform)
                    {
                        all_child.Add(trans);
                    }
                    foreach (Transform trans in all_child)
                    {
                        trans.parent = buildingPoint.transform;
                        // Each building's scale is reset to one after reparenting, so it is not
                        // affected by the new parent's scale.
                        trans.localScale = Vector3.one;
                    }
                    // The new holder takes the container's world position before it replaces the
                    // container reference. This keeps the buildings where they were placed.
                    buildingPoint.transform.position = ContainerMgr.Instance.MyBuilding.transform.position;
                    ContainerMgr.Instance.MyBuilding = buildingPoint;
                    //修正位置
                    ForDemoFakeBase fdfb = cityObj.GetComponent<ForDemoFakeBase>();
                    // The buildings are laid out again from the city's point component, once they
                    // sit under the city object.
                    CityBuildingMgr.getInstance().FixCityBuildingsPos(fdfb);
                    buildingPoint.GetComponent<TileObjectControl>().CollectChild();
                    cityObj.GetComponent<LodCity>().isNeedUpdateOnce = true;
                    // Lua is told that the city has loaded only after the buildings are attached
                    // and laid out. LoadMyMapCityEnd follows.
                    LuaMessageMgr.SendMessage("MapCityLoadEnd", string.Empty);
                    LoadMyMapCityEnd();
                }
            }
            else
            {
                // This message is sent when no city object with the expected name exists yet.
                LuaMessageMgr.SendMessage("S000001", string.Empty);
            }
            
        }
    }

    /// <summary>
    /// Always returns true, so every position passes the show checks in this class.
    /// </summary>
    public bool IsNeedShow(int poskey)
    {
        return true;
    }
    /// <summary>
    /// Calls GetOceanPointByInfo for every stored record while the map scene is active and not
    /// loading. Nothing is built during loading.
    /// </summary>
    public void UpdateOceanPoinShow()
    {
        Dictionary<int, Dictionary<int, CPointBase>>.Enumerator iter = mapInfo.GetEnumerator();
        while (iter.MoveNext())
        {
            int tileKey = iter.Current.Key;
            Dictionary<int, CPointBase> infos = iter.Current.Value;
            Dictionary<int, CPointBase>.Enumerator infoIter = infos.GetEnumerator();
            while (infoIter.MoveNext())
            {
                int posKey = infoIter.Current.Key;
                CPointBase info = infoIter.Current.Value;
                if (Loading.IsMap && !Loading.IsLoading == true && IsNeedShow(posKey))
                    GetOceanPointByInfo(info, false);
            }
        }
    }    

    /// <summary>
    /// Applies a battle start or end to one point and its object. The point is looked up by
    /// viewTileKey and pos in mapInfo. Nothing happens if either key is unknown or if the battle ID
    /// has not changed.
    /// </summary>
    public void OnBattleNotify(string n, long battleID, int pos, int viewTileKey)
    {
        if (n == "end")
        {
            // An "end" notice always resets the battle ID to 0, whatever ID was passed in.
            battleID = 0;
        }
        Dictionary<int, CPointBase> info = null;
        if (mapInfo.TryGetValue(viewTileKey, out info))
        {
            CPointBase p = null;
            if (info.TryGetValue(pos, out p))
            {
                // The record is updated before any object is touched. A point without an object
                // still carries the new battle ID.
                if (p.battleID != battleID)
                {
                    p.battleID = battleID;
                    string objName = p.gameObjectName;
                    if (objName != string.Empty)
                    {
                        GameObject obj = FindPointObject(objName);
                        if (obj != null)
                        {
                            ForDemoFakeBase fdfb = obj.GetComponent<ForDemoFakeBase>();
                            Base baseObj = null;
                            if (fdfb != null)
                            {
                                // The Base component is read from a child named "Base" under the
                                // point object.
                                baseObj = obj.transform.Find("Base").GetComponent<Base>();

                                // Only a change between no battle and some battle starts or stops
                                // the fighting display. Going from 0 to 42 starts fighting; going
                                // from 42 to 0 stops it.
                                if (fdfb.battleID == 0 && battleID != 0)
                                {
                                    fdfb.battleID = battleID;
                                    baseObj.StartFighting();
                                }
                                else if (fdfb.battleID != 0 && battleID == 0)
                                {
                                    fdfb.battleID = battleID;
                                    baseObj.StopFighting();
                                    ForDemoFakeHeadQuaters fdfhq = obj.GetComponent<ForDemoFakeHeadQuaters>();
                                    //主基地不修改state
                                    if (fdfhq == null)
                                    {
                                        // After a battle, a non-headquarters base is put back to
                                        // state 0. A headquarters keeps its state.
                                        baseObj.setState(0);
                                    }
                                }
                                else
                                {
                                    // Moving from one running battle to another only updates the
                                    // stored ID. Fighting continues without a restart.
                                    fdfb.battleID = battleID;
                                }
                            }

                            ForDemoFakeBTower fdfbt = obj.GetComponent<ForDemoFakeBTower>();
                            if (fdfbt != null)
                            {
                                // A tower's collider stays on while checkPoint is 3 or more, or
                                // while it is in a battle. For example, with checkPoint 2, ending
                                // the battle turns the collider off.
                                if (fdfbt.checkPoint >= 3)
                                {
                                    fdfbt.SetColliderEnable(true);
                                }
                                else if (battleID != 0)
                                {
                                    fdfbt.SetColliderEnable(true);
                                }
                                else
                                {
                                    fdfbt.SetColliderEnable(false);
                                }
                            }

                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Adds the point held in the shared mapDataInfo record. A pooled clone is taken, so the record
    /// stored in mapInfo is not the staging object. The clone replaces any record at that position
    /// and, when the map is shown, gets its object built and given type-specific effects.
    /// </summary>
    public void OnOceanPointAdded() {
		CPointBase pb = PointPoolMgr.Instance.Clone(getInstance().mapDataInfo);
        if (TutorialMgr.getInstance().IsTutorialOffLine() == true)
        {
			// In the offline tutorial, only the player's own city is accepted; every other added
			// point is ignored.
			if(!getInstance().IsMyCity(pb))
	            return;
            // Only pos is moved to the fake city coordinate. tileKey keeps the value from the
            // clone.
            pb.pos = TutorialConfig.fakeMyCityCoord;
            CPointCity city = pb as CPointCity;
            if (city != null)
            {
                city.islandType = 2001;
                city.slotId = 7;
            }
            // cityInfo is set to null when the clone is not a CPointCity.
            TutorialMgr.getInstance().cityInfo = city;
        }
		string pointType = pb.pointType;
		int tileKey = pb.tileKey;
		int pos = pb.pos;
        Dictionary<int, CPointBase> tileInfo;
        // A tile that is missing or stored as null gets a new dictionary before the record goes
        // in.
        if (!mapInfo.TryGetValue(tileKey, out tileInfo) || tileInfo == null) {
            tileInfo = new Dictionary<int, CPointBase>();
            mapInfo[tileKey] = tileInfo;
        }
		tileInfo[pos] = pb;
        if (Loading.IsMap && !Loading.IsLoading == true && IsNeedShow(pos))
        {
            // obj is used without a null check in the City branch, which assumes
            // GetOceanPointByInfo returned an object for a city record.
            GameObject obj = GetOceanPointByInfo(pb, false);
            // 特殊处理
            if (pointType == "City") {
                ForDemoFakeHeadQuaters fdfhq = obj.GetComponent<ForDemoFakeHeadQuaters>();
                if(hideObjectForBattle == false)
                {
					//检查当前玩家是否在进行"返回基地"的操作，如果是，.则不显示上天的特效
					bool cutScene = true;
					// The teleport-up effect and sounds play unless objects are hidden for battle
					// or Lua reports the back-to-city tutorial step. If no Lua check is
					// registered, they always play.
					LuaFTEIsInQuest func = LuaMessageWrapper.Instance.GetLuaFunction<LuaFTEIsInQuest>(LuaMessageID.FTEIsInQuest);
					if(func != null){
						if(func(InvokeLua.Instance.GetLuaConst("SA_FTEStep.FTEBackCity"))){
							cutScene = false;
						}
					}
					if(cutScene){
						GameObject particle = RunParticle(obj.transform.position, "CityTransUp", Vector3.zero);
						AudioSource sfx_Audio = SoundManager.getInstance().MPlay2DSound("sfx_map_teleport", false);
						SoundManager.getInstance().Play3DFakeSound("sfx_map_teleport_up", particle, false);
					}
                }
                // Only the player's own city has its pet habitat rebuilt. Any other city instead
                // updates the scouted-city state on the camera.
                if (fdfhq.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
                {
                    if (fdfhq.petHabitat != null)
                    {
                        fdfhq.RemovePetHabitat();
                        int hasPet = 0;
                        // Missing attributes leave these values at 0, which reads as no pet, not
                        // all unlocked, and tutorial habitat not closed.
                        pb.TryGet<int>("hasPet", out hasPet);
                        
                        int islandPos = 0;
                        pb.TryGet<int>("islandPos", out islandPos);

                        int allPetUnlock = 0;
                        pb.TryGet<int>("allPetUnlock", out allPetUnlock);

                        bool bAllPetUnlock = allPetUnlock == 1;

                        int habitatFTEClose = 0;
                        pb.TryGet<int>("habitatFTEClose", out habitatFTEClose);
                        bool bHabitatFTEClose = habitatFTEClose > 0;

                        int x, y = 0;
                        // Only y is given a starting value; x is set by DecMapKey. The decoded
                        // coordinates are turned into a map position for the habitat.
                        WorldMapConfig.DecMapKey(pos, out x, out y);
                        Vector2 MapPos = WorldMapConfig.CoordinateToPos(x, y);
                        SetCityPetHabitat(obj, islandPos, fdfhq.islandType, fdfhq.slotId, fdfhq, MapPos);

                        //加碰撞，否则无法触发 
                        if (hasPet != 0 && TutorialMgr.getInstance().IsTutorialOffLine() == false && bHabitatFTEClose == false)
                        {
                            SetCityPetHabitatCol(fdfhq);
                            fdfhq.SetPetHabitatState(false);

                            //加蛋巢
                            if (fdfhq.petHabitat != null)
                            {
                                Transform nestTran = fdfhq.petHabitat.transform.FindChild("egg_nest");
                                if (nestTran)
                                {
                                    // The egg nest is shown while at least one pet is still
                                    // locked, and hidden once all are unlocked.
                                    nestTran.gameObject.SetActive(!bAllPetUnlock);
                                }
                            }
                        }
                        else
                        {
                            SetCityPetHabitatLockCol(obj, islandPos, fdfhq.islandType, fdfhq.slotId, fdfhq, MapPos);
                            fdfhq.SetPetHabitatState(true);
                        }
                    }//if (fdfhq.petHabitat != null)
                }
                else
                {
                    MainCameraController.Instance.UpdateScoutPlayerCity(false);
                }
                // The city range is set up for every city point, whether it is the player's own or
                // another's.
                fdfhq.InitCityRange();
            }
            else if (pointType == "AllianceRes"
                || pointType == "AllianceFortress"
                || pointType == "AllianceDepot"
                || pointType == "AllianceTurret"
                || pointType == "AllianceFlag"
                || pointType == "RelicNPC") {
				// The cover sizes passed here (5, 19, 9, or the Lua NPCDepotM size) are the same
				// values passed to RemoveCoverPos for each type in OnOceanPointDeleted. The sea
				// depth is refreshed after each change.
				TerrainManager.getInstance().AddCoverPos(pb.pos, 5);
                CustomResManager.UpdateSeaDepth();
            } else if (pointType == "RelicCenter") {
				TerrainManager.getInstance().AddCoverPos(pb.pos, 19);
                CustomResManager.UpdateSeaDepth();
            } else if (pointType == "Swirl") {
				TerrainManager.getInstance().AddCoverPos(pb.pos, 9);
                CustomResManager.UpdateSeaDepth();
            } else if (pointType == "NPCDepotM") {
				TerrainManager.getInstance().AddCoverPos(pb.pos, InvokeLua.Instance.GetLuaConst("SA_NPCDepot.NPCDepotMSize"));
                CustomResManager.UpdateSeaDepth();
            }

            
        }
    }

    /// <summary>
    /// Removes one point. Its object is handled by type only if the record has an object name, the
    /// map is shown, and the object is found. The record itself is always returned to the pool and
    /// removed once found, even when no object is touched.
    /// </summary>
    public void OnOceanPointDeleted(string pointType, int viewTileKey, int pos, long battleID) {
        Dictionary<int, CPointBase> info;
        if (mapInfo.TryGetValue(viewTileKey, out info)) {
            // A tile key stored with a null value is logged, and nothing further is done.
            if (info == null) {
                Debug.LogError("OnOceanPointDeleted tileInfo is nil");
                return;
            }
            CPointBase p;
            if (info.TryGetValue(pos, out p)) {
                string objName = p.gameObjectName;
                if (objName != string.Empty && Loading.IsMap && !Loading.IsLoading == true) {
                    GameObject obj = FindPointObject(objName);
                    if (obj != null) {
                        if (pointType == "City") {
							// While objects are hidden for battle, a deleted city plays no effect
							// and its object is left in place. The terrain cover below is still
							// removed.
							if(hideObjectForBattle == false)
							{
                                if (obj.GetComponent<ForDemoFakeBase>() != null)
                                {
                                    GameObject particle = RunParticle(obj.transform.position, "CityTransDown", Vector3.zero);

                                    if (particle != null)
                                    {
                                        SoundManager.getInstance().Play3DFakeSound("sfx_map_teleport_down", particle, false);
                                    }
                                    else
                                    {
                                        Debug.LogError("OnOceanPointDeleted particle is null pointType = " + pointType);
                                    }

                                    ForDemoFakeHeadQuaters fdhq = obj.GetComponent<ForDemoFakeHeadQuaters>();

                                    if (fdhq != null)
                                    {
                                        fdhq.RemovePetHabitat();

                                        // The player's own city object is kept and repositioned
                                        // from the current role data, for example after a
                                        // relocation. Other players' cities are destroyed.
                                        if(fdhq.playerID == RoleMgr.CurrentRole.playerID)
                                        {
                                            fdhq.FixDataByCurRoleInfo();
                                            CityBuildingMgr.getInstance().FixCityBuildingsPos(fdhq);
                                        }
                                        else
                                        {
                                            DestroyPoint(obj, false);
                                            CustomResManager.UpdateSeaDepth();
                                        } 
                                    }
                                    else
                                    {
                                        Debug.LogError("OnOceanPointDeleted fdfhq is null pointType = " + pointType);
                                    }
                                }
                                else
                                {
                                    Debug.LogError("OnOceanPointDeleted obj.GetComponent<ForDemoFakeBase>() is null pointType = " + pointType);
                                }
							}
                            TerrainManager.getInstance().RemoveCoverPos(p.pos, 5);
                            CustomResManager.UpdateSeaDepth();
                        }
                        else if (pointType == "Monster") {
                            // A nonzero battle ID means the monster was removed by a battle, so an
                            // explosion plays at the position. The particle is destroyed after two
                            // seconds.
                            if (battleID != 0)
                            {
                                GameObject particle = RunParticle(pos, "PveBoom", new Vector3(0f, 0.5f, 0f));
                                
                                if (particle != null)
                                {
                                    SoundManager.getInstance().Play3DFakeSound("sfx_map_base_explosion", particle, false);
                                    GameObject.Destroy(particle, 2f);
                                }
                                else
                                {
                                    Debug.LogError("OnOceanPointDeleted particle is null pointType = " + pointType);
                                }
                                
                                
                            }
                            DestroyPoint(obj, false);
                        }
                        else if (pointType == "TreasureMap") {
                            // The treasure point's mesh shows its reward before the point object
                            // is destroyed.
                            GameObject mesh = obj.GetComponent<ForDemoFakeBase>().mesh;
                            if (mesh == null) {
                                Debug.LogError("OnOceanPointDeleted pfb is nil");
                            } else {
                                MapGetReward mgr = mesh.GetComponent<MapGetReward>();
                                if (mgr == null) {
                                    Debug.LogError("OnOceanPointDeleted mgr is nil");
                                } else {
                                    mgr.ShowGetReward();
                                }
                            }
                            DestroyPoint(obj, false);
                        } else if (pointType == "AllianceBoss") {
                            // The boss object is not destroyed here. The die animation's callback,
                            // AnimCallBack, destroys it once the animation reports Die, which is
                            // after the record below has already gone back to the pool.
                            AllianceBossPoint abp = obj.GetComponent<AllianceBossPoint>();
                            GameObject mesh = abp.mesh;
                            abp.battleID = 0;
                            // The mesh is activated first so the death animation or state can be
                            // seen.
                            if (!mesh.activeSelf) {
                                mesh.SetActive(true);
                            }
                            OctopusBase ob = mesh.GetComponent<OctopusBase>();
                            ob.PlayAnim(EOctopusAnim.Die, new OctopusBase.AnimCallBack(AnimCallBack)); 
                        } else if (pointType == "AllianceRes" 
                            || pointType == "AllianceFortress"
                            || pointType == "AllianceDepot"
                            || pointType == "AllianceTurret"
                            || pointType == "AllianceFlag"
                            || pointType == "RelicNPC") {
                            DestroyPoint(obj, false);
                            TerrainManager.getInstance().RemoveCoverPos(p.pos, 5);
                            CustomResManager.UpdateSeaDepth();
                        } else if (pointType == "Swirl") {
                            DestroyPoint(obj, false);
                            TerrainManager.getInstance().RemoveCoverPos(p.pos, 9);
                            CustomResManager.UpdateSeaDepth();
                        } else if (pointType == "RelicCenter") {
                            DestroyPoint(obj, false);
                            TerrainManager.getInstance().RemoveCoverPos(p.pos, 19);
                            CustomResManager.UpdateSeaDepth();
                        } else if (pointType == "NPCDepotM") {
                            DestroyPoint(obj, false);
                            TerrainManager.getInstance().RemoveCoverPos(p.pos, InvokeLua.Instance.GetLuaConst("SA_NPCDepot.NPCDepotMSize"));
                            CustomResManager.UpdateSeaDepth();
                        } else if (pointType == "NPCDepotB") {
                            NPCDepotBPoint npcdBp = obj.GetComponent<NPCDepotBPoint>();
                            GameObject mesh = npcdBp.mesh;
                            npcdBp.battleID = 0;
                            if (!mesh.activeSelf) {
                                mesh.SetActive(true);
                            }
                            // Depot and resource-monster points are put into the Death state and
                            // are not destroyed in this method.
                            npcdBp.SetState(ENPCDepotBState.Death);
                        }else if (pointType == "ResourceMonster") {
                            ResourceMonsterPoint rmp = obj.GetComponent<ResourceMonsterPoint>();
                            GameObject mesh = rmp.mesh;
                            rmp.battleID = 0;
                            if (!mesh.activeSelf) {
                                mesh.SetActive(true);
                            }
                            rmp.SetState(ENPCDepotBState.Death);
                        } else if (pointType == "AllianceCSAirDrop") {
                            AllianceCSAirDropPoint acsadp = obj.GetComponent<AllianceCSAirDropPoint>();
                            GameObject mesh = acsadp.mesh;
                            if (!mesh.activeSelf) {
                                mesh.SetActive(true);
                            }
                            acsadp.SetState(InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarAirDropPosState.Sinking"));
                        } else if (pointType == "WorldBoss") {
                            // These event types use their own static DestroyPoint, which receives
                            // both the record and the object.
                            PointWorldBoss.DestroyPoint(p, obj);
                        }else if (pointType == "PumpkinMonster") {
                            PointPumpkinMonster.DestroyPoint(p, obj);
                        }else if (pointType == "PumpkinClown") {
                            PointPumpkinClown.DestroyPoint(p, obj);
                        }else if (pointType == "ThanksGivingMonster") {
                            PointThanksGivingMonster.DestroyPoint(p, obj);
                        }else if (pointType == "BossDare") {
                            PointBossDare.DestroyPoint(p, obj);
                        } else {
                            // Any other type simply has its object destroyed.
                            DestroyPoint(obj, false);
                        }
                    }// end if (obj != null)
                }// end if (objName != string.Empty)
                // The record is despawned after its object is handled, so the branches above can
                // still read p.pos.
                PointPoolMgr.Instance.Despawn(info[pos]);
                info.Remove(pos);
            }
        }
    }

    /// <summary>
    /// Runs when an NPC depot animation reports a state. Only Dead destroys the point object, found
    /// three parents above the sender, so the sender must sit at least three levels below the point
    /// root.
    /// </summary>
    public void NPCDepotBAnimCallBack(NPCDepotBBase sender, ENPCDepotBAnim sta) {
        if (sta == ENPCDepotBAnim.Dead) {
            Transform trans = sender.transform.parent.parent.parent;
            GameObject obj = trans.gameObject;
            DestroyPoint(obj, false);
        }
    }

    /// <summary>
    /// Same as the depot callback for the octopus boss: on Die, the object three parents above the
    /// sender is destroyed.
    /// </summary>
    public void AnimCallBack(OctopusBase sender, EOctopusAnim sta) {
        if (sta == EOctopusAnim.Die) {
            Transform trans = sender.transform.parent.parent.parent;
            GameObject obj = trans.gameObject;
            DestroyPoint(obj, false);
        }
    }

    /// <summary>
    /// Applies a change to a point that already has a record. A pooled clone of mapDataInfo
    /// replaces the record and inherits its object names. Changes for positions not held in mapInfo
    /// are dropped. When the map is shown, the object is refreshed by type.
    /// </summary>
    public void OnOceanPointChanged() {
        CPointBase pb = PointPoolMgr.Instance.Clone(mapDataInfo);
        string pointType = pb.pointType;
        int tileKey = pb.tileKey;
        int pos = pb.pos;
        
        //make player rebprn 
        if (pos == RoleMgr.CurrentRole.pos && TutorialMgr.getInstance().IsTutorialOffLine() == true)
        {
            // In the offline tutorial, a change to the role's real position is redirected to the
            // fake city coordinate, matching where OnOceanPointAdded stored it.
            pos = TutorialConfig.fakeMyCityCoord;
            pb.pos = pos;
        }
        
        Dictionary<int, CPointBase> tileInfo;
        CPointBase info;
        if (mapInfo.TryGetValue(tileKey, out tileInfo) && tileInfo.TryGetValue(pos, out info)) {
            pb.gameObjectName = info.gameObjectName;
            pb.gameObjectPrefName = info.gameObjectPrefName;
            // The old record is kept as org so the NPC branch can compare its prefab with the new
            // one.
            CPointBase org = info;
            info = pb;
            tileInfo[pos] = info;
            if (Loading.IsMap && !Loading.IsLoading == true && IsNeedShow(pos))
            {
                if (pointType == "City")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointCity.UpdatePoint(info, obj);
                }
                else if (pointType == "Res")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    // The resource point's strategy side defaults to 0 when the attribute is
                    // missing. Owner and side are set before the flag display reads them.
                    ForDemoFakeResources fdfr = obj.GetComponent<ForDemoFakeResources>();
                    int strategySide = 0;
                    info.TryGet<int>("strategySide", out strategySide);
                    fdfr.strategySide = strategySide;
                    fdfr.owner = info.owner;
                    fdfr.ShowMapFlagByOnwer();
                }
                else if (pointType == "Fort")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    UpdateFort(info, obj);
                }
                else if (pointType == "Monster")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    ForDemoFakeBase fdfm = obj.GetComponent<ForDemoFakeBase>();
                    fdfm.owner = info.owner;
                }
                else if (pointType == "AllianceBoss")
                {
					GameObject obj = GetOceanPointByInfo(info, false);
					AllianceBossPoint abp = obj.GetComponent<AllianceBossPoint>();
                }
                else if (pointType == "NPC")
                {
                    string prefab;
                    info.TryGet<string>("prefab", out prefab);

                    string prefabOrg;
                    org.TryGet<string>("prefab", out prefabOrg);

                    // A changed NPC prefab means the existing object cannot be reused, so it is
                    // destroyed and a new one is built. Otherwise the object is refreshed with the
                    // flag set to true.
                    if (prefab != prefabOrg)
                    {
                        GameObject obj = FindPointObject(info.gameObjectName);
                        DestroyPoint(obj, false);
                        obj = GetOceanPointByInfo(info, false);
                    }
                    else
                    {
                        GetOceanPointByInfo(info, true);
                    }
                }
                else if (pointType == "MTower")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointMTower.UpdatePoint(info, obj);
                }
                else if (pointType == "BTower")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointBTower.UpdatePoint(info, obj);
                }
                else if (pointType == "AllianceFortress")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointAllianceFortress.UpdatePoint(info, obj);
                }
                else if (pointType == "AllianceFlag")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointAllianceFlag.UpdatePoint(info, obj);
                }
                else if (pointType == "AllianceDepot")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointAllianceDepot.UpdatePoint(info, obj);
                }
                else if (pointType == "AllianceDock")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointAllianceDock.UpdatePoint(info, obj);
                }
                else if (pointType == "AllianceRes")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointAllianceRes.UpdatePoint(info, obj);
                }
                else if (pointType == "AllianceTurret")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    AllianceTurretPoint atp = obj.GetComponent<AllianceTurretPoint>();
                    atp.owner = info.owner;
                    atp.tilePos = info.pos;
                    // The turret's tile counts as valid only when its owner is Mine or Friendly,
                    // according to the Lua owner constants.
                    atp.SetTileValid(atp.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine")
                        || atp.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly"));
					// The turret is added to m_allTurret only if it is not already there, so
					// repeated changes do not add it twice.
					if(!m_allTurret.Contains(atp))m_allTurret.Add(atp);
                    PointAllianceTurret.UpdatePoint(info, obj);
                }
                else if (pointType == "EmptyCity")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointEmptyCity.UpdatePoint(info, obj);
                }
                else if (pointType == "RelicCenter")
                {
					GameObject obj = GetOceanPointByInfo(info, false);
                    PointRelicCenter.UpdatePoint(info, obj);
                }
                else if (pointType == "RelicNPC")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointRelicNPC.UpdatePoint(info, obj);
                }
                else if (pointType == "NPCDepotB")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    NPCDepotBPoint npcdBp = obj.GetComponent<NPCDepotBPoint>();
                    npcdBp.battleID = info.battleID;
                    npcdBp.SetState();
                }
                else if (pointType == "Invader") {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    InvaderPoint ip = obj.GetComponent<InvaderPoint>();
                    ip.battleID = info.battleID;
                }
                else if (pointType == "WorldBoss")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    WorldBossPoint bp = obj.GetComponent<WorldBossPoint>();
                    bp.battleID = info.battleID;
                }else if (pointType == "PumpkinMonster")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PumpkinMonsterPoint bp = obj.GetComponent<PumpkinMonsterPoint>();
                    bp.battleID = info.battleID;
                }else if (pointType == "PumpkinClown")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PumpkinClownPoint bp = obj.GetComponent<PumpkinClownPoint>();
                    bp.battleID = info.battleID;
                }else if (pointType == "ThanksGivingMonster")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    ThanksGivingMonsterPoint bp = obj.GetComponent<ThanksGivingMonsterPoint>();
                    bp.battleID = info.battleID;
                }else if (pointType == "BossDare")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    BossDarePoint bp = obj.GetComponent<BossDarePoint>();
                    bp.battleID = info.battleID;
                }else if (pointType == "ResourceMonster")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    ResourceMonsterPoint fdfm = obj.GetComponent<ResourceMonsterPoint>();
                    // The record is cast to CPointResourceMonster and its fields are applied only
                    // when the object has a ResourceMonsterPoint component. SetState runs last,
                    // after the level, rotation, battle ID, data and HP are set.
                    CPointResourceMonster cpnt = info as CPointResourceMonster;
                    if (fdfm != null)
                    {
                        fdfm.SetLevelNumber(cpnt.level,"Resource_Lv_Point");
                        fdfm.SetRotateY(cpnt.rotateY);
                        fdfm.battleID = cpnt.battleID;
                        fdfm.SetPointData(cpnt);
                        fdfm.InitMapHPInfo();
                        fdfm.SetState();
                    }
                }
                else if (pointType == "NPCDepotM")
                {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointNPCDepotM.UpdatePoint(info, obj);
                }
                else if (pointType == "AllianceCSWar") {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    AllianceCSWarPoint acswp = obj.GetComponent<AllianceCSWarPoint>();
                    acswp.battleID = info.battleID;
                } else if (pointType == "AllianceCSAirDrop") {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    AllianceCSAirDropPoint acsadp = obj.GetComponent<AllianceCSAirDropPoint>();
                    acsadp.battleID = info.battleID;
                } else if (pointType == "AllianceEliteBoss") {
                    GameObject obj = GetOceanPointByInfo(info, false);
                    PointAllianceEliteBoss.UpdatePoint(info, obj);
                }
            } // end if (Loading.IsMap && !Loading.IsLoading == true && IsNeedShow(pos))
        }
    }

    /// <summary>
    /// Hands a fort's record on to its object, as it is added or changed.
    /// </summary>
    void UpdateFort(CPointBase info, GameObject obj) {
        // info must be a CPointFort and obj must carry a FortPoint. All fields are copied before
        // OnFortChanged, so it sees the new values.
        CPointFort cpfOrg = info as CPointFort;
        FortPoint fp = obj.GetComponent<FortPoint>();
        fp.strategySide = cpfOrg.strategySide;
        fp.fortState = cpfOrg.fortState;
        fp.owner = cpfOrg.owner;
        fp.name = cpfOrg.name;
        fp.scoutState = cpfOrg.scoutState;
        fp.needBurnState = cpfOrg.needBurnState;
        fp.OnFortChanged();
    }

	/// <summary>
	/// Returns the same prefab name for every ship ID.
	/// </summary>
	public string GetMainShipPrefab(int mainShipID){
		return "FVMotherShip4";
	}

}
