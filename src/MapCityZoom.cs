/*
 * Moves the main camera between the normal world view and a close view of a city. startTransCamera
 * turns a resting state (Normal or Near) into a transition state and records the start and end
 * camera poses. Update then advances t through toTarget, blending the camera until t reaches 1; at
 * that point it snaps to the target and settles into Near or Normal. Once t passes 0.2, zoomSon
 * raises transObjects once per transition so listeners can zoom their own objects. Every enum
 * value after Far counts as a transition, so the state checks depend on that order.
 */
using UnityEngine;

/// <summary>
/// 主堡放大
/// </summary>
public class MapCityZoom : MonoBehaviour
{
    public bool haszoomSon = false;

    public delegate void ObjectsZoom(zoomdir zoom_dir, zoomstate zoom_state, float tstart, float tdelta);
    /// <summary>
    /// Raised without a null check by zoomSon, SetDisplayImmediate and SetZoomOut, so a handler
    /// must be subscribed before any of them runs.
    /// </summary>
    public event ObjectsZoom transObjects;

    public GameObject m_cityBuildings;//城池建筑
    public Transform nearCamera;
    public Transform cityFarCamera;
    /// <summary>
    /// Target pose for zooming in. It must be assigned before startTransCamera is called in the
    /// Normal state.
    /// </summary>
    public Transform cityNearCamera;
    /// <summary>
    /// The camera this component moves. Awake overwrites any inspector value with
    /// WorldMapConfig.mainCamera.
    /// </summary>
    public Transform NormalCamera;

    public int changeFrame;//过场动画 帧数

    private float deltaT;

    /// <summary>
    /// isZoom, startTransCamera and toTarget all compare against Far. New resting states must stay
    /// at or before Far, and new transition states after it.
    /// </summary>
    public enum CameraState { Near, Normal, Far, NormalToNear, NearToNormal, NormalToFar, FarToNormal }

    public class CameraPara
    {
        public Vector3 pos;
        public Quaternion rot;
        public float fov;
        public CameraPara()
        {
        }
        public void Set(Vector3 p, Quaternion r, float f)
        {
            pos = p;
            rot = r;
            fov = f;
        }

        public void debugout()
        {
            Debug.Log(pos.ToString());
            Debug.Log(rot.ToString());
            Debug.Log(fov);
        }
    }

    void Awake()
    {
        NormalCamera = WorldMapConfig.mainCamera;

        t = 0;
        // t rises by 2 / changeFrame per update. With changeFrame 20, deltaT is 0.1 and a
        // transition lasts 10 updates. With changeFrame 0 the float step is infinite, so the
        // camera reaches its target on the first update.
        deltaT = 1.0F / changeFrame * 2;
        // Factor applied to t before it goes to the zoom-point and march updates during
        // NearToNormal.
        backToWorldT = 0.46f;
        initCamera();

        if (m_cityBuildings != null)
        {
            // Sets the city buildings' start scale and lifts them to the combined tile base
            // height, tile height and low offset.
            m_cityBuildings.transform.localScale = CityTileConfig.MapCityBuildInitScale * Vector3.one;

            m_cityBuildings.transform.position = GameUtils.GetVector3AssinHeight(m_cityBuildings.transform.position, 
                (CityTileConfig.CityTileBaseHeight + CityTileConfig.CityTileHeight + CityTileConfig.CityTileBaseLowOffY));
        }

        isNeedHideOther = false;
    }
    public void CheckShowShadow(GameObject boat, int isattack)
    {
        MonsterChangeShadow monsterShadow = boat.GetComponent<MonsterChangeShadow>();
        if (monsterShadow != null)
        {
            monsterShadow.ShowMonsterShadow(isattack);
        }
    }


    public bool m_readyToTransIn = false;

    public bool isNeedHideOther = false;	//主堡仅隐藏敌我 战车隐藏我

    public CameraState m_cameraState;

