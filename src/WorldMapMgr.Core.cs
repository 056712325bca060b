using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The core piece of WorldMapMgr: the singleton, the point store (mapInfo per view tile), the
/// scene objects of the points, the troops and their lines, and the per-frame update that the
/// ocean tile component drives.
/// </summary>
public partial class WorldMapMgr
{
    private static WorldMapMgr s_instance;

    public static WorldMapMgr getInstance()
    {
        if (s_instance == null)
        {
            s_instance = new WorldMapMgr();
        }
        return s_instance;
    }

    #region static state and colours
    public static bool bIsInSelectAreaPhaseFlag = false;
    public static bool bIsZoomMiniMapArea = false;
    public static float mapPopMenuShowMinTime = 0.5f;

    public static Color myTxtColor = new Color(0.31f, 0.93f, 0.31f, 1f);
    public static Color friendTxtColor = new Color(0.35f, 0.71f, 1f, 1f);
    public static Color enemyTxtColor = new Color(1f, 0.33f, 0.29f, 1f);
    public static Color friendTxtBySetting = new Color(0.85f, 0.56f, 1f, 1f);
    public static Color enemyTxtBySetting = new Color(1f, 0.65f, 0.2f, 1f);

    // Alliance logo palettes, indexed by the keys GlobalSetting decodes from the packed logo.
    private static readonly Color[] s_unionLogoColors = new Color[]
    {
        new Color(1f, 1f, 1f, 1f), new Color(0.91f, 0.26f, 0.21f, 1f), new Color(0.98f, 0.6f, 0.13f, 1f),
        new Color(0.99f, 0.85f, 0.21f, 1f), new Color(0.3f, 0.73f, 0.31f, 1f), new Color(0.13f, 0.59f, 0.95f, 1f),
        new Color(0.4f, 0.23f, 0.72f, 1f), new Color(0.62f, 0.62f, 0.62f, 1f),
    };
    private static readonly Color[] s_unionLogoBGColors = new Color[]
    {
        new Color(0.2f, 0.2f, 0.2f, 1f), new Color(0.55f, 0.11f, 0.11f, 1f), new Color(0.6f, 0.33f, 0.05f, 1f),
        new Color(0.6f, 0.52f, 0.08f, 1f), new Color(0.11f, 0.42f, 0.13f, 1f), new Color(0.05f, 0.28f, 0.55f, 1f),
        new Color(0.23f, 0.12f, 0.45f, 1f), new Color(0.35f, 0.35f, 0.35f, 1f),
    };
    // Area colours of the hydra (occupied) areas and of the safe areas, by area level.
    private static readonly Color[] s_hydraBgColors = new Color[]
    {
        new Color(0.16f, 0.3f, 0.45f, 1f), new Color(0.2f, 0.38f, 0.3f, 1f), new Color(0.42f, 0.36f, 0.16f, 1f),
        new Color(0.45f, 0.2f, 0.16f, 1f), new Color(0.36f, 0.16f, 0.45f, 1f),
    };
    private static readonly Color[] s_hydraGlowColors = new Color[]
    {
        new Color(0.35f, 0.65f, 1f, 1f), new Color(0.4f, 0.9f, 0.6f, 1f), new Color(1f, 0.85f, 0.35f, 1f),
        new Color(1f, 0.45f, 0.35f, 1f), new Color(0.8f, 0.4f, 1f, 1f),
    };
    private static readonly float[] s_hydraHighlights = new float[] { 0.6f, 0.7f, 0.8f, 0.9f, 1f };
    private static readonly float[] s_areaHighlights = new float[] { 0.5f, 0.6f, 0.7f, 0.8f, 0.9f, 1f };
    private static readonly Color s_safeAreaBgColor = new Color(0.12f, 0.35f, 0.35f, 1f);
    private static readonly Color s_safeAreaGlowColor = new Color(0.3f, 1f, 0.9f, 1f);

    private static T PickByIndex<T>(T[] table, int index)
    {
        // Out-of-range keys take the nearest end of the table.
        return table[Mathf.Clamp(index, 0, table.Length - 1)];
    }

    public static Color GetUnionLogoColor(int index)
    {
        return PickByIndex(s_unionLogoColors, index);
    }

