using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The camera facade the map code calls: the moves and zooms (done by the MainCameraController on
/// the main camera), the camera bounds, the view polygon at a height, the per-height scale table
/// and the LOD driver that calls every registered LodControlBase each frame.
/// </summary>
public class CameraUtils
{
    public delegate void ZoomEndCallback();

    /// <summary>
    /// Called when a move in the city ends, with the building the camera was sent to
    /// (CameraCtr.selectBuildingDbid).
    /// </summary>
    public delegate void MoveEndCallback(long selectBuildingDbid);

    public class HideMenuUiType
    {
        public const int LodModel_Lod_Box = 2;
    }

    private const string k_menuMaskMsg = "SetMenuMask";
    private const float k_almostScreenMargin = 0.1f;
    private const float k_defaultCellHalfSize = 1146f;

    private static CameraUtils m_instance;

    public MainCameraController CameraCtr;
    public Camera mainCamera;
    public Transform mainCameraTrans;

    //相机可移动范围（旋转45度后的坐标空间）
    public Vector2 ORI_CELL_MIN_POS = new Vector2(-k_defaultCellHalfSize, -k_defaultCellHalfSize);
    public Vector2 ORI_CELL_MAX_POS = new Vector2(k_defaultCellHalfSize, k_defaultCellHalfSize);
    public Vector2 CELL_MIN_POS = new Vector2(-k_defaultCellHalfSize, -k_defaultCellHalfSize);
    public Vector2 CELL_MAX_POS = new Vector2(k_defaultCellHalfSize, k_defaultCellHalfSize);

    public bool debug = false;

    //跟随部队
    public long FocusTroopCallBackTroopID;
    public Transform FocusTroopCallBackTrans;
    public float FocusTroopCallBackMoveSpeed = 0.4f;

    public ECameraCullState lastStateBeforeSendTroop = ECameraCullState.Default;
    private ECameraCullState m_cullState = ECameraCullState.Default;

    //LOD回调：新注册的先进入临时缓冲，下一帧并入
    public LinkedList<LodControlBase> lodUpdateBuffer = new LinkedList<LodControlBase>();
    public LinkedList<LodControlBase> lodUpdateTmpBuffer = new LinkedList<LodControlBase>();
    public LinkedList<AnchorControl> anchorControlBuffer = new LinkedList<AnchorControl>();
    private LodInfo m_lastLodInfo;

    //海平面上的视野（四个角）
    public Vector3[] viewRect = new Vector3[4];
    public CPolygon viewPolygon = new CPolygon();

    private Dictionary<float, float> m_scaleDic = new Dictionary<float, float>();
    private int m_menuMask = 0;
    private bool m_isShowTurretTile = false;

    //大地图上建造联盟建筑
    private bool m_isMapBuilding = false;
    private int m_mapBuildPos;
    private int m_mapBuildType;
    private int m_mapBuildSize;
    private int m_mapBuildExtraSize;

    public static CameraUtils Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CameraUtils();
            }
            return m_instance;
        }
    }

    /// <summary>
    /// Called by the MainCameraController of the main camera when it wakes.
    /// </summary>
    public void SetCameraController(MainCameraController ctr)
    {
        CameraCtr = ctr;
        mainCamera = ctr.m_mainCamera;
        mainCameraTrans = ctr.m_mainCameraTrans;
    }

    #region scale and lod
    /// <summary>
    /// The field of view for a camera distance: the city zoom range maps linearly onto the fov
    /// range, clamped at both ends.
    /// </summary>
    public float GetFovByCameraDis(float dis)
    {
        float t = Mathf.InverseLerp(CameraLODConst.m_zoomMin, CameraLODConst.m_zoomMax, dis);
        return Mathf.Lerp(CameraLODConst.m_fovMin, CameraLODConst.m_fovMax, t);
    }

    float CalcScale(float refDis, float curDis)
    {
        return (curDis * GetFovByCameraDis(curDis)) / (refDis * GetFovByCameraDis(refDis));
    }

    /// <summary>
    /// Registers a reference distance whose scale is worked out once per frame.
    /// </summary>
    public void AddDisToScaleDic(float refDis)
    {
        if (!m_scaleDic.ContainsKey(refDis))
        {
            m_scaleDic.Add(refDis, CameraCtr ? CalcScale(refDis, CameraCtr.curCameraDis) : 1f);
        }
    }

    /// <summary>
    /// How much to scale an object so it looks as big as it does at the reference distance: 1 at
    /// that distance, larger farther away.
    /// </summary>
    public float GetScaleFromDic(float refDis)
    {
        float scale;
        if (m_scaleDic.TryGetValue(refDis, out scale))
        {
            return scale;
        }
        return CameraCtr ? CalcScale(refDis, CameraCtr.curCameraDis) : 1f;
    }

    void UpdateScaleDic(float curDis)
    {
        List<float> keys = new List<float>(m_scaleDic.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            m_scaleDic[keys[i]] = CalcScale(keys[i], curDis);
        }
    }

    /// <summary>
    /// Whether the LOD crossed the threshold between the two infos, in either direction.
    /// </summary>
    public bool IsLodChanged(LodInfo oldInfo, LodInfo newInfo, float threshold)
    {
        return (oldInfo.flod >= threshold) != (newInfo.flod >= threshold);
    }

    /// <summary>
    /// Where v sits between min and max, as 0..1: Limit01(130, 120, 140) is 0.5.
    /// </summary>
    public float Limit01(float v, float min, float max)
    {
        return Mathf.Clamp01((v - min) / (max - min));
    }

    public void ForceUpdateLod(LodControlBase lod)
    {
        if (lod != null && CameraCtr)
        {
            lod.isNeedUpdateOnce = true;
            lod.LodUpdateCallback(m_lastLodInfo, CameraCtr.curLodInfo);
        }
    }

    /// <summary>
    /// The per-frame LOD pass, run after the camera moved: new registrations join the live list,
    /// every object gets the old and new LOD, and the camera's changed flag is cleared.
    /// </summary>
    public void UpdateLod()
    {
        if (!CameraCtr)
        {
            return;
        }

        while (lodUpdateTmpBuffer.Count > 0)
        {
            LodControlBase lod = lodUpdateTmpBuffer.First.Value;
            lodUpdateTmpBuffer.RemoveFirst();
            lod.isNeedUpdateOnce = true;
            lodUpdateBuffer.AddLast(lod);
        }

        LodInfo newInfo = CameraCtr.curLodInfo;
        UpdateScaleDic(CameraCtr.curCameraDis);
        UpdateViewRect();

        LinkedListNode<LodControlBase> node = lodUpdateBuffer.First;
        while (node != null)
        {
            // A callback may unregister its own object, so the next node is taken first.
            LinkedListNode<LodControlBase> next = node.Next;
            if (node.Value)
            {
                node.Value.LodUpdateCallback(m_lastLodInfo, newInfo);
            }
            else
            {
                lodUpdateBuffer.Remove(node);
            }
            node = next;
        }

        m_lastLodInfo = newInfo;
        mainCameraTrans.hasChanged = false;
    }
    #endregion

    #region view
    /// <summary>
    /// The point at the given height that the screen position (pixels) shows.
    /// </summary>
    public Vector3 CalcSeaLevelPos(float screenX, float screenY, float height)
    {
        Ray ray = mainCamera.ScreenPointToRay(new Vector3(screenX, screenY, 0));
        if (Mathf.Abs(ray.direction.y) < 1e-6f)
        {
            return ray.origin;
        }
        float t = (height - ray.origin.y) / ray.direction.y;
        return ray.origin + ray.direction * t;
    }

    Vector3 ViewportToHeight(float vx, float vy, float height)
    {
        return CalcSeaLevelPos(vx * mainCamera.pixelWidth, vy * mainCamera.pixelHeight, height);
    }

    /// <summary>
    /// The camera's view cut at the given height: the four corners of the screen projected onto
    /// that plane, in order.
    /// </summary>
    public CPolygon CalculateViewPolygon(float y)
    {
        Vector3[] verts = new Vector3[4];
        verts[0] = ViewportToHeight(0, 0, y);
        verts[1] = ViewportToHeight(0, 1, y);
        verts[2] = ViewportToHeight(1, 1, y);
        verts[3] = ViewportToHeight(1, 0, y);
        return new CPolygon(verts);
    }

    void UpdateViewRect()
    {
        viewRect[0] = ViewportToHeight(0, 0, 0);
        viewRect[1] = ViewportToHeight(0, 1, 0);
        viewRect[2] = ViewportToHeight(1, 1, 0);
        viewRect[3] = ViewportToHeight(1, 0, 0);
        viewPolygon.SetVerts(viewRect);
    }

    /// <summary>
    /// Whether a point is on screen or within a tenth of the screen of its edge.
    /// </summary>
    public bool IsInAlmostScreenView(Vector3 pos)
    {
        Vector3 vp = mainCamera.WorldToViewportPoint(pos);
        return vp.z > 0
            && vp.x >= -k_almostScreenMargin && vp.x <= 1 + k_almostScreenMargin
            && vp.y >= -k_almostScreenMargin && vp.y <= 1 + k_almostScreenMargin;
    }

    /// <summary>
    /// The map's axes run at 45 degrees to the world's; the camera bounds are kept in the map's
    /// (rotated) space.
    /// </summary>
    public Vector3 CoordToRotatedPos(Vector3 pos)
    {
        return Quaternion.Euler(0, 45f, 0) * pos;
    }

    public Vector3 RotatedPosToCoord(Vector3 pos)
    {
        return Quaternion.Euler(0, -45f, 0) * pos;
    }

    /// <summary>
    /// A look-at point clamped into the camera bounds, at sea level.
    /// </summary>
    public Vector3 RecalTargetPos(Vector2 pos)
    {
        Vector3 rotated = CoordToRotatedPos(new Vector3(pos.x, 0, pos.y));
        rotated.x = Mathf.Clamp(rotated.x, CELL_MIN_POS.x, CELL_MAX_POS.x);
        rotated.z = Mathf.Clamp(rotated.z, CELL_MIN_POS.y, CELL_MAX_POS.y);
        return RotatedPosToCoord(rotated);
    }

    public void SetCameraCull(ECameraCullState state)
    {
        if (state != ECameraCullState.SendTroop)
        {
            lastStateBeforeSendTroop = state;
        }
        m_cullState = state;
        if (mainCamera != null)
        {
            mainCamera.cullingMask = GetCullingMask(state);
        }
    }

    /// <summary>
    /// The minimap draws only its own layers; sending troops adds the troop-line layer to the
    /// default view.
    /// </summary>
    static int GetCullingMask(ECameraCullState state)
    {
        switch (state)
        {
            case ECameraCullState.MiniMap:
                return LayerMask.GetMask("MiniMap", "MiniMapIcon", "UI");
            case ECameraCullState.SendTroop:
                return ~LayerMask.GetMask("MiniMap", "MiniMapIcon");
            default:
                return ~LayerMask.GetMask("MiniMap", "MiniMapIcon", "SendTroop");
        }
    }

    public void SetCameraEnable(bool enable)
    {
        if (mainCamera != null)
        {
            mainCamera.enabled = enable;
        }
    }

    public void SetMapWaterEnable(bool enable)
    {
        LodWater water = Object.FindObjectOfType<LodWater>();
        if (water != null)
        {
            water.waterMR.enabled = enable;
        }
    }

    public void SetShowTurretTile(bool show)
    {
        m_isShowTurretTile = show;
    }

    /// <summary>
    /// A camera move closes the turret tiles that were opened on the map.
    /// </summary>
    public void OnCameraMoved()
    {
        if (m_isShowTurretTile)
        {
            WorldMapMgr.getInstance().CloseAllTurretTiles();
        }
    }

    public void AddMenuMask(int mask)
    {
        SetMenuMask(m_menuMask | mask);
    }

    public void RemoveMenuMask(int mask)
    {
        SetMenuMask(m_menuMask & ~mask);
    }

    /// <summary>
    /// Lua hides the map's menu while any reason in the mask holds; it is told when the mask
    /// changes.
    /// </summary>
    void SetMenuMask(int mask)
    {
        if (mask == m_menuMask)
        {
            return;
        }
        m_menuMask = mask;
        LuaMessageMgr.SendMessage(k_menuMaskMsg, mask.ToString());
    }
    #endregion

    #region move
    public void StopCamera()
    {
        if (CameraCtr)
        {
            CameraCtr.StopMove(false);
        }
    }

    public float GetCurCityDis()
    {
        return CameraLODConst.m_defaultCityDis;
    }

    public void MoveToPosition(Vector2 pos, bool bImmediately, float moveTime = 0.2f, ZoomEndCallback onMoveEnd = null,
        ZoomEndCallback onMoveBegin = null, float viewX = 0.5f, float viewY = 0.5f)
    {
        if (onMoveBegin != null)
        {
            onMoveBegin();
        }
        CameraCtr.MoveTo(pos, viewX, viewY, bImmediately ? 0f : moveTime, onMoveEnd);
    }

    public void MoveToPositionCity(Vector2 pos, bool bImmediately = false, float moveTime = 0.2f, MoveEndCallback onMoveEnd = null)
    {
        ZoomEndCallback onEnd = null;
        if (onMoveEnd != null)
        {
            // The building is read when the move ends, as callers set it after starting the move.
            onEnd = () => onMoveEnd(CameraCtr.selectBuildingDbid);
        }
        MoveToPosition(pos, bImmediately, moveTime, onEnd, null, 0.5f, 0.5f);
    }

    public void FocusPos(Vector2 pos, bool bImmediately, float viewX, float viewY)
    {
        MoveToPosition(pos, bImmediately, 0.2f, null, null, viewX, viewY);
    }

    /// <summary>
    /// Zooms to the distance, keeping the point under the viewport position where it is; speed
    /// is distance per second, so 0 or less zooms at once.
    /// </summary>
    public void ZoomToDis(float dis, ZoomEndCallback onZoomEnd = null, float viewX = 0.5f, float viewY = 0.5f, float speed = 3f)
    {
        CameraCtr.ZoomTo(dis, viewX, viewY, speed, onZoomEnd);
    }

    public void MapMoveAndZoomToPos(Vector3 pos, float dis, bool bImmediately, float viewX = 0.5f, float viewY = 0.5f)
    {
        StopCamera();
        MoveToPosition(new Vector2(pos.x, pos.z), bImmediately, 0.2f, null, null, viewX, viewY);
        ZoomToDis(dis, null, viewX, viewY, bImmediately ? 0f : 3f);
    }

    /// <summary>
    /// From the map: fly to the player's city and zoom in to city distance, then call back.
    /// </summary>
    public void MapMoveAndZoomToMyCity(ZoomEndCallback onEnd = null, float zoomSpeed = 3f, bool playSound = false)
    {
        StopCamera();
        Vector3 cityPos = WorldMapMgr.getInstance().GetMyCityPos();
        CameraCtr.m_movezoom = MainCameraController.MoveOrZoom.MoveFirst;
        MoveToPosition(new Vector2(cityPos.x, cityPos.z), false, 0.2f, null, null, 0.5f, 0.5f);
        ZoomToDis(CameraLODConst.m_defaultCityDis, onEnd, 0.5f, 0.5f, zoomSpeed);
    }

    /// <summary>
    /// From the minimap: jump over the city at map distance first, then zoom in as from the map.
    /// </summary>
    public void MiniMapMoveAndZoomToMyCity(ZoomEndCallback onEnd = null)
    {
        StopCamera();
        Vector3 cityPos = WorldMapMgr.getInstance().GetMyCityPos();
        MoveToPosition(new Vector2(cityPos.x, cityPos.z), true);
        ZoomToDis(CameraLODConst.m_defaultMapDis, null, 0.5f, 0.5f, 0f);
        MapMoveAndZoomToMyCity(onEnd);
    }

    public void MiniMapToMap()
    {
        StopCamera();
        ZoomToDis(CameraLODConst.m_defaultMapDis, null, 0.5f, 0.5f, 0f);
    }

    /// <summary>
    /// Entering the game: the camera starts over the player's city at the entering distance.
    /// </summary>
    public void OnEnterGameMoveToMyCity()
    {
        StopCamera();
        Vector3 cityPos = WorldMapMgr.getInstance().GetMyCityPos();
        MoveToPosition(new Vector2(cityPos.x, cityPos.z), true);
        ZoomToDis(CameraLODConst.m_defaultEnterGameDis, null, 0.5f, 0.5f, 0f);
    }

    public IEnumerator EnterGameZoomToCityDelay(float speed, float delay)
    {
        yield return new WaitForSeconds(delay);
        MapMoveAndZoomToMyCity(null, speed);
    }

    public void FocusCityPet(Vector3 pos, float dis, bool bImmediately)
    {
        StopCamera();
        MoveToPositionCity(new Vector2(pos.x, pos.z), bImmediately);
        ZoomToDis(dis, null, 0.5f, 0.5f, bImmediately ? 0f : 3f);
    }

    /// <summary>
    /// Back over the player's city at city distance, as after a building was focused.
    /// </summary>
    public void FocusMyCityBuildingRecover()
    {
        Vector3 cityPos = WorldMapMgr.getInstance().GetMyCityPos();
        MoveToPositionCity(new Vector2(cityPos.x, cityPos.z));
        ZoomToDis(CameraLODConst.m_defaultCityDis);
    }

    public void CameraFollow(long troopID, Transform target, float dis, float speed)
    {
        CameraCtr.Follow(troopID, target, dis, speed);
    }

    public void BeginMapBuild(int pos, int buildingType, int size, int extraSize)
    {
        m_isMapBuilding = true;
        m_mapBuildPos = pos;
        m_mapBuildType = buildingType;
        m_mapBuildSize = size;
        m_mapBuildExtraSize = extraSize;
        FocusMapBuildPos(pos);
    }

    public void ClearMapBuild()
    {
        m_isMapBuilding = false;
        m_mapBuildPos = 0;
        m_mapBuildType = 0;
        m_mapBuildSize = 0;
        m_mapBuildExtraSize = 0;
    }

    public void FocusMapBuildPos(int posKey)
    {
        Vector2 pos = WorldMapConfig.CoordinateToPos(posKey);
        MoveToPosition(pos, false);
    }

    public void UpdateOceanBuffer(MainCameraController ctr)
    {
        if (CreateOceanTile.Instance != null)
        {
            Vector3 lookAt = ctr.GetLookAt();
            CreateOceanTile.Instance.MoveOceanBuffer(lookAt.x, lookAt.z, ctr);
        }
    }

    public void UpdateMiniMapBuffer(MainCameraController ctr)
    {
        Vector3 lookAt = ctr.GetLookAt();
        Singleton<MiniMapMgr>.Instance.MoveOceanBuffer(lookAt.x, lookAt.z, ctr);
    }
    #endregion
}
