/*
 * Builds, places and removes the pooled building objects of one city on the world map, and handles
 * taps that raycast into city objects. AddNPCBuilding, AddTowerBuilding and OnBuildingChanged each
 * first call CleanAllBuilding to despawn the previous set. They then call AddBuilding for each
 * entry, which spawns a prefab, sizes it, positions it through SetBuildingPos and records it in
 * m_buildingList. While isInLodView is false only the headquarters entry is built, and the input
 * is kept in m_cacheCity or the info lists so EnterView can rebuild the full set later. The static
 * CheckCollidebox and ScoutBuilding cast rays from the input release position and report hits to
 * Lua by message name, while AddBirdByFourPlace and DeleteBird act only when
 * m_headquater.GetType() returns 4.
 */
using UnityEngine;
using System.Collections.Generic;

public class MapCityBuilding : MonoBehaviour {	
    /// <summary>
    /// Sentinel values kept in cityPlayerID. AddBuilding compares its playerID with these to pick
    /// the prefab suffix and the tower base, and treats only positive IDs as a real player's city.
    /// </summary>
    public const long k_CityNPC = -2; // NPC城市
    public const long k_CityTower = -1; //弓箭塔
    public const long k_CityNone = 0; //初始值、空城
	
    /// <summary>
    /// Created in Awake; keyed by int id.
    /// </summary>
    public Dictionary<int, object> m_buildingInfo; //<id, SCityBuilding>
    /// <summary>
    /// Every GameObject returned by AddBuilding, in creation order. CleanAllBuilding despawns them
    /// back to the pool, and GetBuildingByMainID and GetAllBuildingCenter read this list.
    /// </summary>
    public List<GameObject> m_buildingList;
    /// <summary>
    /// Appended to "Building" + main id to form the pool prefab name. NPC headquarters and tower
    /// cities use these two suffixes, and every other building uses "_new".
    /// </summary>
    public static string s_npc_building_postfix = "_black_new";
    public static string s_tower_building_postfix = "_tower";

    /// <summary>
    /// Only created in Awake when the headquarters type is 4, so it stays null otherwise;
    /// AddBirdByFourPlace and DeleteBird check the same type before touching it.
    /// </summary>
    List<GameObject> m_allBirds = null;
    /// <summary>
    /// Keeps AddBirdByFourPlace from spawning a second flock; DeleteBird resets it.
    /// </summary>
    bool hasCreateBirds = false;

    /// <summary>
    /// Reads m_headquater, so that reference must be non-null by the time Awake runs.
    /// </summary>
    void Awake() {
        m_buildingList = new List<GameObject> ();
        m_buildingInfo = new Dictionary<int, object> ();
        if (m_headquater.GetType() == 4) {
            m_allBirds = new List<GameObject>();
        }
    }

    #region init data
    /// <summary>
    /// Parent of every spawned building. After each batch, its TileObjectControl collects children
    /// and resets scale.
    /// </summary>
    public GameObject m_cityBuildings;
    /// <summary>
    /// Set by every loader to minus half of 40 tile sides on X and Z, and added to positions of
    /// valid tiles in GetBuildingPosTransByDir.
    /// </summary>
    public Vector3 m_cityBuildingOffSet;
    /// <summary>
    /// Set to false on both spawn and despawn.
    /// </summary>
    public bool isCached=false;
    /// <summary>
    /// 建筑坐标的起点 
    /// </summary>
    public ForDemoFakeBase m_headquater;
    /// <summary>
    /// 建筑布局的方向 0 1 2 3 分别表示上 右 下 左， 其中0为默认情况
    /// </summary>
    public int m_baseDir;
    /// <summary>
    /// Last building component set up by AddBuilding; cleared in OnDespawn.
    /// </summary>
    public CityTileComponent m_head;
    /// <summary>
    /// Added to the Y of positions computed for valid tiles.
    /// </summary>
    public float m_baseHeight;
    public int m_islandType;
    public int m_slotID;
    /// <summary>
    /// Player ID or sentinel of the loaded set; 0 after CleanAllBuilding. OnBuildingChanged
    /// compares it with the incoming city to decide whether to reload.
    /// </summary>
    public long cityPlayerID;
    /// <summary>
    /// Compared with the incoming level: a stored level at least as high lets OnBuildingChanged
    /// skip a reload.
    /// </summary>
    public ECityDetailLevel detailLevel;
    /// <summary>
    /// Only EnterView sets this to true here. While it is false, every loader builds just the
    /// headquarters.
    /// </summary>
    public bool isInLodView {
        get;
        set;
    }
    /// <summary>
    /// Time.unscaledTime of the last NPC or tower load. CleanAllBuilding resets it to
    /// float.MinValue, which makes the elapsed time in OnBuildingChanged huge.
    /// </summary>
    public float loadDataTime=float.MinValue;
    #endregion