    public static Color GetUnionLogoBGColor(int index)
    {
        return PickByIndex(s_unionLogoBGColors, index);
    }

    /// <summary>
    /// The area background is the logo background colour at half brightness.
    /// </summary>
    public static Color GetUnionBGColor(int index)
    {
        Color c = GetUnionLogoBGColor(index);
        return new Color(c.r * 0.5f, c.g * 0.5f, c.b * 0.5f, c.a);
    }

    public static Color GetHydraBgColor(int level)
    {
        return PickByIndex(s_hydraBgColors, level);
    }

    public static Color GetHydraGlowColor(int level)
    {
        return PickByIndex(s_hydraGlowColors, level);
    }

    public static float GetHydraHighlight(int level)
    {
        return PickByIndex(s_hydraHighlights, level);
    }

    public static float GetGlowHighlight(int level)
    {
        return PickByIndex(s_hydraHighlights, level);
    }

    public static float GetAreaHighlight(int colorIndex)
    {
        return PickByIndex(s_areaHighlights, colorIndex);
    }

    /// <summary>
    /// Safe areas use one colour; their level only changes the highlight.
    /// </summary>
    public static Color GetSABgColor(int level)
    {
        return s_safeAreaBgColor;
    }

    public static Color GetSAGlowColor(int level)
    {
        return s_safeAreaGlowColor;
    }

    public static float GetSAGlowHighlight(int level)
    {
        return PickByIndex(s_areaHighlights, level);
    }
    #endregion

    #region map data
    // tileKey -> pos -> point record, for the tiles of the current 3x3 view block.
    public Dictionary<int, Dictionary<int, CPointBase>> mapInfo = new Dictionary<int, Dictionary<int, CPointBase>>();
    // The batch handed over by CoroutineMgr for the running UpdateOceanPointsEnd.
    public Dictionary<int, Dictionary<int, CPointBase>> tmpMapInfo = new Dictionary<int, Dictionary<int, CPointBase>>();
    // The record last parsed from Lua, before HandleMapDataFunctionByType dispatches it.
    public CPointBase mapDataInfo;
    public bool needUseBackMapInfo = false;
    public int isLoadOceanTile = 0;
    public int m_viewTileKey = 0;

    public bool hasEnterGame = false;
    public bool isFirstInMap = true;
    public bool needResume = false;
    public bool hideObjectForBattle = false;
    public bool bNeedSelectAreaFlag = false;
    public int curMapID = -1;
    public int curMapType = -1;
    public int curTerrainID = -1;
    public int mapWidth = 2292;
    public int mapHeight = 2292;
    #endregion

    #region scene objects
    private GameObject m_resourcePointRoot;
    public GameObject resourcePointRoot
    {
        get
        {
            if (m_resourcePointRoot == null)
            {
                m_resourcePointRoot = new GameObject("ResourcePointRoot");
            }
            return m_resourcePointRoot;
        }
        set { m_resourcePointRoot = value; }
    }
    // Scene objects of the points by their object name.
    private Dictionary<string, GameObject> m_pointObjects = new Dictionary<string, GameObject>();
    private int m_pointObjectNextIndex = 0;

    public UtilsMyCity utilsMyCity;
    public MapCityBuilding myMapCity;
    public PlayerInfo myPlayerIconInfo;
    public BattleObjCreator headquater;
    public bool clickCityBigObject = false;
    public float myCityFireTime = 0;
    public float MapPopPressTimeStamp = 0;
    public Vector3 updateFlagPointCamPos = Vector3.zero;
    public GameObject troopLinePrefab;
    public Material[] relicNpcMaterials = new Material[0];
    public bool m_isBattleBundleLoad = false;
    public MapCityBuilding cityRefresh;
    public Vector2 worldCenterTowerPos = Vector2.zero;
    #endregion

    #region battles and object lists
    public BattleObjCreatorMap m_enterBattleNow;
    public BattleObjCreatorMap m_mapBattleNow;
    public List<BattleObjCreatorMap> m_allMapBattle = new List<BattleObjCreatorMap>();
    public List<FVMapBattleField> m_allMapFVBattle = new List<FVMapBattleField>();
    public FVMapBattleBuffs m_MapFVBattleBuffs;