    /// <summary>
    /// Start and end poses of the running transition, written by startTransCamera and read each
    /// frame by toTarget.
    /// </summary>
    private CameraPara m_CameraFrom;
    private CameraPara m_CameraTo;

    public void ReadyToTransIn()
    {
        m_readyToTransIn = true;
    }

    float t;

    void Update()
    {
        toTarget();
    }

    void initCamera()
    {
        CheckInit();

        m_cameraState = CameraState.Normal;
    }

    public void CheckInit()
    {
        if (m_CameraFrom == null)
        {
            m_CameraFrom = new CameraPara();
        }
        if (m_CameraTo == null)
        {
            m_CameraTo = new CameraPara();
        }
        if (NormalCamera == null)
        {
            NormalCamera = WorldMapConfig.mainCamera;
        }
    }

    /// <summary>
    /// cameraMain的变化过程全部写在这里。
    /// </summary>
    public void startTransCamera()
    {
        if (m_cameraState > CameraState.Far)
            return; //100911如果不是处于normal,near等状态就return 

        CheckInit();
        switch (m_cameraState)
        {
            case CameraState.Normal:
                initCamera();

                m_cameraState = CameraState.NormalToNear;

                // The current world pose is saved so the later Near-to-Normal transition comes
                // back to it.
                defaultPos = NormalCamera.position;
                defaultRot = NormalCamera.rotation;
                m_CameraFrom.Set(defaultPos, defaultRot, defaultFov);
                m_CameraTo.Set(cityNearCamera.position, cityNearCamera.rotation, defaultFov);

                WorldMapMgr.getInstance().SetSlotsShow(false);

                if (isNeedHideOther)
                {
                    WorldMapMgr.getInstance().HideAllTroops();
                    WorldMapMgr.getInstance().HideAllText();

                    WorldMapMgr.getInstance().HideObjForBattle(true, this.transform.parent.gameObject);
                }

                // 2D UI stops following the 3D view during the move. It is switched back on when
                // NormalToNear completes.
                swf2D.is3DTo2DEnable = false;

                t = 0;
                break;
            case CameraState.Near:

                m_cameraState = CameraState.NearToNormal;

                // Starts from wherever the camera is now, which may differ from the Near pose if
                // something moved it while zoomed in.
                m_CameraFrom.Set(NormalCamera.position, NormalCamera.rotation, defaultFov);
                m_CameraTo.Set(defaultPos, defaultRot, defaultFov);

                WorldMapMgr.getInstance().SetSlotsShow(true);

                if (isNeedHideOther)
                {
                    WorldMapMgr.getInstance().ShowAllTroops();
                    WorldMapMgr.getInstance().ShowAllText();

                    WorldMapMgr.getInstance().HideObjForBattle(false, this.transform.parent.gameObject);
                }

                BattleObjCreatorMap battleMapWarning = this.gameObject.GetComponent<BattleObjCreatorMap>();
                if (battleMapWarning != null)
                {
                    this.gameObject.GetComponent<BattleObjCreatorMap>().CheckShowBattleRing();
                }

                t = 0;
                break;
            default:
                Debug.LogError("Wrong m_cameraState");
                break;
        }
    }