    #region 增加物件
    /// <summary>
    /// 添加单个建筑
    /// </summary>
    /// <param name="id"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    private GameObject AddBuilding(int id, int tileX, int tileY, long playerID, int cityPos = -1, int viewTileKey = -1)
    {
        // The id arrives as a main id; it is kept here before being turned into an asset id below.
        int main_id = id;
        // Supply points produce no object. The caller gets null and nothing is added to
        // m_buildingList.
        if (main_id == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.SupportPoint")) { //补给点
            return null;
        }
        // Asset id = main id × BUILDING_ID_RADIX, with the level part zero; e.g. main id 12 with a
        // radix of 100 gives 1200.
        id *= CityTileConfig.BUILDING_ID_RADIX;
        GameObject objPrefab = null;
        
        // The NPC suffix applies only to the headquarters of an NPC city. Any building of a tower
        // city uses the tower suffix.
        if (playerID == k_CityNPC && main_id==InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Headquarters")) { //NPC主城
            objPrefab = PoolManager.Spawn("Building" + main_id.ToString() + s_npc_building_postfix);
        } else if (playerID == k_CityTower) {//箭塔
            objPrefab = PoolManager.Spawn("Building" + main_id.ToString() + s_tower_building_postfix);
        } else {
            objPrefab = PoolManager.Spawn("Building" + main_id.ToString() + "_new");
        }

        bool isMissingBuilding = false;
        // Falls back to the generic placeholder when the pool returns nothing or the manager has
        // no info for the main id. Sizes are therefore read only for ids present in
        // m_buildingInfo.
        if (objPrefab == null || !CityBuildingMgr.getInstance().m_buildingInfo.ContainsKey(main_id)) {
            isMissingBuilding = true;
            objPrefab = PoolManager.Spawn("BuildingUnknow");
        }

        if (objPrefab != null) {
            // Held false while this building is set up and set back to true just before returning.
            // The error path at the end does not touch it.
            CityBuildingMgr.getInstance().m_is_creating_my_city = false;
            //处理建筑缩放
            objPrefab.transform.GetChild(0).localScale = Vector3.one*0.25f*CityTileConfig.BuildingScale;
            CityTileComponent objCityTileComp = objPrefab.GetComponent<CityTileComponent>();
            this.m_head = objCityTileComp;
            objCityTileComp.m_isInit = true;

            // Footprint in tiles: 3×3 by default, 4×4 for the placeholder, otherwise columns 1 and
            // 2 of the manager's building info. These feed the half-footprint offsets in
            // GetBuildingPosTransByDir.
            int width = 3;
            int height = 3;
            if (isMissingBuilding) {
                width = 4;
                height = 4;
                objCityTileComp.m_buildingRes = objCityTileComp.m_buildingParent.transform.FindChild("BuildingUnknow").gameObject;
            } else {
                width = CityBuildingMgr.getInstance().GetBuildingInfoValue(main_id, 1);
                height = CityBuildingMgr.getInstance().GetBuildingInfoValue(main_id, 2);
                objCityTileComp.m_buildingRes = objCityTileComp.m_buildingParent.transform.FindChild("Building" + main_id + "_res").gameObject;
            }

           
            // A base is created only when the component has none yet and the asset id calls for
            // one. Its prefab is chosen by width and by whether this is a tower city, and it is
            // raised by BuildingBaseHeight under the building root.
            if (objCityTileComp.m_buildingBase == null && CityTileComponent.HasbuildingBase(id))
            {
                string buildingBaseName = CityBuildingMgr.GetBuildingBasePathName(width, playerID == k_CityTower);
                GameObject cityBuildingBasePrefab = TerrainManager.getInstance().GetCityRelatedPrefabByName(buildingBaseName);
                GameObject buildingBaseGo = Instantiate(cityBuildingBasePrefab) as GameObject;
                objCityTileComp.m_buildingBase = buildingBaseGo;
                objCityTileComp.m_buildingBase.transform.parent = objPrefab.transform;
                objCityTileComp.m_buildingBase.transform.localPosition = new Vector3(0, CityTileConfig.BuildingBaseHeight, 0);
            }

			// Tile data must be stored before SetBuildingPos. The position math reads tile_width
			// and tile_height, and the special-position path reads m_assetID.
			objCityTileComp.m_assetID = id;
			objCityTileComp.m_tileX = tileX;
			objCityTileComp.m_tileY = tileY;
			objCityTileComp.tile_width = width;
			objCityTileComp.tile_height = height;
			SetBuildingPos(objCityTileComp, objCityTileComp.m_tileX, objCityTileComp.m_tileY);

			// Unity's parent setter keeps the world position, so the building stays where
			// SetBuildingPos put it.
			objPrefab.transform.parent = m_cityBuildings.transform;
            // Flags the LOD control on this object's parent for one update, if that component
            // exists.
            LodControlBase lodControl = this.transform.parent.GetComponent<LodControlBase>();
            if (lodControl!=null) {
                lodControl.isNeedUpdateOnce = true;
            }

			// Runs after reparenting because it scales the local Y under m_cityBuildings.
			ResetPosY(objCityTileComp);

            m_buildingList.Add(objPrefab);

            // For a real player's headquarters, the level of the map point object, found through
            // viewTileKey and cityPos, is added to the asset id; e.g. main id 12, radix 100, level
            // 7 gives 1207. If any lookup fails, the level part stays zero.
            if (playerID > 0 && main_id == InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Headquarters")) {
                //我的主基地
                WorldMapMgr wmm = WorldMapMgr.getInstance ();
                if (wmm.mapInfo.ContainsKey (viewTileKey)) {
                    Dictionary<int, CPointBase> cityInfo = wmm.mapInfo [viewTileKey];
                    if (cityInfo.ContainsKey (cityPos)) {
                        CPointBase cityBaseInfo = cityInfo [cityPos];
                        string gameObjectName = cityBaseInfo.gameObjectName;
                        if (gameObjectName != string.Empty) {
                            GameObject cityObject = wmm.FindPointObject (gameObjectName);
                            if(cityObject!=null) {
                                ForDemoFakeHeadQuaters m_forDemoFakeHeadQuaters = cityObject.GetComponent<ForDemoFakeHeadQuaters>();
                                if(m_forDemoFakeHeadQuaters!=null) {
                                    objCityTileComp.m_assetID = main_id*CityTileConfig.BUILDING_ID_RADIX + m_forDemoFakeHeadQuaters.cityLevel;
                                }
                            }
                        }
                    }
                }              
            }
            objCityTileComp.SetUVAnim();
            objCityTileComp.SetIsScoutBuilding(true);

            CityBuildingMgr.getInstance().m_is_creating_my_city = true;
            return objPrefab;
        }
        // Reached only when even the placeholder spawn returns null.
        Debug.LogError("objPrefab is null");
        return null;
    }