    public List<Base> m_allBase = new List<Base>();
    public List<MapCityBuilding> m_allMapCity = new List<MapCityBuilding>();
    public List<ForDemoFakeBase> fordemo = new List<ForDemoFakeBase>();
    public List<ForDemoFakeBase> m_allCitys = new List<ForDemoFakeBase>();
    public List<ForDemoFakeBase> m_allFlagPoint = new List<ForDemoFakeBase>();
    public List<ForDemoFakeBase> m_allIconWarPointFriendly = new List<ForDemoFakeBase>();
    public List<ForDemoFakeBase> m_allIconWarPointEnemy = new List<ForDemoFakeBase>();
    public List<ForDemoFakeBase> m_allIconWarThird = new List<ForDemoFakeBase>();
    public List<AllianceTurretPoint> m_allTurret = new List<AllianceTurretPoint>();
    public Dictionary<int, List<SMapBuildingInfo>> m_TowerBuildingInfo = new Dictionary<int, List<SMapBuildingInfo>>();
    public Dictionary<long, Dictionary<int, GameObject>> m_movingObjs = new Dictionary<long, Dictionary<int, GameObject>>();
    #endregion

    #region territory and relics
    // One table per territory type: 0 the world map, 1 and 2 the minimap layers.
    public Dictionary<long, Dictionary<int, MapAllianceTerritory>>[] m_mapTerritoryInfo = new Dictionary<long, Dictionary<int, MapAllianceTerritory>>[]
    {
        new Dictionary<long, Dictionary<int, MapAllianceTerritory>>(),
        new Dictionary<long, Dictionary<int, MapAllianceTerritory>>(),
        new Dictionary<long, Dictionary<int, MapAllianceTerritory>>(),
    };
    public Material m_mapTerritorySharedMaterial;
    public Material m_mapTerritorySharedMaterial2;
    public Material m_mapTerritorySharedMaterial3;
    public Material m_mapTerritorySharedMaterial4;
    public Dictionary<int, RelicBaseElement> m_relicBaseElement = new Dictionary<int, RelicBaseElement>();
    public WorldBossStageControl m_worldBossStage;

    // Scratch buffers of the territory outline code, reused between calls.
    private Dictionary<Vector3, VectorSet> m_lineList = new Dictionary<Vector3, VectorSet>();
    private List<Vector3> keys = new List<Vector3>();
    private List<int> values = new List<int>();
    private List<Vector3> list = new List<Vector3>();
    private Dictionary<Vector3, int> list_noAcross = new Dictionary<Vector3, int>();
    private List<int> pointIndexList = new List<int>();
    private List<int> pointIndexList_noAcross = new List<int>();
    private List<Vector3> pointLists = new List<Vector3>();
    private List<Vector3> pointLists_noAcross = new List<Vector3>();
    private int[] m_indexSingle = new int[1];
    private List<int> m_uselessTerritoryPointIndex = new List<int>();
    private List<Vector3> m_cornerPtList = new List<Vector3>();

    /// <summary>
    /// The edge of a tile's diamond on the side named by type, as a directed segment: going
    /// x+ -> y+ -> x- -> y- walks round the tile, so edges of neighbouring tiles chain head to
    /// tail into closed outlines. poff is the tile centre relative to the territory centre.
    /// </summary>
    public void GetEdgrOffPosByType(string type, Vector2 poff, out Vector3 head, out Vector3 tail)
    {
        // A coordinate step is half a world unit on both axes, so the diamond's corners lie half a
        // unit from its centre along x and along z.
        Vector2 left = new Vector2(-0.5f, 0);
        Vector2 right = new Vector2(0.5f, 0);
        Vector2 down = new Vector2(0, -0.5f);
        Vector2 up = new Vector2(0, 0.5f);
        Vector2 a;
        Vector2 b;
        switch (type)
        {
            case "x+":
                a = down;
                b = left;
                break;
            case "y+":
                a = left;
                b = up;
                break;
            case "x-":
                a = up;
                b = right;
                break;
            case "y-":
                a = right;
                b = down;
                break;
            default:
                a = Vector2.zero;
                b = Vector2.zero;
                break;
        }
        head = new Vector3(poff.x + a.x, 0, poff.y + a.y);
        tail = new Vector3(poff.x + b.x, 0, poff.y + b.y);
    }
    #endregion