    void toTarget()
    {
        if (m_cameraState <= CameraState.Far)
            return; //100911如果不是处于near等状态就return 

        t += deltaT;

        // haszoomSon makes zoomSon fire only once per transition. It is cleared when the
        // transition completes.
        if (t >= 0.2f)
        {
            zoomSon();
        }

        if (t >= 1f)
        {
            //真相归位
            NormalCamera.rotation = m_CameraTo.rot;
            // Snapping to the exact target removes whatever distance the last step left.
            NormalCamera.position = m_CameraTo.pos;

            t = 0;

            switch (m_cameraState)
            {
                case CameraState.NormalToNear:
                    m_cameraState = CameraState.Near;

                    GameObject boatModel = this.transform.parent.gameObject;
                    if (boatModel != null)
                    {
                        ForDemoFakeHeadQuaters logic = boatModel.GetComponent<ForDemoFakeHeadQuaters>();

                        if (logic != null)
                        {
                            long playerID = logic.playerID;

                            // Only the current player's own city sends Map_MapToCity to Lua and
                            // refreshes the building pop-up menus.
                            if (playerID == RoleMgr.CurrentRole.playerID)
                            {
                                LuaMessageMgr.SendMessage("Map_MapToCity", string.Empty);

                                CityBuildingMgr buildmgr = CityBuildingMgr.getInstance();
                                buildmgr.UpdateAllBuildingPopMenuPos();
                            }
                        }
                    }
                    //设置is3DTo2DEnable为true，让2dui跟随3dui的变化而变化
                    swf2D.is3DTo2DEnable = true;
                    break;
                case CameraState.NearToNormal:
                    m_cameraState = CameraState.Normal;
                    SoundManager.StopBattleBGM();
                    break;
                default:
                    Debug.LogError("Wrong m_cameraState");
                    break;
            }
            haszoomSon = false;
        }
        else
        {
            Quaternion rot = Quaternion.Lerp(m_CameraFrom.rot, m_CameraTo.rot, t);
            // Linear blend: at t 0.5 the camera sits halfway between the two poses.
            Vector3 pos = Vector3.Lerp(m_CameraFrom.pos, m_CameraTo.pos, t);
            float fov = (m_CameraTo.fov - m_CameraFrom.fov) * t;

            if (m_cameraState == CameraState.NormalToNear)
            {
            }
            else if (m_cameraState == CameraState.NearToNormal)
            {//roll back to the world

                // With backToWorldT 0.46 and t 0.5, the managers receive 0.23.
                float backWorldT = backToWorldT * t; //backToWorldT推进值较大,加个系数将之推进值平缓
                WorldMapMgr.getInstance().UpdateZoomPointByCameraTrans(backWorldT);  //联盟领地标志
                WorldMapMgr.getInstance().UpdateZoomMarchByCameraTrans(backWorldT);
            }

            NormalCamera.rotation = rot;
            NormalCamera.position = pos;
        }
    }

    void zoomSon()
    {
        if (haszoomSon)
            return;

        switch (m_cameraState)
        {
            case CameraState.NormalToNear:
                // Zooming the camera in sends zoom_out to listeners, and the reverse sends
                // zoom_in.
                transObjects(zoomdir.zoom_out, zoomstate.start, t, deltaT);
                break;
            case CameraState.NearToNormal:
                transObjects(zoomdir.zoom_in, zoomstate.start, t, deltaT);
                break;
            default:
                Debug.LogError("Wrong m_cameraState");
                break;
        }
        haszoomSon = true;
    }
    private Vector3 defaultPos;
    private Quaternion defaultRot;
    private float defaultFov;
    float backToWorldT;

    public void SetDisplayImmediate()
    {
        // A start of 0 with a step of 1 lets listeners finish the zoom_out at once.
        transObjects(zoomdir.zoom_out, zoomstate.start, 0, 1);

    }

    public void SetZoomOut()
    {
        // Uses the per-frame camera step, so listeners animate zoom_in at the same pace as a
        // camera transition.
        transObjects(zoomdir.zoom_in, zoomstate.start, 0, deltaT);
    }

    public bool isZoom()
    {
        // True only during NormalToNear or NearToNormal, or any state placed after Far.
        return m_cameraState > CameraState.Far;
    }

    public void OnSpawn()
    {
    }

    public void OnDespawn()
    {
    }

    public void OnDestroy()
    {
        // Clears the manager's reference only if it still points at this instance, so a newer one
        // is left alone.
        if (WorldMapMgr.getInstance().headquater == this)
        {
            WorldMapMgr.getInstance().headquater = null;
        }
    }
}