    /// <summary>
    /// 设置房子的位置 根据初始化的布局方向，对位置也进行相应处理
    /// </summary>
    /// <param name="building"></param>
    /// <param name="tileX"></param>
    /// <param name="tileY"></param>
    public void SetBuildingPos(CityTileComponent building, int tileX, int tileY) {
        // Tiles that the manager accepts use the direction-aware grid formula, with this object's
        // world position as origin. Other tiles go to SetSpecialBuildingPosXY, which handles a
        // negative X, a negative Y, or both.
        CityBuildingMgr cityObj = CityBuildingMgr.getInstance();
        if (cityObj.CheckTileValid(tileX, tileY)) {
            building.cachedTrans.position = GetBuildingPosTransByDir(transform.position, tileX, tileY, building);
            // Obstacles also turn 90° per base direction; e.g. direction 3 gives a Y rotation of
            // 270°.
            if (building.IsBuildingObstacle()) {
                building.cachedTrans.rotation = Quaternion.Euler(new Vector3(0, m_baseDir * 90, 0));
            }
        } else {
            SetSpecialBuildingPosXY(building, tileX, tileY);
        }
    }

    /// <summary>
    /// 设置城堡、斯芬克、船坞类建筑的初始位置
    /// </summary>
    /// <param name="building"></param>
    /// <param name="tileX"></param>
    /// <param name="tileY"></param>
    public void SetSpecialBuildingPosXY(CityTileComponent building ,int tileX ,int tileY) {
        CityBuildingMgr cityObj = CityBuildingMgr.getInstance();
        int building_id = building.m_assetID / CityTileConfig.BUILDING_ID_RADIX;
        Vector3 offsetPos = Vector3.zero;
        Vector3 nearTilePos = Vector3.zero;
        // Reference tile near the grid centre: column floor(perRow/2 - 0.5), row floor(perLine/2 -
        // 0.5). E.g. 40 per row and per line gives index 19 + 19 × 40 = 779.
        GameObject beginTile = cityObj.m_allTile[Mathf.FloorToInt((float)CityTileConfig.CityTileAmountPerRow / 2 - 0.5f) + Mathf.FloorToInt((float)CityTileConfig.CityTileAmountPerLine / 2 - 0.5f) * CityTileConfig.CityTileAmountPerRow];
        Vector3 bTile_pos = beginTile.transform.position;
        // Offset from that tile to this city's origin. It is added to tile local positions to
        // express them in this city's frame.
        Vector3 detal_pos = this.transform.position - bTile_pos;

        // Negative X with positive Y: mirror X to -tileX, take the tile at column 0 of the same
        // row as the edge, and reflect across it. tilePos - 2·(tilePos - edge) equals 2·edge -
        // tilePos; e.g. an edge X of 1.0 and a mirrored X of 1.3 give 0.7.
        if (tileX < 0 && tileY > 0) {
            int previous_y_index = GetTileIndexTransByDir(-tileX, tileY, true);
            GameObject previous_y_tile = cityObj.m_allTile[previous_y_index];

            Vector3 tilePos = GetBuildingPosTransByDir(previous_y_tile.transform.localPosition + detal_pos, building, true);

            int first_tile_index = GetTileIndexTransByDir(0, tileY, true);
            GameObject first_heigh_tile = cityObj.m_allTile[first_tile_index]; //第一行最近的tile
            Vector3 firstTilePos = first_heigh_tile.transform.localPosition;

            firstTilePos = GetBuildingPosTransByDir(firstTilePos + detal_pos, building, true);
            Vector3 dir = (tilePos - firstTilePos);
            offsetPos = tilePos - (2f) * dir;
            // The height is taken from the edge tile rather than from the mirrored one.
            offsetPos.y = firstTilePos.y;
            building.cachedTrans.position = offsetPos;
        } else if (tileX > 0 && tileY < 0) {
            int previous_x_index = GetTileIndexTransByDir(tileX, -tileY, true);
            GameObject previous_x_tile = cityObj.m_allTile[previous_x_index];

            Vector3 tilePos = GetBuildingPosTransByDir(previous_x_tile.transform.localPosition + detal_pos, building, true);

            int first_tile_index = GetTileIndexTransByDir(tileX, 0, true);
            GameObject firstTile = cityObj.m_allTile[first_tile_index]; //第一行最近的tile
            Vector3 firstTilePos = firstTile.transform.localPosition;
            firstTilePos = GetBuildingPosTransByDir(firstTilePos + detal_pos, building, true);

            Vector3 dir = (tilePos - firstTilePos);
            offsetPos = tilePos - (2f) * dir;
            offsetPos.y = firstTilePos.y;
            building.cachedTrans.position = offsetPos;
        } else if (tileX < 0 && tileY < 0) {
            int height_tile_index = GetTileIndexTransByDir(-tileX, -tileY, true);
            GameObject heigh_tile = cityObj.m_allTile[height_tile_index];

            Vector3 tilePos = GetBuildingPosTransByDir(heigh_tile.transform.localPosition + detal_pos, building, true);

            int first_tile_index = GetTileIndexTransByDir(0, 0, true);
            GameObject first_heigh_tile = cityObj.m_allTile[first_tile_index]; //第一行最近的tile
            Vector3 firstTilePos = first_heigh_tile.transform.localPosition;
            firstTilePos = GetBuildingPosTransByDir(firstTilePos + detal_pos, building, true);

            Vector3 dir = (tilePos - firstTilePos);
            offsetPos = tilePos - (2) * dir;
            offsetPos.y = firstTilePos.y;
            building.cachedTrans.position = offsetPos;
        }
        

        //处理建筑偏移
        building.cachedTrans.position += new Vector3(0.04f,0,-0.07f);
    }