    #region troops
    // marchid -> troop on the map.
    public Dictionary<long, WorldMapTroopInfo> allTroops2 = new Dictionary<long, WorldMapTroopInfo>();
    private List<long> m_troopKeys = new List<long>();
    #endregion

    /// <summary>
    /// Per frame, from the ocean tile component. When the camera has moved, or a point has just
    /// raised its map flag (which zeroes updateFlagPointCamPos), the map flags take the height
    /// that goes with the camera's.
    /// </summary>
    public void Update()
    {
        if (!hasEnterGame || !Loading.IsMap || Loading.IsLoading)
        {
            return;
        }
        // The first view is the one around the player's city; once its points are in, later views
        // follow the camera.
        if (isFirstInMap && m_viewTileKey != 0 && isLoadOceanTile <= 0)
        {
            isFirstInMap = false;
        }
        if (CameraUtils.Instance.CameraCtr == null)
        {
            return;
        }
        Vector3 camPos = CameraUtils.Instance.CameraCtr.transform.localPosition;
        if (camPos == updateFlagPointCamPos)
        {
            return;
        }
        updateFlagPointCamPos = camPos;
        for (int i = m_allFlagPoint.Count - 1; i >= 0; i--)
        {
            ForDemoFakeBase point = m_allFlagPoint[i];
            if (point == null)
            {
                m_allFlagPoint.RemoveAt(i);
            }
            else if (point.mapFlagPoint != null)
            {
                point.UpdateMapFlagPos();
            }
        }
    }

    #region point objects
    public bool IsMyCity(CPointBase info)
    {
        if (info == null || info.pointType != "City")
        {
            return false;
        }
        if (TutorialMgr.getInstance().IsTutorialOffLine())
        {
            return info.pos == TutorialConfig.fakeMyCityCoord || info.playerID == RoleMgr.CurrentRole.playerID;
        }
        return info.playerID == RoleMgr.CurrentRole.playerID;
    }

    public GameObject FindPointObject(string objName)
    {
        if (string.IsNullOrEmpty(objName))
        {
            return null;
        }
        GameObject obj;
        if (m_pointObjects.TryGetValue(objName, out obj) && obj != null)
        {
            return obj;
        }
        return null;
    }

    /// <summary>
    /// The prefab of a point: the record's own prefab name when it carries one, otherwise the
    /// point type.
    /// </summary>
    public string GetPrefByPointInfo(CPointBase info)
    {
        string prefab;
        if (info.TryGet<string>("prefab", out prefab) && !string.IsNullOrEmpty(prefab))
        {
            return prefab;
        }
        return info.pointType;
    }

    /// <summary>
    /// Spawns a point's prefab from its pool (pooled by the prefab's name), names the object and
    /// hangs it under the point root.
    /// </summary>
    public GameObject InstantiatePoint(string pointType, string objName, GameObject prefab)
    {
        if (prefab == null)
        {
            Debug.LogError("InstantiatePoint: no prefab for " + pointType + " " + objName);
            return null;
        }
        GameObject obj = PoolManager.Spawn(prefab.name, false);
        if (obj == null)
        {
            return null;
        }
        obj.SetActive(true);
        obj.name = objName;
        obj.transform.parent = resourcePointRoot.transform;
        m_pointObjects[objName] = obj;
        return obj;
    }

