/*
 * Builds and updates a minimap scene for the world map. A lazily created singleton holds scene
 * objects found under a holder, meshes built from terrain data, one MiniMapDist per area, and
 * several dictionaries of icons keyed by an encoded map position. The usual order is SetHolder
 * first, then PreCreateMinimap, then SetData(MiniMapLuaData); SetHolder finds child objects,
 * builds island meshes and the camera, PreCreateMinimap resets the data containers and spawns the
 * areas and the player's city, and SetData colours areas from tower ownership. Icon sets are
 * synced by comparing each incoming array with its dictionary, spawning what is missing and
 * despawning what is gone. Some setters only buffer an array that a parameterless overload applies
 * later and then clears.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using XLua;
using System;
using XLuaStruct;
using MapEditor;

public class NewMiniMapMgr
{

    private static NewMiniMapMgr _instance = null;
    /// <summary>
    /// Creates the instance on first access, with no locking. Every caller shares this one object,
    /// so all fields below act as global minimap state.
    /// </summary>
    public static NewMiniMapMgr Instance
    {
        get
        {
            if (null == _instance) _instance = new NewMiniMapMgr();
            return _instance;
        }
    }

    /// <summary>
    /// SetMiniMapInfo casts a raw int to this enum, so callers must send exactly 1 or 2; m_state
    /// starts as InGame.
    /// </summary>
    public enum EMiniMapState : int
    {
        InGame     = 1,                //大地图状态
        SelectArea = 2,                //选区域状态
    }

    //"小地图点击类型": 0未定义, 1区域, 2内圈中间城堡, 3内圈中间NPC城, 4内圈中间王城
    public enum EMiniMapPressType : int
    {
        Unknow      = 0,
        Area        = 1,
        NormalTower = 2,
        CenterTower = 3,
        City        = 4
    }

    /// <summary>
    /// Chooses the dictionary that GetfortressListByType returns: HighMiniMap uses m_fortressIcons,
    /// LowMiniMap uses m_mapFortressIcons. It also picks the prefab name and whether an island slot
    /// offset is applied.
    /// </summary>
    public enum EFortressType : int
    {
        LowMiniMap  = 0,
        HighMiniMap = 1,
    }


    /// <summary>
    /// A public const bool, so a reader elsewhere gets the value compiled in and no runtime switch
    /// is possible.
    /// </summary>
    public const bool   k_mergeArea         = false;
    private const float k_distMaxDistance   = 400;
    private const float k_distMinDistance   = 0;
    /// <summary>
    /// SetMaterialHiLight returns this for area level 2.
    /// </summary>
    private const float k_maxHiLight        = 0.8f;
    /// <summary>
    /// Used as the v coordinate of every vertex UV in CreateAreaMesh and as the height factor for
    /// member icons in CreateSingleMemberIcon.
    /// </summary>
    private const float k_minHiLight        = 0.3f;

    public GameObject m_holder;
    public GameObject m_areaObjectParent;
    public GameObject m_areaIslandParent;
    public GameObject m_islandObject;
    public MiniMap2D[] miniMap2DArray;
    public GameObject m_CloudObject;            // 云雾
    public GameObject m_towersIconParent;
    public GameObject m_miniMapUI;
    public GameObject m_miniMapGUI;
    public GameObject m_miniMapCameraBg;
    public GameObject m_miniMapBGStage;
    public Camera MiniMapCamera;
    public MiniMapSwitchLayer switcherCom;
    public RectTransform m_arrowRect;
    public RectTransform m_uiMapArrow;

    /// <summary>
    /// Set only through SetSelectArea or SetMiniMapInfo. It is separate from m_curSelectAreaId,
    /// which tracks the highlighted area in SelectArea and ClearSelectArea.
    /// </summary>
    int m_selectAreaID = -1;
    /// <summary>
    /// Read by CreateCenterTower and CreateNormalTower to choose palettes and whether to build
    /// selection labels, and by RemoveAreaIcon as its guard. It must be set before those calls,
    /// which SetData(MiniMapLuaData) does.
    /// </summary>
    NewMiniMapMgr.EMiniMapState m_state = NewMiniMapMgr.EMiniMapState.InGame;


    // 区域数据
    Dictionary<int, int> m_areaAlliance = new Dictionary<int, int>();//区域拥有者ID
    /// <summary>
    /// Together with m_areaAlliance this gives area to alliance to all of that alliance's areas,
    /// which GetEdge walks. InitValue and WhiteTestData reset both to empty.
    /// </summary>
    Dictionary<int, List<int>> m_allianceAreas = new Dictionary<int, List<int>>();//联盟拥有的区域ID数组
                                                                                  
    /// <summary>
    /// Area ID to its MiniMapDist, filled by ShowAllArea. It stays null until InitValue runs, so
    /// the tower and selection methods that index it need InitValue first.
    /// </summary>
    Dictionary<int, MiniMapDist> m_areaScript;
    /// <summary>
    /// Created empty by InitValue; SetAlpha and OnRestart are its only readers here.
    /// </summary>
    Dictionary<int, MiniMapShareArea> m_shareScript;
    /// <summary>
    /// Outer border pieces added by ShowMapBorder, faded together by SetAlpha.
    /// </summary>
    List<MiniMapShareArea> m_borderScript;
    MiniMapCity m_cityScript;
    /// <summary>
    /// Multiplied by k_minHiLight to give the Y height of member icons.
    /// </summary>
    int iconOff;
    /// <summary>
    /// Keyed by the encoded map position (data.pos) from CreateAllTowerIcons; SetMiniMapTowerIcons
    /// only updates positions already in here.
    /// </summary>
    Dictionary<int, MiniMapTowerIcon> m_towerIcons = new Dictionary<int, MiniMapTowerIcon>();                // 记录中立箭塔图标
    /// <summary>
    /// Position to top icon. ClearTopMiniMapIcons, DeleteTopMiniMapIcons and DeleteAllTopPos
    /// despawn entries, while OnRestart only forgets them.
    /// </summary>
    Dictionary<int, MiniMapBaseIcon> m_topIcons = new Dictionary<int, MiniMapBaseIcon> ();                  // 记录大地图上的图标列表
    public GameObject heroIcon;
    /// <summary>
    /// Set back to false by StartBlink.
    /// </summary>
    public bool FTEIsOnBlinkEnd = false;
    public Transform MyCityTrans;
    /// <summary>
    /// Assigned by CreateTowerIcon when a type-4 tower is made; SetMiniMapCTowerIconAlpha fades it.
    /// </summary>
    public Transform CTowerTrans;
    /// <summary>
    /// CreateIsland rebuilds this map. It holds one MiniMap2D per prefab index, not one per placed
    /// island.
    /// </summary>
    public Dictionary<int, MiniMap2D> miniMap2d = new Dictionary<int, MiniMap2D>();



    /// <summary>
    /// Keyed by encoded position, like the other icon dictionaries, so one position holds at most
    /// one icon of each kind.
    /// </summary>
    Dictionary<int, MiniMapFortressIcon> m_fortressIcons = new Dictionary<int, MiniMapFortressIcon>();      // 记录小地图上四个要塞的状态
    Dictionary<int, MiniMapFortressIcon> m_mapFortressIcons = new Dictionary<int, MiniMapFortressIcon>();   // 记录地图界面上的要塞的状态
    /// <summary>
    /// Stores the spawned GameObject itself rather than a component, because
    /// DeleteMiniMapMemberIcon despawns it directly.
    /// </summary>
    Dictionary<int, GameObject> m_mapMembersIcons = new Dictionary<int, GameObject>();                      // 记录地图界面上的小队伍单位的状态   
    Dictionary<int, MiniMapAFortressIcon> m_mapAFortressIcons = new Dictionary<int, MiniMapAFortressIcon>();// 记录地图界面上的城外要塞的状态

    /// <summary>
    /// Mesh name to placement data, loaded from JSON. CreateMiniMapIcon uses it to register
    /// ornament meshes in m_meshIcons.
    /// </summary>
    Dictionary<string, MiniMapIconConfig> m_miniMapIconConfig = new Dictionary<string, MiniMapIconConfig>(); // 小地图图标配置表
    /// <summary>
    /// AddOrGetVectors keeps the first value stored per key. Original scales and the camera
    /// position therefore survive repeated rescaling instead of shrinking again on each call.
    /// </summary>
    Dictionary<string, Vector3> miniMapObjVectors = new Dictionary<string, Vector3>();                      //小地图object scale pos记录

    // 数据                                                          
    Dictionary<int, int[]> m_area = null;                            // 多边形顶点数据
    /// <summary>
    /// Each inner list is a polygon given as indices into m_pointList; ShowMapBorder skips lists of
    /// exactly 4 points.
    /// </summary>
    List<List<int>> m_border = null;                                 // 所有边界的多边形顶点
    /// <summary>
    /// Every polygon, border and share-area index in this class refers to a position in this list.
    /// </summary>
    List<Vector3> m_pointList = null;                                // 32m格子中心点
    /// <summary>
    /// The outer key comes from GetShareKey(areaA, areaB). The inner map pairs point indices, and
    /// GetEdge copies it both forward and reversed.
    /// </summary>
    Dictionary<int, Dictionary<int, int>> m_shareEdge = null;        // 共有边
    /// <summary>
    /// Area ID to precomputed mesh data, turned into a Unity Mesh by CreateAreaMesh(int).
    /// </summary>
    Dictionary<int, SMesh> m_areaMesh = null;                        // 区域Mesh

    /// <summary>
    /// These palettes are filled by SetColor as copies. The getters index them directly, so an
    /// out-of-range index throws IndexOutOfRangeException.
    /// </summary>
    Color[] areaColor;
    Color[] iconColor;
    Color[] iconBgColor;
    Color[] glowColor;
    float[] areaHighlight;
    float[] glowHighlight;

    /// <summary>
    /// Applied to every outer border piece in ShowMapBorder.
    /// </summary>
    Color borderColor;

    /// <summary>
    /// Key is the config name. AddCoverTile and RemoveCoverTile look it up by the part of a name
    /// before its first underscore.
    /// </summary>
    public Dictionary<string, MeshIcon> m_meshIcons       = new Dictionary<string, MeshIcon>();                                    
    public Dictionary<int, UnityEngine.Mesh > m_areaBorderMesh = new Dictionary<int, Mesh>();

    /// <summary>
    /// Hash of the last MiniMapLuaData applied. OnRestart sets it back to 0 so the next SetData
    /// call runs again.
    /// </summary>
    int mapArgsHashCode = 0;

    //color
    Color[] hydra;
    Color[] hydraGlow;
    float[] hydraHighlight;
    float[] hydraGlowHighlight;

    /// <summary>
    /// Select-server palettes, filled by SetColor alongside the hydra ones and read by the GetSA*
    /// getters.
    /// </summary>
    Color[] selectServer;
    Color[] selectServerGlow;
    float[] selectServerHighlight;
    float[] selectServerGlowHighlight;

    //area name pos
    Dictionary<int, Vector3> m_areaNamePos = new Dictionary<int, Vector3>()
        {
            {2, new Vector3(-499, 0, -204)},
            {3, new Vector3(-385, 0, 297)},
            {4, new Vector3(54, 0, 656)},
            {5, new Vector3(-172, 0, -533)},
            {6, new Vector3(317, 0, -395)},
            {7, new Vector3(552, 0, -49)},
            {10, new Vector3(-122, 0, -172)},
            {11, new Vector3(186, 0, 78)},
            {12, new Vector3(-180, 0, 152)},
            {13, new Vector3(463, 0, 299)},
            {1, new Vector3( -0, 0,  -0)}
        };
    //select area name pos
    Dictionary<int, Vector3> m_areaSelectNamePos = new Dictionary<int, Vector3>()
        {
            {11, new Vector3(72.07f, 0, 56f)},
            {10, new Vector3(-58.8f, 0, 4.9f)},
            {12, new Vector3(51.9f, 0, 30f)},
            {1, new Vector3( -0, 0,  -0)},
            {7, new Vector3(-7.9f, 0, -25.5f)},
            {6, new Vector3(-16.8f, 0, 7.9f)},
            {5, new Vector3(23f, 0, 68.9f)},
            {2, new Vector3(50.8f, 0, 2.15f)},
            {3, new Vector3(-28.4f, 0, -38.27f)},
            {4, new Vector3(-73.85f, 0, -49.9f)},
            {13, new Vector3(-62.3f, 0, -55.8f)}
        };
    //select area icon pos
    Dictionary<int, Vector3> m_areaSelectIconPos = new Dictionary<int, Vector3>()
        {
            {11, new Vector3(0, 0, 0)},
            {10, new Vector3(0, 0, 0)},
            {12, new Vector3(0, 0, 0)},
            {1, new Vector3( -0, 0,  -0)},
            {7, new Vector3(49, 0, -64)},
            {6, new Vector3(28, 0, -46)},
            {5, new Vector3(59, 0, 21)},
            {2, new Vector3(94, 0, -38)},
            {3, new Vector3(16, 0, -84)},
            {4, new Vector3(-30, 0, -100)},
            {13, new Vector3(-23, 0, -106)}
        };

    /// <summary>
    /// CreateBorderMesh offsets the first two vertex rings by these distances along each corner's
    /// bisector.
    /// </summary>
    float k_lineWidth1 = 1.0f * 2;
    float k_lineWidth2 = 4.5f;
    /// <summary>
    /// Also passed to GameUtils.GetVerticesOffsetDic, which supplies the third ring of border
    /// vertices.
    /// </summary>
    float k_lineWidth3 = 18f;

    public Color cHydra = new Color(0.816f, 0, 0.176f);

    /// <summary>
    /// UpdateSelfTroopInfo replaces this with a new list on every call, so a reference held
    /// elsewhere keeps the old data.
    /// </summary>
    public List<heroInfo> allHeroInfoList = new List<heroInfo>();

    //load minimapIconconfig
    void LoadMiniMapIconConfig()
    {
        // Resources.Load returns null for a missing asset, and "as TextAsset" gives null for the
        // wrong type; either way the next line throws NullReferenceException.
        TextAsset ta = Resources.Load("Config/MiniMapIconConfig") as TextAsset;
        string str = ta.text;
        // Replaces the whole config dictionary rather than merging into it. An entry's key is the
        // mesh name CreateMiniMapIcon looks up.
        m_miniMapIconConfig = LitJson.JsonMapper.ToObject<Dictionary<string, MiniMapIconConfig>>(str);
    }

    // 初始化岛屿
    public void CreateIsland()
    {
        // Island and tower placements come from the terrain data already loaded in TerrainManager;
        // x and y become world X and Z.
        List<SIsland> islandList = TerrainManager.getInstance().sData.mapIslands.islands;
        List<STower> towerList = TerrainManager.getInstance().sData.mapTower.towers;
        List<String> towerNameList = TerrainManager.getInstance().sData.mapTower.prefabNames;

        MapTypeInfo mapTypeInfo = TerrainManager.getInstance().GetMapTypeInfo( RoleMgr.CurrentRole.mapType );
        // The prefab list depends on the current role's map type, and each island's i field
        // indexes into it.
        int islandPrefabNum = mapTypeInfo.IslandPrefabNames.Count;
        GameObject[] islandPrefabs = new GameObject[islandPrefabNum];   // 岛屿预制表
        int[] isOrna = new int[islandPrefabNum];

        // Recreated on every call, so repeated calls drop the earlier component references but do
        // not destroy the earlier instances.
        miniMap2d = new Dictionary<int, MiniMap2D>();

        for(int i=0; i<islandPrefabNum; ++i)
        {
            String prefabName = mapTypeInfo.IslandPrefabNames[i];
            
            // Names starting with "Orn" are not loaded. They are flagged in isOrna, and islands
            // using them are skipped below.
            if(prefabName.StartsWith("Orn")) {
                isOrna[i] = 1;
            }
            else {
                islandPrefabs[i] = BundleManager.Instance.GetObject("MiniMap" + prefabName) as GameObject;
            }
        }

        foreach (SIsland island in islandList)
        {
            int islandIndex = island.i;
            int islandX = island.x;
            int islandY = island.y;

            // An island index outside the prefab list throws IndexOutOfRangeException here.
            if (isOrna[islandIndex] == 0)
            {
                GameObject instance = UnityEngine.Object.Instantiate( islandPrefabs[islandIndex] ) as GameObject;
                instance.transform.position = new Vector3(islandX, 0 , islandY);
                instance.transform.parent = m_areaIslandParent.transform;  //父对象设置
                // Only the first island per prefab index is recorded. With three islands of prefab
                // 1, miniMap2d[1] points at the first one only.
                if(!miniMap2d.ContainsKey(islandIndex))
                {
                    miniMap2d.Add(islandIndex, instance.GetComponent<MiniMap2D>());
                }
            }
        }

        foreach (STower tower in towerList)
        {
            int towerIndex = tower.i;
            int towerX = tower.x;
            int towerY = tower.y;

            var newObj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("MiniMap" + towerNameList[towerIndex])) as GameObject;
            newObj.transform.position = new Vector3(towerX, 0, towerY);
            newObj.transform.parent = m_areaIslandParent.transform;  //父对象设置
            // Towers share the dictionary with islands and are keyed by their own prefab index. If
            // island prefab 1 was already recorded, tower index 1 is not added.
            if(!miniMap2d.ContainsKey(towerIndex))
            {
                miniMap2d.Add(towerIndex, newObj.GetComponent<MiniMap2D>());
            }
        }
        // Everything built here stays hidden until SetIslandVisible(true) is called.
        SetIslandVisible(false);
    }

    // 设置选中的区域
    public void SetSelectArea(int areaID)
    {
        m_selectAreaID = areaID;
    }

    // 设置小地图信息
    public void SetMiniMapInfo(int state, int selectArea)
    {
        // The int is cast without range checks, so a value other than 1 or 2 gives an unnamed
        // state that behaves as "not InGame" in the colour choices.
        m_state = (NewMiniMapMgr.EMiniMapState)state;
        SetSelectArea(selectArea);
    }

    // 加载自己的城
    public void CreateMyCity()
    {

        // 自己城
        GameObject city = PoolManager.Spawn("MiniMapCity");
        // heroIcon and m_cityScript refer to the same pooled object.
        heroIcon = city;
        m_cityScript = city.GetComponent<MiniMapCity>();
        // Assigning transform.parent keeps the world position, so the city keeps wherever the pool
        // placed it.
        m_cityScript.transform.parent = m_areaObjectParent.transform;               // 父对象添加
        m_cityScript.gameObject.name = "city";                                      // 重命名city
        // The troop object is reset before SetHeroIcon, which UpdateSelfTroopInfo also calls later
        // whenever hero data changes.
        m_cityScript.ReSetTroopObj();                                               // 刷新移动跳球
        m_cityScript.SetHeroIcon();
    }

    /// <summary>
    /// Paints one area from the centre tower's data. Nothing happens if that area ID has no
    /// MiniMapDist in m_areaScript.
    /// </summary>
    public void CreateCenterTower(MiniTowerData tower)
    {
        int areaID = tower.id;
        int pos = tower.pos;
        string name = tower.flag;
        int icon = tower.icon;
        int areaLevel = tower.areaLevel;
        bool isOccupying = tower.isOccupying;
        // Lock and chest are read only in SelectArea state; in game they stay false.
        bool isLock    = false;
        bool hasChest  = false;
        if (m_areaScript.ContainsKey(areaID))
        {
            // Clearing the lock first means only the SelectArea branch can leave an area locked
            // after a refresh.
            m_areaScript[areaID].SetLock(false);
            if (m_state == NewMiniMapMgr.EMiniMapState.SelectArea)
            {
                isLock    = tower.isLock;
                hasChest  = tower.hasChest;
                m_areaScript[areaID].SetLock(isLock);
            }
            // Position, alliance flag and ID are pushed before colouring, in the same order
            // CreateNormalTower uses.
            m_areaScript[areaID].SetPos(pos);
            m_areaScript[areaID].SetUnionFlag(icon);
            m_areaScript[areaID].SetID(areaID);

            // 设置背景颜色
            if (icon >= 0)
            {
                // A non-negative icon is an alliance logo key. DecLogoKey splits it into three
                // parts, and DecLogoKeyEX turns the first two into colour indices; sAlphaLogo 2 is
                // the glow slot handed to SetAreaHilighting.
                int ss = 1, sm = 1, sh = 1, sAlphaLogo = 2;
                GlobalSetting.DecLogoKey(icon, ref ss, ref sm, ref sh);

                int index = 1, bg1 = 1, bg2 = 1, iconbg = 1;
                GlobalSetting.DecLogoKeyEX(ss, sm, ref index, ref bg1, ref bg2, ref iconbg);
                // An area that is not being occupied takes its alliance background colour. An
                // occupied one takes the hydra background for its level.
                m_areaScript[areaID].SetColor(!isOccupying ? WorldMapMgr.GetUnionBGColor(iconbg) : WorldMapMgr.GetHydraBgColor(areaLevel), WorldMapMgr.GetUnionLogoColor(bg2), WorldMapMgr.GetUnionLogoBGColor(iconbg));
                // Highlighting is configured and then switched off, so the area starts unlit with
                // the material ready.
                m_areaScript[areaID].SetAreaHilighting(sAlphaLogo, iconbg);
                m_areaScript[areaID].SetHilightOff();
            }
            else
            {
                int level = areaLevel;
                int materialIndex = 2;
                // With no alliance logo, states other than InGame always use select-server palette
                // entry 1 for the centre tower, while InGame uses the hydra palette by level. Only
                // baseColor reaches SetColor; the logo colours are passed as red.
                Color baseColor = m_state != NewMiniMapMgr.EMiniMapState.InGame ? WorldMapMgr.GetSABgColor(1) : WorldMapMgr.GetHydraBgColor(level);
                Color glowColor = m_state != NewMiniMapMgr.EMiniMapState.InGame ? WorldMapMgr.GetSAGlowColor(1) : WorldMapMgr.GetHydraGlowColor(level);
                float hightlight = m_state != NewMiniMapMgr.EMiniMapState.InGame ? WorldMapMgr.GetSAGlowHighlight(1) : WorldMapMgr.GetGlowHighlight(level);
                m_areaScript[areaID].SetColor(baseColor, Color.red, Color.red);
                m_areaScript[areaID].SetHilightOff();
                m_areaScript[areaID].SetAreaHilighting(materialIndex, 0);

            }

            // spa
            if (m_state == NewMiniMapMgr.EMiniMapState.SelectArea)
            {
                // 大名字
                m_areaScript[areaID].SetIconActive(false);
                // In SelectArea state the normal icon and label are hidden, and a separate centred
                // name object may be added below.
                m_areaScript[areaID].SetTextActive(false);
                // 城堡名字
                if (name != string.Empty)
                {
                    // The label is built only when the flag name is non-empty.
                    GameObject txtPrefab = BundleManager.Instance.GetObject("MiniMap", "MiniMapTxtCenter", true) as GameObject;
                    GameObject txtBig = UnityEngine.Object.Instantiate(txtPrefab) as GameObject;
                    txtBig.transform.parent = m_areaScript[areaID].objBase.transform;
                    // Assigning transform.parent keeps world placement, so the prefab's own local
                    // offset is copied to put the label at the same spot relative to objBase.
                    txtBig.transform.localPosition = txtPrefab.transform.localPosition;
                    m_areaScript[areaID].gameTextBigCenter = txtBig.GetComponent<TextMesh>();
                    // Name positions are looked up by area ID with the indexer, so an ID missing
                    // from m_areaSelectNamePos throws KeyNotFoundException.
                    m_areaScript[areaID].SetTextBigCenter(name, m_areaSelectNamePos[areaID]);
                }
            }

        }
    }

    // 加载边界建筑
    public void CreateNormalTower(MiniTowerData[] towers)
    {
        // Works like CreateCenterTower for each border tower. Differences: the alliance colour
        // ignores occupation, and select-server colours are picked by area level instead of a
        // fixed 1.
        for (int i = 0; i < towers.Length; i++)
        {
            int areaID = towers[i].id;
            int pos    = towers[i].pos;
            string name = towers[i].flag;
            int icon   = towers[i].icon;
            int areaLevel = towers[i].areaLevel;
            bool isLock    = false;
            bool hasChest  = false;
            // Towers whose area ID has no MiniMapDist are skipped silently.
            if (m_areaScript.ContainsKey(areaID))
            {
                // 刷新pos
                m_areaScript[areaID].SetLock(false);
                // Lock and chest flags are honoured only during area selection.
                if (m_state == NewMiniMapMgr.EMiniMapState.SelectArea)
                {
                    isLock    = towers[i].isLock;
                    hasChest  = towers[i].hasChest;
                    m_areaScript[areaID].SetLock(isLock);
                }
                m_areaScript[areaID].SetPos(pos);
                m_areaScript[areaID].SetUnionFlag(icon);
                m_areaScript[areaID].SetID(areaID);

                // 设置背景颜色
                if (icon >= 0)
                {
                    // Same logo decoding as CreateCenterTower: icon becomes three parts, then
                    // colour indices for background, logo and logo background.
                    int ss = 1, sm = 1, sh = 1;
                    GlobalSetting.DecLogoKey(icon, ref ss, ref sm, ref sh);

                    int index = 1, bg1 = 1, bg2 = 1, iconbg = 1;
                    GlobalSetting.DecLogoKeyEX(ss, sm, ref index, ref bg1, ref bg2, ref iconbg);
                    // Unlike the centre tower, isOccupying is not consulted; the alliance
                    // background is always used.
                    m_areaScript[areaID].SetColor(WorldMapMgr.GetUnionBGColor(iconbg), WorldMapMgr.GetUnionLogoColor(bg2), WorldMapMgr.GetUnionLogoBGColor(iconbg));
                    int sAlphaLogo = 2; // 旧色卡里的glow序号
                    m_areaScript[areaID].SetAreaHilighting(sAlphaLogo, iconbg);
                    m_areaScript[areaID].SetHilightOff();
                }
                else
                {
                    int level = areaLevel;
                    int materialIndex = 2; // 旧色卡里的glow序号
                    // For a level-2 area outside InGame, the base colour is selectServer[2]; in
                    // game it is hydra[2].
                    Color baseColor = m_state != NewMiniMapMgr.EMiniMapState.InGame ? WorldMapMgr.GetSABgColor(level) : WorldMapMgr.GetHydraBgColor(level);
                    Color glowColor = m_state != NewMiniMapMgr.EMiniMapState.InGame ? WorldMapMgr.GetSAGlowColor(level) : WorldMapMgr.GetHydraGlowColor(level);
                    float hightlight = m_state != NewMiniMapMgr.EMiniMapState.InGame ? WorldMapMgr.GetSAGlowHighlight(level) : WorldMapMgr.GetGlowHighlight(level);
                    m_areaScript[areaID].SetColor(baseColor, Color.red, Color.red);
                    m_areaScript[areaID].SetHilightOff();
                    m_areaScript[areaID].SetAreaHilighting(materialIndex, 0);
                }

                // spa
                if (m_state == NewMiniMapMgr.EMiniMapState.SelectArea)
                {
                    // 大名字
                    m_areaScript[areaID].SetIconActive(false);
                    m_areaScript[areaID].SetTextActive(false);
                    // Areas whose level equals the Lua constant for surrounding areas get a lock
                    // or chest icon plus a side label. Every other area gets a centred label.
                    if (areaLevel == InvokeLua.Instance.GetLuaConst("SA_SelectAreaType.AroundArea"))
                    {
                        // 上锁or上箱子
                        if (isLock)
                        {
                            // A lock takes precedence over a chest. Both are stored in LockIcon,
                            // so RemoveAreaIcon destroys whichever was made.
                            GameObject lockObj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("MiniMap", "Lock", true)) as GameObject;
                            m_areaScript[areaID].LockIcon = lockObj;
                            lockObj.transform.parent = m_areaScript[areaID].objBase.transform;
                            lockObj.transform.localPosition = m_areaSelectIconPos[areaID];
                        }
                        else if (hasChest)
                        {
                            // Uses the same parent and icon offset as the lock, taken from
                            // m_areaSelectIconPos; IDs missing from that table throw
                            // KeyNotFoundException.
                            GameObject chestObj = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("MiniMap", "Chest", true)) as GameObject;
                            m_areaScript[areaID].LockIcon = chestObj;
                            chestObj.transform.parent = m_areaScript[areaID].objBase.transform;
                            chestObj.transform.localPosition = m_areaSelectIconPos[areaID];
                        }

                        // 名字
                        GameObject txtPrefab = BundleManager.Instance.GetObject("MiniMap", "MiniMapTxt", true) as GameObject;
                        // The label object is created even when the name is empty; only the text
                        // assignment below is skipped.
                        GameObject txtBig = UnityEngine.Object.Instantiate(txtPrefab) as GameObject;
                        txtBig.transform.parent = m_areaScript[areaID].objBase.transform;
                        txtBig.transform.localPosition = txtPrefab.transform.localPosition;
                        m_areaScript[areaID].gameTextBig = txtBig.GetComponent<TextMesh>();
                        // An empty flag name leaves the label object with its prefab text.
                        if (name != string.Empty)
                        {
                            m_areaScript[areaID].SetTextBig(name, m_areaSelectNamePos[areaID]);
                        }
                    }
                    else
                    {
                        // This centred label has SetTextBigCenter called even when the name is
                        // empty.
                        GameObject txtPrefab = BundleManager.Instance.GetObject("MiniMap", "MiniMapTxtCenter", true) as GameObject;
                        GameObject txtBig = UnityEngine.Object.Instantiate(txtPrefab) as GameObject;
                        txtBig.transform.parent = m_areaScript[areaID].objBase.transform;
                        txtBig.transform.localPosition = txtPrefab.transform.localPosition;
                        m_areaScript[areaID].gameTextBigCenter = txtBig.GetComponent<TextMesh>();
                        m_areaScript[areaID].SetTextBigCenter(name, m_areaSelectNamePos[areaID]);
                    }
                }

            }
        }
    }

    // 移除选区周边
    public void RemoveAreaIcon()
    {
        // Does something only in SelectArea state, removing the objects the tower methods built
        // for selection.
        if (m_state == NewMiniMapMgr.EMiniMapState.SelectArea)
        {
            GameObject tmpGo = null;
            TextMesh tmpTxt  = null;
            // The fields on each MiniMapDist are not cleared after Destroy, so they keep referring
            // to the destroyed objects.
            foreach (var item in m_areaScript)
            {
                // 上锁or上箱子
                tmpGo = item.Value.LockIcon;
                if (tmpGo != null)
                {
                    UnityEngine.Object.Destroy(tmpGo);
                }

                // -名字
                tmpTxt = item.Value.gameTextBig;
                if (tmpTxt != null)
                {
                    UnityEngine.Object.Destroy(tmpTxt.gameObject);
                }

                // centerName
                tmpTxt = item.Value.gameTextBigCenter;
                if (tmpTxt != null)
                {
                    UnityEngine.Object.Destroy(tmpTxt.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Fades share areas, area districts and outer border pieces together. Each collection is
    /// null-checked because it exists only after InitValue.
    /// </summary>
    public void SetAlpha(float alpha)
    {
        if (m_shareScript != null)
        {
            foreach (var item in m_shareScript)
            {
                item.Value.SetAlpha(alpha);
            }
        }

        if (m_areaScript != null)
        {
            foreach (var item in m_areaScript)
            {
                item.Value.SetAlpha(alpha);
            }
        }

        if (m_borderScript != null)
        {
            foreach (var item in m_borderScript)
            {
                item.SetAlpha(alpha);
            }
        }
    }

    public void SetMiniMapIslandAlpha(float alpha)
    {
        // miniMap2DArray is collected in SetHolder, so islands created later by CreateIsland are
        // not in it.
        if (miniMap2DArray != null && miniMap2DArray.Length > 0)
        {
            foreach (var item in miniMap2DArray)
            {
                item.SetAlpha(alpha);
            }
        }
    }

    public void SetAreaNameAlpha(float alpha)
    {
        if (m_areaScript != null)
        {
            foreach (var item in m_areaScript)
            {
                item.Value.SetTextAlpha(alpha);
                item.Value.SetTextBigAlpha(alpha);
                item.Value.SetTextBigCenterAlpha(alpha);
            }
        }
    }

    public void SetMiniMapBGAlpha(float alpha)
    {
        // Unity's GameObject bool conversion is false when the object is null or destroyed, which
        // guards the GetComponent call.
        if (m_miniMapBGStage)
        {
            m_miniMapBGStage.GetComponent<MiniMapSeaBG>().SetAlpha(alpha);
        }
    }

    public void SetMiniMapCloudAlpha(float alpha)
    {
        if (m_CloudObject)
        {
            m_CloudObject.GetComponent<MiniMapCloud>().SetAlpha(alpha);
        }
    }

    public void SetMiniMapResShow(bool show)
    {
        // Both the cloud object and the camera background are expected to carry a MiniMapCloud
        // component.
        if (m_CloudObject)
            m_CloudObject.GetComponent<MiniMapCloud>().SetResMapShow(show);

        if (m_miniMapCameraBg)
            m_miniMapCameraBg.GetComponent<MiniMapCloud>().SetResMapShow(show);
    }

    public void SetMiniMapCTowerIconAlpha(float alpha)
    {
        // CTowerTrans is set only when CreateTowerIcon makes a type-4 tower, so this does nothing
        // before one exists.
        if (m_areaScript != null && CTowerTrans != null)
        {
            CTowerTrans.GetComponent<MiniMapTowerIcon>().SetAlpha(alpha);
        }
    }

    public void SetIslandVisible(bool visible)
    {
        if (m_areaIslandParent)
        {
            // Toggles the whole island parent, covering both the meshes from SetHolder and the
            // instances from CreateIsland.
            m_areaIslandParent.SetActive(visible);
        }
    }
    public Vector3 ChangeObjScale(Vector3 curScale)
    {
        // Used for both scales and positions. With changeScale 0.17770036, a scale of (10,10,10)
        // becomes about (1.777,1.777,1.777).
        return curScale * changeScale;
    }

    /// <summary>
    /// Starts at 1. ResetChangeScale sets it before anything in SetHolder or ResetMiniMapScale is
    /// scaled.
    /// </summary>
    public float changeScale = 1f;
    public void ResetChangeScale()
    {

        // Asks Lua whether the current map is the alliance CS war map; the answer alone picks the
        // factor.
        var action = LuaMessageWrapper.Instance.GetLuaFunction<LuaCheckIsAllianceCSWarMap> (LuaMessageID.CheckIsAllianceCSWarMap);

        bool isCSMap = action.Invoke();

        if (!isCSMap)
        {
            changeScale = 1;
        }
        else
        {
            // On that map every recorded scale, camera position and clip plane is multiplied by
            // this factor. A camera at local (0,500,0) moves to about (0,88.85,0).
            changeScale =0.17770036f;
        }
    }
    public void SetHolder(GameObject holder)
    {

        // The factor must be known before the first ChangeObjScale call below.
        ResetChangeScale();
        
        m_holder = holder;
        // FindChild returns null for a missing child, and .gameObject then throws
        // NullReferenceException, so the holder must contain every named child.
        m_areaIslandParent = m_holder.transform.FindChild("Islands").gameObject;
        m_areaObjectParent = m_holder.transform.FindChild("Area").gameObject;
        // The icon config must be loaded before CreateMiniMapIcon, which reads it to register
        // ornament meshes.
        LoadMiniMapIconConfig();
        // Runs before the GetComponentsInChildren call on the next line because CreateMiniMapIcon
        // adds the MiniMap2D components that call collects.
        CreateMiniMapIcon(m_areaIslandParent, TerrainManager.getInstance().sData.miniMapMesh);
        miniMap2DArray = m_areaIslandParent.GetComponentsInChildren<MiniMap2D>();

        m_CloudObject = m_holder.transform.FindChild("MiniMapCloud").gameObject;
        m_CloudObject.SetActive(false);

        // Records the unscaled cloud scale once under this key. ResetMiniMapScale can then rescale
        // from the original instead of compounding, so a scale of 10 always becomes 10 × factor.
        Vector3 CloudObjScale = AddOrGetVectors("m_CloudObject.transform.localScale", m_CloudObject.transform.localScale);
        m_CloudObject.transform.localScale = ChangeObjScale( CloudObjScale );

        m_towersIconParent = m_holder.transform.FindChild("TowerIcons").gameObject;

        m_miniMapCameraBg = m_holder.transform.FindChild("MiniMapCameraBg").gameObject;

        m_miniMapCameraBg.SetActive(false);

        Vector3 m_miniMapCameraBgScale = AddOrGetVectors("m_miniMapCameraBg.transform.localScale", m_miniMapCameraBg.transform.localScale);
        m_miniMapCameraBg.transform.localScale = ChangeObjScale(m_miniMapCameraBgScale);

        m_miniMapUI = m_holder.transform.FindChild("MiniMapUI").gameObject;
        m_miniMapUI.SetActive(false);
        m_miniMapGUI = m_miniMapUI.transform.FindChild("MiniMapGUI").gameObject;
        GameObject switcher = m_miniMapGUI.transform.FindChild("Switcher").gameObject;
        switcherCom = switcher.GetComponent<MiniMapSwitchLayer>();
        m_miniMapBGStage = m_holder.transform.FindChild("MiniMapBGStage").gameObject;
        m_miniMapBGStage.SetActive(false);

        GameObject canvasRt = m_miniMapGUI.transform.FindChild("CanvasArrow").gameObject;

        m_arrowRect = canvasRt.GetComponent<RectTransform>();
        // Canvas size and position come from GameUtils helpers; ResetRealMiniMapSize repeats the
        // same layout later.
        m_arrowRect.sizeDelta = GameUtils.GetRealMiniMapCanvasArrowSize();
        m_arrowRect.anchoredPosition = GameUtils.GetRealMiniMapCanvasRectPos();
        canvasRt.SetActive(true);

        GameObject baseT = m_arrowRect.transform.FindChild("Base").gameObject;
        m_uiMapArrow = baseT.GetComponent<RectTransform>();
        // The arrow base is a square one ninth of the canvas width. A 180-unit-wide canvas gives a
        // 20 × 20 base.
        float uiSizeT = m_arrowRect.sizeDelta.x*0.11111111f;
        m_uiMapArrow.sizeDelta = new Vector2(uiSizeT, uiSizeT);
        // The arrow points at 45 degrees when the real minimap is open and at 225 degrees, the
        // opposite way, when it is closed.
        m_uiMapArrow.eulerAngles = new Vector3(0,0,IsOpenRealMiniMap ? 45 : 225);
        float offPosT = GameUtils.GetUiMapArrowOffPos();
        m_uiMapArrow.anchoredPosition3D = new Vector3(offPosT, offPosT,0);

        InitMiniMapCamera();
        // Marks setup as done; ResetMiniMapScale returns early until this is true.
        isHasInit = true;
         
    }
 
    public void InitMiniMapCamera()
    {
        // The camera lives under MiniMapUI, which SetHolder must have found before this runs.
        GameObject miniMapCameraObj = m_miniMapUI.transform.FindChild("MiniMapCamera").gameObject;
        Vector3 miniMapCameraObjPos = AddOrGetVectors("miniMapCamera.transform.localPosition", miniMapCameraObj.transform.localPosition);
        miniMapCameraObj.transform.localPosition = ChangeObjScale(miniMapCameraObjPos);
        Camera miniMapCameraT = miniMapCameraObj.GetComponent<Camera>();
        
        miniMapCameraT.rect = GameUtils.GetRealMiniMapRect(true);
        // The unscaled clip planes are stored once here. ResetMiniMapCamera multiplies these
        // stored values again, so repeated resets do not compound.
        minimapCamFarClipPlane = miniMapCameraT.farClipPlane;
        minimapCamNearClipPlane = miniMapCameraT.nearClipPlane;
        // Scaling the clip planes with the scene keeps the same content in view. A far plane of
        // 1000 becomes about 177.7 on the war map.
        miniMapCameraT.farClipPlane = minimapCamFarClipPlane * changeScale;
        miniMapCameraT.nearClipPlane = minimapCamNearClipPlane * changeScale;
        MiniMapCamera = miniMapCameraT;


    }

    public void ResetMiniMapCamera()
    {
        Camera miniMapCameraT = MiniMapCamera; 
        // Called without a default, so it returns the position recorded in InitMiniMapCamera; if
        // that never ran, it stores and returns the zero vector.
        Vector3 miniMapCameraObjPos = AddOrGetVectors("miniMapCamera.transform.localPosition");
        miniMapCameraT.transform.localPosition = ChangeObjScale(miniMapCameraObjPos);
        miniMapCameraT.rect = GameUtils.GetRealMiniMapRect(true);
        miniMapCameraT.farClipPlane = minimapCamFarClipPlane * changeScale;
        miniMapCameraT.nearClipPlane = minimapCamNearClipPlane * changeScale;
        // After the camera is reset, MiniMapMgr is asked to refresh its real-map camera view.
        Singleton<MiniMapMgr>.Instance.ResetMiniRealMapCameraView();
    }

    float minimapCamFarClipPlane;
    float minimapCamNearClipPlane;
    bool isHasInit;


    public bool IsOpenRealMiniMap = false;

    public void ResetMiniMapScale()
    {
        // Before SetHolder has finished, no objects or recorded vectors exist to rescale.
        if (!isHasInit)
        {
            return;
        }
        ResetChangeScale();
        // The cloud check also guards the camera background and camera work below, which SetHolder
        // sets up together with the cloud.
        if (m_CloudObject != null)
        {
            Vector3 offPos = AddOrGetVectors("m_CloudObject.transform.localScale");
            m_CloudObject.transform.localScale = ChangeObjScale(offPos);
            Vector3 bgScale = AddOrGetVectors("m_miniMapCameraBg.transform.localScale");
            m_miniMapCameraBg.transform.localScale = ChangeObjScale(bgScale);
            ResetMiniMapCamera();
        }
    }


    public void ResetRealMiniMapSize()
    {
        // Reapplies the layout from SetHolder after IsOpenRealMiniMap or the screen changes,
        // including the arrow rotation.
        m_arrowRect.sizeDelta = GameUtils.GetRealMiniMapCanvasArrowSize();
        m_arrowRect.anchoredPosition = GameUtils.GetRealMiniMapCanvasRectPos();
        Camera miniMapCameraT = MiniMapCamera;
        miniMapCameraT.rect = GameUtils.GetRealMiniMapRect(true);
        m_uiMapArrow.eulerAngles = new Vector3(0, 0, IsOpenRealMiniMap ? 45 : 225);
        float offPosT = GameUtils.GetUiMapArrowOffPos();
        m_uiMapArrow.anchoredPosition3D = new Vector3(offPosT, offPosT, 0);
        // Top icons show their info bars only while the real minimap is open.
        SetTopIconBuildInfoShow(IsOpenRealMiniMap);
    }

    public void InitValue()
    {
        // 数据记录
        m_areaAlliance       = new Dictionary<int, int>();
        // Replaces the data containers with empty ones without destroying any scene objects that
        // earlier ones referred to.
        m_allianceAreas      = new Dictionary<int, List<int>>();
        m_pointList          = new List<Vector3>();
        m_area               = new Dictionary<int, int[]>();
        m_areaScript         = new Dictionary<int, MiniMapDist>();
        m_shareScript        = new Dictionary<int, MiniMapShareArea>();
        m_borderScript       = new List<MiniMapShareArea>();
    }

    public void SetData(MiniMapLuaData data)
    {
        // If the data has the same hash as the last call, nothing is reapplied. OnRestart resets
        // the stored hash to 0.
        if (data.GetHashCode() == mapArgsHashCode)
        {
            return;
        }
        mapArgsHashCode = data.GetHashCode();
        // State and selection are set before the towers are painted, because both tower methods
        // read m_state.
        SetMiniMapInfo(data.state, data.selectArea);
        CreateCenterTower(data.centerTower);
        CreateNormalTower(data.normalTower);
        // In the select-area phase, applying this data also finishes loading the player's city,
        // refreshes the camera view and marks the game as entered.
        if(WorldMapMgr.bIsInSelectAreaPhaseFlag)
        {
            WorldMapMgr.getInstance().LoadMyMapCityEnd();
            CameraUtils.Instance.CameraCtr.UpdateCameraView();
            WorldMapMgr.getInstance().hasEnterGame = true;
        }
    }

    public void SetData(List<Vector3> pointList, Dictionary<int, int[]> area, List<List<int>> border, Dictionary<int, Dictionary<int, int>> shareEdge, Dictionary<int, SMesh> areaMesh)
    {
        // The references are stored, not copied, so later changes to these collections by
        // TerrainManager show up here.
        m_pointList = pointList;
        m_area = area;
        m_border = border;
        m_shareEdge = shareEdge;
        m_areaMesh = areaMesh;
    }

    // 创建区域Mesh
    public Mesh CreateAreaMesh(SMesh smesh)
    {
        Mesh mesh = new Mesh();

        // Vertices and triangles are taken as given; only UVs, normals and bounds are generated.
        mesh.vertices = smesh.vertices;
        mesh.triangles = smesh.triangles;

        Vector2[] uvs = new Vector2[smesh.vertices.Length];
        // Every vertex gets UV (0, 0.3), so the material samples a single texel row across the
        // whole area.
        for (int i = 0; i < uvs.Length; ++i)
        {
            uvs[i] = new Vector2(0, k_minHiLight);
        }
        mesh.uv = uvs;

        // Bounds are recomputed so culling matches the new vertices.
        mesh.RecalculateNormals();
        mesh.RecalculateBounds();

        return mesh;
    }

    // 生成边的Key
    int GetShareKey(int main, int sub)
    {
        // Packs main into the upper 16 bits and sub into the lower 16. GetShareKey(3, 5) gives
        // 0x30005, and a sub above 0xFFFF would spill into main's bits.
        return (main << 0x10) | sub;
    }

    // 解开共享边的Key
    void DecodeShareKey(int key, ref int main, ref int sub)
    {
        // Reverses GetShareKey: key 0x30005 gives main 3 and sub 5.
        main = (key >> 0x10) & 0x0000FFFF;
        sub = key & 0x0000FFFF;
    }

    // 显示所有区域
    public void ShowAllArea()
    {
        int count = 0;
        // One MiniMapDist per area in m_area. Dictionary.Add throws on a repeated ID, so a second
        // call needs InitValue first.
        foreach (int areaID in m_area.Keys)
        {
            ++count;
            m_areaScript.Add(areaID, CreateAreaDist(areaID));
        }
    }

    // 显示外围大边框
    public void ShowMapBorder()
    {
        foreach (List<int> points in m_border)
        {
            // Border polygons with exactly four points are skipped.
            if (points.Count == 4)
            {
                continue;
            }
            // Uses a one-element key array, which is {0}, and the polygon as the only point list.
            MiniMapShareArea script = CreateBorderDist(new int[1], new int[][] { points.ToArray() });
            // Sets both the base colour and the highlight to the shared border colour.
            script.SetOriginColorAndHi(borderColor);
            m_borderScript.Add(script);
        }
    }

    GameObject AddShareArea(int[] keys, int[][] points)
    {
        // Only the GameObject is returned; the script stays reachable through it.
        MiniMapShareArea script = CreateBorderDist(keys, points);

        return script.gameObject;
    }

    public MiniMapShareArea CreateBorderDist(int[] keys, int[][] pointIndex)
    {
        // Each call instantiates a fresh copy of the MiniMapArea2 prefab.
        GameObject instance = CreateBorderObject();
        MiniMapShareArea script = instance.GetComponent<MiniMapShareArea>();
        // main is Key[0]
        // sub  is Key[m]
        script.SetMesh(keys, m_pointList, pointIndex);

        // 父对象添加

        if (m_areaObjectParent == null)
        {
            // Falls back to the shared UnExport parent when SetHolder has not supplied an area
            // parent.
            m_areaObjectParent = ObjectManager.Instance.getParent( EObjType.UnExport );
        }

        instance.transform.parent = m_areaObjectParent.transform;
        return script;
    }

    // 备用方案
    public void ShowCombineBorder()
    {
        // Draws each area separately, using its own polygon and its own ID as the key.
        foreach (int key in m_area.Keys)
        {
            AddShareArea(new int[] { key }, new int[][] { m_area[key] });
        }
    }

    // 合并之后大块分成小块
    public void ShowPart(List<int[]> innerSrcBorder, LoopLink<int> borderEdge, 
            Dictionary<int, int> mergeList, Dictionary<int, int> borderAreaDic)
    {
        // Rebuilds merged outer outlines and the inner cut lines that divide them back into areas.
        // The outlines go into one share-area object, and the cut lines become Border children of
        // it.
        List<int[]> pointsArray = new List<int[]>();
        // Each pass chains edges into one closed outline. Every node's value is a share key (from,
        // to); the chain continues with the node whose "from" equals the current "to". Edges
        // (1,2), (2,3), (3,1) give outline [1,2,3].
        while (borderEdge.Count > 0)
        {
            List<int> points = new List<int>();

            int curP = 0, curN = 0;
            // Each chain starts at the current head and removes every edge it uses, so the outer
            // loop ends once every edge belongs to an outline.
            LoopLinkNode<int> p = borderEdge.Head;
            LoopLinkNode<int> pn = null;
            do
            {
                // Only the "from" point of each edge is recorded; the last "to" closes the loop
                // implicitly.
                DecodeShareKey(p.Value, ref curP, ref curN);
                borderEdge.Remove(p);
                points.Add(curP);
                pn = null;
                // A linear scan of the remaining edges, so chaining is quadratic in the number of
                // edges.
                foreach(LoopLinkNode<int> node in borderEdge)
                {
                    int cs = 0;
                    int cd = 0;
                    if(node == null)
                    {
                        Debug.Log("");
                    }
                    DecodeShareKey(node.Value, ref cs, ref cd);
                    // Only the first matching edge is followed. A chain stops when no remaining
                    // edge starts where the last one ended.
                    if (curN == cs)
                    {
                        pn = node;
                        break;
                    }
                }
                p = pn;
            } while (pn != null);

            // Each finished chain becomes one polygon in pointsArray.
            pointsArray.Add(points.ToArray());
        }



        // 文武双全(大块封小块)
        List<int> key = new List<int>();
        // Every merged main area ID is collected; these IDs become the share area's keys.
        foreach (int mainKey in mergeList.Keys)
        {
            key.Add(mainKey);
        }
        foreach (int id in key)
        {
            // Each merged area is flagged with 1 in the caller's dictionary.
            borderAreaDic[id] = 1;
        }

        //对方块按顺序排号
        Dictionary<int, int> dicPointArraySign = new Dictionary<int, int>();
        // All outline points are flattened into one list and numbered in order, giving
        // dicPointArraySign as a running index to point index map.
        List<int> pointList = new List<int>();
        for (int i = 0; i < pointsArray.Count; i++)
        {
            pointList.AddRange(pointsArray[i]);
        }
        int collectionCoount = 0;
        // dicPointArraySign is only tested with ContainsValue below, a linear scan, to ask whether
        // a point lies on a merged outline.
        for (int j = 0; j < pointList.Count; j++)
        {
            dicPointArraySign.Add(collectionCoount, pointList[j]);
            collectionCoount++;
        }
        //小块点点集合
        List<List< int >> pointCollectionList = new List<List< int >>();
        //一个小块的点集合
        List<int> pointCollection = new List<int>();
        // Holds each finished cut line with its outline endpoints trimmed; isPointInBorder
        // searches it to tell when a new cut line meets an earlier one.
        List<int[] > pointsArraySave = new List<int[]>();
        Dictionary<int, int> pointsCollectionDic = new Dictionary<int, int>();

        //每块小块的点
        bool whileJudge = false;
        // whileJudge means a cut line is being extended. innerWhileJudge means it has just ended,
        // and the next pass resets both so a new line can start.
        bool innerWhileJudge = false;
        List<int> endInBorderPointList = new List<int>();
        // Inner edges are pairs [a, b] and are walked from b to a. A line starts at an edge whose
        // b lies on an outline or on a saved cut line, and grows until its newest point reaches
        // one of those.
        while (innerSrcBorder.Count > 0)
        {
            // Clears both flags once a line has finished, so this pass looks for a new start edge.
            if (whileJudge == true)
            {
                if (innerWhileJudge == true)
                {
                    whileJudge = false;
                    innerWhileJudge = false;
                }
            }

            // Extends the current line by the first edge whose b equals the line's last point.
            if (whileJudge == true)
            {
                //沿当前小块的末端点继续寻找相连的边
                for (int i = 0; i < innerSrcBorder.Count; i++)
                {
                    int[] singleBorder = innerSrcBorder[i];
                    // Edge [a, b] continues a line ending at b, so a is appended.
                    if (singleBorder[1] == pointCollection[pointCollection.Count - 1])
                    {
                        pointCollection.Add(singleBorder[0]);
                        innerSrcBorder.Remove(singleBorder);

                        // The line ends on a merged outline. The full line is kept for drawing and
                        // its endpoint is recorded, then both endpoints are trimmed before saving.
                        // Line [5,9,12] with 5 and 12 on the outline saves [9].
                        if (dicPointArraySign.ContainsValue(singleBorder[0]))
                        {
                            innerWhileJudge = true;
                            endInBorderPointList.Add(singleBorder[0]);
                            // The untrimmed copy goes into pointCollectionList so creatInnerBorder
                            // can draw the line right up to the outline.
                            pointCollectionList.Add(new List<int>(pointCollection.ToArray()));//取消共有边
                            pointCollection.RemoveAt(0);
                            // Trimming the end as well leaves only interior points in
                            // pointsArraySave, so later lines can meet this one without touching
                            // the outline points.
                            pointCollection.RemoveAt(pointCollection.Count - 1);
                            pointsArraySave.Add(pointCollection.ToArray());// 保存block_border
                        }
                        else if (isPointInBorder(singleBorder[0], pointsArraySave))
                        {
                            // The line ends on an earlier cut line. Only the start is trimmed, so
                            // the shared meeting point stays searchable.
                            innerWhileJudge = true;
                            pointCollectionList.Add(new List<int>(pointCollection.ToArray()));//取消共有边
                            pointCollection.RemoveAt(0);
                            pointsArraySave.Add(pointCollection.ToArray());// 保存block_border
                        }
                        // At most one edge is used per pass; the next pass of the outer loop
                        // continues from the new last point.
                        break;
                    }
                }
            }
            else
            {
                //判断寻找到的边的顶点是否已进入循环
                pointCollection.Clear();
                // Looks for a start edge. An edge whose b lies on a merged outline is preferred
                // within its position in the list, as is one whose b lies on a saved cut line.
                for (int i = 0; i < innerSrcBorder.Count; i++)
                {
                    int[] singleBorder = innerSrcBorder[i];
                    // The outline start point is recorded in endInBorderPointList so
                    // creatInnerBorder can pull it in from the outline.
                    if (dicPointArraySign.ContainsValue(singleBorder[1]))
                    {
                        whileJudge = true;
                        endInBorderPointList.Add(singleBorder[1]);
                        pointCollection.Add(singleBorder[1]);
                        pointCollection.Add(singleBorder[0]);
                        innerSrcBorder.Remove(singleBorder);

                        // A one-edge line that already reaches an outline at its other end is
                        // finished at once; trimming both ends saves an empty array.
                        if (dicPointArraySign.ContainsValue(singleBorder[0]))
                        {
                            innerWhileJudge = true;
                            endInBorderPointList.Add(singleBorder[0]);
                            pointCollectionList.Add(new List<int>(pointCollection.ToArray()));//取消共有边
                            pointCollection.RemoveAt(0);
                            pointCollection.RemoveAt(pointCollection.Count - 1);
                            pointsArraySave.Add(pointCollection.ToArray());// 保存block_border
                        }
                        else if (isPointInBorder(singleBorder[0], pointsArraySave))
                        {
                            innerWhileJudge = true;
                            pointCollectionList.Add(new List<int>(pointCollection.ToArray()));//取消共有边
                            pointCollection.RemoveAt(0);
                            pointsArraySave.Add(pointCollection.ToArray());// 保存block_border
                        }
                        break;
                    }
                    else if (isPointInBorder(singleBorder[1], pointsArraySave))
                    {
                        // A start on an earlier cut line is not added to endInBorderPointList, so
                        // creatInnerBorder draws that end exactly at the meeting point.
                        whileJudge = true;
                        pointCollection.Add(singleBorder[1]);
                        pointCollection.Add(singleBorder[0]);
                        innerSrcBorder.Remove(singleBorder);

                        if (dicPointArraySign.ContainsValue(singleBorder[0]))
                        {
                            innerWhileJudge = true;
                            endInBorderPointList.Add(singleBorder[0]);
                            pointCollectionList.Add(new List<int>(pointCollection.ToArray()));//取消共有边
                            pointCollection.RemoveAt(0);
                            pointCollection.RemoveAt(pointCollection.Count - 1);
                            pointsArraySave.Add(pointCollection.ToArray());// 保存block_border
                        }
                        else if (isPointInBorder(singleBorder[0], pointsArraySave))
                        {
                            innerWhileJudge = true;
                            pointCollectionList.Add(new List<int>(pointCollection.ToArray()));//取消共有边
                            pointCollection.RemoveAt(0);
                            pointsArraySave.Add(pointCollection.ToArray());// 保存block_border
                        }
                        break;
                    }
                }
            }
        }
        {
            // All merged keys and every rebuilt outline go into one share-area object, which
            // becomes the parent of the cut-line borders.
            GameObject parent = AddShareArea(key.ToArray(), pointsArray.ToArray());
            // The untrimmed cut lines are drawn as Border children of the share area.
            creatInnerBorder(pointCollectionList, parent, endInBorderPointList);
        }
    }

    //画碎片边缘
    public void creatInnerBorder(List<List< int >> innerBorderPointList, GameObject parent, List<int> endInBorderList)
    {
        // Each cut line becomes its own Border object, parented to the share area and placed on
        // the MiniMap layer.
        for (int i = 0; i < innerBorderPointList.Count; i++)
        {
            // Creates a new GameObject for every line each call; nothing here reuses earlier ones.
            GameObject borderObject = new GameObject("Border");				//border对象
            borderObject.transform.parent = parent.transform;
            borderObject.layer = LayerMask.NameToLayer("MiniMap");			//添加border

            Border boderComponent = borderObject.AddComponent<Border>();	//add component
            MeshFilter meshFilter = borderObject.AddComponent<MeshFilter>();//add meshFillter

            // The material is loaded from Resources for each line; Unity's Resources cache returns
            // the same asset.
            boderComponent.mat = (Material)Resources.Load("_GameObject/MiniMap/area3", typeof(Material));

            MeshRenderer meshR = borderObject.AddComponent<MeshRenderer>();//add MeshRenderer

            for (int j = 0; j < innerBorderPointList[i].Count; j++)
            {
                // An end touching a merged outline is moved 1.3 units toward its neighbouring
                // point along the line. Start (0,0,0) with next point (10,0,0) is drawn at
                // (1.3,0,0). This needs at least two points in the line.
                if (j == 0 && endInBorderList.Contains(innerBorderPointList[i][j]))
                {
                    Vector3 v = m_pointList[innerBorderPointList[i][j + 1]] - m_pointList[innerBorderPointList[i][j]];
                    // normalized gives a unit direction, so the shift is 1.3 whatever the segment
                    // length.
                    Vector3 trip = v.normalized * 1.3f;

                    boderComponent.points.Add(m_pointList[innerBorderPointList[i][j]] + trip);
                }
                else if (j == innerBorderPointList[i].Count - 1 && endInBorderList.Contains(innerBorderPointList[i][j]))
                {
                    // Same pull-in for the last point, toward the point before it.
                    Vector3 v = m_pointList[innerBorderPointList[i][j - 1]] - m_pointList[innerBorderPointList[i][j]];
                    Vector3 trip = v.normalized * 1.3f;

                    boderComponent.points.Add(m_pointList[innerBorderPointList[i][j]] + trip);
                }
                else
                {
                    // Interior points, and ends that meet another cut line, are used exactly.
                    boderComponent.points.Add(m_pointList[innerBorderPointList[i][j]]);
                }
            }
            // Refresh is called after all points are added so the Border builds from the full
            // list.
            boderComponent.Refresh();
        }
    }

    //判断点是否在边界上
    public bool isPointInBorder(int point, List<int[] > pointsArray)
    {
        // Linear search through every saved array, returning true on the first match; an empty
        // list gives false.
        for (int i = 0; i < pointsArray.Count; i++)
        {
            for (int j = 0; j < pointsArray[i].Length; j++)
            {
                if (point == pointsArray[i][j])
                {
                    return true;
                }
            }
        }
        return false;
    }

    // 创建区域Mesh
    public Mesh CreateAreaMesh(int areaID)
    {
        // Returns null for an area with no precomputed mesh instead of throwing.
        if (m_areaMesh.ContainsKey(areaID))
        {
            return CreateAreaMesh(m_areaMesh[areaID]);
        }

        return null;
    }

    // 获取多边形中心点 and四个点的几何中心
    Vector3 GetCenterPoint3(List<Vector3> pointList, int[] pointsIndex)
    {
        // Computes the polygon centroid in the XZ plane with the shoelace formula. s is the signed
        // area, and each edge adds its cross term weighted by the summed coordinates.
        double s = 0.0; // 多边形面积
        Vector3 ret = Vector3.zero;

        int count = pointsIndex.Length;
        for (int i = 0; i < count - 1; ++i)
        {
            Vector3 p1 = pointList[pointsIndex[i]];
            Vector3 p2 = pointList[pointsIndex[i + 1]];

            // For the square (0,0), (2,0), (2,2), (0,2) in x,z, the cross terms are 0, 4, 4 and 0,
            // so s = 4.
            s += (p1.x * p2.z - p2.x * p1.z) / 2;
            ret.x += (p1.x * p2.z - p2.x * p1.z) * (p1.x + p2.x);
            ret.z += (p1.x * p2.z - p2.x * p1.z) * (p1.z + p2.z);
        }
        // The closing edge from the last point back to the first is added separately, after the
        // loop.
        Vector3 p3 = pointList[pointsIndex[count - 1]];
        Vector3 p4 = pointList[pointsIndex[0]];

        s += (p3.x * p4.z - p4.x * p3.z) / 2;
        ret.x += (p3.x * p4.z - p4.x * p3.z) * (p3.x + p4.x);
        ret.z += (p3.x * p4.z - p4.x * p3.z) * (p3.z + p4.z);

        // Dividing by 6s gives the centroid: the square gives 24 / 24 = 1 for both x and z, so the
        // centre is (1,0,1). A zero-area polygon divides by zero and yields infinity or NaN; y
        // stays 0.
        ret.x = (float)(ret.x / (6 * s));
        ret.z = (float)(ret.z / (6 * s));

        return ret;
    }

    // 获取公有边数据
    void GetEdge(Dictionary<int, int> ePList, Dictionary<int, int> ePListRev, int areaID)
    {
        // Collects the shared edges between areaID and every other area owned by the same
        // alliance, into both lookup directions.
        int allianceID = 0;
        if (m_areaAlliance.ContainsKey(areaID))
        {
            allianceID = m_areaAlliance[areaID];
        }
        else
        {
            // An area with no owner adds nothing to either list.
            return;
        }

        // An owner missing from m_allianceAreas throws KeyNotFoundException here.
        List<int> areaList = m_allianceAreas[allianceID];

        foreach (int eachArea in areaList)
        {
            if (areaID != eachArea)
            {
                // The key is built as (areaID, other), so only edges stored with areaID as the
                // main part are found.
                int key = GetShareKey(areaID, eachArea);
                if (m_shareEdge.ContainsKey(key))
                {
                    foreach (var item in m_shareEdge[key])
                    {
                        // Dictionary.Add throws if two areas contribute the same point index, in
                        // either direction.
                        ePList.Add(item.Key, item.Value);
                        ePListRev.Add(item.Value, item.Key);
                    }
                }
            }
        }
    }

    // 创建区域
    public MiniMapDist CreateAreaDist(int areaID)
    {
        // Districts come from PoolManager, not a fresh Instantiate.
        GameObject instance = PoolManager.Spawn("MiniMapDist");
        MiniMapDist script = instance.GetComponent<MiniMapDist>();
        script.SetArea(areaID);

        // 父对象添加
        script.transform.parent = m_areaObjectParent.transform;
        // The object is renamed "dist" followed by its ID, so area 7 becomes "dist7".
        script.transform.name = "dist" + areaID;
        return script;
    }

    // 数据设置
    public void SetColor(Color[] area, Color[] icon, Color[] iconBG, Color[] glow, float[] areaHi, float[] glowHi, Color border,
                                            Color[]chydra, Color[] hydraglow, float[] hydraHi, float[] hydraGlowHi, Color[]ss, Color[] ssglow, float[] ssHi, float[] ssGlowHi)
    {
        // Every array is cloned, so later changes to the caller's arrays do not alter the minimap
        // palettes; the single border colour is a struct and copies anyway.
        areaColor      = (Color[])area.Clone();
        iconColor      = (Color[])icon.Clone();
        iconBgColor    = (Color[])iconBG.Clone();
        glowColor      = (Color[])glow.Clone();
        areaHighlight  = (float[])areaHi.Clone();
        glowHighlight  = (float[])glowHi.Clone();
        borderColor    = border;

        hydra              = (Color[])chydra.Clone();
        hydraGlow          = (Color[])hydraglow.Clone();
        hydraHighlight     = (float[])hydraHi.Clone();
        hydraGlowHighlight = (float[])hydraGlowHi.Clone();

        selectServer             = (Color[])ss.Clone();
        selectServerGlow         = (Color[])ssglow.Clone();
        selectServerHighlight     = (float[])ssHi.Clone();
        selectServerGlowHighlight = (float[])ssGlowHi.Clone();
    }

    public void SetIconScale(float scale)
    {
    }

    public void SetMemberIconScale(float scale)
    {
    }

    public Color GetAreaColor(int colorIndex)
    {
        // These getters index their palette directly and throw if SetColor has not run or the
        // index is out of range.
        return areaColor[colorIndex];
    }

    public Color GetIconColor(int colorIndex)
    {
        return iconColor[colorIndex];
    }

    public Color GetIconBgColor(int colorIndex)
    {
        return iconBgColor[colorIndex];
    }

    public Color GetGlowBgColor(int colorIndex)
    {
        return glowColor[colorIndex];
    }

    public float GetAreaHighlight(int colorIndex)
    {
        return areaHighlight[colorIndex];
    }

    public float GetGlowHighlight(int colorIndex)
    {
        return glowHighlight[colorIndex];
    }

    public Color GetBorderColor()
    {
        return borderColor;
    }

    public Color GetHydraBgColor(int lev)
    {
        return hydra[lev];
    }

    public Color GetHydraGlowColor(int lev)
    {
        return hydraGlow[lev];
    }

    public float GetHydraHighlight(int lev)
    {
        return hydraHighlight[lev];
    }

    public float GetHydraGlowHighlight(int lev)
    {
        return hydraGlowHighlight[lev];
    }


    public Color GetSABgColor(int lev)
    {
        return selectServer[lev];
    }

    public Color GetSAGlowColor(int lev)
    {
        return selectServerGlow[lev];
    }

    public float GetSAHighlight(int lev)
    {
        return selectServerHighlight[lev];
    }

    public float GetSAGlowHighlight(int lev)
    {
        return selectServerGlowHighlight[lev];
    }

    public GameObject CreateAreaObject()
    {
        // Loads the prefab from the MiniMap bundle and instantiates a new copy each call.
        GameObject areaPrefab = BundleManager.Instance.GetObject("MiniMap", "MiniMapArea", true) as GameObject;
        return UnityEngine.Object.Instantiate(areaPrefab) as GameObject;
    }

    public GameObject CreateBorderObject()
    {
        // Border and share-area objects are instantiated from this prefab, not taken from a pool.
        GameObject borderPrefab = BundleManager.Instance.GetObject("MiniMap", "MiniMapArea2", true) as GameObject;
        return UnityEngine.Object.Instantiate(borderPrefab) as GameObject;
    }

    private GameObject CreateMiniMapObjet()
    {
        GameObject questionObj = Resources.Load("_GameObject/MiniMap/TowerMiniMap") as GameObject;
        return UnityEngine.Object.Instantiate(questionObj) as GameObject;
    }

    public void OnRestart()
    {
        // Resetting the hash lets the next SetData(MiniMapLuaData) apply even when its data
        // matches the previous round.
        mapArgsHashCode = 0;

        // These Clear calls only drop references; no icon is despawned or destroyed here.
        if (m_areaScript != null)
        {
            m_areaScript.Clear();
        }

        if (m_shareScript != null)
        {
            m_shareScript.Clear();
        }

        if (m_borderScript != null)
        {
            m_borderScript.Clear();
        }

        if (m_towerIcons != null)
        {
            m_towerIcons.Clear();
        }

        if (m_topIcons != null)
        {
            m_topIcons.Clear();
        }

        if (m_fortressIcons != null)
        {
            m_fortressIcons.Clear();
        }

        if (m_mapFortressIcons != null)
        {
            m_mapFortressIcons.Clear();
        }

        if (m_mapMembersIcons != null)
        {
            m_mapMembersIcons.Clear();
        }

        if (m_mapAFortressIcons != null)
        {
            m_mapAFortressIcons.Clear();
        }
    }

    // 接收reciveHeroInfo
    public void UpdateSelfTroopInfo(string[] args)
    {
        // A new list is created even when args is too short to hold one hero.
        allHeroInfoList = new List<heroInfo>();
        // Fewer than 8 strings leaves the list empty.
        if (args.Length >= 8)
        {
            // Each hero takes 8 consecutive strings: march ID, hero ID, static flag, position key,
            // state, icon name, square-icon flag, point type. Sixteen strings give two heroes; a
            // length not a multiple of 8 throws IndexOutOfRangeException on the last group.
            for (int i = 0; i < args.Length; i += 8)
            {
                heroInfo heroInfoT;
                heroInfoT = new heroInfo();
                heroInfoT.marchId = long.Parse(args[i]);
                heroInfoT.heroId = int.Parse(args[i + 1]);
                heroInfoT.isStatic = int.Parse(args[i + 2]);
                heroInfoT.posKey = int.Parse(args[i + 3]);
                heroInfoT.state = int.Parse(args[i + 4]);
                heroInfoT.icon = args[i + 5];
                // Any non-zero value means a square icon. int.Parse throws FormatException on
                // non-numeric text in any numeric field.
                heroInfoT.isSquareIcon = int.Parse(args[i + 6]) == 0 ? false : true;
                heroInfoT.pointType = int.Parse(args[i + 7]);
                allHeroInfoList.Add(heroInfoT);

            }
        }

        // The city's hero icon is redrawn only while the camera is at the minimap level of detail
        // and the city exists.
        if (MainCameraController.Instance != null && MainCameraController.Instance.curLodInfo.lodState == ELodState.MiniMap && m_cityScript != null)
        {
            m_cityScript.SetHeroIcon();
        }
    }

    public void UpdateTroopHeroInfo(string[] args)
    {
    }

    public float SetMaterialHiLight(int areaLevel)
    {
        // Maps area level to a highlight factor: 2 gives 0.8, 3 gives 1.0, 4 gives 1.2, 5 gives
        // 1.5, and any other level gives 1.0.
        float hilight = 1.0f;
        int matLev = areaLevel;// lang.C1_Level
        switch (matLev)
        {
            case 2: hilight = k_maxHiLight; break;
            case 3: hilight = 1.0f; break;
            case 4: hilight = 1.2f; break;
            case 5: hilight = 1.5f; break;
            default: hilight = 1.0f; break;
        }

        return hilight;
    }

    public Mesh CreateBorderMesh(List<Vector3> pointList, int[] pointsIndex)
    {

        // Builds a three-ring border strip around a polygon, with three vertices per polygon point
        // and four triangles joining each point to the next.
        Mesh mesh          = new Mesh();
        int layerCount     = 3;
        int triangleCount  = 4;
        // A polygon of 4 points gives 12 vertices and 48 triangle indices.
        int vertexCount    = pointsIndex.Length * layerCount;
        Vector3[] vertices = new Vector3[vertexCount];
        List<Vector3> polygon = new List<Vector3>();

        for (int i = 0; i < pointsIndex.Length; i++)//点
        {
            Vector3 vertex = pointList[pointsIndex[i]];
            polygon.Add(vertex);
        }
        // The outermost ring comes from GameUtils, keyed by the original point; repeated points in
        // a polygon would share one entry.
        Dictionary<Vector3, Vector3> centerPoint = GameUtils.GetVerticesOffsetDic(polygon.ToArray(), k_lineWidth3);

        for (int i = 0; i < pointsIndex.Length; i++)
        {
            Vector3 curr = pointList[pointsIndex[i]];
            // Adding the length before the modulo keeps the index non-negative at i = 0, so the
            // first point's previous neighbour is the last point.
            Vector3 prve = pointList[pointsIndex[(i - 1 + pointsIndex.Length) % pointsIndex.Length]];
            Vector3 next = pointList[pointsIndex[(i + 1) % pointsIndex.Length]];

            Vector3 toNext = next - curr;
            Vector3 toPrev = prve - curr;
            Vector3 toNextDir = toNext.normalized;
            Vector3 toPrevDir = toPrev.normalized;

            // Half the corner angle sets how far along the bisector a vertex must move so its
            // perpendicular distance to both edges equals the line width.
            float angle = Vector3.Angle(toPrev, toNext) / 2.0f;
            float beta = Mathf.Deg2Rad * angle;
            Vector3 bisector = toNextDir + toPrevDir;
            Vector3 normalCross = Vector3.Cross(toNextDir, toPrevDir);

            // Dividing by sin(half angle) lengthens the offset at sharp corners. At a right angle,
            // sin 45° ≈ 0.707, so width 2 becomes about 2.83 along the bisector. The cross
            // product's sign keeps concave and convex corners offset to the same side.
            float hu = Mathf.Sin(beta) * Mathf.Sign(normalCross.y);
            // On a straight run the half angle is 90°, so the offset equals the width, but the
            // bisector of opposite directions is zero and the vertex stays on the point.
            float height0 = k_lineWidth1 / hu;
            float height1 = k_lineWidth2 / hu;
            float height2 = k_lineWidth3 / hu;

            // Ring 0 sits at width 2 and ring 1 at width 4.5 from the polygon line.
            Vector3 block0 = curr + bisector.normalized * height0;
            Vector3 block1 = curr + bisector.normalized * height1;
            // The third ring ignores height2 and uses the precomputed offset point instead.
            Vector3 block2 = centerPoint[curr];

            vertices[i * layerCount] = block0;
            vertices[i * layerCount + 1] = block1;
            vertices[i * layerCount + 2] = block2;
        }
        mesh.vertices = vertices;

        //       2 
        //  1-----4
        //  |\    |
        //  | \   |
        //  |  \  |
        //  |   \ |
        //  |    \|
        //  0-----3
        //       5

        int[] indices = new int[pointsIndex.Length * layerCount * triangleCount];
        // Indices that point at the next point's vertices wrap modulo the vertex count, so the
        // last segment joins back to point 0.
        int vertNumber = pointsIndex.Length * layerCount;
        for (int i = 0; i < pointsIndex.Length; i++)
        {
            // Per point, the first pair of triangles fills the quad between rings 1 and 2, and the
            // second pair fills the quad between rings 0 and 1.
            int number = i * layerCount * triangleCount;
            // With 4 points, i = 3 gives the triangle (10, 2, 11): 14 wraps to 2, the ring-2
            // vertex of point 0.
            indices[number] = i * layerCount + 1;
            indices[number + 1] = (i * layerCount + 5) % vertNumber;
            indices[number + 2] = (i * layerCount + 2) % vertNumber;
            number += 3;
            indices[number] = i * layerCount + 1;
            indices[number + 1] = (i * layerCount + 4) % vertNumber;
            indices[number + 2] = (i * layerCount + 5) % vertNumber;
            number += 3;
            // The ring-0 quad uses vertices 0, 3, 4 and 1 of the pattern drawn above.
            indices[number] = i * layerCount;
            indices[number + 1] = (i * layerCount + 4) % vertNumber;
            indices[number + 2] = (i * layerCount + 1) % vertNumber;
            number += 3;
            indices[number] = i * layerCount;
            indices[number + 1] = (i * layerCount + 3) % vertNumber;
            indices[number + 2] = (i * layerCount + 4) % vertNumber;
        }
        mesh.triangles = indices;

        Vector3[] normals = new Vector3[vertexCount];
        for (int i = 0; i < normals.Length; i++)
        {
            // Every normal faces negative Z and is set explicitly rather than recalculated.
            normals[i] = -Vector3.forward;
        }
        mesh.normals = normals;


        Vector2[] uvs = new Vector2[vertexCount];
        for (int i = 0; i < uvs.Length; i++)
        {
            // The vertex index modulo 3 gives its ring: ring 0 gets v 1, ring 1 gets 0.9, ring 2
            // gets 0.51, so the material shades across the strip's width.
            if (i%3==0)
                uvs[i] = new Vector2(0, 1);
            else if (i % 3 == 1)
                uvs[i] = new Vector2(0, 0.9f);
            else if (i % 3 == 2)
                uvs[i] = new Vector2(0, 0.51f);
        }
        mesh.uv = uvs;


        Color[] colors = new Color[vertexCount];
        for (int i = 0; i < colors.Length; i++)
        {
            // Every vertex gets the same dark grey, fully opaque vertex colour.
            colors[i] = new Color(0.1f, 0.1f, 0.1f, 1);
        }
        mesh.colors = colors;

        return mesh;
    }

    // 数据部分====================
    public void WhiteTestData()
    {
        // 默认
        m_areaAlliance = new Dictionary<int, int>();
        // Clears ownership only; the geometry from SetData stays.
        m_allianceAreas = new Dictionary<int, List<int>>();
    }

    public void WhiteTest1()
    {
        // Draws every area outline and then the outer border. It needs InitValue for
        // m_borderScript and SetData for geometry.
        ShowCombineBorder();
        ShowMapBorder();
    }

    public void SetCloseMiniMap()
    {
        // Closing the minimap is left entirely to CameraUtils.
        CameraUtils.Instance.MiniMapToMap();
    }

    public void StartBlink()
    {
        // The flag is cleared before the blinks start, so it reads false until something sets it
        // again.
        FTEIsOnBlinkEnd = false;
        foreach (var item in m_areaScript)
        {
            item.Value.StartBlink(1.0f);
        }
    }

    public void CreateMiniMapIcon(GameObject parent, SMiniMap[] smm) 
    {

        // The icon registry is cleared and every child of parent is deleted, so a second call
        // rebuilds instead of duplicating.
        m_meshIcons.Clear();
        GameUtils.DeleteAllChildren( parent );

        for (int i = 0; i < smm.Length; i++)
        {
            // Entries named MiniMaptower_3 and MiniMaptower_4 get no object.
            if (smm[i].name != "MiniMaptower_4" && smm[i].name != "MiniMaptower_3")
            {
                GameObject instance = new GameObject();			// 实例化一个空对象
                instance.name = smm[i].name;
                instance.transform.parent = parent.transform;	// 对象父对象为parent

                Mesh mesh = new Mesh();
                mesh.vertices = smm[i].vertices;
                mesh.triangles = smm[i].triangles;
                mesh.uv = smm[i].uv;
                mesh.RecalculateNormals();
                
                MeshRenderer meshRenderer = instance.AddComponent<MeshRenderer>();
                // The material is fetched as "Mat" plus the mesh name and shared across instances
                // rather than copied.
                meshRenderer.sharedMaterial = BundleManager.Instance.GetObject("Mat" + smm[i].name) as Material;


                MeshFilter meshFilter = instance.AddComponent<MeshFilter>();
                meshFilter.mesh = mesh;
                
                // Ornament meshes are registered as MeshIcons so tiles can later hide parts of
                // them. An ornament with no config entry is drawn but never registered.
                if (smm[i].name.StartsWith("MiniMapOrn"))
                {
                    MiniMapIconConfig smConfig;
                    m_miniMapIconConfig.TryGetValue(smm[i].name, out smConfig);
                    MeshIcon meshIcon = new MeshIcon();
                    meshIcon.mesh = mesh;
                    // Unity's Mesh.vertices getter returns a copy, so this keeps the original
                    // quads that RebuildMesh filters from each time.
                    meshIcon.vertices = mesh.vertices;
                    if (smConfig != null)
                    {
                        meshIcon.mmPos = new Vector3((float)smConfig.posX, (float)smConfig.posY, (float)smConfig.posZ);
                        meshIcon.mmScale = new Vector2((float)smConfig.scaleX, (float)smConfig.scaleZ);
                        // Keyed by the config's name field; two meshes sharing a config name make
                        // Dictionary.Add throw.
                        m_meshIcons.Add(smConfig.name, meshIcon);
                    }
                }
                // Every built object gets MiniMap2D so SetHolder's GetComponentsInChildren picks
                // it up for alpha fades.
                MiniMap2D mm2d = instance.AddComponent<MiniMap2D>();
                instance.layer = LayerMask.NameToLayer("MiniMap");
            }
        }
    }

    public void CreateDarkSeaMiniMapIcon(Vector3 pos, float width, float height, float radius, int slice)
    {
        // Builds a filled rounded rectangle as a triangle fan around a centre raised 0.2 on Y.
        Vector3 offsetPosition = new Vector3(0, 0.2f, 0);
        List<Vector3> roundCornerList = GameUtils.GetRoundRect(offsetPosition, width, height, radius, slice);
        // Vertex 0 is the centre and vertices 1 to n are the rim points, so n rim points give n
        // triangles.
        int count = roundCornerList.Count + 1;
        Vector3[] vertexArray = new Vector3[count];
        int[] triangleArray = new int[3 * (count - 1)];
        vertexArray[0] = offsetPosition;
        for (int i = 1; i < count; ++i)
        {
            vertexArray[i] = roundCornerList[i - 1];
        }
        int index = 0;
        // Each triangle is (centre, next rim, current rim). With 4 rim points: (0,2,1), (0,3,2),
        // (0,4,3), (0,1,4); the modulo wraps the last one to point 1.
        for (int i = 0, length = count - 1; i < length; ++i)
        {
            triangleArray[index++] = 0;
            triangleArray[index++] = ((i + 1) % (length)) + 1; //third
            triangleArray[index++] = (i + 1);  //second
        }

        GameObject blackSeaObject = new GameObject("BlackSea_Icon");	// 底层数据对象			
        blackSeaObject.layer = LayerMask.NameToLayer("MiniMap");		// 添加底层层
        blackSeaObject.transform.parent = m_miniMapBGStage.transform;	// 设置底层父对象
        blackSeaObject.transform.position = pos;

        Mesh mesh = new Mesh();
        mesh.vertices = vertexArray;
        mesh.triangles = triangleArray;
        mesh.RecalculateNormals();

        MeshRenderer meshRenderer = blackSeaObject.AddComponent<MeshRenderer>();
        meshRenderer.sharedMaterial = BundleManager.Instance.GetObject("MatMiniMapBlackSea") as Material;
        MeshFilter meshFilter = blackSeaObject.AddComponent<MeshFilter>();
        meshFilter.mesh = mesh;
    }

    public void CreateDarkSeaMiniMapIcon(Vector3 pos, float width, float height, float edgeX, float edgeZ, float radius, int slice)
    {
        Vector3 offsetPosition = new Vector3(0, 0.2f, 0);
        // 强制中心0点

        List<Vector3> roundCornerList = GameUtils.GetRoundRect(Vector3.zero, width, height, radius, slice);
        // The inner rectangle is shrunk by the edge width on each side. The band between the two
        // rectangles gets UV 0 on the outside and 1 on the inside, so the material can fade the
        // edge.
        List<Vector3> roundCornerList2 = GameUtils.GetRoundRect(Vector3.zero, width - 2 * edgeX, height - 2 * edgeZ, radius, slice);
        // The vertex array is larger than needed; only the centre and 2n rim slots are filled, and
        // the rest stay at the origin.
        int count = roundCornerList2.Count * 4;
        Vector3[] vertexArray = new Vector3[count];
        Vector2[] uvArray = new Vector2[count];

        int[] triangleArray = new int[roundCornerList2.Count * 9];

        // The centre sits at Y 0.2, while both rims come from rectangles built around the origin.
        vertexArray[0] = offsetPosition;
        uvArray[0] = Vector2.one;

        int offset = 1;
        // Rim vertices alternate, so point i's inner vertex is 2i+1 and its outer vertex is 2i+2.
        for (int i = 0, length = roundCornerList2.Count; i < length; ++i)
        {
            vertexArray[offset] = roundCornerList2[i];
            uvArray[offset] = Vector2.one;
            offset++;

            vertexArray[offset] = roundCornerList[i];
            uvArray[offset] = Vector2.zero;
            offset++;
        }

        int index = 0;
        // Per rim point: one fan triangle from the centre to the inner ring, then two triangles
        // closing the quad between inner i, inner i+1, outer i+1 and outer i.
        for (int i = 0, length = roundCornerList2.Count; i < length; ++i)
        {
            triangleArray[index++] = 0;
            triangleArray[index++] = ((i + 1) % length) * 2 + 1;	// third = inner
            triangleArray[index++] = i * 2 + 1; 							// second = inner

            // (i+1)*2 equals 2i+2, the outer vertex of point i, written without the modulo.
            triangleArray[index++] = i * 2 + 1;							// inner
            triangleArray[index++] = ((i + 1) % length) * 2 + 2; 			// out
            triangleArray[index++] = (i + 1) * 2;							// out

            triangleArray[index++] = i * 2 + 1;							// inner
            triangleArray[index++] = ((i + 1) % length) * 2 + 1; 			// inner
            triangleArray[index++] = ((i + 1) % length) * 2 + 2;			// out
        }

        GameObject blackSeaObject = new GameObject("BlackSea_Icon");	// 底层数据对象			
        blackSeaObject.layer = LayerMask.NameToLayer("MiniMap");		// 添加底层层
        blackSeaObject.transform.parent = m_miniMapBGStage.transform;	// 设置底层父对象
        blackSeaObject.transform.position = pos;

        Mesh mesh = new Mesh();
        mesh.vertices = vertexArray;
        mesh.triangles = triangleArray;
        mesh.uv = uvArray;
        mesh.RecalculateNormals();

        MeshRenderer meshRenderer = blackSeaObject.AddComponent<MeshRenderer>();
        meshRenderer.sharedMaterial = BundleManager.Instance.GetObject("MatMiniMapBlackSea") as Material;
        MeshFilter meshFilter = blackSeaObject.AddComponent<MeshFilter>();
        meshFilter.mesh = mesh;
    }

    public void AddCoverTile(string name, Vector2 tile, Vector3 pos)
    {
        // Strips everything from the first underscore. A name without an underscore makes IndexOf
        // return -1, and Substring then throws ArgumentOutOfRangeException.
        name = name.Substring(0, name.IndexOf("_"));
        MeshIcon icon;
        // Names with no registered ornament are ignored.
        if (!m_meshIcons.TryGetValue(name, out icon))
        {
            return;
        }
        icon.Add(tile, pos);
    }

    public void RemoveCoverTile(string name, Vector2 tile, Vector3 pos)
    {
        name = name.Substring(0, name.IndexOf("_"));

        MeshIcon icon;
        if (!m_meshIcons.TryGetValue(name, out icon))
        {
            return;
        }

        icon.Remove(tile, pos);
    }

    public void RefreshMiniMapIcon()
    {
        // Each icon rebuilds only if Add or Remove changed it since the last rebuild, so many tile
        // changes can be batched into one refresh.
        var item = m_meshIcons.GetEnumerator();
        while (item.MoveNext())
        {
            MeshIcon icon = item.Current.Value;
            icon.RebuildMesh();
        }
    }


    public void SelectArea(int areaId)
    {
        // Selection works only during the select-area phase.
        if(WorldMapMgr.bIsInSelectAreaPhaseFlag)
        {
            // Reselecting the current area does nothing.
            if (m_curSelectAreaId == areaId)
            {
                return;
            }
            // Unknown or locked areas are ignored, so the previous selection stays highlighted.
            if (m_areaScript.ContainsKey(areaId) && !m_areaScript[areaId].m_isLock)
            {
                if (m_areaScript.ContainsKey(m_curSelectAreaId))
                {
                    m_areaScript[m_curSelectAreaId].SetSelect(false);
                }

                m_areaScript[areaId].SetSelect(true);
            }

            // The stored selection changes under the same condition as the highlight, so the two
            // stay in step.
            if (m_areaScript.ContainsKey(areaId) && !m_areaScript[areaId].m_isLock)
            {
                m_curSelectAreaId = areaId;
            }
        }
    }

    public void ClearSelectArea()
    {
        if (WorldMapMgr.bIsInSelectAreaPhaseFlag)
        {
            // 0 means nothing is selected, which is the field's starting value.
            if (m_curSelectAreaId != 0)
            {
                if (m_areaScript.ContainsKey(m_curSelectAreaId))
                {
                    m_areaScript[m_curSelectAreaId].SetSelect(false);
                }
                m_curSelectAreaId = 0;
            }
        }
    }

    public void SetMiniMapCloudShow(bool isInSelectArea)
    {
        if (m_CloudObject)
        {
            MiniMapCloud script = m_CloudObject.GetComponent<MiniMapCloud>();

            // The cloud layer is hidden during area selection and shown otherwise; MapBG is set to
            // 2500 × 2500 either way.
            if (isInSelectArea)
            {
                m_CloudObject.GetComponent<MiniMapCloud>().Cloud.enabled = false;
                m_CloudObject.GetComponent<MiniMapCloud>().MapBG.transform.localScale = new Vector3(2500, 2500, 1);
            }
            else
            {
                m_CloudObject.GetComponent<MiniMapCloud>().Cloud.enabled = true;
                m_CloudObject.GetComponent<MiniMapCloud>().MapBG.transform.localScale = new Vector3(2500, 2500, 1);
            }
        }
    }
    public void CreateSingleMemberIcon(MiniMapIcon data)
    {
        // The encoded position is turned into tile coordinates, and an island/slot offset is
        // added.
        Vector2 tilePos = WorldMapConfig.CoordinateToPos(data.pos);

        TerrainManager ta = TerrainManager.getInstance();
        Vector2 posOffset = ta.GetShowOffPos(data.islandType, data.slotID);

        GameObject reMapMembersIconPrefab = null;
        reMapMembersIconPrefab = PoolManager.Spawn("MiniRealMapCityIcon");
        reMapMembersIconPrefab.transform.parent = Singleton<MiniMapMgr>.Instance.realMapCityParent.transform;
        // The height is iconOff times 0.3.
        reMapMembersIconPrefab.transform.position = new Vector3(tilePos.x + posOffset.x, iconOff * k_minHiLight, tilePos.y + posOffset.y);
        MiniRealMapCityIcon realMapIconObj = reMapMembersIconPrefab.GetComponent<MiniRealMapCityIcon>();
        realMapIconObj.SetIcon(data);
        // Dictionary.Add throws if the position already has an icon, which is why
        // SetSingleMemberIcon checks first.
        m_mapMembersIcons.Add(data.pos, reMapMembersIconPrefab);
    }

    public void CreateSingleFortressWarnIcon(EFortressType fortressType, int pos, int owner, int islandType, int slotID)
    {
        Dictionary<int, MiniMapFortressIcon> fortressList = GetfortressListByType(fortressType);
        Vector2 tilePos = WorldMapConfig.CoordinateToPos(pos);

        TerrainManager ta = TerrainManager.getInstance();
        // High minimap fortresses sit exactly on their tile; the low kind adds the island slot
        // offset.
        Vector2 posOffset = fortressType == EFortressType.HighMiniMap ? new Vector2(0, 0) : ta.GetShowOffPos(islandType, slotID);

        GameObject fortressIconPrefab = null;
        // The two kinds use different pooled prefabs.
        fortressIconPrefab = PoolManager.Spawn(fortressType == EFortressType.HighMiniMap ? "MiniMapFortress" : "mapFortress");
        // Scale is set before parenting. Assigning transform.parent keeps world scale, so the
        // local scale is adjusted to keep 3.2 in world space.
        fortressIconPrefab.transform.localScale = Vector3.one * 3.2f;
        fortressIconPrefab.transform.parent = m_towersIconParent.transform;																		// 父对象设置
        fortressIconPrefab.transform.position = new Vector3(tilePos.x + posOffset.x, 0, tilePos.y + posOffset.y);
        MiniMapFortressIcon fortressIconObject = fortressIconPrefab.GetComponent<MiniMapFortressIcon>();
        fortressIconObject.SetCheckPoint(owner);

        fortressIconObject.SetFortressIcon(owner);
        // Dictionary.Add throws for a position already present, so callers go through
        // SetSingleFortressWarnIcon.
        fortressList.Add(pos, fortressIconObject);
        fortressIconPrefab.SetActive(true);
    }

    public void CreateSingleAFortressWarnIcon(int pos, int owner)
    {
        Dictionary<int, MiniMapAFortressIcon> fortressList = m_mapAFortressIcons;
        Vector2 tilePos = WorldMapConfig.CoordinateToPos(pos);
        GameObject fortressIconPrefab = null;
        fortressIconPrefab = PoolManager.Spawn("MiniMapAFortressIcon");
        fortressIconPrefab.transform.localScale = Vector3.one * 3.2f;
        fortressIconPrefab.transform.parent = m_towersIconParent.transform;																		// 父对象设置
        // Outer fortresses get no island slot offset.
        fortressIconPrefab.transform.position = new Vector3(tilePos.x, 0, tilePos.y);
        MiniMapAFortressIcon fortressIconObject = fortressIconPrefab.GetComponent<MiniMapAFortressIcon>();

        fortressList.Add(pos, fortressIconObject);
        fortressIconObject.SetFortressIconActive(true);
    }

    public void SetSingleFortressWarnIcon(EFortressType fortressType, int pos, int owner, int islandType, int slotID)
    {
        Dictionary<int, MiniMapFortressIcon> fortressList = GetfortressListByType(fortressType);
        // Creates the icon if the position is new; otherwise it reactivates the existing one and
        // updates its owner.
        if (!fortressList.ContainsKey(pos))
        {
            CreateSingleFortressWarnIcon(fortressType, pos, owner, islandType, slotID);
        }
        else
        {
            // Reactivating is needed because the icon may have been hidden since it was last
            // shown.
            fortressList[pos].gameObject.SetActive(true);
            fortressList[pos].SetFortressIcon(owner);
        }
    }

    public void SetSingleAFortressWarnIcon(int pos, int owner)
    {
        Dictionary<int, MiniMapAFortressIcon> fortressList = m_mapAFortressIcons;
        if (!fortressList.ContainsKey(pos))
        {
            CreateSingleAFortressWarnIcon(pos, owner);
        }
        else
        {
            fortressList[pos].SetFortressIconActive(true);
            fortressList[pos].SetFortressIcon(owner);
        }
    }

    public Dictionary<int, MiniMapFortressIcon> GetfortressListByType(EFortressType fortressType)
    {
        // Any type other than HighMiniMap falls through to the map-screen dictionary.
        Dictionary<int, MiniMapFortressIcon> fortressList = fortressType == EFortressType.HighMiniMap ? m_fortressIcons : m_mapFortressIcons;
        return fortressList;
    }

    public void ShowMiniMapMembersIcons2(MiniMapIcon[] sendInfo)
    {
        // Syncs member icons to sendInfo. Repeated positions are handled once, missing icons are
        // created, existing ones are left unchanged, and icons absent from sendInfo are despawned.
        Dictionary<int, int> dicPosToIcon = new Dictionary<int, int>();
        List<int> willRemove = new List<int>();
        if (sendInfo.Length > 0)
        {
            for (int i = 0; i < sendInfo.Length; i++)
            {

                MiniMapIcon data = sendInfo[i];
                int pos      = data.pos;
                // Existing icons at {10,20} with input [20,30,30] create one icon at 30, keep 20,
                // and remove 10.
                if(!dicPosToIcon.ContainsKey(pos))
                {
                    dicPosToIcon.Add(pos,pos);
                    SetSingleMemberIcon(data);
                }
            }
        }
        // Removals are collected first because removing from a Dictionary while enumerating it
        // throws.
        var item = m_mapMembersIcons.GetEnumerator();
        while (item.MoveNext())
        {
            if (!dicPosToIcon.ContainsKey(item.Current.Key))
            {
                willRemove.Add(item.Current.Key);
            }
        }
        // Each stale position is despawned and removed outside the enumeration.
        for (int i = 0; i < willRemove.Count; i++)
        {
            DeleteMiniMapMemberIcon(willRemove[i]);
        }
    }

    public void SetSingleMemberIcon(MiniMapIcon data)
    {
        if (!m_mapMembersIcons.ContainsKey(data.pos))
        {
            CreateSingleMemberIcon(data);
        }
    }

    public void SetMapFortressIcons(EFortressType fortressType, MiniMapIcon[] sendInfo)
    {
        // Syncs the fortress icons of the given type. Every listed position is created or updated
        // with its owner, and any other position of that type is despawned.
        Dictionary<int, MiniMapFortressIcon> fortressList = GetfortressListByType(fortressType);
        List<int> posList = new List<int>();
        List<int> willRemove = new List<int>();
        if (sendInfo.Length > 0)
        {
            for (int i = 0; i < sendInfo.Length; i++)
            {
                MiniMapIcon data = sendInfo[i];
                int pos = data.pos;
                int owner = data.subType;
                int islandType = data.islandType;
                int slotID = data.slotID;
                posList.Add(pos);
                // A position listed twice is updated twice, and the later owner wins.
                SetSingleFortressWarnIcon(fortressType, pos, owner, islandType, slotID);
            }
        }

        // posList.Contains is a linear scan, so this pass is quadratic in the number of icons.
        var item = fortressList.GetEnumerator();
        while (item.MoveNext())
        {
            if (!posList.Contains(item.Current.Key))
            {
                willRemove.Add(item.Current.Key);
            }
        }
        for (int i = 0; i < willRemove.Count; i++)
        {
            DeleteMiniMapFortressWarnIcon(fortressType, willRemove[i]);
        }
    }

    public void SetMiniMapAFortressIcons(MiniMapIcon[] sendInfo)
    {
        // Same sync as SetMapFortressIcons, for the single outer-fortress dictionary.
        Dictionary<int, MiniMapAFortressIcon> fortressList = m_mapAFortressIcons;
        List<int> posList = new List<int>();
        List<int> willRemove = new List<int>();
        if (sendInfo.Length > 0)
        {
            for (int i = 0; i < sendInfo.Length; i++)
            {

                MiniMapIcon data = sendInfo[i];
                int pos = data.pos;
                int owner = data.subType;
                posList.Add(pos);
                SetSingleAFortressWarnIcon(pos, owner);
            }
        }

        var item = fortressList.GetEnumerator();
        while (item.MoveNext())
        {
            if (!posList.Contains(item.Current.Key))
            {
                willRemove.Add(item.Current.Key);
            }
        }
        for (int i = 0; i < willRemove.Count; i++)
        {
            DeleteMiniMapAFortressWarnIcon(willRemove[i]);
        }
    }

    public void DeleteMiniMapMemberIcon(int pos)
    {
        // A position with no icon is ignored.
        if (m_mapMembersIcons.ContainsKey(pos))
        {
            GameObject objReal = m_mapMembersIcons[pos];
            // The object goes back to PoolManager before its key is removed.
            PoolManager.Despawn(objReal);
            m_mapMembersIcons.Remove(pos);
        }
    }
    public void DeleteMiniMapFortressWarnIcon(EFortressType fortressType, int pos)
    {
        // Removes from the dictionary that matches the type, so the same position can exist
        // separately in both.
        Dictionary<int, MiniMapFortressIcon> fortressList = GetfortressListByType(fortressType);
        if (fortressList.ContainsKey(pos))
        {
            GameObject obj = fortressList[pos].gameObject;
            PoolManager.Despawn(obj);
            fortressList.Remove(pos);
        }
    }

    public void DeleteMiniMapAFortressWarnIcon(int pos)
    {
        Dictionary<int, MiniMapAFortressIcon> fortressList = m_mapAFortressIcons;
        if (fortressList.ContainsKey(pos))
        {
            GameObject obj = fortressList[pos].gameObject;
            PoolManager.Despawn(obj);
            fortressList.Remove(pos);
        }
    }

  
    public void SetTopMiniMapIcons(MiniMapIconData[] sendInfo)
    {

        // Only buffers the array; the parameterless SetTopMiniMapIcons applies it.
        m_topMiniMapIcons = sendInfo;
    }

    public void ClearTopMiniMapIcons()
    {

        // Every stored icon that is not null is despawned before the dictionary is emptied.
        if (m_topIcons.Count > 0)
        {
            foreach (MiniMapBaseIcon icon in m_topIcons.Values)
            {
                if (icon != null)
                {
                    PoolManager.Despawn(icon.gameObject);
                }
            }
        }
        m_topIcons.Clear();
    }

    MiniMapIconData[] m_topMiniMapIcons;
    public void SetTopMiniMapIcons()
    {

        // With no buffered data the current icons are left as they are.
        if (m_topMiniMapIcons == null)
        {
            return;
        }
        // All icons are cleared first. The reposition branch below therefore runs only for a
        // position repeated within the same array.
        ClearTopMiniMapIcons();
        foreach (MiniMapIconData data in m_topMiniMapIcons)
        {
            int pos = data.pos;


            // A repeated position keeps its first icon and only moves to the later entry's
            // position.
            if (m_topIcons.ContainsKey(pos))
            {
                m_topIcons[pos].transform.position = GetTopMiniMapIconPos(data);
            }
            else
            {
                AddTopMiniMapIcons(data);
            }

            UpdateTopMiniMapIconInfo(data);
        }
        // The buffer is released, so a second call without new data leaves the icons alone.
        m_topMiniMapIcons = null;
    }

    public static Vector3 GetTopMiniMapIconPos(MiniMapIconData data)
    {
        Vector3 v3;
        // While the move has not ended, the icon is interpolated between the start and end
        // positions by the fraction of time elapsed; otherwise it sits on its own tile.
        double em = GameUtils.ServerTimeMSec;
        if (data.endTime > em)
        {
            // The fraction comes from GameUtils.LimitPercent using the current server time and the
            // move's start and end times.
            float percent = GameUtils.LimitPercent(em, data.startTime, data.endTime);
            Vector2 srcPos = WorldMapConfig.CoordinateToPos(data.srcPos);
            Vector2 dstPos = WorldMapConfig.CoordinateToPos(data.dstPos);
            Vector2 pos = GameUtils.GetPosByPercent(percent, srcPos, dstPos);
            v3 = new Vector3(pos.x, 0, pos.y);
        }
        else
        {
            // A finished or static entry uses data.pos, not dstPos.
            Vector2 pos = WorldMapConfig.CoordinateToPos(data.pos);
            v3 = new Vector3(pos.x, 0, pos.y);
        }
        return v3;
    }
    public void UpdateTopMiniMapIcons(MiniMapIconData data, bool isDelete)
    {
        // Deletes by position, or adds and then refreshes the data.
        if (isDelete)
        {
            DeleteTopMiniMapIcons(data.pos);
        }
        else
        {
            // Add does nothing for an existing position, so an update changes the icon's data but
            // not its position.
            AddTopMiniMapIcons(data);
            UpdateTopMiniMapIconInfo(data);
        }
    }

    public void DeleteTopMiniMapIcons(int pos)
    {
        // Missing positions are ignored.
        if (m_topIcons.ContainsKey(pos))
        {
            PoolManager.Despawn(m_topIcons[pos].gameObject);
            m_topIcons.Remove(pos);
        }
    }


    public void SetTopIconBuildInfoShow(bool show)
    {

        // Each icon gets the flag and then refreshes its minimap info bar.
        var item = m_topIcons.GetEnumerator();
        while (item.MoveNext())
        {
            int pos = item.Current.Key;
            MiniMapBaseIcon icon = m_topIcons[pos];
            // Called from ResetRealMiniMapSize with IsOpenRealMiniMap, so info bars follow the
            // real-minimap toggle.
            icon.SetInfoBar(show);
            icon.SetMiniMapInfoBar();
        }
    }

    public void UpdateTopMiniMapIconInfo(MiniMapIconData data)
    {
        int pos = data.pos;
        // Only existing icons are refreshed; new data for an unknown position is dropped.
        if (m_topIcons.ContainsKey(pos))
        {
            MiniMapBaseIcon icon = m_topIcons[pos];
            icon.SetShowData(data);
            icon.SetIcon();
        }
    }

    public void OnMapChanged()
    {
        DeleteAllTopPos();
    }

    public void DeleteAllTopPos()
    {
        var item = m_topIcons.GetEnumerator();
        while (item.MoveNext())
        {
            int pos = item.Current.Key;
            PoolManager.Despawn(m_topIcons[pos].gameObject);
        }
        m_topIcons.Clear();
    }

    public Transform GetTopMiniMapIconParent(MiniMapIconData data)
    {

        // Depot points go under MiniMapMgr's ally-mark parent; every other type uses the parent
        // MiniMapMgr gives for it.
        if (data.pointType == InvokeLua.Instance.GetLuaConst("SA_PositionState.NPCDepotM"))
        {
            return Singleton<MiniMapMgr> .Instance.realMapAllyMarkParent.transform;
        }
        return Singleton<MiniMapMgr> .Instance.GetTopPointParent(data.pointType);
    }
    public void AddTopMiniMapIcons(MiniMapIconData data)
    {
        int pos = data.pos;
        // Does nothing if the position already has an icon.
        if (!m_topIcons.ContainsKey(pos))
        {

            // topIconList is indexed by point type, and a null entry means that type has no top
            // icon. The first string is the pool name to spawn.
            string[] strs = MiniMapMgr.topIconList[data.pointType];
            if (strs != null)
            {
                Vector2 tilePos = WorldMapConfig.CoordinateToPos(pos);

                // Parent and position are set after spawning; the position follows any move in
                // progress.
                GameObject instance = PoolManager.Spawn(strs[0]);
                instance.transform.parent = GetTopMiniMapIconParent(data);
                instance.transform.position = GetTopMiniMapIconPos(data);
                MiniMapBaseIcon script = instance.GetComponent<MiniMapBaseIcon>();

                m_topIcons.Add(pos, script);


            }

        }

    }

    public int GetUseOwnerByOwnerIndex(int owner)
    {
        // Maps the Lua owner constants to local owner indices: Unoccupied 1, Friendly 2, Enemy 0,
        // FriendlyBySetting 3, EnemyBySetting 4. An unmatched owner also gives 1.
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Unoccupied"))
        {

            return 1;
        }
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly"))
        {

            return 2;
        }
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Enemy"))
        {

            return 0;
        }
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.FriendlyBySetting"))
        {
            return 3;
        }
        if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.EnemyBySetting"))
        {
            return 4;
        }
        // Each call may query Lua up to five times before falling back to 1.
        return 1;
    }

    MiniMapIconData[] m_AllTowerIcons;
    public void SetMiniMapTowerIcons(MiniMapIconData[] sendInfo)
    {
        // Only buffers the array; the parameterless overload applies it.
        m_AllTowerIcons = sendInfo;
    }

    public void SetMiniMapTowerIcons()
    {
        if (m_AllTowerIcons == null)
        {
            return;
        }
        foreach (MiniMapIconData data in m_AllTowerIcons)
        {
            int pos = data.pos;
            // Only positions already created by CreateAllTowerIcons are updated; others in the
            // array are ignored.
            if (m_towerIcons.ContainsKey(pos))
            {
                MiniMapTowerIcon tower = m_towerIcons[pos];
                tower.gameObject.SetActive(true);
                // The raw owner is converted to the local index first, so an enemy tower gets 0.
                int owner = GetUseOwnerByOwnerIndex(data.owner);

                // Checkpoints 0 to 3 get a full tower icon for the owner; checkpoint 4 and above
                // only recolours.
                if (tower.checkPoint < 4)
                {
                    tower.SetTowerIcon(owner);
                }
                else
                {
                    tower.SetMIconColor(owner);
                }

                tower.SetMinimapIcon(data);
            }
        }
        // The buffer is cleared, so repeated calls without new data leave the icons alone.
        m_AllTowerIcons = null;
    }

    MiniMapIconData[] m_createAllTowerIcons;
    public void CreateAllTowerIcons(MiniMapIconData[] sendInfo)
    {
        m_createAllTowerIcons = sendInfo;
    }

    public MiniMapTowerIcon CreateTowerIcon(MiniMapIconData data)
    {
        // Type 4 is the centre tower, with its own prefab at scale 2, and it becomes CTowerTrans.
        // Other types use the regular tower prefab at scale 10.
        int type = data.type;
        Vector2 pos = WorldMapConfig.CoordinateToPos(data.pos);

        GameObject newTower = null;
        if (type == 4)
        {
            newTower = UnityEngine.Object.Instantiate(BundleManager.Instance.GetObject("MiniMap", "MiniMapCTowerIcon", true)) as GameObject;
            newTower.transform.localScale = Vector3.one * 2;
            // A second type-4 icon replaces this reference.
            CTowerTrans = newTower.transform;
        }
        else
        {
            newTower = UnityEngine.Object.Instantiate( BundleManager.Instance.GetObject( "MiniMap", "MiniMapTower", true ) ) as GameObject;
            newTower.transform.localScale = Vector3.one * 10;
            // Regular types are shifted down by one, so data type 2 becomes checkpoint 1 and the
            // object is named "Tower1_" followed by the position.
            type--;
        }
        newTower.transform.parent = m_towersIconParent.transform;																		// 父对象设置
        newTower.name = "Tower" + type + "_" + data.pos;
        newTower.transform.position = new Vector3(pos.x, 0, pos.y);
        // Icons start hidden; SetMiniMapTowerIcons activates them once owner data arrives.
        newTower.SetActive(false);

        MiniMapTowerIcon script = newTower.GetComponent<MiniMapTowerIcon>();
        // The checkpoint decides later whether SetMiniMapTowerIcons draws a full icon or only
        // recolours.
        script.SetCheckPoint(type);
        return script;
    }

    public void CreateAllTowerIcons()
    {
        if (m_createAllTowerIcons == null)
        {
            return;
        }
        foreach (MiniMapIconData data in m_createAllTowerIcons)
        {
            int type = data.type;
            Vector2 pos = WorldMapConfig.CoordinateToPos(data.pos);

            // Only new positions create an icon; existing ones are kept and refreshed below.
            if (!m_towerIcons.ContainsKey(data.pos))
            {
                MiniMapTowerIcon script = CreateTowerIcon(data);
                m_towerIcons.Add(data.pos, script);
            }

            // The null check skips entries whose stored component is null.
            if (m_towerIcons.ContainsKey(data.pos) && m_towerIcons[data.pos] != null)
            {
                MiniMapTowerIcon tower = m_towerIcons[data.pos];
                tower.SetMinimapIcon(data);
            }
        }

        // The buffer is cleared after use, so the next call without new data does nothing.
        m_createAllTowerIcons = null;
    }

    public void ClearAllTowerIcons()
    {
        // Every non-null tower icon is handed to PoolManager.Despawn, and then all references are
        // dropped.
        if (m_towerIcons.Count > 0)
        {
            foreach (MiniMapTowerIcon icon in m_towerIcons.Values)
            {
                if (icon != null)
                {
                    PoolManager.Despawn(icon.gameObject);
                }
            }
        }
        m_towerIcons.Clear();
    }

    public void SetTowerIconScale(float scale)
    {
        if (m_towerIcons.Count > 0)
        {
            foreach (MiniMapTowerIcon icon in m_towerIcons.Values)
            {
                // Only towers with a minimap icon component are rescaled.
                if (icon != null && icon.minimapIcon != null)
                {
                    icon.minimapIcon.SetScale(scale);
                }
            }
        }
    }

    public void SetSelectAreaCtowerShow()
    {
        if (m_towerIcons.Count > 0)
        {
            foreach (MiniMapTowerIcon tower in m_towerIcons.Values)
            {
                // Only checkpoint-4 towers, the centre tower type, get the select-area display.
                if (tower.checkPoint == 4)
                {
                    tower.SetSelectAreaCtowerShow();
                }
            }
        }
    }


    public void PreCreateMinimap()
    {
        // The containers must exist before SetData stores geometry and ShowAllArea adds districts.
        InitValue();
        // Area geometry comes from the loaded terrain data; these collections are stored by
        // reference.
        SetData(TerrainManager.getInstance().sData.mapTowerArea.pointList, TerrainManager.getInstance().sData.mapTowerArea.area, TerrainManager.getInstance().sData.mapTowerArea.border, TerrainManager.getInstance().sData.mapTowerArea.shareEdge, TerrainManager.getInstance().sData.mapTowerArea.areaMesh);
        // 区域块
        ShowAllArea();
        // Needs m_areaObjectParent, so SetHolder must have run first.
        CreateMyCity();
        // Areas start fully transparent while islands are opaque but hidden, for later fade-ins.
        SetAlpha(0f);
        SetMiniMapIslandAlpha(1f);
        Instance.SetIslandVisible(false);
        // The cloud object is activated but fully transparent, and area names are also
        // transparent.
        m_CloudObject.SetActive(true);
        SetMiniMapCloudAlpha(0f);
        Instance.SetAreaNameAlpha(0f);
    }
    public void CreateAreaFontCache(string text)
    {
    }
    public Vector3 AddOrGetVectors( string text , Vector3 pos = new Vector3())
    {
        // The first value stored for a key wins; later calls return it and ignore pos. A key never
        // stored is saved with the default zero vector.
        if (!miniMapObjVectors.ContainsKey(text))
        {
            miniMapObjVectors.Add(text, pos);
        }
        return miniMapObjVectors[text];
    }
    /// <summary>
    /// Area highlighted by SelectArea; 0 means none.
    /// </summary>
    int m_curSelectAreaId;
    /// <summary>
    /// An ornament mesh that can hide individual quads. Covered tiles are stored by the quad corner
    /// they map to, and RebuildMesh drops those quads from the original vertex list.
    /// </summary>
    public class MeshIcon
    {
        public Vector2 mmScale;
        public Vector3 mmPos;
        public Mesh mesh;
        public Vector3[] vertices;
        public bool changed;

        private List<Vector3> tmpVertices = new List<Vector3>();
        private List<int> tmpTriangles = new List<int>();
        private List<Vector2> tmpUVs = new List<Vector2>();
        private Dictionary<Vector3, Vector2> tiles = new Dictionary<Vector3, Vector2>(new GameUtils.Vector3Comparer());

        /// <summary>
        /// Maps a tile position to the bottom-left vertex of its quad by subtracting half the icon
        /// scale and adding the icon offset. Position (10,0,20) with scale (2,4) and offset (1,0,1)
        /// gives (10,0,19); y from pos is dropped.
        /// </summary>
        public Vector3 GetVert(Vector3 pos)
        {
            // The result must equal a stored vertex exactly, as judged by
            // GameUtils.Vector3Comparer, or the tile hides nothing.
            var ret = new Vector3(pos.x - 0.5f * mmScale.x, 0, pos.z - 0.5f * mmScale.y) + mmPos;
            return ret;
        }

        public void Add(Vector2 tile, Vector3 pos)
        {
            var point = GetVert(pos);
            // Adding a tile that is already covered changes nothing and does not mark the mesh for
            // rebuilding.
            if (tiles.ContainsKey(point))
            {
                return;
            }
            tiles.Add(point, tile);
            changed = true;
        }

        public bool Remove(Vector2 tile, Vector3 pos)
        {
            var point = GetVert(pos);
            // Returns false when the tile was not covered, and leaves the rebuild flag alone in
            // that case.
            bool ret = tiles.Remove(point);
            if(ret)
            {
                changed = true;
            }
            return ret;
        }

        public void RebuildMesh()
        {
            // Skips the rebuild when no tile was added or removed since the last one.
            if (!changed)
            {
                return;
            }

            tmpVertices.Clear();
            tmpTriangles.Clear();
            tmpUVs.Clear();

            // The original vertices are read four at a time as quads, so their count is expected
            // to be a multiple of four, with each quad's first vertex as its bottom-left corner.
            for (int i = 0, count = vertices.Length; i < count; i += 4)
            {
                Vector3 bottomLeft = vertices[i];
                // A quad is kept only if its bottom-left corner is not covered by a tile.
                if (!tiles.ContainsKey(bottomLeft))
                {

                    int index = tmpVertices.Count;
                    tmpVertices.Add(vertices[i]);
                    tmpVertices.Add(vertices[i + 1]);
                    tmpVertices.Add(vertices[i + 2]);
                    tmpVertices.Add(vertices[i + 3]);
                    // Triangles (0,2,1) and (0,3,2) are re-based on the kept quads. With three
                    // quads and the middle one covered, the second kept quad uses vertices 4 to 7.
                    tmpTriangles.Add(index);
                    tmpTriangles.Add(index + 2);
                    tmpTriangles.Add(index + 1);
                    tmpTriangles.Add(index);
                    tmpTriangles.Add(index + 3);
                    tmpTriangles.Add(index + 2);
                    // Every kept quad gets the full texture, with corners mapped in the same order
                    // as its four vertices.
                    tmpUVs.Add(new Vector2(0.0f, 0.0f));
                    tmpUVs.Add(new Vector2(1.0f, 0.0f));
                    tmpUVs.Add(new Vector2(1.0f, 1.0f));
                    tmpUVs.Add(new Vector2(0.0f, 1.0f));
                }
            }

            // The mesh is cleared before new arrays are assigned, so a triangle list never refers
            // to a shorter vertex array.
            mesh.Clear();
            mesh.vertices = tmpVertices.ToArray();
            mesh.triangles = tmpTriangles.ToArray();
            mesh.uv = tmpUVs.ToArray();
            changed = false;
        }
    };
}