    /// <summary>
    /// 根据客户端转换方向，重置tile坐标
    /// </summary>
    /// <param name="tileX"></param>
    /// <param name="tileY"></param>
    /// <param name="needTrans"></param>
    /// <returns></returns>
    public int GetTileIndexTransByDir(int tileX, int tileY, bool needTrans) {
        // Rotates coordinates for m_baseDir and returns the row-major index rt ×
        // CityTileAmountPerRow + ct into m_allTile. E.g. direction 1 with (5,10) gives ct 10 and
        // rt 34, which with 40 per row is index 1370. Direction 0 or needTrans false keep the
        // coordinates unchanged. No range check is made, so the result must be a valid index into
        // m_allTile.
        int ct = tileX;
        int rt = tileY;
        if (needTrans) {
            switch (m_baseDir) {
                case 1:
                    ct = tileY;
                    rt = 39 - tileX;
                    break;
                case 2:
                    ct = 39 - tileX;
                    rt = 39 - tileY;
                    break;
                case 3:
                    ct = 39 - tileY;
                    rt = tileX;
                    break;
            }
        }
        int oneDimensionIndex = rt * CityTileConfig.CityTileAmountPerRow + ct;
        return oneDimensionIndex;
    }
     /// <summary>
    /// 根据建筑坐标和基地方向，获得建筑的位置信息 
    /// </summary>
	/// <param name="tilePos"> 初始的tile坐标</param>
    /// <param name="tileX"></param>
    /// <param name="tileY"></param>
    /// <param name="building">建筑</param>
    public Vector3 GetBuildingPosTransByDir(Vector3 tilePos, int tileX, int tileY, CityTileComponent building) {
    	// Starts at the origin and steps whole tiles, using (tile - 1) or (40 - tile) per axis so
    	// the layout turns in 90° steps. It then adds half the footprint plus
    	// m_cityBuildingOffSet; directions 1 and 3 swap width and height between axes. E.g.
    	// direction 0, tile (1,1), a 3×3 footprint and a tile side of 1 put X at origin + 0 + 1.5
    	// + offset.x.
    	float finalX 	= tilePos.x;
        float finalZ 	= tilePos.z;
        float tileSide	= CityTileConfig.CityTileSide;
        float offsetX 	= building.tile_width  * tileSide / 2.0f;
        float offsetZ 	= building.tile_height * tileSide / 2.0f;
        float halfTSide = tileSide / 2.0f;

        switch (m_baseDir) {
            case 0:
                finalX += (tileX - 1) * tileSide * 1f;
                finalZ += (tileY - 1) * tileSide * 1f;
                finalX += (offsetX + m_cityBuildingOffSet.x) * 1f;
                finalZ += (offsetZ + m_cityBuildingOffSet.z) * 1f;
                break;
            case 1:
                finalX += (tileY - 1) * tileSide * 1f;
                finalZ += (40 - tileX) * tileSide * 1f;
                finalX += (offsetZ + m_cityBuildingOffSet.x) * 1f;
                finalZ += (-offsetX + m_cityBuildingOffSet.z) * 1f;
                break;
            case 2:
                finalX += (40 - tileX) * tileSide * 1f;
                finalZ += (40 - tileY) * tileSide * 1f;
                finalX += (-offsetX + m_cityBuildingOffSet.x) * 1f;
                finalZ += (-offsetZ + m_cityBuildingOffSet.z) * 1f;
                break;
            case 3:
                finalX += (40 - tileY) * tileSide * 1f;
                finalZ += (tileX - 1) * tileSide * 1f;
                finalX += (-offsetZ + m_cityBuildingOffSet.x) * 1f;
                finalZ += (offsetX + m_cityBuildingOffSet.z) * 1f;
                break;
        }
        // tilePos.y is ignored; the height always comes from m_baseHeight plus CityTileBaseHeight.
        return new Vector3(finalX, m_baseHeight + CityTileConfig.CityTileBaseHeight, finalZ);
    }
    /// <summary>
    /// 根据建筑位置和基地方向，获得建筑的位置信息
    /// </summary>
    /// <param name="tilePos">根据服务器数据得到的tile位置信息</param>
    /// <param name="building">传入的建筑信息</param>
    /// <param name="needTrans">是否需要转换方向</param>
    /// <returns></returns>
    public Vector3 GetBuildingPosTransByDir(Vector3 tilePos, CityTileComponent building,bool needTrans) {
        // Moves a tile's centre to the building's centre: back half a tile to the corner, then
        // forward half the footprint. E.g. direction 0 with a 3×3 footprint and a tile side of 1
        // gives +1.0 on X and Z. Directions 1–3 flip signs and swap width and height, and
        // needTrans false behaves like direction 0.
        float finalX = tilePos.x;
        float finalZ = tilePos.z;
        float tileSide = CityTileConfig.CityTileSide;
        float offsetX = building.tile_width * tileSide / 2.0f;
        float offsetZ = building.tile_height * tileSide / 2.0f;
        float halfTSide = tileSide / 2.0f;
        if (needTrans) {
            switch (m_baseDir) {
                case 0:
                    finalX = finalX - halfTSide + offsetX;
                    finalZ = finalZ - halfTSide + offsetZ;
                    break;
                case 1:
                    finalX = finalX - halfTSide + offsetZ;
                    finalZ = finalZ + halfTSide - offsetX;
                    break;
                case 2:
                    finalX = finalX + halfTSide - offsetX;
                    finalZ = finalZ + halfTSide - offsetZ;
                    break;
                case 3:
                    finalX = finalX + halfTSide - offsetZ;
                    finalZ = finalZ - halfTSide + offsetX;
                    break;
            }
        } else {
            finalX = finalX - halfTSide + offsetX;
            finalZ = finalZ - halfTSide + offsetZ;
        }
        // Unlike the other overload, Y here does not include m_baseHeight.
        return new Vector3(finalX, CityTileConfig.CityTileHeight + CityTileConfig.CityTileBaseHeight, finalZ);
    }

    /// <summary>
    /// 随坐标Y轴缩放
    /// </summary>
    /// <param name="building"></param>
    public void ResetPosY(CityTileComponent building) {
        // Multiplies the current local Y by MapCityBuildInitScale and keeps X and Z. A second call
        // on the same placement would apply the factor again.
        float curY = building.cachedTrans.localPosition.y;
        building.cachedTrans.localPosition = GameUtils.GetVector3AssinHeight(building.cachedTrans.localPosition, curY * CityTileConfig.MapCityBuildInitScale);
    }

    #endregion