    /// <summary>
    /// Finds the scene object of a point, or creates it at the point's tile. needUpdate refreshes
    /// an object that already stands; isForce always makes a new object (tutorial points that
    /// share one record).
    /// </summary>
    public GameObject GetOceanPointByInfo(CPointBase info, bool needUpdate, bool isForce = false)
    {
        if (info == null)
        {
            return null;
        }
        GameObject obj = isForce ? null : FindPointObject(info.gameObjectName);
        if (obj != null)
        {
            if (needUpdate)
            {
                UpdatePointByInfo(info, obj);
            }
            return obj;
        }

        string prefab = GetPrefByPointInfo(info);
        string objName = string.Format("{0}_{1}_{2}", info.pointType, info.pos, m_pointObjectNextIndex);
        m_pointObjectNextIndex++;
        obj = InstantiatePoint(info.pointType, objName, TerrainManager.getInstance().GetMapPoolPrefabByName(prefab));
        if (obj == null)
        {
            return null;
        }
        info.gameObjectName = objName;
        info.gameObjectPrefName = prefab;

        int x;
        int y;
        WorldMapConfig.DecMapKey(info.pos, out x, out y);
        Vector2 pos = WorldMapConfig.CoordinateToPos(x, y);
        obj.transform.position = new Vector3(pos.x, 0, pos.y);

        ForDemoFakeBase fdfb = obj.GetComponent<ForDemoFakeBase>();
        if (fdfb != null)
        {
            fdfb.owner = info.owner;
            fdfb.playerID = info.playerID;
            fdfb.unionID = info.unionID;
            fdfb.battleID = info.battleID;
            fdfb.cityPos = obj.transform.position;
            fdfb.c_pos = new Vector2(x, y);
            if (info.pointType == "City" && !m_allCitys.Contains(fdfb))
            {
                m_allCitys.Add(fdfb);
            }
        }

        if (info.pointType == "City")
        {
            PointCity.InitPoint(info, obj);
        }
        else
        {
            UpdatePointByInfo(info, obj);
        }
        return obj;
    }

    /// <summary>
    /// Writes a record into its scene object through the point type's helper.
    /// </summary>
    private void UpdatePointByInfo(CPointBase info, GameObject obj)
    {
        switch (info.pointType)
        {
            case "City": PointCity.UpdatePoint(info, obj); break;
            case "Monster": PointMonster.UpdatePoint(info, obj); break;
            case "MTower": PointMTower.UpdatePoint(info, obj); break;
            case "BTower": PointBTower.UpdatePoint(info, obj); break;
            case "EmptyCity": PointEmptyCity.UpdatePoint(info, obj); break;
            case "AllianceFortress": PointAllianceFortress.UpdatePoint(info, obj); break;
            case "AllianceFlag": PointAllianceFlag.UpdatePoint(info, obj); break;
            case "AllianceDepot": PointAllianceDepot.UpdatePoint(info, obj); break;
            case "AllianceDock": PointAllianceDock.UpdatePoint(info, obj); break;
            case "AllianceRes": PointAllianceRes.UpdatePoint(info, obj); break;
            case "AllianceTurret": PointAllianceTurret.UpdatePoint(info, obj); break;
            case "AllianceEliteBoss": PointAllianceEliteBoss.UpdatePoint(info, obj); break;
            case "AllianceCSWar": PointAllianceCSWar.UpdatePoint(info, obj); break;
            case "AllianceCSAirDrop": PointAllianceCSAirDrop.UpdatePoint(info, obj); break;
            case "NPCDepotM": PointNPCDepotM.UpdatePoint(info, obj); break;
            case "NPCDepotB": PointNPCDepotB.UpdatePoint(info, obj); break;
            case "RelicCenter": PointRelicCenter.UpdatePoint(info, obj); break;
            case "RelicNPC": PointRelicNPC.UpdatePoint(info, obj); break;
            case "WorldBoss": PointWorldBoss.UpdatePoint(info, obj); break;
            case "BossDare": PointBossDare.UpdatePoint(info, obj); break;
            case "PumpkinMonster": PointPumpkinMonster.UpdatePoint(info, obj); break;
            case "PumpkinClown": PointPumpkinClown.UpdatePoint(info, obj); break;
            case "ThanksGivingMonster": PointThanksGivingMonster.UpdatePoint(info, obj); break;
            // Kinds without a point helper: the record (or its kind, size or turn) goes to the point's own setter.
            case "Swirl": obj.GetComponent<SwirlPoint>().SetSwirlType(((CPointSwirl)info).type); break;
            case "SwirlMonster": obj.GetComponent<SwirlMonsterPoint>().SetRotateY(((CPointSwirlMonster)info).rotateY); break;
            case "Unknow": obj.GetComponent<UnknowPoint>().SetSize(((CPointUnknow)info).size, info.pos); break;
            case "Invader": obj.GetComponent<InvaderPoint>().SetPointData((CPointInvader)info); break;
            case "Fort": UpdateFort(info, obj); break;
            default:
                ForDemoFakeBase fdfb = obj.GetComponent<ForDemoFakeBase>();
                if (fdfb != null)
                {
                    fdfb.owner = info.owner;
                    fdfb.battleID = info.battleID;
                }
                break;
        }
    }

