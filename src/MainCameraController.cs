/*
 * Each frame, LateUpdate steps troop following, then the timed move of the look-at point, then the
 * zoom of the distance. It then places the camera once from the point and distance and derives the
 * LOD info. When that placement changed anything, the sea buffers are refreshed. Calls from
 * outside only set targets, durations and end callbacks. MoveOrZoom, m_zoomPending and
 * m_isZoomAfterMove decide whether the move and zoom run together or one waits for the other.
 * StopMove, FinishMove and FinishZoom reset those modes.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drives the main camera: it looks down at a point on the sea from a fixed angle and a distance,
/// moves and zooms there smoothly, follows troops, works out the LOD value of the distance, and
/// runs the LOD pass after each move.
/// </summary>
public class MainCameraController : MonoBehaviour
{
    /// <summary>
    /// Whether a building's menu is open over the city.
    /// </summary>
    public enum MenuState
    {
        CloseAll = 0,
        Open = 1,
    }

    /// <summary>
    /// With Together, move and zoom step in the same frames. MoveFirst holds the zoom while a move
    /// runs, and ZoomFirst holds the move while a zoom runs. The mode goes back to Together once
    /// neither is running.
    /// </summary>
    public enum MoveOrZoom
    {
        Together = 0,
        MoveFirst = 1,
        ZoomFirst = 2,
    }

    /// <summary>
    /// Set in Awake. OnDestroy clears it only while it still points at this instance.
    /// </summary>
    public static MainCameraController Instance;

    //相机俯角和视角
    public const float k_pitch = 50f;
    public const float k_fov = 30f;

    //LOD值随距离按对数下降：主城距离约330，大地图距离约230，越远越小
    private const float k_flodAtCity = 330f;
    private const float k_flodAtMap = 230f;
    private const float k_minDis = 1f;
    /// <summary>
    /// A move or zoom snaps to its target and ends once it is closer than this.
    /// </summary>
    private const float k_arriveDis = 0.01f;

    public Camera m_mainCamera;
    public Transform m_mainCameraTrans;

    /// <summary>
    /// Distance from the look-at point back along the view direction. ZoomTo keeps it at k_minDis
    /// or more.
    /// </summary>
    public float curCameraDis = CameraLODConst.m_defaultCityDis;
    public LodInfo curLodInfo;
    public EMenuState curMenuState = EMenuState.City;
    public MoveOrZoom m_movezoom = MoveOrZoom.Together;
    public float m_lod_view_port_multiplier = 1f;

    public bool m_isMoving = false;
    public bool m_isZooming = false;
    public bool m_isFollowingTroop = false;
    public bool hasMoved = false;
    /// <summary>
    /// While set, ZoomTo waits for the running move, and FinishMove then jumps the look-at point to
    /// m_ZoomTargetPosWithHeight with y dropped.
    /// </summary>
    public bool m_isZoomAfterMove = false;
    public Vector3 m_ZoomTargetPosWithHeight;

    //速度，海洋缓冲区据此判断相机是否停稳
    public float m_CameraHandMovingCurSpeed = 0f;
    public float m_curCamMoveSpeed = 0f;
    public float m_CameraFollowingCurSpeed = 0f;
    /// <summary>
    /// A short history of following speeds: each StepFollow shifts the values one slot back before
    /// it measures the new one.
    /// </summary>
    public float m_CameraFollowingLastSpeed = 0f;
    public float m_CameraFollowingLastSpeed1 = 0f;
    public float m_CameraFollowingLastSpeed2 = 0f;

    //主城建筑相关
    public bool m_isHoldBuilding = false;
    public bool m_isTutorialJudgeZoom = false;
    public long selectBuildingDbid;
    public bool m_delaySelectBuilding = false;
    public long m_delaySelectBuildingDbID;
    public bool m_delaySelectPetBuilding = false;
    public long m_delaySelectPetBuildingID;

    //收集资源飞向的目标点
    public GameObject m_coinTargetDummy;
    public GameObject m_foodTargetDummy;
    public GameObject m_oilTargetDummy;
    public GameObject m_steelTargetDummy;
    public GameObject m_energyTargetDummy;

    //章节地图
    public bool m_isChapterArea = false;
    public bool m_isChapterScroll = false;
    public bool m_isFakeFTEBattle = false;
    public Vector2 testMin;
    public Vector2 testMax;

    //侦查
    public Base m_scoutBase;
    public EMenuScoutStates menuScoutState = EMenuScoutStates.NONE;

    private Vector3 m_lookAt = Vector3.zero;

    /// <summary>
    /// Time left in the move, in seconds; StepMove lowers it every frame.
    /// </summary>
    private Vector3 m_moveTarget;
    private float m_moveTime;
    private CameraUtils.ZoomEndCallback m_moveEnd;

    private float m_zoomTarget;
    private float m_zoomSpeed;
    /// <summary>
    /// Decided once in ZoomTo; FinishMove clears it so that the waiting zoom starts.
    /// </summary>
    private bool m_zoomPending = false;
    private CameraUtils.ZoomEndCallback m_zoomEnd;

    private long m_followTroopID;
    private Transform m_followTarget;
    private float m_followSpeed;

    public MenuState menuState = MenuState.CloseAll;

    void Awake()
    {
        Instance = this;
        m_mainCamera = GetComponent<Camera>();
        if (m_mainCamera == null)
        {
            // If the object has no Camera, one is added so that every later use of m_mainCamera
            // has a camera.
            m_mainCamera = gameObject.AddComponent<Camera>();
        }
        m_mainCamera.fieldOfView = k_fov;
        m_mainCameraTrans = transform;
        WorldMapConfig.mainCamera = transform;

        m_coinTargetDummy = CreateDummy("CoinTargetDummy");
        m_foodTargetDummy = CreateDummy("FoodTargetDummy");
        m_oilTargetDummy = CreateDummy("OilTargetDummy");
        m_steelTargetDummy = CreateDummy("SteelTargetDummy");
        m_energyTargetDummy = CreateDummy("EnergyTargetDummy");

        CameraUtils.Instance.SetCameraController(this);
        // Places the camera at once, so it is already in position before the first LateUpdate.
        UpdateCameraView();
    }

    GameObject CreateDummy(string name)
    {
        GameObject dummy = new GameObject(name);
        dummy.transform.parent = transform;
        return dummy;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    public Vector3 GetLookAt()
    {
        return m_lookAt;
    }

    #region lod
    /// <summary>
    /// The LOD value of a distance: it falls with the logarithm of the distance, through 330 at
    /// the city distance and 230 at the map distance, and stays at or above 0.
    /// </summary>
    public static float GetFlodByDis(float dis)
    {
        // k is chosen so the curve passes through both points. At m_defaultCityDis the log is 0,
        // giving 330. At m_defaultMapDis the log cancels k's denominator, giving 330 − 100 = 230.
        // One more step of that same distance ratio gives 130.
        float k = (k_flodAtCity - k_flodAtMap) / Mathf.Log(CameraLODConst.m_defaultMapDis / CameraLODConst.m_defaultCityDis);
        // Distances below k_minDis count as 1, so the log never sees zero or a negative value.
        float flod = k_flodAtCity - k * Mathf.Log(Mathf.Max(dis, k_minDis) / CameraLODConst.m_defaultCityDis);
        return Mathf.Max(0f, flod);
    }

    public float GetCurFlod()
    {
        return curLodInfo.flod;
    }

    /// <summary>
    /// The pop-up scale for the current distance, in percent of the size at the city-pop distance.
    /// </summary>
    public int GetScaleValue()
    {
        return Mathf.RoundToInt(CameraUtils.Instance.GetScaleFromDic(CameraLODConst.k_CityResPopOneHeight) * 100f);
    }

    public bool GetInCameraView(Vector3 pos)
    {
        Vector3 vp = m_mainCamera.WorldToViewportPoint(pos);
        // The z > 0 test drops points behind the camera, whose projection can also fall inside
        // 0..1.
        return vp.z > 0 && vp.x >= 0 && vp.x <= 1 && vp.y >= 0 && vp.y <= 1;
    }
    #endregion

    #region view
    /// <summary>
    /// Places the camera for the look-at point and distance, and sets the LOD info from them.
    /// </summary>
    public void UpdateCameraView()
    {
        Quaternion rot = Quaternion.Euler(k_pitch, 0f, 0f);
        // Offsetting by (0, 0, −dis) rotated 50° about x puts the camera above and behind the
        // point. For dis 100 the offset is about (0, 76.6, −64.3).
        Vector3 pos = m_lookAt + rot * new Vector3(0f, 0f, -curCameraDis);
        // True only when this call changes the transform. LateUpdate reads the value left by its
        // own call.
        hasMoved = pos != m_mainCameraTrans.position || rot != m_mainCameraTrans.rotation;
        m_mainCameraTrans.position = pos;
        m_mainCameraTrans.rotation = rot;

        float flod = GetFlodByDis(curCameraDis);
        curLodInfo.flod = flod;
        // lod is flod truncated, so 229.9 gives 229. lodState compares flod with two thresholds: a
        // larger value, which means a nearer camera, gives City, then Map, then MiniMap.
        curLodInfo.lod = (int)flod;
        if (flod >= CameraLODConst.k_CityBuildingHideLod)
        {
            curLodInfo.lodState = ELodState.City;
        }
        else if (flod >= CameraLODConst.k_MiniMapLod)
        {
            curLodInfo.lodState = ELodState.Map;
        }
        else
        {
            curLodInfo.lodState = ELodState.MiniMap;
        }
    }

    /// <summary>
    /// The look-at point that shows the world point at the viewport position, the camera's angle
    /// and distance being kept.
    /// </summary>
    Vector3 LookAtForViewport(Vector3 worldPos, float viewX, float viewY)
    {
        // Takes the sea point CalcSeaLevelPos gives for that pixel, and the offset from there to
        // the current look-at point. It shifts worldPos by that offset, so worldPos lands under
        // the pixel.
        Vector3 shown = CameraUtils.Instance.CalcSeaLevelPos(viewX * m_mainCamera.pixelWidth, viewY * m_mainCamera.pixelHeight, 0f);
        Vector3 offset = m_lookAt - shown;
        offset.y = 0f;
        return CameraUtils.Instance.RecalTargetPos(new Vector2(worldPos.x + offset.x, worldPos.z + offset.z));
    }

    public void UpdateForCityRes(bool force)
    {
        if (!force && !hasMoved)
        {
            return;
        }
        // The resource bar runs along the top of the screen: coin, food, oil, steel, energy.
        PlaceDummy(m_coinTargetDummy, 0.1f);
        PlaceDummy(m_foodTargetDummy, 0.3f);
        PlaceDummy(m_oilTargetDummy, 0.5f);
        PlaceDummy(m_steelTargetDummy, 0.7f);
        PlaceDummy(m_energyTargetDummy, 0.9f);
    }

    void PlaceDummy(GameObject dummy, float viewX)
    {
        // Each dummy sits at the sea point under 95% of the screen height, at its share of the
        // width.
        dummy.transform.position = CameraUtils.Instance.CalcSeaLevelPos(viewX * m_mainCamera.pixelWidth, 0.95f * m_mainCamera.pixelHeight, 0f);
    }

    public void UpdateScoutPlayerCity(bool isScouting)
    {
        menuScoutState = isScouting ? EMenuScoutStates.FOLLOW : EMenuScoutStates.NONE;
        if (!isScouting)
        {
            m_scoutBase = null;
        }
    }

    public void RevertToMainCam()
    {
        CameraUtils.Instance.SetCameraEnable(true);
        UpdateCameraView();
    }

    /// <summary>
    /// Stops any move and puts the camera back inside its bounds, after the bounds changed.
    /// </summary>
    public void doInitMoveAndScale()
    {
        // Passing false drops any waiting callbacks without calling them.
        StopMove(false);
        m_lookAt = CameraUtils.Instance.RecalTargetPos(new Vector2(m_lookAt.x, m_lookAt.z));
        UpdateCameraView();
    }
    #endregion

    #region move and zoom
    /// <summary>
    /// Stops moving, zooming and following; with callEnd the waiting callbacks still run.
    /// </summary>
    public void StopMove(bool callEnd)
    {
        // The callbacks are saved and every field cleared first. A callback that starts a new move
        // or zoom then keeps its own settings.
        CameraUtils.ZoomEndCallback moveEnd = m_moveEnd;
        CameraUtils.ZoomEndCallback zoomEnd = m_zoomEnd;
        m_isMoving = false;
        m_isZooming = false;
        m_zoomPending = false;
        m_isFollowingTroop = false;
        m_followTarget = null;
        m_moveEnd = null;
        m_zoomEnd = null;
        m_movezoom = MoveOrZoom.Together;
        m_isZoomAfterMove = false;

        if (callEnd)
        {
            if (moveEnd != null)
            {
                moveEnd();
            }
            if (zoomEnd != null)
            {
                zoomEnd();
            }
        }
    }

    public void MoveTo(Vector2 pos, float viewX, float viewY, float moveTime, CameraUtils.ZoomEndCallback onEnd)
    {
        m_isFollowingTroop = false;
        m_followTarget = null;
        // The target is worked out at the distance in use now, so a zoom that follows can shift
        // what ends up under viewX, viewY.
        m_moveTarget = LookAtForViewport(new Vector3(pos.x, 0f, pos.y), viewX, viewY);
        m_moveTime = moveTime;
        m_moveEnd = onEnd;
        m_isMoving = true;
        // Under ZoomFirst the jump waits: StepMove then finds m_moveTime ≤ dt once the zoom ends
        // and arrives in one step.
        if (moveTime <= 0f && m_movezoom != MoveOrZoom.ZoomFirst)
        {
            // The camera jumps now; the move ends (and calls back) on the next frame, as moves do.
            m_lookAt = m_moveTarget;
            UpdateCameraView();
        }
    }

    public void ZoomTo(float dis, float viewX, float viewY, float speed, CameraUtils.ZoomEndCallback onEnd)
    {
        m_zoomTarget = Mathf.Max(dis, k_minDis);
        m_zoomSpeed = speed;
        m_zoomEnd = onEnd;
        m_isZooming = true;
        // The zoom waits only if a move is already running when ZoomTo is called.
        m_zoomPending = (m_movezoom == MoveOrZoom.MoveFirst || m_isZoomAfterMove) && m_isMoving;
        if (speed <= 0f && !m_zoomPending)
        {
            // The jump happens now, but m_isZooming stays set, so the next StepZoom finds no gap
            // and calls FinishZoom.
            curCameraDis = m_zoomTarget;
            UpdateCameraView();
        }
    }

    public void Follow(long troopID, Transform target, float dis, float speed)
    {
        // Stops any move, but does not call the move's end callback.
        m_isMoving = false;
        m_followTroopID = troopID;
        m_followTarget = target;
        m_followSpeed = speed;
        m_isFollowingTroop = target != null;
        if (!Mathf.Approximately(dis, curCameraDis))
        {
            // A differing distance is reached with a smooth zoom at speed 3 and no callback.
            ZoomTo(dis, 0.5f, 0.5f, 3f, null);
        }
    }

    void FinishMove()
    {
        m_isMoving = false;
        // The callback is taken and cleared before the flags change, and is called last so it can
        // start a new move.
        CameraUtils.ZoomEndCallback onEnd = m_moveEnd;
        m_moveEnd = null;
        if (m_isZoomAfterMove)
        {
            m_isZoomAfterMove = false;
            m_lookAt = new Vector3(m_ZoomTargetPosWithHeight.x, 0f, m_ZoomTargetPosWithHeight.z);
        }
        m_zoomPending = false;
        if (!m_isZooming)
        {
            m_movezoom = MoveOrZoom.Together;
        }
        if (onEnd != null)
        {
            onEnd();
        }
    }

    void FinishZoom()
    {
        m_isZooming = false;
        CameraUtils.ZoomEndCallback onEnd = m_zoomEnd;
        m_zoomEnd = null;
        if (!m_isMoving)
        {
            m_movezoom = MoveOrZoom.Together;
        }
        if (onEnd != null)
        {
            onEnd();
        }
    }

    void StepMove(float dt)
    {
        if (!m_isMoving || (m_movezoom == MoveOrZoom.ZoomFirst && m_isZooming))
        {
            return;
        }
        // m_moveTime is the time left: each frame covers its share of the rest, so the move
        // arrives when its time is up.
        float t = m_moveTime <= dt ? 1f : dt / m_moveTime;
        m_moveTime -= dt;
        m_lookAt = Vector3.Lerp(m_lookAt, m_moveTarget, t);
        if ((m_lookAt - m_moveTarget).magnitude < k_arriveDis)
        {
            m_lookAt = m_moveTarget;
            FinishMove();
        }
    }

    void StepZoom(float dt)
    {
        if (!m_isZooming || m_zoomPending || (m_movezoom == MoveOrZoom.MoveFirst && m_isMoving))
        {
            return;
        }
        // Each frame closes a fixed share of the remaining gap. At speed 3 and dt 0.02, a gap of
        // 100 becomes 94, so the zoom slows as it nears the target.
        float t = m_zoomSpeed <= 0f ? 1f : Mathf.Clamp01(m_zoomSpeed * dt);
        curCameraDis = Mathf.Lerp(curCameraDis, m_zoomTarget, t);
        if (Mathf.Abs(curCameraDis - m_zoomTarget) < k_arriveDis)
        {
            curCameraDis = m_zoomTarget;
            FinishZoom();
        }
    }

    void StepFollow(float dt)
    {
        m_CameraFollowingLastSpeed2 = m_CameraFollowingLastSpeed1;
        m_CameraFollowingLastSpeed1 = m_CameraFollowingLastSpeed;
        m_CameraFollowingLastSpeed = m_CameraFollowingCurSpeed;
        m_CameraFollowingCurSpeed = 0f;

        if (!m_isFollowingTroop)
        {
            return;
        }
        // Unity's null check on the transform also ends following once the troop's object is
        // destroyed.
        if (!m_followTarget)
        {
            m_isFollowingTroop = false;
            return;
        }

        Vector3 target = new Vector3(m_followTarget.position.x, 0f, m_followTarget.position.z);
        Vector3 before = m_lookAt;
        // At speed 1 and dt 0.02, the point covers 20% of the gap to the troop each frame.
        m_lookAt = Vector3.Lerp(m_lookAt, target, Mathf.Clamp01(m_followSpeed * dt * 10f));
        if (dt > 0f)
        {
            m_CameraFollowingCurSpeed = (m_lookAt - before).magnitude / dt;
        }
    }
    #endregion

    void LateUpdate()
    {
        float dt = Time.deltaTime;
        Vector3 lastLookAt = m_lookAt;

        StepFollow(dt);
        StepMove(dt);
        StepZoom(dt);
        // A single placement per frame, made after every step, so hasMoved reflects the combined
        // effect of follow, move and zoom.
        UpdateCameraView();

        m_curCamMoveSpeed = dt > 0f ? (m_lookAt - lastLookAt).magnitude / dt : 0f;

        if (hasMoved)
        {
            CameraUtils.Instance.OnCameraMoved();
            // The buffers refresh only on the world map after the game has been entered: the
            // mini-map buffer in that menu state, otherwise the ocean buffer.
            if (Loading.IsMap && WorldMapMgr.getInstance().hasEnterGame)
            {
                if (curMenuState == EMenuState.MiniMap)
                {
                    CameraUtils.Instance.UpdateMiniMapBuffer(this);
                }
                else
                {
                    CameraUtils.Instance.UpdateOceanBuffer(this);
                }
            }
        }

        // Runs every frame, even when the camera stood still.
        CameraUtils.Instance.UpdateLod();
    }
}