    #region 数据与建筑操作（已知玩家ID）
    /// <summary>
    /// Returns every building to the pool and resets the identity fields, so the next
    /// OnBuildingChanged always reloads. The cached input is left alone; ClearCacheBuildings drops
    /// it.
    /// </summary>
    public void CleanAllBuilding() {
        this.cityPlayerID = 0;
        this.detailLevel = ECityDetailLevel.None;
        this.loadDataTime = float.MinValue;
        for (int i = 0; i < m_buildingList.Count; i++) {
            PoolManager.Despawn(m_buildingList[i]);
        }
        m_buildingList.Clear();
    }

    /// <summary>
    /// Last input lists, kept so that EnterView can rebuild the full set; EnterView sets them to
    /// null after replaying one.
    /// </summary>
    List<SMapBuildingInfo> m_buildingInfoList;
    List<SMapBuildingInfo> m_towerBuildingInfoList;
    public void AddNPCBuilding(List<SMapBuildingInfo> buildingList)
    {
		// Clears first so that buildings from a previous city never mix with this set.
		CleanAllBuilding ();
        this.cityPlayerID = k_CityNPC;
        this.detailLevel = ECityDetailLevel.City;
        this.loadDataTime = Time.unscaledTime;
		// Shifts the layout back by half of 40 tiles on each axis; e.g. a tile side of 0.5 gives
		// (-10, 0, -10).
		m_cityBuildingOffSet = new Vector3(-40f * CityTileConfig.CityTileSide / 2.0f, 0, -40f * CityTileConfig.CityTileSide / 2.0f);
        int hq_id = InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Headquarters");
        for (int i = 0; i < buildingList.Count; i++) {
            SMapBuildingInfo citybuildingInfo = buildingList [i];
            int assetID = citybuildingInfo.id;
            // List entries carry asset ids, and integer division drops the level part; e.g. 1207 /
            // 100 = 12.
            int mainID = assetID / CityTileConfig.BUILDING_ID_RADIX;
            if (!isInLodView) {
                //LOD未显示前，不显示建筑，只显示主基地，以提高效率
                if(mainID != hq_id) {
                    continue;
                }
            }
            int tileX = citybuildingInfo.tx;
            int tileY = citybuildingInfo.ty;
            
            // cityPos and viewTileKey keep their -1 defaults. The negative player ID also keeps
            // AddBuilding out of the headquarters level lookup.
            AddBuilding (mainID, tileX, tileY, this.cityPlayerID);
        }

        // Runs once after the whole batch rather than once per building.
        TileObjectControl citySceneNodeScale = m_cityBuildings.GetComponent<TileObjectControl>();
        if (citySceneNodeScale != null) {
            citySceneNodeScale.CollectChild();
			citySceneNodeScale.ResetScale ();
        }
        // Saved even after a full load. EnterView replays it unless a cached city takes
        // precedence.
        m_buildingInfoList = buildingList;
    }

    public void AddTowerBuilding(List<SMapBuildingInfo> buildingList)
    {
		// Same flow as AddNPCBuilding, but with k_CityTower, so AddBuilding picks the tower suffix
		// and the tower base; the list goes to its own field.
		CleanAllBuilding ();
        this.cityPlayerID = k_CityTower;
        this.detailLevel = ECityDetailLevel.City;
        this.loadDataTime = Time.unscaledTime;
		m_cityBuildingOffSet = new Vector3(-40f * CityTileConfig.CityTileSide / 2.0f, 0, -40f * CityTileConfig.CityTileSide / 2.0f);
        int hq_id = InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Headquarters");
        for (int i = 0; i < buildingList.Count; i++) {
            SMapBuildingInfo citybuildingInfo = buildingList [i];
            int assetID = citybuildingInfo.id;
            int mainID = assetID / CityTileConfig.BUILDING_ID_RADIX;
            if (!isInLodView) {
                //LOD未显示前，不显示建筑，只显示主基地，以提高效率
                if(mainID != hq_id) {
                    continue;
                }
            }
            int tileX = citybuildingInfo.tx;
            int tileY = citybuildingInfo.ty;
            AddBuilding (mainID, tileX, tileY, this.cityPlayerID);
        }
        TileObjectControl citySceneNodeScale = m_cityBuildings.GetComponent<TileObjectControl>();
        if (citySceneNodeScale != null) {
            citySceneNodeScale.CollectChild();
            citySceneNodeScale.ResetScale ();
        }
        m_towerBuildingInfoList = buildingList;
    }
    #endregion

    CacheCity m_cacheCity;
    public void EnterView()
    {
        // The flag is set before rebuilding so the loaders stop filtering to the headquarters.
        // Only one source is replayed, in this priority: cached city, NPC list, tower list.
        isInLodView = true;
        if(m_cacheCity!=null) {
            OnBuildingChanged(m_cacheCity);
            m_cacheCity = null;
        } else if(m_buildingInfoList!=null) {
            AddNPCBuilding(m_buildingInfoList);
            m_buildingInfoList = null;
        } else if(m_towerBuildingInfoList!=null) {
            AddTowerBuilding(m_towerBuildingInfoList);
            m_towerBuildingInfoList = null;
        }
    }