    /// <summary>
    /// Takes a point's object off the map and back to the pool. needDestroyMesh destroys the
    /// point's mesh first, so the pooled object is built again when it is next spawned.
    /// </summary>
    public void DestroyPoint(GameObject obj, bool needDestroyMesh = false)
    {
        if (obj == null)
        {
            return;
        }
        m_pointObjects.Remove(obj.name);
        ForDemoFakeBase fdfb = obj.GetComponent<ForDemoFakeBase>();
        if (fdfb != null)
        {
            m_allCitys.Remove(fdfb);
            if (needDestroyMesh && fdfb.mesh != null)
            {
                GameObject.Destroy(fdfb.mesh);
                fdfb.mesh = null;
            }
        }
        PoolManager.Despawn(obj);
    }
    #endregion

    #region view of all points
    public void ShowAllText()
    {
        for (int i = 0; i < fordemo.Count; i++)
        {
            if (fordemo[i] != null)
            {
                fordemo[i].ShowText();
            }
        }
    }

    public void HideAllText()
    {
        for (int i = 0; i < fordemo.Count; i++)
        {
            if (fordemo[i] != null)
            {
                fordemo[i].HideText();
            }
        }
    }

    /// <summary>
    /// Island slots are the building points of the cities; they are shown or hidden with them.
    /// </summary>
    public void SetSlotsShow(bool show)
    {
        for (int i = 0; i < m_allCitys.Count; i++)
        {
            ForDemoFakeBase city = m_allCitys[i];
            if (city == null)
            {
                continue;
            }
            Transform slots = city.transform.FindChild("Slots");
            if (slots != null)
            {
                slots.gameObject.SetActive(show);
            }
        }
    }

    /// <summary>
    /// While a battle is watched close up every other point and troop is hidden; keep stays.
    /// </summary>
    public void HideObjForBattle(bool hide, GameObject keep)
    {
        hideObjectForBattle = hide;
        foreach (GameObject obj in m_pointObjects.Values)
        {
            if (obj == null || obj == keep)
            {
                continue;
            }
            obj.SetActive(!hide);
        }
        if (hide)
        {
            HideAllTroops();
        }
        else
        {
            ShowAllTroops();
        }
    }

    /// <summary>
    /// Loaded once with the map bundle: the point text meshes get room for the longest names.
    /// </summary>
    public void ExpandTexterSize()
    {
        for (int i = 0; i < fordemo.Count; i++)
        {
            TextMesh text = fordemo[i] != null ? fordemo[i].GetComponentInChildren<TextMesh>() : null;
            if (text != null && text.characterSize < 1f)
            {
                text.characterSize = 1f;
            }
        }
    }
    #endregion

    #region tutorial points
    private GameObject CreatePointForTutorial(string prefab, string objName)
    {
        GameObject obj = PoolManager.Spawn(prefab, false);
        if (obj == null)
        {
            return null;
        }
        obj.SetActive(true);
        obj.name = objName;
        m_pointObjects[objName] = obj;
        return obj;
    }

    public GameObject CreateCityForTutorial(string name)
    {
        return CreatePointForTutorial("City", "City_" + name);
    }

    public GameObject CreateMonsterForTutorial(string name)
    {
        return CreatePointForTutorial("Monster", "Monster_" + name);
    }

    public GameObject CreateEliteMonsterForTutorial(string name)
    {
        return CreatePointForTutorial("EliteMonster", "EliteMonster_" + name);
    }
    #endregion

    #region troops
    public Troop FindTroopByMarchId(long marchId)
    {
        WorldMapTroopInfo info;
        if (allTroops2.TryGetValue(marchId, out info))
        {
            return info.troop;
        }
        return null;
    }

    public Troop FindTroopByTroopId(long troopId)
    {
        foreach (WorldMapTroopInfo info in allTroops2.Values)
        {
            if (info.troop != null && info.troop.troopID == troopId)
            {
                return info.troop;
            }
        }
        return null;
    }

