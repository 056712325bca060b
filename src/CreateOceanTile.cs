/*
 * Keeps a fixed width × height ring of ocean tiles around the camera and refreshes world-map data
 * as the view moves. Start builds the ring once with CreateOceanBuffer. MoveOceanBuffer then
 * passes each camera point to UpdateCenterPoint, which moves only the tiles that scrolled out, and
 * forwards the same point to the rain ring. When the view drifts far enough from centerPointData
 * and the camera has settled, RefreshOceanObj asks Lua for the new map view and sets
 * needRefreshTerrain, which the per-frame UpdateOcean turns into a terrain redraw. Unit tiles get
 * meshes that cover only the water cells of the static island mask.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class CreateOceanTile : MonoBehaviour
{
    public enum SeaTileType {
        Big,
        Unit
    }
    private const int unitSize = 1;
    /// <summary>
    /// 海洋模块类型
    /// </summary>
    public SeaTileType stType = SeaTileType.Big;
    /// <summary>
    /// 宽
    /// </summary>
    public int width = 11;
    /// <summary>
    /// 高
    /// </summary>
    public int height = 11;
    /// <summary>
    /// 一个海洋模块的尺寸
    /// </summary>
    public int tileSize = 16;
    /// <summary>
    /// 海洋模块 1单位X1单位尺寸的瓦片
    /// </summary>
    public Transform oceanTileBig = null;
    /// <summary>
    /// 海洋模块 16X16单位尺寸的瓦片  目前使用这张
    /// </summary>
    public Transform oceanTileUnit = null;
    /// <summary>
    /// 是否是 显示宣传内容
    /// </summary>
    public bool forDemo = false;
    /// <summary>
    /// 是否完成加载海面创建和世界地图信息
    /// 放置一开始时候不刷新界面
    /// </summary>
    public bool isInitDone = false;
    public LodWater lodWater = null;
    
    public Transform testObject = null;
    
    /// <summary>
    /// 海洋缓冲区
    /// </summary>
    private Transform[,] oceanBuffer;
    /// <summary>
    /// 海洋1单位X1单位尺寸的瓦片材质
    /// </summary>
    private Material unitTileMat;
    // 数学计算缓存
    /// <summary>
    /// 海洋缓冲区左下角瓦片的位置
    /// </summary>
    private int startX = 0, startY = 0;
    /// <summary>
    /// 海洋缓冲区中心瓦片的位置
    /// </summary>
    private int centerX = 0, centerY = 0;
    /// <summary>
    /// 海洋尺寸中心偏移
    /// </summary>
    private int nX = 0, nY = 0;
    /// <summary>
    /// 是否瓦片中点对齐
    /// </summary>
    private bool isAlignMeshCenter = false;

    /// <summary>
    /// Shared by every instance; SetMask writes it and IsWater reads it.
    /// </summary>
    private static SIslandWaterMask mask;
    private static int maskLength0;
    private static int maskLength1;

    /// <summary>
    /// Grid-snapped coordinate of the last requested view. Awake sets it to (-1000,-1000), and
    /// MoveOceanBuffer replaces it; centerPointShow keeps the unsnapped coordinate.
    /// </summary>
    public Vector2 centerPointData = Vector2.zero;
    public Vector2 centerPointShow = Vector2.zero;
    private int coordWidth;
    private int coordHeight;

    private TileInfo[,] mapInfo;
    private Object[] islands;
    private Object[] reefs;

    /// <summary>
    /// When false, the next refresh MoveOceanBuffer would make is skipped once, and the flag is set
    /// back to true.
    /// </summary>
    public bool canMove = true;

    private float lastRefreshOceanObjTime = 0;//最后一次刷新海上的岛屿
    private bool needRefreshTerrain = false;//在刷新海上的岛屿后 需要刷新地形

    public static CreateOceanTile Instance;//单例实例

    // Use this for initialization
    void Start()
    {
        if (null != oceanTileUnit)
        {
            unitTileMat = oceanTileUnit.renderer.sharedMaterial;
        }
        // With an even width, UpdateBuffer shifts every tile half a tile in x and z; the default
        // width of 11 leaves tiles at their corner coordinates.
        isAlignMeshCenter = width % 2 == 0;

        // Nothing else builds the tile ring: it is laid round the point the main camera looks at,
        // and MoveOceanBuffer (from the camera's moves) scrolls it from there.
        Vector3 lookAt = CameraUtils.Instance.CameraCtr ? CameraUtils.Instance.CameraCtr.GetLookAt() : Vector3.zero;
        CreateOceanBuffer(lookAt.x, lookAt.z);
    }

    void OnDestroy()
    {

    }

    void Update()
    {
        UpdateOcean();
    }

    public void UpdateOcean()
    {
        WorldMapMgr.getInstance().Update();
        
        Singleton<MiniMapMgr>.getInstance().Update();
        
        // This component's own request wins. A pending minimap request waits for a frame where
        // needRefreshTerrain is false. Both redraws are centred on the ocean ring centre (centerX,
        // centerY).
        if (needRefreshTerrain)
        {
            needRefreshTerrain = false;
            TerrainManager.getInstance().ShowTerrain(new Vector2(centerX, centerY), centerPointData);
        }
        else if (Singleton<MiniMapMgr>.Instance.needRefreshTerrain) // 小地图拖拽后的刷新
        {            
            Singleton<MiniMapMgr>.Instance.needRefreshTerrain = false;
            TerrainManager.getInstance().ShowTerrain(new Vector2(centerX, centerY), Singleton<MiniMapMgr>.Instance.centerPointShow);
        }
    }

    void Awake()
    {
        Instance = this;
        //地图宽高
        coordWidth = WorldMapMgr.getInstance().mapWidth;
        coordHeight = WorldMapMgr.getInstance().mapHeight;
              
        centerPointData = Vector2.one * (-1000);
        lastRefreshOceanObjTime = 0.0f;
    }

    private void initMapPrefabs()
    {
        // Index IslandTypeCount is an extra slot for the killer whale prefab. Names take letter
        // suffixes from 'A', so an IslandTypeCount of 3 loads Island_A, Island_B and Island_C into
        // slots 0 to 2.
        islands = new Object[WorldMapConfig.IslandTypeCount+1];
        reefs = new Object[WorldMapConfig.ReefTypeCount];
        char c = 'A';
        for (int i = 0; i < WorldMapConfig.IslandTypeCount; ++i)
        {
            islands[i] = Resources.Load("_GameObject/Battle&Worldmap/Island_" + (char)(c + i));
        }
        islands[WorldMapConfig.IslandTypeCount] = Resources.Load("_GameObject/Battle&Worldmap/Killer Whale");
        for (int i = 0; i < WorldMapConfig.ReefTypeCount; ++i)
        {
            reefs[i] = Resources.Load("_GameObject/Battle&Worldmap/Reef_" + (char)(c + i));
        }
    }

    /// <summary>
    /// 创建海洋（瓦片）
    /// </summary>
    public void CreateOceanBuffer(float x, float y)
    {
        // Instantiates a tile into every slot. This must run before UpdateCenterPoint or
        // MoveOceanBuffer, which only move tiles that already exist.
        oceanBuffer = new Transform[width, height];

        CalcOceanCenterPoint(x, y, ref centerX, ref centerY);

        // Example: width 11, tileSize 16 and a centre of 32 give startX = 32 - 5*16 = -48, so the
        // ring spans x from -48 to 128, which is 176 units or 11 tiles.
        startX = centerX - (width / 2) * tileSize;
        startY = centerY - (height / 2) * tileSize;
        nX = startX / tileSize;
        nY = startY / tileSize;

        UpdateBuffer(startX, width * tileSize, startY, height * tileSize, true);
    }

    /// <summary>
    /// 计算海洋中心点， 这个中心点是以传入的点为中心向外展开一个瓦片
    /// </summary>
    /// <param name="x">相机中心点X</param>
    /// <param name="y">相机中心点Z</param>
    /// <param name="cx">海洋中心点X</param>
    ///<param name="cy">海洋中心点Z</param>
    private void CalcOceanCenterPoint(float x, float y, ref int cx, ref int cy)
    {
        // Snaps each axis toward zero, to the largest multiple of tileSize whose magnitude is
        // below the input; anything within one tile of the origin becomes 0. With tileSize 16: 10
        // → 0, 16 → 0, 20 → 16, 32 → 16, 40 → 32 and -40 → -32.
        if (Mathf.Abs(x) <= tileSize)
        {
            cx = 0;
        }
        else if (x > 0)
        {
            cx = Mathf.CeilToInt((x - tileSize) / tileSize) * tileSize;
        }
        else
        {
            cx = Mathf.FloorToInt((x + tileSize) / tileSize) * tileSize;
        }

        if (Mathf.Abs(y) <= tileSize)
        {
            cy = 0;
        }
        else if (y > 0)
        {
            cy = Mathf.CeilToInt((y - tileSize) / tileSize) * tileSize;
        }
        else
        {
            cy = Mathf.FloorToInt((y + tileSize) / tileSize) * tileSize;
        }
    }
    public void RequireRefreshOceanObj(float delay)
    {
        StartCoroutine(RefreshOceanObjCoroutine(delay));
    }
    IEnumerator RefreshOceanObjCoroutine(float delay)
    {
        yield return new WaitForSeconds(delay);
        // If the map is not shown or is still loading after the wait, the refresh is dropped
        // rather than retried.
        if (Loading.IsMap && !Loading.IsLoading)
        {
            RefreshOceanObj();
        }
        yield return null;
    }
    /// <summary>
    /// 刷新海上的东西
    /// </summary>
    void RefreshOceanObj()
    {
        //刷新海上的岛屿
        Vector2 tileCoord = centerPointData;
        int x, y;
        // On first entry the view is centred on the role's pos, read as x*10000 + y; for example,
        // pos 1230456 gives x 123 and y 456.
        if (WorldMapMgr.getInstance().isFirstInMap) // 第一次玩家进入自己主城
        {
            x = RoleMgr.CurrentRole.pos / 10000;
            y = RoleMgr.CurrentRole.pos % 10000;
        }
        else    // 第二次的加载 玩家的位置将会是屏幕中心而不是玩家主城的坐标
        {
            tileCoord = CheckViewReqPos(tileCoord);
            x = (int)tileCoord.x;
            y = (int)tileCoord.y;
        }

        WorldMapMgr.getInstance().isLoadOceanTile++;

        LuaUpdateWorldMapView updateWorldMapView = LuaMessageWrapper.Instance.GetLuaFunction<LuaUpdateWorldMapView>(LuaMessageID.UpdateWorldMapView);
        // Without a registered Lua handler no view request is made, but the refresh time and the
        // terrain flag are still set.
        if (null != updateWorldMapView)
        {
            updateWorldMapView(x,y);
        }

        lastRefreshOceanObjTime = Time.realtimeSinceStartup;

        needRefreshTerrain = true;
    }

    /// <summary>
    ///  检查视图坐标附近9宫格是否越界 若越界修改为范围内某个位置的点确保在地图范围内
    /// </summary>
    /// <returns>The view req position.</returns>
    private Vector2 CheckViewReqPos(Vector2 tileCoord)
    {
        Vector2 viewReqCoord = tileCoord;

        // Keeps the request one cell inside each map limit, so the 3×3 cells around it stay on the
        // map. For example, with xLimitMin 0, an x of -3 or of 0 becomes 1.
        if (tileCoord.x < (WorldMapConfig.xLimitMin + 1))
        {
            viewReqCoord.x = WorldMapConfig.xLimitMin + 1;
        }

        if (tileCoord.x > (WorldMapConfig.xLimitMax - 1))
        {
            viewReqCoord.x = WorldMapConfig.xLimitMax - 1;
        }

        if (tileCoord.y < WorldMapConfig.yLimitMin + 1)
        {
            viewReqCoord.y = WorldMapConfig.yLimitMin + 1;
        }

        if (tileCoord.y > WorldMapConfig.yLimitMax - 1)
        {
            viewReqCoord.y = WorldMapConfig.yLimitMax - 1;
        }

        return viewReqCoord;
    }

    /// <summary>
    /// 移动海洋缓冲区， 检查缓冲区是否要更新， 大于30和原点跳转
    /// </summary>
    public void MoveOceanBuffer(float x, float y, MainCameraController curCamera)
    {
        UpdateCenterPoint(x, y);

        #region 重构雨滴中心间距
        if ((null != WeatherMgr.RainTile) && WeatherMgr.needInitWeather)
        {
            WeatherMgr.RainTile.UpdateCenterPoint(x, y);
        }
        #endregion

        bool shouldReqOceanObj = false;

        #region 重构数据中心自动更新
        Vector2 tempV2 = WorldMapConfig.PosToCoordinate(x, y);
        float tempCoordX = tempV2.x - centerPointData.x;
        float tempCoordY = tempV2.y - centerPointData.y;
        // A data refresh is considered once the view is more than 0.7 of a grid cell from
        // centerPointData on either axis. With GridWidth 10, a move of 8 in x qualifies (0.8),
        // while 7 does not (0.7).
        if (Mathf.Abs(tempCoordX/ WorldMapConfig.GridWidth) > 0.7f || Mathf.Abs(tempCoordY/ WorldMapConfig.GridHeight) > 0.7f)
        {
            //当且仅当主相机到达目的之后
            if (null != curCamera)
            {
                // Terrain is flagged as soon as the threshold is passed, even when the data
                // request below waits for the camera to settle.
                needRefreshTerrain = true;
                //主城界面毕竟特殊
                if (curCamera.m_CameraHandMovingCurSpeed < 0.5f && !curCamera.m_isMoving && !curCamera.m_isFollowingTroop) 
                {
                    if (curCamera.m_curCamMoveSpeed < 0.1f || curCamera.m_isZooming ||curCamera.curMenuState == EMenuState.MiniMap || !curCamera.m_isMoving)
                    {
                        shouldReqOceanObj = true;
                        centerPointData = WorldMapConfig.CalcGridViewCenter(tempV2);
                        centerPointShow = tempV2;
                    }
                }
                
                // Troop-following case: the current follow speed and the three previous ones must
                // all be below 0.05, and the camera must not be moving.
                if (curCamera.m_CameraFollowingCurSpeed < 0.05f &&
                    curCamera.m_CameraFollowingLastSpeed < 0.05f &&
                    curCamera.m_CameraFollowingLastSpeed1 < 0.05f &&
                    curCamera.m_CameraFollowingLastSpeed2 < 0.05f &&
                    !curCamera.m_isMoving && curCamera.m_isFollowingTroop)
                {
                    shouldReqOceanObj = true; //在朝圣界面中不会有这种情况
                    centerPointData = WorldMapConfig.CalcGridViewCenter(tempV2);
                    centerPointShow = tempV2;
                }
            }
        }
        #endregion

        // Until the first refresh has run (isInitDone false), every call requests data, whatever
        // the camera is doing.
        if (shouldReqOceanObj || (!isInitDone))
        {
            // A false canMove swallows this request: canMove is reset to true, and the method
            // returns without refreshing or setting isInitDone.
            if (!canMove)
            {
                canMove = true;
                return;
            }
            isInitDone = true;
            RefreshOceanObj();
        }
               
    }
    /// <summary>
    /// Scrolls the ring to the snapped centre of (x, y) by moving only what left the window: new
    /// columns over the shared rows, shared columns over the new rows, then the corner where both
    /// are new. Example: width 11, tileSize 16, centre moving from (0,0) to (32,0): startX goes
    /// from -80 to -48 and differenceX is 32. Columns 96 and 112 are updated over the full height,
    /// reusing the slots that held -80 and -64.
    /// </summary>
    public void UpdateCenterPoint(float x, float y)
    {
        //获取当前海洋中心
        int cx = 0, cz = 0;
        CalcOceanCenterPoint(x, y, ref cx, ref cz);

        //获取海洋缓冲区映射零点
        int sx = cx - (width / 2) * tileSize;
        int sy = cz - (height / 2) * tileSize;

        //获取海洋中心偏移值
        int differenceX = Mathf.Abs(cx - centerX);
        int differenceY = Mathf.Abs(cz - centerY);

        // i and fixeJ are where the new columns and new rows begin; j and fixeI are where the
        // shared rows and shared columns begin. Moving toward larger x, the new columns start at
        // the old right edge, startX + width*tileSize.
        int i = (centerX >= cx) ? sx : (startX + width * tileSize);
        int j = (centerY >= cz) ? startY : sy;
        int fixeI = (centerX >= cx) ? startX : sx;
        int fixeJ = (centerY >= cz) ? sy : (startY + height * tileSize);

        int conflictI = i;
        int conflictJ = fixeJ;
        // A jump wider than the ring leaves nothing shared. Every start collapses to the new
        // corner and the difference is capped at the ring size, so the calls below together cover
        // the whole window; if both axes jump, only the corner call does any work.
        if (differenceX > width * tileSize)
        {
            i = sx;
            fixeI = sx;
            conflictI = sx;
            differenceX = width * tileSize;
        }
        if (differenceY > height * tileSize)
        {
            j = sy;
            fixeJ = sy;
            conflictJ = sy;
            differenceY = height * tileSize;
        }

        //创建新的缓冲区
        if (startX != sx)
        {
            UpdateBuffer(i, differenceX, j, height * tileSize - differenceY);
        }
        if (startY != sy)
        {
            UpdateBuffer(fixeI, width * tileSize - differenceX, fixeJ, differenceY);
        }
        if (startX != sx && startY != sy)
        {
            UpdateBuffer(conflictI, differenceX, conflictJ, differenceY);
        }

        //保存海洋缓冲区参数
        startX = sx;
        startY = sy;
        centerX = cx;
        centerY = cz;
    }
    /// <summary>
    /// Walks the grid from (x, y) across w by h world units in tileSize steps; a w or h of 0 visits
    /// nothing. With isCreate it instantiates tiles; otherwise it moves the tile already in each
    /// slot, so CreateOceanBuffer must have filled the slots first.
    /// </summary>
    public void UpdateBuffer(int x, int w, int y, int h, bool isCreate = false)
    {
        for (int i = x; i < x + w; i += tileSize)
        {
            for (int j = y; j < y + h; j += tileSize)
            {
                //瓦片索引
                int m = (i / tileSize % width + width) % width;
                int n = (j / tileSize % height + height) % height;

                Vector3 tilePos = new Vector3(i, 0, j);
                //海洋模块是否中心对齐
                if (isAlignMeshCenter)
                {
                    tilePos.Set(tilePos.x + tileSize * 0.5f, 0, tilePos.z + tileSize * 0.5f);
                }

                if (SeaTileType.Big == stType)
                {
                    if (isCreate)
                    {//海洋模块实例化
                        oceanBuffer[m, n] = Instantiate(oceanTileBig, tilePos, oceanTileBig.transform.rotation) as Transform;
                        oceanBuffer[m, n].parent = transform;//海洋模块 创建
                        oceanBuffer[m, n].gameObject.SetActive(true);
                    }
                    else
                    {
                        oceanBuffer[m, n].position = tilePos;//海洋模块位置
                    }
                }
                else if (SeaTileType.Unit == stType)
                {
                    //Mesh 方式创建
                    Mesh tmpMesh = CreateTileMesh((int)(i + tileSize * 0.5f), (int)(j + tileSize * 0.5f));
                    if (isCreate)
                    {
                        oceanBuffer[m, n] = Instantiate(oceanTileUnit) as Transform;
                        oceanBuffer[m, n].position = tilePos;
                        oceanBuffer[m, n].eulerAngles = Vector3.zero;
                        oceanBuffer[m, n].parent = transform;
                        oceanBuffer[m, n].gameObject.SetActive(true);
                        MeshFilter meshFilter = oceanBuffer[m, n].GetComponent<MeshFilter>();
                        meshFilter.mesh = tmpMesh;
                    }
                    else
                    {
                        oceanBuffer[m, n].position = tilePos;
                        MeshFilter meshFilter = oceanBuffer[m, n].GetComponent<MeshFilter>();
                        // The mesh built for the slot's previous position is destroyed before the
                        // new one is assigned, so meshes do not pile up as the ring scrolls.
                        Destroy(meshFilter.sharedMesh);
                        meshFilter.mesh = tmpMesh;
                    }
                }
            }
        }
    }

    /// <summary>
    /// 海洋模块海块
    /// </summary>
    private Mesh CreateTileMesh(int x, int y)
    {

        // Builds a flat mesh in tile-local cells. For each column i it scans j upward and merges
        // each run of water cells into one quad that is one cell wide and spans from start - 0.5
        // to end - 0.5 in z. Example, tileSize 16: water at j = -8 and -7 and land at -6 give one
        // quad from -8.5 to -6.5, and the scan resumes with start = end = -5.
        Mesh rst = new Mesh();
        List<int> tris = new List<int>();
        List<Vector3> vertices = new List<Vector3>();
        for (int i = -tileSize / 2; i < tileSize / 2; ++i)
        {
            int start = -tileSize / 2;
            int end = start;
            for (int j = -tileSize / 2; j < tileSize / 2; ++j)
            {
                bool water = IsWater(x + i, y + j);
                // The last cell of a column closes any open run, so water that reaches the top
                // edge is still emitted.
                bool isEnd = j + 1 >= (tileSize / 2);
                if (water)
                {
                    ++end;
                }
                if (!water || isEnd)
                {
                    if (start != end)
                    {
                        int indexBase = vertices.Count;
                        vertices.Add(new Vector3(i - 0.5f, 0, start - 0.5f));
                        vertices.Add(new Vector3(i + 0.5f, 0, start - 0.5f));
                        vertices.Add(new Vector3(i - 0.5f, 0, end - 0.5f));
                        vertices.Add(new Vector3(i + 0.5f, 0, end - 0.5f));
                        tris.Add(indexBase);
                        tris.Add(indexBase + 2);
                        tris.Add(indexBase + 3);
                        tris.Add(indexBase);
                        tris.Add(indexBase + 3);
                        tris.Add(indexBase + 1);
                    }

                    start = j + 1;
                    end = j + 1;
                }
            }
        }
        rst.vertices = vertices.ToArray();
        rst.triangles = tris.ToArray();
        return rst;
    }

    public static void SetMask(SIslandWaterMask waterMask)
    {
        mask = waterMask;
        // Caches the mask dimensions for IsWater. This must run before any Unit tile mesh is
        // built, because IsWater reads mask without a check.
        maskLength0 = mask.mask.GetLength(0);
        maskLength1 = mask.mask.GetLength(1);
    }

    private bool IsWater(int x, int y)
    {
        int xOffset = (x - mask.offX);
        int yOffset = (y - mask.offY);
        // Each mask row, indexed by y, packs 32 x cells per int with the most significant bit
        // first, and a set bit means not water. Example: x - offX = 37 selects int 1 and bit 31 -
        // 5 = 26. Anything outside the mask, including negative offsets, counts as water, so the %
        // below only sees non-negative values.
        int maskX = Mathf.FloorToInt(xOffset / 32f);
        int maskY = yOffset;
        if (maskX < 0 || maskX >= maskLength1 || maskY < 0 || maskY >= maskLength0)
        {
            return true;
        }
        return ((mask.mask[maskY, maskX] & (1 << (31 - xOffset % 32))) == 0);
    }

}