    public void OnBuildingChanged(CacheCity cc) {
        
        // A skip needs all three conditions: a load under 300 s ago in unscaled time, the same
        // player, and a stored level at least as detailed. This method resets loadDataTime through
        // CleanAllBuilding and never sets it, so after its own load the time test fails on the
        // next call.
        if(Time.unscaledTime - this.loadDataTime <= 300.0f &&
            this.cityPlayerID == cc.playerID &&
            this.detailLevel>=cc.detailLevel)
                return ;

        this.CleanAllBuilding ();
        this.cityPlayerID = cc.playerID;
        this.detailLevel = cc.detailLevel;
        // Same half-grid shift that the other loaders apply.
        m_cityBuildingOffSet = new Vector3(-40f * CityTileConfig.CityTileSide / 2.0f, 0, -40f * CityTileConfig.CityTileSide / 2.0f);
        int hq_id = InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.Headquarters");
       
        foreach (SMapBuildingInfo buildingInfo in cc.cityBuilding) {
            int assetId = buildingInfo.id;
            // The raw id is compared with the headquarters main id and passed to AddBuilding as a
            // main id, so entries in cc.cityBuilding are expected to carry main ids.
            if (!isInLodView && assetId != hq_id) {
                    //LOD未显示前，不显示建筑，只显示主基地，以提高效率
                    continue;
             }
            int tileX = buildingInfo.tx;
            int tileY = buildingInfo.ty;                    
            // Passing pos and tileKey lets AddBuilding look up the level of this player's
            // headquarters.
            AddBuilding (assetId, tileX, tileY, this.cityPlayerID, cc.pos, cc.tileKey);
        }          

        //重置scale，方便3D射线检测
        TileObjectControl citySceneNodeScale = m_cityBuildings.GetComponent<TileObjectControl>();
        if (citySceneNodeScale != null) {
            citySceneNodeScale.CollectChild();
            citySceneNodeScale.ResetScale();
        }

        // Outside the LOD view the city is kept so that EnterView can rebuild it with every
        // building.
        if (!isInLodView) {
            m_cacheCity = cc;
        }	
    }
    #region 此外
    public void SetSlot(int islandType, int slotID) {
        this.m_islandType = islandType;
        this.m_slotID = slotID;
    }

    /// <summary>
    /// This local position is the origin that SetBuildingPos reads through transform.position, so
    /// it has to be set before buildings are placed.
    /// </summary>
    public void SetCityOffPos(Vector3 pos) {
        this.transform.localPosition = pos;
    }

    public void OnSpawn() {
        this.isCached = false ;
    }
    public void OnDespawn()
    {
        // Releases everything this object holds (buildings, cached input and birds), so a reused
        // instance starts empty.
        this.isCached = false ;
        this.m_head = null;
        this.CleanAllBuilding ();
        this.ClearCacheBuildings ();
        this.DeleteBird ();
    }
    #endregion

    #region 侦查建筑
    /// <summary>
    /// Casts three separate rays, each 1000 units along the camera ray through the release
    /// position, against CityBigObject, NPCObject and BigObject in that order. Some hits return
    /// early and skip the later layers; otherwise every layer is still tested. clickCityBigObject
    /// records whether any handler took the tap.
    /// </summary>
    public static void CheckCollidebox() {
        if (Camera.main != null) {
            Vector2 touchPos = Vector2.zero;
            
            WorldMapMgr.getInstance().clickCityBigObject = false;
            Vector2 inputPos = InputMgr.getInstance().GetReleasePos();
            Ray inputRay = Camera.main.ScreenPointToRay(inputPos);
            RaycastHit hit;

            int cityBigObjectLayer = LayerMask.NameToLayer("CityBigObject");
            bool hitCityBigObject = Physics.Raycast(inputRay, out hit, 1000, 1 << cityBigObjectLayer);
            if (hitCityBigObject)
            {                
                GameObject buildObj = hit.collider.gameObject;
                Transform parent = buildObj.transform.parent;
                // The owner is looked up two levels up and used to check who owns the shipyard.
                ForDemoFakeBase buildParent = parent.parent.GetComponent<ForDemoFakeBase>();
                //船坞
                ShipyardControl m_shipyardControl = parent.GetComponent<ShipyardControl>();
                // The shipyard opens only outside a battle and only for the current role's own
                // city; it returns at once.
                if(WorldMapMgr.getInstance().m_enterBattleNow == null && 
                    buildParent && 
                   buildParent.playerID == RoleMgr.CurrentRole.playerID && 
                   m_shipyardControl != null) {
                    LuaMessageMgr.SendMessage("onTouchShipyardPoint", string.Empty);
                    WorldMapMgr.getInstance().clickCityBigObject = true;
                    return ;
                }

                // 国旗
                if (buildObj.GetComponent<CityFlag>() != null &&
                    GameUtils.TryGetComponent<ForDemoFakeBase>(parent, out buildParent)) {
                    long playerID = buildParent.playerID;
                    WorldMapMgr.getInstance().clickCityBigObject = true;
                    LuaMessageMgr.SendMessage("OnSelectNationalFlag", playerID.ToString());
                } else if (buildObj.name == "island_parking") {    //停机坪
                    // Climbs three parents to the island tile; only the current role's own island
                    // sends the parking message and returns.
                    Transform objTransform = buildObj.transform.parent; 
                    if (objTransform != null && objTransform.parent != null && objTransform.parent.parent != null) {
                        GameObject islandTile_go = objTransform.parent.parent.gameObject;
                        Island_1P BaseUser = islandTile_go.GetComponent<Island_1P>();
                        if (BaseUser != null) {
                            long playerID = BaseUser.playerID;
                            if (playerID == RoleMgr.CurrentRole.playerID ) {
                                WorldMapMgr.getInstance().clickCityBigObject = true;
                                LuaMessageMgr.SendMessage("onTouchIslandPark", string.Empty);
                                return ;
                            }
                        }
                    }
                } else {
                    // Only the placeholder building reacts: its screen position is converted to
                    // the 2D viewport and sent as "x|y".
                    GameObject gameObject = hit.collider.gameObject;
                    PoolCityBuilding mbuilding = gameObject.GetComponent<PoolCityBuilding>();
                    if (mbuilding != null && mbuilding.PrefabName == "BuildingUnknow") {
                        Vector3 m_pos = CityBuildingMgr.getInstance().GetScreenPosition(gameObject.transform.position);
                        Vector3 final_pos = GameUtils.ScreenTo2DFlashViewportPoint(m_pos);
                        float m_x = final_pos.x;
                        float m_y = final_pos.y;

                        string str = m_x + "|" + m_y;
                        LuaMessageMgr.SendMessage("ShowPopBubble", str);
                    }
                }
            }

            int npcBuildLayer = LayerMask.NameToLayer("NPCObject");
            bool hitNPC = Physics.Raycast(inputRay, out hit, 1000, 1 << npcBuildLayer);
            if(hitNPC) {

                // Without this player's city shipyard the method returns, so the BigObject ray is
                // skipped too.
                if(WorldMapMgr.getInstance().utilsMyCity == null || 
                   WorldMapMgr.getInstance().utilsMyCity.cityShipyard == null) {
                    return ;
                }
                //商船
                if(WorldMapMgr.getInstance().utilsMyCity.cityShipyard.merchantShipMove &&
                   WorldMapMgr.getInstance().utilsMyCity.cityShipyard.merchantShipMove.GetComponent<NPCPoint>().mesh == hit.collider.gameObject &&
                   WorldMapMgr.getInstance().utilsMyCity.cityShipyard.merchantShipMove.m_state == 1) {
                    LuaMessageMgr.SendMessage("CS_BILOG_BUTTON","City.MerchantShip"+'\u0001'+"OpenPopTrade"+'\u0001'+"UI");
                    LuaMessageMgr.SendMessage("SetClickMerchantShip", string.Empty);
                    WorldMapMgr.getInstance().clickCityBigObject = true;
                } 
                //委托中心
                 if(WorldMapMgr.getInstance().utilsMyCity.cityShipyard.merchantBoard && 
                    WorldMapMgr.getInstance().utilsMyCity.cityShipyard.merchantBoard.GetComponent<NPCPoint>().mesh == hit.collider.gameObject) {
                    LuaMessageMgr.SendMessage("CS_BILOG_BUTTON","City.MerchantShip"+'\u0001'+"OpenPopTrade"+'\u0001'+"UI");
                    LuaMessageMgr.SendMessage("SetClickMerchantShip", string.Empty);
                    WorldMapMgr.getInstance().clickCityBigObject = true;
                 }
            }


            // Each component is checked on its own. An object carrying several of them runs every
            // matching handler, and most require the current role's player ID.
            int bigObjectLayer = LayerMask.NameToLayer("BigObject");
            bool hitBigObject = Physics.Raycast(inputRay, out hit, 1000, 1 << bigObjectLayer);
            if (hitBigObject) {
                GameObject buildObj = hit.collider.gameObject;

                // 传送门
                PortalControl m_portalControl = buildObj.GetComponent<PortalControl>();
                if (m_portalControl != null && m_portalControl.playerID == RoleMgr.CurrentRole.playerID &&
                    WorldMapMgr.getInstance().m_enterBattleNow == null) {
                    m_portalControl.HandleClickPortal();
                    WorldMapMgr.getInstance().clickCityBigObject = true;
                } 

                // 修理钛台
                RepairTitan m_repairTitan = buildObj.GetComponent<RepairTitan>();
                if (m_repairTitan != null) {
                    m_repairTitan.HandleClickTitan();
                    WorldMapMgr.getInstance().clickCityBigObject = true;
                }


                CSBattleEntry m_csBattleEntry = buildObj.GetComponent<CSBattleEntry>();
                if (m_csBattleEntry != null && m_csBattleEntry.playerID == RoleMgr.CurrentRole.playerID) {
                    m_csBattleEntry.HandleClick();
                    WorldMapMgr.getInstance().clickCityBigObject = true;
                }

                FoundationControl m_foundationControl = buildObj.GetComponent<FoundationControl>();
                if( m_foundationControl != null && m_foundationControl.GetPlayerID() == RoleMgr.CurrentRole.playerID) {
                    m_foundationControl.HandleClick();
                    WorldMapMgr.getInstance().clickCityBigObject = true;
                }
            }
        }
    }