    /// <summary>
    /// The troop with this troop id, or else the one heading for targetPos (a tile coordinate);
    /// id gets its march id.
    /// </summary>
    public Troop GetTroop(Vector2 targetPos, long troopID, ref long id)
    {
        Troop troop = FindTroopByTroopId(troopID);
        if (troop == null)
        {
            foreach (WorldMapTroopInfo info in allTroops2.Values)
            {
                if (info.troop != null && info.dstPos == targetPos)
                {
                    troop = info.troop;
                    break;
                }
            }
        }
        if (troop != null)
        {
            id = troop.marchid;
        }
        return troop;
    }

    public void ProcessFocusOnTroop(Vector2 targetPos, long troopID)
    {
        long id = 0;
        Troop troop = GetTroop(targetPos, troopID, ref id);
        if (troop != null)
        {
            StartFollowingTroop(troop.troopID, false);
        }
    }

    /// <summary>
    /// A march from Lua: a new troop with its route and line, or for a march already on the map
    /// its new times and arguments.
    /// </summary>
    public void AddNewTroop(long marchID, long troopID, TroopMoveInfo movePath, float timeSpend, float timeNow,
                            int troopLineType, int troopType, float speed, int destType,
                            WayPointInfo wayPointInfo, WayPointAddition addition, MarchForm info, int needShow,
                            string shipType, string args, long endTime, long startTime,
                            bool isVisible = true, bool isTroopVisible = true, bool isDirect = false,
                            int[] gates = null, bool isBattle = false)
    {
        WorldMapTroopInfo troopInfo;
        if (allTroops2.TryGetValue(marchID, out troopInfo) && troopInfo.troop != null)
        {
            troopInfo.troop.UpdateTimeSpend(timeSpend, timeNow, speed, startTime, endTime, movePath.pathLenAndTimePer);
            troopInfo.troop.UpdateArgs(args);
            return;
        }

        GameObject go = new GameObject("Troop_" + marchID);
        go.transform.parent = ContainerMgr.Instance.Troop.transform;
        Troop troop = go.AddComponent<Troop>();
        troop.Init(marchID, troopID, movePath, timeSpend, timeNow, troopLineType, troopType, speed, destType,
                   wayPointInfo, addition, info, needShow, shipType, args, endTime, startTime,
                   isVisible, isTroopVisible, isDirect, gates, isBattle);

        troopInfo = new WorldMapTroopInfo();
        troopInfo.marchid = marchID;
        troopInfo.owner = troopLineType;
        troopInfo.name = go.name;
        troopInfo.srcPos = movePath.srcCoord;
        troopInfo.dstPos = movePath.dstCoord;
        troopInfo.type = troopType;
        troopInfo.isVisible = isVisible;
        troopInfo.troop = troop;
        allTroops2[marchID] = troopInfo;
    }

    public void RemoveTroopByID(long marchID, bool immediate = false)
    {
        WorldMapTroopInfo info;
        if (!allTroops2.TryGetValue(marchID, out info))
        {
            return;
        }
        allTroops2.Remove(marchID);
        if (info.troop != null)
        {
            info.troop.OnAboutDestroy();
            info.troop.DestroyTroopLines();
            if (immediate)
            {
                GameObject.DestroyImmediate(info.troop.gameObject);
            }
            else
            {
                GameObject.Destroy(info.troop.gameObject);
            }
        }
    }

    /// <summary>
    /// Removes the troop only when it is on the map.
    /// </summary>
    public void JudgeRemoveTroopByID(long marchID)
    {
        if (allTroops2.ContainsKey(marchID))
        {
            RemoveTroopByID(marchID, false);
        }
    }

    public void RemoveAllTroops()
    {
        m_troopKeys.Clear();
        m_troopKeys.AddRange(allTroops2.Keys);
        for (int i = 0; i < m_troopKeys.Count; i++)
        {
            RemoveTroopByID(m_troopKeys[i], false);
        }
    }

    /// <summary>
    /// Per frame, from TroopMgr: every troop moves on along its route.
    /// </summary>
    public void UpdateAllTroops()
    {
        m_troopKeys.Clear();
        m_troopKeys.AddRange(allTroops2.Keys);
        for (int i = 0; i < m_troopKeys.Count; i++)
        {
            WorldMapTroopInfo info;
            if (allTroops2.TryGetValue(m_troopKeys[i], out info) && info.troop != null)
            {
                info.troop.DoUpdate();
            }
        }
    }

