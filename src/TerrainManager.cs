/*
 * The current role's map id picks a terrain asset, which EnsureMapData parses into sData; it is
 * read again only when the terrain name changes or m_hasData is cleared. The Load methods copy
 * parts of sData into the current map type's TypeInfo, mostly bucketed by TileOf into per-tile
 * lists, and OnTerrainDataLoadEnd runs them in one fixed order. Slot, tower, gate, area and path
 * lookups read sData directly and answer zero, empty or -1 while no data is loaded. Shown objects
 * come from bundle prefabs, island meshes are recycled by prefab name, and cover counts keep
 * random ornaments off occupied cells.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world map's terrain: it reads the map data (a .bytes TextAsset of the "WorldMapData"
/// bundle, in the SWorldMapData layout) and sorts it per map type into tiles, gives the island
/// slot offsets and waypoints, finds sea paths on the map's flag grid, and places islands, dark
/// sea, borders and ornaments around the view.
/// </summary>
public class TerrainManager
{
    /// <summary>
    /// The terrain of one map type: the per-tile data plus the map type it belongs to.
    /// </summary>
    public class TypeInfo : MapTypeInfo
    {
        /// <summary>
        /// Set only when GetMapTypeInfo first makes the entry, from the dictionary key it is stored
        /// under.
        /// </summary>
        public int mapType;
        /// <summary>
        /// LoadTerrainData sets it once the type's NavCache has been cleared; nothing in this class
        /// sets it back to false.
        /// </summary>
        public bool isLoaded;
    }

    private const string k_mapDataGroup = "WorldMapData";
    private const string k_islandGroup = "WorldMapIsland";
    private const string k_terrainNamePrefix = "Terrain_";
    /// <summary>
    /// With 1, ShowTerrain looks at the 3 x 3 tiles centred on the data centre's tile; 2 would make
    /// it 5 x 5.
    /// </summary>
    private const int k_showTileRange = 1;
    /// <summary>
    /// ShowRandomOrnaments tops m_randomOrnaments up to this many.
    /// </summary>
    private const int k_randomOrnamentCount = 4;
    /// <summary>
    /// AStar stops and returns null once this many cells have a cost. This bounds the work when a
    /// goal cannot be reached on a large map.
    /// </summary>
    private const int k_maxPathNodes = 200000;

    /// <summary>
    /// Made on the first getInstance call.
    /// </summary>
    private static TerrainManager m_instance;

    //地图数据
    public SWorldMapData sData;
    /// <summary>
    /// Together with m_loadedTerrainName, this lets EnsureMapData skip reading the data again.
    /// OnTerrainDataLoadEnd clears it to force a fresh read even for the same name.
    /// </summary>
    private bool m_hasData = false;
    private string m_loadedTerrainName;

    //当前显示的数据中心和格子中心（坐标）
    public Vector2 dataCenter;
    public Vector2 tileCenter;

    /// <summary>
    /// Cache behind m_islandRootObj.
    /// </summary>
    private GameObject m_islandRoot;

    /// <summary>
    /// The scene's island container, which the city islands and the shown islands hang under; made on first use.
    /// </summary>
    public GameObject m_islandRootObj
    {
        get
        {
            // Unity's == null is also true for a destroyed object, so after the container is
            // destroyed it is fetched again from ContainerMgr instead of a dead reference being
            // returned.
            if (m_islandRoot == null)
            {
                m_islandRoot = ContainerMgr.Instance.Island;
            }
            return m_islandRoot;
        }
    }
    /// <summary>
    /// ShowRandomOrnaments only adds here, up to k_randomOrnamentCount, so any entry removed from
    /// this list makes room for a new ornament on the next call.
    /// </summary>
    public List<GameObject> m_randomOrnaments = new List<GameObject>();

    /// <summary>
    /// One TypeInfo per map type, kept for the life of the instance; the Load methods refill the
    /// current one rather than making new ones.
    /// </summary>
    private Dictionary<int, TypeInfo> m_typeInfos = new Dictionary<int, TypeInfo>();
    /// <summary>
    /// The TypeInfo the Load methods write into; it changes on every GetMapTypeInfo call.
    /// </summary>
    private TypeInfo m_curTypeInfo;

    //地表覆盖计数（城市等占据的格子），key为坐标
    private Dictionary<int, int> m_coverCount = new Dictionary<int, int>();

    /// <summary>
    /// Keyed by island id. ShowTerrain adds and removes entries and returns removed meshes to
    /// m_islandMeshPool.
    /// </summary>
    private Dictionary<int, GameObject> m_shownIslands = new Dictionary<int, GameObject>();
    /// <summary>
    /// Keyed by GameObject name, which CreateFromPrefab sets to the prefab name, so a returned mesh
    /// only goes back out for the same prefab.
    /// </summary>
    private Dictionary<string, Stack<GameObject>> m_islandMeshPool = new Dictionary<string, Stack<GameObject>>();
    /// <summary>
    /// Holds both kinds of dark sea piece: InitDarkSea's, keyed by dark sea id, and ShowDarkSea's,
    /// keyed by the negated map key.
    /// </summary>
    private Dictionary<int, GameObject> m_darkSeas = new Dictionary<int, GameObject>();
    /// <summary>
    /// Keyed by the pos passed to AddDarkSeaBubble; each new call for a pos destroys and replaces
    /// its list.
    /// </summary>
    private Dictionary<int, List<GameObject>> m_darkSeaBubbles = new Dictionary<int, List<GameObject>>();
    /// <summary>
    /// Keyed by battle id, so AddFakeFTEBattle makes at most one scene per battle until
    /// CloseChapterBattle.
    /// </summary>
    private Dictionary<long, GameObject> m_fakeBattles = new Dictionary<long, GameObject>();
    /// <summary>
    /// Every object GenerateBorder made last time, destroyed at the start of its next run.
    /// </summary>
    private List<GameObject> m_borderObjs = new List<GameObject>();

    public static TerrainManager getInstance()
    {
        if (m_instance == null)
        {
            m_instance = new TerrainManager();
        }
        return m_instance;
    }

    #region map data
    /// <summary>
    /// The terrain data's asset name for a map: Lua's GetTerrainID picks the terrain, the map id
    /// itself when Lua has no such function.
    /// </summary>
    public string GetTerrainNameByMapId(int mapId)
    {
        // Without the Lua function, map id 3 gives "Terrain_3"; with it, the name uses whatever id
        // Lua returns for 3.
        int terrainID = mapId;
        LuaGetTerrainID getTerrainID = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetTerrainID>(LuaMessageID.GetTerrainID);
        if (getTerrainID != null)
        {
            terrainID = getTerrainID(mapId);
        }
        return k_terrainNamePrefix + terrainID;
    }

    /// <summary>
    /// Reads the current map's data from the WorldMapData bundle, once per terrain.
    /// </summary>
    bool EnsureMapData()
    {
        // The name, not the map id, decides reuse, so two maps that Lua sends to one terrain share
        // the parsed data.
        string name = GetTerrainNameByMapId(RoleMgr.CurrentRole.mapID);
        if (m_hasData && name == m_loadedTerrainName)
        {
            return true;
        }

        // If the asset is missing, false is returned and sData, m_hasData and m_loadedTerrainName
        // keep their earlier values.
        TextAsset ta = BundleManager.Instance.GetObject(k_mapDataGroup, name) as TextAsset;
        if (ta == null)
        {
            Debug.LogError("TerrainManager: no map data " + name);
            return false;
        }

        // A fresh MapData parses the TextAsset into the SWorldMapData layout each time the terrain
        // changes.
        sData = new MapData().ReadData(ta);
        m_hasData = true;
        m_loadedTerrainName = name;
        return true;
    }

    /// <summary>
    /// The terrain of a map type; the first call for a type makes it. It becomes the current one.
    /// </summary>
    public TypeInfo GetMapTypeInfo(int mapType)
    {
        TypeInfo info;
        // An existing entry is returned as is, with whatever the Load methods put in it before.
        if (!m_typeInfos.TryGetValue(mapType, out info))
        {
            info = new TypeInfo();
            info.mapType = mapType;
            m_typeInfos.Add(mapType, info);
        }
        // Even a lookup of a type already made switches later Load calls to it.
        m_curTypeInfo = info;
        return info;
    }

    TypeInfo CurInfo
    {
        get
        {
            // Until something picks a type, the current role's map type is chosen.
            if (m_curTypeInfo == null)
            {
                GetMapTypeInfo(RoleMgr.CurrentRole.mapType);
            }
            return m_curTypeInfo;
        }
    }

    static Vector2 TileOf(float x, float y)
    {
        // Floor keeps negative values in the right tile. With a grid width of 100, x 250 falls in
        // column 2 and x -1 in column -1, where an int cast would give 0.
        return new Vector2(Mathf.Floor(x / WorldMapConfig.GridWidth), Mathf.Floor(y / WorldMapConfig.GridHeight));
    }

    static void AddToTile<T>(Dictionary<Vector2, List<T>> dic, Vector2 tile, T item)
    {
        // A tile's list is made with its first item, so a tile with nothing in it has no key.
        List<T> list;
        if (!dic.TryGetValue(tile, out list))
        {
            list = new List<T>();
            dic.Add(tile, list);
        }
        list.Add(item);
    }

    public void LoadWaterData()
    {
        if (EnsureMapData())
        {
            // The mask is taken by reference from sData, not copied.
            CurInfo.islandWaterMask = sData.islandWaterMask;
        }
    }

    public void LoadMetaData()
    {
        if (!EnsureMapData())
        {
            return;
        }
        CurInfo.Width = sData.metaData.w;
        CurInfo.Height = sData.metaData.h;
        // Besides setting the type's own size, this pushes the map size into WorldMapConfig.
        WorldMapConfig.SetMapSize(sData.metaData.w, sData.metaData.h);
    }

    /// <summary>
    /// The flag grid is kept in sData; a cell with flag 0 is open sea.
    /// </summary>
    public void LoadTerrainData()
    {
        if (EnsureMapData())
        {
            // The NavCache is emptied whenever data is available, so nothing kept for an earlier
            // terrain carries over.
            CurInfo.NavCache.Clear();
            CurInfo.isLoaded = true;
        }
    }

    public void LoadIslandData()
    {
        if (!EnsureMapData())
        {
            return;
        }
        TypeInfo info = CurInfo;
        // Tiles and prefab names are cleared first, so a second call rebuilds instead of doubling
        // entries. An island's PrefIndex indexes IslandPrefabNames.
        info.Tiles.Clear();
        info.IslandPrefabNames.Clear();
        info.IslandPrefabNames.AddRange(sData.mapIslands.prefabNames);
        foreach (SIsland island in sData.mapIslands.islands)
        {
            IslandInfo ii = new IslandInfo(island.id, island.i, island.x, island.y, island.s, island.markOffX, island.markOffY, island.markType, island.templeLevel);
            // Islands are bucketed by x and y, while the dark sea, trade points and reefs below
            // use x and z.
            AddToTile(info.Tiles, TileOf(island.x, island.y), ii);
        }
    }

    public void LoadTowerData()
    {
        if (!EnsureMapData())
        {
            return;
        }
        CurInfo.Towers.Clear();
        foreach (STower tower in sData.mapTower.towers)
        {
            AddToTile(CurInfo.Towers, TileOf(tower.x, tower.y), tower);
        }
    }

    public void LoadDarkSeaData()
    {
        if (!EnsureMapData())
        {
            return;
        }
        CurInfo.DarkSea.Clear();
        foreach (SDarkSea darkSea in sData.mapDarkSea.darkSea)
        {
            AddToTile(CurInfo.DarkSea, TileOf(darkSea.x, darkSea.z), darkSea);
        }
    }

    public void LoadTradeIslandData()
    {
        if (!EnsureMapData())
        {
            return;
        }
        CurInfo.TradePoint.Clear();
        foreach (STradeIslandPoint point in sData.tradeIsLand.tradeIslands)
        {
            AddToTile(CurInfo.TradePoint, TileOf(point.x, point.z), point);
        }
    }

    public void LoadColorOceanData()
    {
        if (!EnsureMapData())
        {
            return;
        }
        // ColorOceans may start null, unlike the other collections here, which are only cleared.
        if (CurInfo.ColorOceans == null)
        {
            CurInfo.ColorOceans = new List<Vector3>();
        }
        CurInfo.ColorOceans.Clear();
        foreach (SColorOcean ocean in sData.mapColorOceans.oceans)
        {
            // Each ocean is packed as a Vector3 of x, y and r, so z carries r, not a height.
            CurInfo.ColorOceans.Add(new Vector3(ocean.x, ocean.y, ocean.r));
        }
    }

    public void LoadReefData()
    {
        if (!EnsureMapData())
        {
            return;
        }
        TypeInfo info = CurInfo;
        info.Reefs.Clear();
        // Reefs go both into a flat list and into per-tile lists keyed by x and z; both are
        // cleared first.
        info.ReefsDic.Clear();
        info.ReefPrefabNames.Clear();
        info.ReefPrefabNames.AddRange(sData.mapReefs.prefabNames);
        foreach (SReef reef in sData.mapReefs.reefs)
        {
            ReefInfo ri = new ReefInfo();
            ri.PrefIndex = reef.i;
            ri.Pos = new Vector3(reef.x, reef.y, reef.z);
            ri.Rot = new Vector3(reef.rx, reef.ry, reef.rz);
            ri.Scale = new Vector3(reef.sx, reef.sy, reef.sz);
            info.Reefs.Add(ri);
            AddToTile(info.ReefsDic, TileOf(reef.x, reef.z), ri);
        }
    }

    public void LoadGateData()
    {
        // FindGate reads gates straight from sData when asked, so loading them only needs the data
        // to be present.
        EnsureMapData();
    }

    public void LoadRectAreaDecorateData()
    {
        if (!EnsureMapData())
        {
            return;
        }
        CurInfo.RectAreaDecorates.Clear();
        SRectAreaDecorate[] decorates = sData.areaDecorateLines.decorates;
        for (int i = 0; i < decorates.Length; i++)
        {
            AddToTile(CurInfo.RectAreaDecorates, TileOf(decorates[i].x, decorates[i].y), decorates[i]);
        }
    }

    /// <summary>
    /// The border marks inside the map's limits (WorldMapConfig), rebuilt whenever the limits
    /// change.
    /// </summary>
    public void GenerateBorder()
    {
        // The old marks are destroyed first, so none remain even when no data is loaded.
        for (int i = 0; i < m_borderObjs.Count; i++)
        {
            Object.Destroy(m_borderObjs[i]);
        }
        m_borderObjs.Clear();

        if (!m_hasData)
        {
            return;
        }

        CurInfo.BorderPoints.Clear();
        SBorderPoint[] points = sData.borderLines.borderPoints;
        for (int i = 0; i < points.Length; i++)
        {
            SBorderPoint p = points[i];
            // Points up to borderLimit outside the limits are kept: with xLimitMin 10 and
            // borderLimit 2, x 8 is kept and x 7 skipped.
            if (p.x < WorldMapConfig.xLimitMin - WorldMapConfig.borderLimit || p.x > WorldMapConfig.xLimitMax + WorldMapConfig.borderLimit
                || p.y < WorldMapConfig.yLimitMin - WorldMapConfig.borderLimit || p.y > WorldMapConfig.yLimitMax + WorldMapConfig.borderLimit)
            {
                continue;
            }
            AddToTile(CurInfo.BorderPoints, TileOf(p.x, p.y), p);

            // A null group makes GetPrefab go straight to the bundle catalogue.
            GameObject obj = CreateFromPrefab(null, sData.borderLines.prefabNames[p.prefabIndex], ContainerMgr.Instance.Border.transform);
            if (obj != null)
            {
                Vector2 pos = WorldMapConfig.CoordinateToPos(new Vector2(p.x, p.y));
                // Border marks sit at height 0 at the cell's world position.
                obj.transform.position = new Vector3(pos.x, 0, pos.y);
                m_borderObjs.Add(obj);
            }
        }
    }

    /// <summary>
    /// A terrain loaded on demand (another map): its data is read and the map shows it.
    /// </summary>
    public void OnTerrainDataLoadEnd(int mapId)
    {
        // Forces EnsureMapData to read the data again even when the terrain name has not changed.
        m_hasData = false;
        // The current type is set first, since every Load writes into CurInfo.
        GetMapTypeInfo(RoleMgr.CurrentRole.mapType);
        LoadWaterData();
        LoadMetaData();
        LoadTerrainData();
        LoadIslandData();
        LoadTowerData();
        LoadDarkSeaData();
        LoadTradeIslandData();
        LoadColorOceanData();
        LoadReefData();
        // GenerateBorder returns early without m_hasData, so it runs after the Load calls have
        // read the data.
        GenerateBorder();
        LoadGateData();
        LoadRectAreaDecorateData();
        // WorldMapMgr is told only after every part has been loaded.
        WorldMapMgr.getInstance().OnMapTypeChanged();
    }
    #endregion

    #region prefabs
    /// <summary>
    /// A prefab from the named group, or from whichever group the catalogue puts it in.
    /// </summary>
    static GameObject GetPrefab(string groupName, string prefabName)
    {
        Object obj = null;
        // The named group is tried first. Only on a miss, and only when the catalogue lists the
        // prefab, is it taken from the catalogue's bundle. The result is null when neither has it.
        if (groupName != null)
        {
            obj = BundleManager.Instance.GetObject(groupName, prefabName);
        }
        if (obj == null && BundleConfigManager.Instance.IsPrefabInBundle(prefabName))
        {
            obj = BundleManager.Instance.GetObject(prefabName);
        }
        return obj as GameObject;
    }

    static GameObject CreateFromPrefab(string groupName, string prefabName, Transform parent)
    {
        GameObject prefab = GetPrefab(groupName, prefabName);
        if (prefab == null)
        {
            return null;
        }
        GameObject obj = Object.Instantiate(prefab) as GameObject;
        // The instance gets the prefab name without Unity's "(Clone)" suffix; m_islandMeshPool
        // relies on this name.
        obj.name = prefabName;
        obj.transform.parent = parent;
        return obj;
    }

    public GameObject GetCityRelatedPrefabByName(string name)
    {
        // These lookups differ only in the group tried first; troop and pet trade prefabs share
        // the WorldMapMotherShip group.
        return GetPrefab("CityRelated", name);
    }

    public GameObject GetMapBattlePrefabByName(string name)
    {
        return GetPrefab("WorldMapBattle_Boat", name);
    }

    public GameObject GetMapTroopPrefabByName(string name)
    {
        return GetPrefab("WorldMapMotherShip", name);
    }

    public GameObject GetPetTradeTroopPrefabByName(string name)
    {
        return GetPrefab("WorldMapMotherShip", name);
    }

    public GameObject GetMapParticlePrefabByName(string name)
    {
        return GetPrefab("WorldMapParticle", name);
    }

    public GameObject GetMapPoolPrefabByName(string name)
    {
        return GetPrefab("WorldMapRes", name);
    }

    public GameObject GetMapFTEPrefabByName(string name)
    {
        return GetPrefab("WorldMapFTE", name);
    }
    #endregion

    #region island slots
    SIslandSlot? GetSlot(int islandType, int slotId)
    {
        // The first islandMarks entry with a matching id decides. A slot id out of its range gives
        // null, and the getters below then answer zero.
        if (!m_hasData || sData.islandMarks == null)
        {
            return null;
        }
        for (int i = 0; i < sData.islandMarks.Length; i++)
        {
            if (sData.islandMarks[i].id == islandType)
            {
                SIslandSlot[] slots = sData.islandMarks[i].islandSlot;
                if (slotId >= 0 && slotId < slots.Length)
                {
                    return slots[slotId];
                }
                return null;
            }
        }
        return null;
    }

    public Vector2 GetMarchOffPos(int islandType, int slotId)
    {
        SIslandSlot? slot = GetSlot(islandType, slotId);
        return slot.HasValue ? new Vector2(slot.Value.marchX, slot.Value.marchZ) : Vector2.zero;
    }

    public Vector2 GetMarchOffPos0(int islandType, int slotId)
    {
        SIslandSlot? slot = GetSlot(islandType, slotId);
        return slot.HasValue ? new Vector2(slot.Value.marchX0, slot.Value.marchZ0) : Vector2.zero;
    }

    public Vector2 GetShowOffPos(int islandType, int slotId)
    {
        SIslandSlot? slot = GetSlot(islandType, slotId);
        return slot.HasValue ? new Vector2(slot.Value.showX, slot.Value.showZ) : Vector2.zero;
    }

    public Vector2 GetSuperMineShowOffPos(int islandType, int slotId)
    {
        // Super mines use the same show offset as any other slot.
        return GetShowOffPos(islandType, slotId);
    }

    public Vector2 GetPortOffPos(int islandType, int slotId)
    {
        SIslandSlot? slot = GetSlot(islandType, slotId);
        return slot.HasValue ? new Vector2(slot.Value.portX, slot.Value.portZ) : Vector2.zero;
    }

    public Vector2 GetPetOffPos(int islandType, int slotId)
    {
        SIslandSlot? slot = GetSlot(islandType, slotId);
        return slot.HasValue ? new Vector2(slot.Value.petX, slot.Value.petZ) : Vector2.zero;
    }

    public Vector2 GetFlagOffPos(int islandType, int slotId)
    {
        SIslandSlot? slot = GetSlot(islandType, slotId);
        return slot.HasValue ? new Vector2(slot.Value.flagX, slot.Value.flagZ) : Vector2.zero;
    }

    public float GetMapObjectOffY(int islandType, int slotId)
    {
        SIslandSlot? slot = GetSlot(islandType, slotId);
        return slot.HasValue ? slot.Value.y : 0f;
    }

    public int GetSlotDir(int islandType, int slotId)
    {
        SIslandSlot? slot = GetSlot(islandType, slotId);
        return slot.HasValue ? slot.Value.dir : 0;
    }

    /// <summary>
    /// The island slot's march waypoints, relative to the island; empty when the map has none.
    /// </summary>
    public Vector3[] GetWaypoint(int islandType, int slotId)
    {
        if (m_hasData && sData.islandWaypoints != null)
        {
            for (int i = 0; i < sData.islandWaypoints.Length; i++)
            {
                if (sData.islandWaypoints[i].id == islandType)
                {
                    Vector3[][] waypoints = sData.islandWaypoints[i].waypoints;
                    if (slotId >= 0 && slotId < waypoints.Length)
                    {
                        // A copy, so callers can shift the points without changing sData.
                        return (Vector3[])waypoints[slotId].Clone();
                    }
                }
            }
        }
        return new Vector3[0];
    }

    /// <summary>
    /// Adds an island slot's waypoints to a march: leaving (isEnd false) they are appended in
    /// order from the source island; arriving (isEnd true) they are put first, from the outermost
    /// in, around the destination island.
    /// </summary>
    public void InsertMarchWayPointAddition(int islandType, int slotId, Vector3 src, Vector3 dst, List<Vector3> list, bool isEnd)
    {
        // With waypoints w0, w1 and w2, leaving adds src+w0, src+w1, src+w2, and arriving adds
        // dst+w2, dst+w1, dst+w0. Both branches append to the end of list, so the caller decides
        // where in the march the points land.
        Vector3[] waypoints = GetWaypoint(islandType, slotId);
        if (isEnd)
        {
            for (int i = waypoints.Length - 1; i >= 0; i--)
            {
                list.Add(dst + waypoints[i]);
            }
        }
        else
        {
            for (int i = 0; i < waypoints.Length; i++)
            {
                list.Add(src + waypoints[i]);
            }
        }
    }
    #endregion

    #region towers, gates, areas
    static int CoordKeyOf(Vector2 worldPos)
    {
        // A world position becomes its map cell's key.
        Vector2 coord = WorldMapConfig.PosToCoordinate(worldPos);
        return WorldMapConfig.GetMapKey((int)coord.x, (int)coord.y);
    }

    static Vector2 FirstXZ(Dictionary<int, List<Vector3>> dic, int key, int index)
    {
        List<Vector3> list;
        if (dic != null && dic.TryGetValue(key, out list) && list.Count > 0)
        {
            // The index is clamped to the last entry, so with one boat position, index 1 gives
            // that one. The y part is dropped, and a missing key gives zero.
            Vector3 v = list[Mathf.Min(index, list.Count - 1)];
            return new Vector2(v.x, v.z);
        }
        return Vector2.zero;
    }

    /// <summary>
    /// The port tower's boat position, relative to the tower.
    /// </summary>
    public Vector2 getTowerBPosOffset(int mapKey)
    {
        return m_hasData ? FirstXZ(sData.towerBPos.bPosDic, mapKey, 0) : Vector2.zero;
    }

    /// <summary>
    /// Where the port tower's UI shows: its second boat position, or the first when it has one.
    /// </summary>
    public Vector2 getTowerBPosShowOffset(int mapKey)
    {
        return m_hasData ? FirstXZ(sData.towerBPos.bPosDic, mapKey, 1) : Vector2.zero;
    }

    public Vector2 getTowerMPosOffset(int mapKey)
    {
        return m_hasData ? FirstXZ(sData.towerMPos.mPosDic, mapKey, 0) : Vector2.zero;
    }

    SGate? FindGate(int mapKey)
    {
        if (!m_hasData || sData.gates == null)
        {
            return null;
        }
        for (int i = 0; i < sData.gates.Length; i++)
        {
            // A linear scan comparing each gate's cell key with mapKey; the first match wins.
            if (WorldMapConfig.GetMapKey(sData.gates[i].x, sData.gates[i].y) == mapKey)
            {
                return sData.gates[i];
            }
        }
        return null;
    }

    public Vector3[] GetGateShowPos(int mapKey)
    {
        SGate? gate = FindGate(mapKey);
        if (!gate.HasValue || gate.Value.showPoints == null)
        {
            return new Vector3[0];
        }
        Vector2[] points = gate.Value.showPoints;
        Vector3[] result = new Vector3[points.Length];
        for (int i = 0; i < points.Length; i++)
        {
            // Show points are lifted to y 0.
            result[i] = new Vector3(points[i].x, 0, points[i].y);
        }
        return result;
    }

    /// <summary>
    /// Through a gate, a march lands at the gate's waypoint nearest the other end; the offset is
    /// that waypoint's, relative to the gate.
    /// </summary>
    public Vector2 getGatePosOffset(int[] gates, Vector2 srcCoord, Vector2 desCoord, bool isSrc)
    {
        // isSrc picks which end is the gate; the other end's world position decides the waypoint.
        Vector2 gateCoord = isSrc ? srcCoord : desCoord;
        Vector2 otherCoord = isSrc ? desCoord : srcCoord;
        SGate? gate = FindGate(WorldMapConfig.GetMapKey((int)gateCoord.x, (int)gateCoord.y));
        if (!gate.HasValue || gate.Value.wayPoints == null || gate.Value.wayPoints.Length == 0)
        {
            return Vector2.zero;
        }

        Vector2 other = WorldMapConfig.CoordinateToPos(otherCoord);
        Vector2 best = gate.Value.wayPoints[0];
        for (int i = 1; i < gate.Value.wayPoints.Length; i++)
        {
            // Squared distances order the same way as distances, and on a tie the earlier waypoint
            // stays. A gate at world (0,0) with the other end at (10,0) and waypoints (1,0) and
            // (-1,0) gives offset (1,0).
            if ((gate.Value.wayPoints[i] - other).sqrMagnitude < (best - other).sqrMagnitude)
            {
                best = gate.Value.wayPoints[i];
            }
        }
        return best - WorldMapConfig.CoordinateToPos(gateCoord);
    }

    /// <summary>
    /// The half size (in map cells) that a point of the given position type covers.
    /// </summary>
    static float GetPosTypeRadius(int posType)
    {
        // Island points cover half a city tile; every other type covers nothing, so the line ends
        // at the point itself.
        if (posType == InvokeLua.Instance.GetLuaConst("SA_PosType.Island"))
        {
            return WorldMapConfig.MAP_CITY_TILE_WIDTH * 0.5f;
        }
        return 0f;
    }

    /// <summary>
    /// Where a march line ends at a point: at a port tower its boat position, otherwise at the
    /// edge of what the point covers, toward the other end.
    /// </summary>
    public Vector2 GetLineEndOffPosByPointType(Vector2 pos, Vector2 otherPos, int posType)
    {
        if (posType == InvokeLua.Instance.GetLuaConst("SA_PosType.bTower"))
        {
            return getTowerBPosOffset(CoordKeyOf(pos));
        }
        if (posType == InvokeLua.Instance.GetLuaConst("SA_PosType.mTower"))
        {
            return getTowerMPosOffset(CoordKeyOf(pos));
        }
        Vector2 dir = otherPos - pos;
        // Two nearly equal points give no direction, so zero is returned rather than normalizing a
        // near-zero vector.
        if (dir.sqrMagnitude < 1e-6f)
        {
            return Vector2.zero;
        }
        // For example, pos (0,0), otherPos (3,4) and an island type give (0.6,0.8) times half of
        // MAP_CITY_TILE_WIDTH.
        return dir.normalized * GetPosTypeRadius(posType);
    }

    /// <summary>
    /// Where a march stops at a point: the same place its line ends.
    /// </summary>
    public Vector2 GetMarchStopOffPosByPointType(Vector2 pos, Vector2 otherPos, int posType)
    {
        return GetLineEndOffPosByPointType(pos, otherPos, posType);
    }

    /// <summary>
    /// The tower area (mapTowerArea) whose polygon holds the map coordinate, or -1.
    /// </summary>
    public int GetAreaIDByPos(int x, int y)
    {
        if (!m_hasData || sData.mapTowerArea.area == null)
        {
            return -1;
        }
        // The coordinate is turned into a world position, since the polygons are built from
        // pointList's x and z.
        Vector2 p = WorldMapConfig.CoordinateToPos(new Vector2(x, y));
        foreach (KeyValuePair<int, int[]> kv in sData.mapTowerArea.area)
        {
            // Polygons are rebuilt from indices on every call; the first area in dictionary order
            // that holds the point is returned.
            Vector2[] polygon = new Vector2[kv.Value.Length];
            for (int i = 0; i < kv.Value.Length; i++)
            {
                Vector3 v = sData.mapTowerArea.pointList[kv.Value[i]];
                polygon[i] = new Vector2(v.x, v.z);
            }
            if (GameUtils.IsPointInPolygon(p, polygon))
            {
                return kv.Key;
            }
        }
        return -1;
    }

    /// <summary>
    /// The layout type of the tower block (sData.tower) whose box holds the map coordinate: 0
    /// normal, 10 big map, 100 royal city; -1 outside every block.
    /// </summary>
    public int GetAreaTypeByPos(int x, int y)
    {
        if (!m_hasData || sData.tower == null)
        {
            return -1;
        }
        for (int i = 0; i < sData.tower.Length; i++)
        {
            SWorldMapSymble t = sData.tower[i];
            // Box bounds are inclusive, and the first box that holds the point wins.
            if (x >= t.minX && x <= t.maxX && y >= t.minY && y <= t.maxY)
            {
                return t.type;
            }
        }
        return -1;
    }
    #endregion

    #region cover
    /// <summary>
    /// Marks the size x size cells around a point as covered by it (counted, as points overlap).
    /// </summary>
    public void AddCoverPos(int pos, int size)
    {
        ChangeCover(pos, size, 1);
    }

    public void RemoveCoverPos(int pos, int size)
    {
        ChangeCover(pos, size, -1);
    }

    void ChangeCover(int pos, int size, int delta)
    {
        int cx;
        int cy;
        WorldMapConfig.DecMapKey(pos, out cx, out cy);
        // half uses integer division: size 3 gives half 1 and a 3 x 3 block, while size 4 gives
        // half 2 and a 5 x 5 block.
        int half = size / 2;
        for (int x = cx - half; x <= cx + half; x++)
        {
            for (int y = cy - half; y <= cy + half; y++)
            {
                int key = WorldMapConfig.GetMapKey(x, y);
                int count;
                m_coverCount.TryGetValue(key, out count);
                count += delta;
                // A count that drops to zero or below removes the key, so IsCovered only sees
                // cells still held by some point.
                if (count > 0)
                {
                    m_coverCount[key] = count;
                }
                else
                {
                    m_coverCount.Remove(key);
                }
            }
        }
    }

    bool IsCovered(int x, int y)
    {
        return m_coverCount.ContainsKey(WorldMapConfig.GetMapKey(x, y));
    }
    #endregion

    #region path
    bool IsSea(int x, int y, HashSet<int> gateKeys)
    {
        byte[][] flags = sData.flags;
        // The grid is 1-based, so cell (1,1) is flags[0][0]; anything outside the grid is not sea.
        if (y < 1 || y > flags.Length || x < 1 || x > flags[y - 1].Length)
        {
            return false;
        }
        // A gate cell counts as sea whatever its flag.
        return flags[y - 1][x - 1] == 0 || (gateKeys != null && gateKeys.Contains(WorldMapConfig.GetMapKey(x, y)));
    }

    /// <summary>
    /// The straight route: the two ends.
    /// </summary>
    public List<Vector3> FindDirectPath(Vector3 from, Vector3 to, int[] gates = null)
    {
        // No grid check is made, and the gates are not looked at.
        List<Vector3> path = new List<Vector3>();
        path.Add(from);
        path.Add(to);
        return path;
    }

    /// <summary>
    /// A sea route between two world positions over the map's flag grid (flag 0 is open sea, the
    /// given gate cells are open too), as the ends and the corners between them. Empty when
    /// either end is not on open sea or no route exists.
    /// </summary>
    public List<Vector3> FindPath(Vector3 from, Vector3 to, int[] gates = null, bool isDirect = false)
    {
        if (isDirect)
        {
            return FindDirectPath(from, to, gates);
        }

        List<Vector3> result = new List<Vector3>();
        if (!m_hasData || sData.flags == null)
        {
            return result;
        }

        HashSet<int> gateKeys = null;
        if (gates != null)
        {
            // Gate keys go into a set for constant-time lookups in IsSea.
            gateKeys = new HashSet<int>(gates);
        }

        Vector2 start = WorldMapConfig.PosToCoordinate(from.x, from.z);
        Vector2 goal = WorldMapConfig.PosToCoordinate(to.x, to.z);
        int sx = (int)start.x, sy = (int)start.y, gx = (int)goal.x, gy = (int)goal.y;
        // Both end cells must be sea; otherwise no search is made.
        if (!IsSea(sx, sy, gateKeys) || !IsSea(gx, gy, gateKeys))
        {
            return result;
        }

        List<int> cells = AStar(sx, sy, gx, gy, gateKeys);
        if (cells == null)
        {
            return result;
        }

        // The route starts and ends at the exact given positions, not at cell centres.
        result.Add(from);
        // Only the cells where the route turns are kept.
        for (int i = 1; i < cells.Count - 1; i++)
        {
            int px, py, cx, cy, nx, ny;
            WorldMapConfig.DecMapKey(cells[i - 1], out px, out py);
            WorldMapConfig.DecMapKey(cells[i], out cx, out cy);
            WorldMapConfig.DecMapKey(cells[i + 1], out nx, out ny);
            // A cell is kept when its step in differs from its step out. From (1,1) through (2,1)
            // to (3,2), the steps (1,0) and (1,1) differ, so (2,1) becomes a corner at y 0.
            if (cx - px != nx - cx || cy - py != ny - cy)
            {
                Vector2 p = WorldMapConfig.CoordinateToPos(new Vector2(cx, cy));
                result.Add(new Vector3(p.x, 0, p.y));
            }
        }
        result.Add(to);
        return result;
    }

    /// <summary>
    /// The first four entries are straight steps and the last four are diagonals; AStar's d &gt;= 4
    /// tests rely on this order.
    /// </summary>
    static readonly int[] k_dx = { 1, -1, 0, 0, 1, 1, -1, -1 };
    static readonly int[] k_dy = { 0, 0, 1, -1, 1, -1, 1, -1 };

    /// <summary>
    /// A* over the map cells with 8 neighbours (diagonals cost sqrt 2 and may not cut a blocked
    /// corner); the cells of the route as map keys, or null.
    /// </summary>
    List<int> AStar(int sx, int sy, int gx, int gy, HashSet<int> gateKeys)
    {
        int startKey = WorldMapConfig.GetMapKey(sx, sy);
        int goalKey = WorldMapConfig.GetMapKey(gx, gy);
        Dictionary<int, float> cost = new Dictionary<int, float>();
        Dictionary<int, int> cameFrom = new Dictionary<int, int>();
        // Ordered by (f, key), so Min is the lowest estimate and ties go to the lower key.
        SortedSet<(float, int)> open = new SortedSet<(float, int)>();
        cost[startKey] = 0f;
        open.Add((Heuristic(sx, sy, gx, gy), startKey));

        // cost.Count counts every cell reached so far, which is what k_maxPathNodes caps.
        while (open.Count > 0 && cost.Count < k_maxPathNodes)
        {
            (float f, int key) cur = open.Min;
            open.Remove(cur);
            if (cur.key == goalKey)
            {
                // The route is rebuilt by following cameFrom back from the goal, then reversed to
                // run from the start.
                List<int> cells = new List<int>();
                int k = goalKey;
                cells.Add(k);
                while (k != startKey)
                {
                    k = cameFrom[k];
                    cells.Add(k);
                }
                cells.Reverse();
                return cells;
            }

            int x, y;
            WorldMapConfig.DecMapKey(cur.key, out x, out y);
            float g = cost[cur.key];
            for (int d = 0; d < 8; d++)
            {
                int nx = x + k_dx[d];
                int ny = y + k_dy[d];
                if (!IsSea(nx, ny, gateKeys))
                {
                    continue;
                }
                // A diagonal step needs both side cells to be sea, so the route never slips
                // between two blocked cells that touch at a corner.
                if (d >= 4 && (!IsSea(x + k_dx[d], y, gateKeys) || !IsSea(x, y + k_dy[d], gateKeys)))
                {
                    continue;
                }
                int nkey = WorldMapConfig.GetMapKey(nx, ny);
                // Straight steps cost 1 and diagonals about 1.414.
                float ng = g + (d >= 4 ? 1.41421356f : 1f);
                float old;
                if (cost.TryGetValue(nkey, out old))
                {
                    // Only a cheaper cost replaces an old one. A cell already taken off the open
                    // set can go back on if it is reached more cheaply.
                    if (ng >= old)
                    {
                        continue;
                    }
                    // The old entry is removed under the exact f it was added with, so the set
                    // never holds two entries for one cell.
                    open.Remove((old + Heuristic(nx, ny, gx, gy), nkey));
                }
                cost[nkey] = ng;
                cameFrom[nkey] = cur.key;
                open.Add((ng + Heuristic(nx, ny, gx, gy), nkey));
            }
        }
        return null;
    }

    static float Heuristic(int x, int y, int gx, int gy)
    {
        int dx = Mathf.Abs(x - gx);
        int dy = Mathf.Abs(y - gy);
        // Octile distance: dx 3 and dy 1 give 3 + 0.414 = 3.414, the cost of one diagonal and two
        // straight steps, so it never overestimates.
        return Mathf.Max(dx, dy) + 0.41421356f * Mathf.Min(dx, dy);
    }
    #endregion

    #region show
    Transform IslandRoot
    {
        get
        {
            return m_islandRootObj.transform;
        }
    }

    /// <summary>
    /// Shows the islands of the tiles around the data centre and removes those farther away.
    /// </summary>
    public void ShowTerrain(Vector2 centerPos, Vector2 centerData)
    {
        // Both centres are stored even when no data is loaded.
        tileCenter = centerPos;
        dataCenter = centerData;
        if (!m_hasData)
        {
            return;
        }

        TypeInfo info = CurInfo;
        // The tile is taken from the data centre, not from centerPos.
        Vector2 centerTile = TileOf(centerData.x, centerData.y);
        HashSet<int> keep = new HashSet<int>();
        for (int tx = -k_showTileRange; tx <= k_showTileRange; tx++)
        {
            for (int ty = -k_showTileRange; ty <= k_showTileRange; ty++)
            {
                List<IslandInfo> islands;
                if (!info.Tiles.TryGetValue(centerTile + new Vector2(tx, ty), out islands))
                {
                    continue;
                }
                foreach (IslandInfo ii in islands)
                {
                    // An island is kept even when it cannot be shown, so it is never picked for
                    // removal.
                    keep.Add(ii.id);
                    // Islands already shown, and those whose PrefIndex is beyond the prefab names,
                    // are not made again.
                    if (m_shownIslands.ContainsKey(ii.id) || ii.PrefIndex >= info.IslandPrefabNames.Count)
                    {
                        continue;
                    }
                    GameObject obj = CreateOrRetriveIslandMesh(info.IslandPrefabNames[ii.PrefIndex]);
                    if (obj != null)
                    {
                        Vector2 pos = WorldMapConfig.CoordinateToPos(new Vector2(ii.X, ii.Y));
                        obj.transform.position = new Vector3(pos.x, 0, pos.y);
                        // A scale of zero or less shows the island at size 1.
                        obj.transform.localScale = Vector3.one * (ii.Scale > 0 ? ii.Scale : 1f);
                        m_shownIslands.Add(ii.id, obj);
                    }
                }
            }
        }

        // Ids are collected first, since a dictionary cannot be changed while it is enumerated.
        List<int> remove = new List<int>();
        foreach (KeyValuePair<int, GameObject> kv in m_shownIslands)
        {
            if (!keep.Contains(kv.Key))
            {
                remove.Add(kv.Key);
            }
        }
        foreach (int id in remove)
        {
            ReturnIslandMesh(m_shownIslands[id]);
            m_shownIslands.Remove(id);
        }
    }

    public void ShowIslands()
    {
        foreach (GameObject obj in m_shownIslands.Values)
        {
            // Shown islands are only reactivated; none are made or removed.
            GameUtils.TrySetAcitve(obj, true);
        }
    }

    /// <summary>
    /// An island mesh by prefab name: a returned one when there is one, else a new one.
    /// </summary>
    public GameObject CreateOrRetriveIslandMesh(string name)
    {
        Stack<GameObject> pool;
        if (m_islandMeshPool.TryGetValue(name, out pool) && pool.Count > 0)
        {
            // A pooled mesh is reactivated and moved back under the island root before reuse.
            GameObject reused = pool.Pop();
            reused.SetActive(true);
            reused.transform.parent = IslandRoot;
            return reused;
        }
        return CreateFromPrefab(k_islandGroup, name, IslandRoot);
    }

    public void ReturnIslandMesh(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        Stack<GameObject> pool;
        // The stack is chosen by obj.name, so a renamed object would go to another prefab's stack.
        if (!m_islandMeshPool.TryGetValue(obj.name, out pool))
        {
            pool = new Stack<GameObject>();
            m_islandMeshPool.Add(obj.name, pool);
        }
        obj.SetActive(false);
        // Waiting meshes are parked inactive under the IslandPool container.
        obj.transform.parent = ContainerMgr.Instance.IslandPool.transform;
        pool.Push(obj);
    }

    /// <summary>
    /// Keeps a few random ornaments (whales and the like) swimming around the data centre; one
    /// that leaves is replaced.
    /// </summary>
    public void ShowRandomOrnaments()
    {
        if (!m_hasData || sData.mapOrnaments.prefabNames == null || sData.mapOrnaments.prefabNames.Count == 0)
        {
            return;
        }
        // Ornaments are spread around the data centre, converted to a world position.
        Vector2 center = WorldMapConfig.CoordinateToPos(dataCenter);
        while (m_randomOrnaments.Count < k_randomOrnamentCount)
        {
            string name = sData.mapOrnaments.prefabNames[Random.Range(0, sData.mapOrnaments.prefabNames.Count)];
            GameObject obj = CreateFromPrefab(null, name, ContainerMgr.Instance.Ornament.transform);
            if (obj == null)
            {
                // A missing prefab ends this call.
                return;
            }
            // Random.insideUnitCircle gives a point within one grid width of the centre.
            Vector2 off = Random.insideUnitCircle * WorldMapConfig.GridWidth;
            Vector2 coord = WorldMapConfig.PosToCoordinate(center.x + off.x, center.y + off.y);
            // A covered cell destroys the new ornament and ends this call; the next call tries
            // again with new random picks.
            if (IsCovered((int)coord.x, (int)coord.y))
            {
                // Ornaments keep off the cells that cities and buildings cover.
                Object.Destroy(obj);
                return;
            }
            obj.transform.position = new Vector3(center.x + off.x, 0, center.y + off.y);
            m_randomOrnaments.Add(obj);
        }
    }

    /// <summary>
    /// Places the map's dark sea pieces, after the player's city is on the map.
    /// </summary>
    public void InitDarkSea()
    {
        if (!m_hasData)
        {
            return;
        }
        List<SDarkSea> seas = sData.mapDarkSea.darkSea;
        for (int i = 0; i < seas.Count; i++)
        {
            SDarkSea ds = seas[i];
            // The dark sea id is both its key and its index into prefabNames. Pieces already
            // placed, or with no prefab, are skipped.
            if (m_darkSeas.ContainsKey(ds.id) || ds.id >= sData.mapDarkSea.prefabNames.Count)
            {
                continue;
            }
            GameObject obj = CreateFromPrefab(null, sData.mapDarkSea.prefabNames[ds.id], ContainerMgr.Instance.DarkSeaRoot.transform);
            if (obj != null)
            {
                // Position, rotation and scale are used as stored, in world units, without a
                // coordinate conversion.
                obj.transform.position = new Vector3(ds.x, ds.y, ds.z);
                obj.transform.eulerAngles = new Vector3(ds.rx, ds.ry, ds.rz);
                obj.transform.localScale = new Vector3(ds.sx, ds.sy, ds.sz);
                m_darkSeas[ds.id] = obj;
            }
        }
    }

    public void InitRectAreaDecoration()
    {
        if (!m_hasData)
        {
            return;
        }
        SRectAreaDecorate[] decorates = sData.areaDecorateLines.decorates;
        for (int i = 0; i < decorates.Length; i++)
        {
            GameObject obj = CreateFromPrefab(null, sData.areaDecorateLines.prefabNames[decorates[i].prefabIndex], ContainerMgr.Instance.RectAreaRoot.transform);
            if (obj != null)
            {
                Vector2 pos = WorldMapConfig.CoordinateToPos(new Vector2(decorates[i].x, decorates[i].y));
                obj.transform.position = new Vector3(pos.x, 0, pos.y);
                // Only the y rotation is set, from the stored rx.
                obj.transform.eulerAngles = new Vector3(0, decorates[i].rx, 0);
            }
        }
    }

    /// <summary>
    /// Dark sea from Lua: a piece at the position, spread over the given corner cells.
    /// </summary>
    public void ShowDarkSea(int pos, int[] verts, float adjustScaleX, float adjustScaleZ)
    {
        GameObject obj;
        // The key is the negated pos, so a second call for the same pos moves and rescales the
        // existing piece.
        if (!m_darkSeas.TryGetValue(-pos, out obj))
        {
            obj = CreateFromPrefab("WorldMapEnv", "DarkSea", ContainerMgr.Instance.DarkSeaRoot.transform);
            if (obj == null)
            {
                return;
            }
            m_darkSeas[-pos] = obj;
        }
        Vector2 p = WorldMapConfig.CoordinateToPos(pos);
        obj.transform.position = new Vector3(p.x, 0, p.y);
        Bounds bounds = VertBounds(verts);
        // For example, corner cells spanning 40 by 20 world units with adjust 0.5 and 1 give scale
        // (20, 1, 20).
        obj.transform.localScale = new Vector3(bounds.size.x * adjustScaleX, 1, bounds.size.z * adjustScaleZ);
    }

    /// <summary>
    /// Bubbles along the edges of a dark sea polygon (corner cells as map keys), count of them,
    /// each edgeWidth by edgeHeight.
    /// </summary>
    public void AddDarkSeaBubble(int pos, int[] verts, float edgeWidth, float edgeHeight, int count)
    {
        List<GameObject> bubbles;
        if (m_darkSeaBubbles.TryGetValue(pos, out bubbles))
        {
            // Any earlier bubbles for this pos are destroyed before the new set is built.
            foreach (GameObject b in bubbles)
            {
                Object.Destroy(b);
            }
        }
        bubbles = new List<GameObject>();
        m_darkSeaBubbles[pos] = bubbles;
        if (verts == null || verts.Length < 2)
        {
            // Fewer than two corners give no edge, so the pos keeps an empty list.
            return;
        }

        for (int i = 0; i < count; i++)
        {
            int e = i % verts.Length;
            Vector2 a = WorldMapConfig.CoordinateToPos(verts[e]);
            Vector2 b = WorldMapConfig.CoordinateToPos(verts[(e + 1) % verts.Length]);
            // Bubble i sits on edge i mod n, and the round i / n (integer division) sets how far
            // along the edge it sits. With 4 corners and count 8, bubbles 0 to 3 sit a quarter of
            // the way along their edges and bubbles 4 to 7 three quarters.
            Vector2 p = Vector2.Lerp(a, b, (i / verts.Length + 0.5f) / Mathf.Max(1, count / verts.Length));
            GameObject obj = CreateFromPrefab("WorldMapEnv", "DarkSeaBubble", ContainerMgr.Instance.DarkSeaRoot.transform);
            if (obj == null)
            {
                // A missing prefab ends the loop; bubbles already made stay in the list.
                return;
            }
            obj.transform.position = new Vector3(p.x, 0, p.y);
            obj.transform.localScale = new Vector3(edgeWidth, 1, edgeHeight);
            bubbles.Add(obj);
        }
    }

    static Bounds VertBounds(int[] verts)
    {
        Bounds bounds = new Bounds();
        for (int i = 0; verts != null && i < verts.Length; i++)
        {
            Vector2 p = WorldMapConfig.CoordinateToPos(verts[i]);
            // The first point starts a zero-size box; null or empty verts give a default box of
            // size zero.
            if (i == 0)
            {
                bounds = new Bounds(new Vector3(p.x, 0, p.y), Vector3.zero);
            }
            else
            {
                bounds.Encapsulate(new Vector3(p.x, 0, p.y));
            }
        }
        return bounds;
    }

    /// <summary>
    /// A scripted tutorial battle on the map: its scene (FTEBattle_ + scene id) is shown until the
    /// chapter battle closes.
    /// </summary>
    public void AddFakeFTEBattle(long battleID, int sceneID)
    {
        // A battle already shown is not made again.
        if (m_fakeBattles.ContainsKey(battleID))
        {
            return;
        }
        // With no parent, the scene sits at the top of the hierarchy.
        GameObject obj = CreateFromPrefab("WorldMapFTE", "FTEBattle_" + sceneID, null);
        if (obj != null)
        {
            m_fakeBattles.Add(battleID, obj);
        }
    }

    public void CloseChapterBattle()
    {
        foreach (GameObject obj in m_fakeBattles.Values)
        {
            // Every fake battle is destroyed, whichever call made it.
            Object.Destroy(obj);
        }
        m_fakeBattles.Clear();
    }
    #endregion
}