    /// <summary>
    ///  侦查建筑
    /// </summary>
    public static void ScoutBuilding() {
        MainCameraController mcc = MainCameraController.Instance;
        Base m_base = mcc.m_scoutBase;

        // Acts only while the camera follows a scout target in FOLLOW state. The scouted player's
        // ID comes from the ForDemoFakeBase on the target's parent.
        if (Camera.main != null && mcc.menuScoutState == EMenuScoutStates.FOLLOW && m_base != null) {
            ForDemoFakeBase buildParent = m_base.gameObject.transform.parent.GetComponent<ForDemoFakeBase>();
            long playerID = buildParent.playerID;

            Vector2 touchPos = Vector2.zero;
            Vector2 inputPos = InputMgr.getInstance().GetReleasePos();
            Ray inputRay = Camera.main.ScreenPointToRay(inputPos);
            RaycastHit hit;

            int cityBigObjectLayer = LayerMask.NameToLayer("CityBigObject");
            bool hitCityBigObject = Physics.Raycast(inputRay, out hit, 1000, 1 << cityBigObjectLayer);

            CityTileComponent m_ctc = null;
            ShipyardControl m_shipyardControl = null;
            if (hitCityBigObject) {
                m_ctc = hit.collider.gameObject.GetComponent<CityTileComponent>();
                m_shipyardControl = hit.collider.gameObject.transform.parent.GetComponent<ShipyardControl>();
            }

            // A building hit sends "playerID|assetID". A shipyard hit is reported as the defence
            // wall, whose id is its main id × radix with the level part zero.
            if (m_ctc != null) {
                string str = playerID + "|" + m_ctc.m_assetID;
                LuaMessageMgr.SendMessage("ScoutBuilding", str);
            } else if(m_shipyardControl != null){
                int wall_id = InvokeLua.Instance.GetLuaConst("SA_AssetNoLevel.DefenceWall") * CityTileConfig.BUILDING_ID_RADIX;
                string str = playerID + "|" + wall_id;
                LuaMessageMgr.SendMessage("ScoutBuilding", str);
            }
        }
    }
    #endregion

    #region wiki test
    /// <summary>
    /// 通过主ID获取building
    /// </summary>
    /// <param name="buildingMainID"></param>
    /// <returns></returns>
    public GameObject GetBuildingByMainID(int buildingMainID) {
        // Returns the first building in creation order whose asset id divided by the radix equals
        // the main id, or null if none does.
        for (int i = 0; i < m_buildingList.Count; i++) {
            GameObject go = m_buildingList[i];
            CityTileComponent ctc = go.GetComponent<CityTileComponent>();
            int mainID = ctc.m_assetID / CityTileConfig.BUILDING_ID_RADIX;
            if (mainID == buildingMainID) {
                return go;
            }
        }

        return null;
    }