    private void SetTroopsShow(bool show, bool battle)
    {
        foreach (WorldMapTroopInfo info in allTroops2.Values)
        {
            if (info.troop != null && info.troop.isBattle == battle)
            {
                info.troop.gameObject.SetActive(show);
            }
        }
    }

    public void ShowAllTroops()
    {
        SetTroopsShow(true, false);
    }

    public void HideAllTroops()
    {
        SetTroopsShow(false, false);
    }

    public void ShowAllBattleTroops()
    {
        SetTroopsShow(true, true);
    }

    public void HideAllBattleTroops()
    {
        SetTroopsShow(false, true);
    }

    public void PlayAllTroopsSound()
    {
        foreach (WorldMapTroopInfo info in allTroops2.Values)
        {
            if (info.troop != null)
            {
                info.troop.PlayLoopSound();
            }
        }
    }

    public void StopAllTroopsSound()
    {
        foreach (WorldMapTroopInfo info in allTroops2.Values)
        {
            if (info.troop != null)
            {
                info.troop.StopLoopSound();
            }
        }
    }

    /// <summary>
    /// A scout plane flying from one tile to another (coordinates), timeSpend and timeNow in ms.
    /// </summary>
    public GameObject SpyOn(int troopType, Vector2 src, Vector2 dst, float timeSpend, float timeNow, int troopLineType, float speed)
    {
        GameObject go = new GameObject("Spy");
        go.transform.parent = ContainerMgr.Instance.Troop.transform;
        SpyPlane spy = go.AddComponent<SpyPlane>();
        TroopMoveInfo movePath = new TroopMoveInfo(WorldMapConfig.CoordinateToPos(src), WorldMapConfig.CoordinateToPos(dst), src, dst);
        long now = (long)GameUtils.ServerTimeMSec;
        spy.Init(0, 0, movePath, timeSpend, timeNow, troopLineType, troopType, speed, 0, null, null, new MarchForm(), 1,
                 "ScoutPlane", string.Empty, now + (long)(timeSpend - timeNow), now - (long)timeNow,
                 true, true, true, null, false);
        return go;
    }
    #endregion

    #region troop lines
    public TroopLine CreateTroopLine(Vector3 from, Vector3 to, float maxHeight, int lineType, float uvOff)
    {
        return Singleton<TroopLineMgr>.Instance.CreateTroopLine(lineType, from, to, maxHeight, uvOff);
    }

    public void DestroyTroopLine(TroopLine line)
    {
        Singleton<TroopLineMgr>.Instance.DestroyTroopLine(line);
    }

    /// <summary>
    /// A line without a troop (a rally or a garrison): the route between two points, drawn as
    /// one line per route segment; isDelete takes the lines of that route away again.
    /// </summary>
    public void CreateNewTroopLine(TroopMoveInfo movePath, int troopLineType, int troopType, int destType,
                                   WayPointInfo wayPointInfo, WayPointAddition addition, string shipType,
                                   bool isVisible, int[] gates, bool isDelete)
    {
        string key = movePath.srcCoord.ToString() + movePath.dstCoord.ToString() + troopType;
        List<TroopLine> lines;
        if (m_singleTroopLines.TryGetValue(key, out lines))
        {
            for (int i = 0; i < lines.Count; i++)
            {
                DestroyTroopLine(lines[i]);
            }
            m_singleTroopLines.Remove(key);
        }
        if (isDelete)
        {
            return;
        }
        float maxHeight;
        List<TroopPathSeg> path = TroopPath.GetCalcPath(movePath.srcPos, movePath.dstPos, out maxHeight, wayPointInfo, addition, false, gates);
        lines = new List<TroopLine>();
        for (int i = 0; i < path.Count - 1; i++)
        {
            Vector3 a = new Vector3(path[i].Pos.x, 0, path[i].Pos.y);
            Vector3 b = new Vector3(path[i + 1].Pos.x, 0, path[i + 1].Pos.y);
            TroopLine line = CreateTroopLine(a, b, maxHeight, troopLineType, 0);
            if (line != null)
            {
                line.Index = i;
                Common.SetObjectVisible(line.transform, isVisible);
                lines.Add(line);
            }
        }
        m_singleTroopLines[key] = lines;
    }

    private Dictionary<string, List<TroopLine>> m_singleTroopLines = new Dictionary<string, List<TroopLine>>();
    #endregion
}