    public void HandleBuildingTip(params object[] arg) {
        string[] strArr = arg[0].ToString().Split('\u0001');

        int offset = 0;
        int mainID = int.Parse(strArr[offset]); offset = offset + 1;
        int type = int.Parse(strArr[offset]); offset = offset + 1;
        string head = (strArr[offset].ToString()); offset = offset + 1;
        string tail = (strArr[offset].ToString()); offset = offset + 1;
        string bubbleType = (strArr[offset].ToString()); offset = offset + 1;

        // 通过mainID获取具体的building
        GameObject buildGo = GetBuildingByMainID(mainID);
        if (buildGo != null) {
            TipPos tipPos = buildGo.GetComponent<TipPos>();
            // An existing TipPos is reused, so repeated calls re-initialise one component instead
            // of stacking new ones.
            if (!tipPos)
                tipPos = buildGo.AddComponent<TipPos>();
            tipPos.Init((type == 1), head, tail, bubbleType, mainID);
        }

    }
    #endregion

    #region 获取所有建筑中心
    public Vector2 GetAllBuildingCenter()
    {
        // Centre of the bounding box of the buildings' X and Z world positions; e.g. X values 1
        // and 5 with Z values 2 and 4 give (3,3). With no buildings, the two float extremes cancel
        // out and the result is (0,0).
        Vector2 center = Vector2.zero;
        float min_x = int.MaxValue;
        float min_y = int.MaxValue;
        float max_x = -int.MaxValue;
        float max_y = -int.MaxValue;
        for (int i = 0; i < m_buildingList.Count; i++)
        {
            GameObject building = m_buildingList[i];

            float _x, _y;
            _x = building.transform.position.x;
            _y = building.transform.position.z;

            if (_x <= min_x)
                min_x = _x;

            if (_x >= max_x)
                max_x = _x;

            if (_y <= min_y)
                min_y = _y;

            if (_y >= max_y)
                max_y = _y;


        }

        center.x = (min_x + max_x) / 2;
        center.y = (min_y + max_y) / 2;
        return center;
    }
    #endregion

    #region 清除缓存数据
    public void ClearCacheBuildings()
    {
        // Drops all pending input, so EnterView has nothing to replay.
        m_cacheCity = null;
        m_buildingInfoList = null;
        m_towerBuildingInfoList = null;
    }
    #endregion
	#region 创建建筑被网络数据影响小飞鸟的创建

	public void AddBird(Vector2 originPos, float topLimit, float bottomLimit, float leftLimit, float rightLimit)
	{
        // Needs m_allBirds, which exists only for headquarters type 4.
        GameObject birdGameObj = PoolManager.Spawn("BirdBlack");
		birdGameObj.transform.parent = this.transform;
        birdGameObj.transform.localScale = Vector3.one * 0.15f;
		// originPos.y becomes the local Z; the height is fixed at 0.8.
		birdGameObj.transform.localPosition = new Vector3(originPos.x , 0.8f, originPos.y );
		this.m_allBirds.Add (birdGameObj);

		TowerBirdMove TBM = birdGameObj.GetComponent<TowerBirdMove>();
		TBM.buildingParentPosition = this.transform.position;
	    // The centre is the parent's world position plus originPos, jittered on X and Z by
	    // 0.05–0.1. Random.Range(0,2) returns 0 or 1, so each sign is picked with equal chance.
	    TBM.center = TBM.buildingParentPosition + new Vector3(originPos.x + (UnityEngine.Random.Range(0,2) != 1 ? -UnityEngine.Random.Range(0.05f, 0.1f) : UnityEngine.Random.Range(0.05f, 0.1f)), 0, originPos.y + (UnityEngine.Random.Range(0,2) != 1 ? -UnityEngine.Random.Range(0.05f, 0.1f) : UnityEngine.Random.Range(0.05f, 0.1f)));

		TBM.topLimit = topLimit;
		TBM.bottomLimit = bottomLimit;
		TBM.leftLimit = leftLimit;
		TBM.rightLimit = rightLimit;
		
		// Movement is enabled before Init, after all limits are set.
		TBM.move = true;
		TBM.Init();
	}

	public void AddBirdByFourPlace()
	{
		// Spawns eight birds, two per group. Each starts within radius 0.6 of its group's anchor,
		// with limits that differ per group.
		if (m_headquater.GetType() != 4 || hasCreateBirds)
			return;

		//top
		for(int i = 0; i < 2; i++)
		{
			this.AddBird(new Vector2(0f,-0.25f) + Random.insideUnitCircle * 0.6f , 1f, -2f, -1f, 1f);
		}

		//right
		for(int i = 0; i < 2; i++)
		{
			this.AddBird(new Vector2(1.25f,-0.5f) + Random.insideUnitCircle * 0.6f, 0f, -2f, 1f, 4f);
		}

		//bottom
		for(int i = 0; i < 2; i++)
		{
			this.AddBird(new Vector2(1.5f,0.75f) + Random.insideUnitCircle * 0.6f, 4f, 0f, 2f, 4f);
		}

		//left
		for(int i = 0; i < 2; i++)
		{
			this.AddBird(new Vector2(0.25f,1f) + Random.insideUnitCircle * 0.6f, 3f, 1f, -1f, 2f);
		}
		// Set only after all eight are spawned.
		hasCreateBirds = true;
	}

	public void DeleteBird()
	{
		// Returns without touching the list for other headquarters types, where m_allBirds is
		// null.
		if (m_headquater.GetType() != 4)
			return;

		// Reset so that AddBirdByFourPlace can create a new flock later.
		hasCreateBirds = false;

		int birdsNum = m_allBirds.Count;
		for(int i = 0; i < birdsNum; ++i)
		{
            PoolManager.Despawn(m_allBirds[i]);
		}
		this.m_allBirds.Clear();
	}
	#endregion
}
