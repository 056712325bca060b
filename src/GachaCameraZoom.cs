/*
 * Moves a camera Transform from where it stands toward a target along floatCurve_Halloween and, in
 * Halloween mode, runs a timed state machine around a box. Update advances the zoom while isZoomIn
 * is set; otherwise, if the Halloween flag is on, it steps the states ZoomIn, StayStart,
 * BoxLottery01, BoxLottery02, BoxLottery03 and Staying in turn. Staying holds until
 * SetCurHalloweenStayEnd moves it to StayEnd, which returns to None. A single accumTime counter
 * times both the zoom and each state, and it is reset to zero at every handoff. Callers hear
 * progress through onZoomInEnd, onHalloSatying and onHalloSatyEnd.
 */
using UnityEngine;

public class GachaCameraZoom : MonoBehaviour {

    public delegate void ZoomInCallBack();
    /// <summary>
    /// Invoked by OnZoomInEnd each time ZoomInInternal completes a zoom, including the Halloween
    /// camera move.
    /// </summary>
    public ZoomInCallBack onZoomInEnd = null;

    /// <summary>
    /// 万圣节回调函数委托(一个完整的过程)
    /// </summary>
    public delegate void onHalloSatyingCallBack();
    /// <summary>
    /// Fired once per run when BoxLottery02 times out and the machine moves on to BoxLottery03.
    /// </summary>
    public onHalloSatyingCallBack onHalloSatying = null;

    /// <summary>
    /// 万圣节盒子结束回调委托
    /// </summary>
    public delegate void OnHalloSatyEndCallBack();
    /// <summary>
    /// Fired at the end of StayEnd, after the officer object is activated and the box object
    /// deactivated.
    /// </summary>
    public OnHalloSatyEndCallBack onHalloSatyEnd = null;

    public float duration = 1f;
    /// <summary>
    /// 万圣节的镜头移动
    /// </summary>
    public float duration_Halloween = 1f;
    /// <summary>
    /// Length of the zoom in progress. ZoomIn copies duration into it, BeginHalloweenGacha copies
    /// duration_Halloween, and ZoomInInternal divides accumTime by it.
    /// </summary>
    private float m_duration = 5f;

    /// <summary>
    /// 摄像机Transform
    /// </summary>
    public Transform camera;

    /// <summary>
    /// 对焦格子Transform
    /// </summary>
    public Transform cell;

    /// <summary>
    /// 是否开始拉近
    /// </summary>
    private bool isZoomIn = false;

    /// <summary>
    /// 镜头起始点
    /// </summary>
    private Vector3 zoomStart = Vector3.zero;
    /// <summary>
    /// 镜头终点
    /// </summary>
    private Vector3 zoomTarget = Vector3.zero;

    /// <summary>
    /// 累积时间
    /// </summary>
    private float accumTime = 0;

    /// <summary>
    /// 万圣节的镜头起点
    /// </summary>
    private Vector3 zoomStart_Halloween = Vector3.zero;

    /// <summary>
    /// 万圣节镜头终点
    /// </summary>
    public Transform halloween = null;

    /// <summary>
    /// 是不是万圣节
    /// </summary>
    private bool m_isHalloween = false;
    /// <summary>
    /// 万圣节镜头移动趋势
    /// </summary>
    public AnimationCurve floatCurve_Halloween = null;

    /// <summary>
    /// 开盒子动画结束
    /// </summary>
    [SerializeField]
    private float boxLottery03_Hallo = 0.0f;

    /// <summary>
    /// 是否结束万圣节行为
    /// </summary>
    [SerializeField]
    private bool isAction_Hallo = false;

    /// <summary>
    /// Current Halloween step, which starts and ends at None. Only Update_HalloweenGacha,
    /// BeginHalloweenGacha and SetCurHalloweenStayEnd change it.
    /// </summary>
    private HalloweenAnimState m_curGachaState = HalloweenAnimState.None;

    /// <summary>
    /// 奥米茄
    /// </summary>
    [SerializeField]
    private GameObject m_officer_obj = null;

    /// <summary>
    /// 万圣节的对象
    /// </summary>
    [SerializeField]
    private GameObject m_box_obj = null;

    /// <summary>
    /// 盒子
    /// </summary>
    [SerializeField]
    private SkeletonAnimation m_boxAnim;

    /// <summary>
    /// 万圣节动画的状态机
    /// </summary>
    private enum HalloweenAnimState
    {
        ZoomIn = 1,

        StayStart,

        BoxLottery01,

        BoxLottery02,

        BoxLottery03,

        Staying,

        StayEnd,

        /// <summary>
        /// Idle state, handled by the default branch of the switch. BeginHalloweenGacha starts a
        /// new camera move only from here.
        /// </summary>
        None,
    }

    /// <summary>
    /// Seconds to wait in ZoomIn (counted after the camera move ends), StayStart, BoxLottery01,
    /// BoxLottery02 and StayEnd, each compared with accumTime.
    /// </summary>
    [SerializeField]
    private float zoomIn_Hallo = 1f;

    [SerializeField]
    private float stayStart_Hallo = 0.1f;

    [SerializeField]
    private float boxLottery01_Hallo = 0.3f;

    [SerializeField]
    private float boxLottery02_Hallo = 0.3f;
    
    [SerializeField]
    private float boxStayEnd_Hallo = 0.2f;

    [SerializeField]
    private MeshRenderer box_render;

    [SerializeField]
    private Texture[] box_textures;

    /// <summary>
    /// A pending zoom is advanced in both modes; in Halloween mode the state machine runs every
    /// frame that no zoom is active.
    /// </summary>
    private void Update()
    {
        // While a zoom runs, the state machine is paused, so the Halloween ZoomIn state only
        // starts counting after ZoomInInternal clears isZoomIn.
        if (isZoomIn)
        {
            ZoomInInternal();
        }
        else if (m_isHalloween)
        {
            Update_HalloweenGacha();
        }
    }

    public void SetIsHalloween(bool isHalloween)
    {
        m_isHalloween = isHalloween;
    }

    /// <summary>
    /// 镜头拉近
    /// </summary>
    public void ZoomIn(bool isHalloWeen)
    {
        // A second call during a running zoom is ignored, so the start point and target stay those
        // of the first call.
        if (isZoomIn)
            return;

        isZoomIn = true;
        zoomStart = camera.position;
        m_isHalloween = isHalloWeen;

        m_duration = duration;
        zoomTarget = cell.position;
    }

    /// <summary>
    /// 镜头拉近到位调用（镜头拉近）
    /// </summary>
    private void OnZoomInEnd()
    {
        // Puts the camera back at the point the zoom started from before notifying, so the move
        // ends where it began.
        camera.position = zoomStart;

        if (onZoomInEnd != null)
            onZoomInEnd();
    }

    /// <summary>
    /// 方法内部调用 (镜头插值移动)
    /// </summary>
    private void ZoomInInternal()
    {
        // Progress is accumTime / m_duration. With m_duration 2 and accumTime 0.5, the curve is
        // sampled at 0.25 and that value blends zoomStart toward zoomTarget.
        float evaluate = floatCurve_Halloween.Evaluate(accumTime / m_duration);
        Vector3 vec = Vector3.Lerp(zoomStart, zoomTarget, evaluate);
        camera.position = vec;

        // The check follows the position update, so the final frame is drawn with progress at or
        // past 1 before the zoom stops.
        if (accumTime >= m_duration)
        {
            isZoomIn = false;
            accumTime = 0f;

            OnZoomInEnd();
        }
        else
        {
            accumTime += Time.deltaTime;
        }
    }

    /// <summary>
    /// 设置Halloween的一个状态
    /// </summary>
    public void SetCurHalloweenStayEnd()
    {
        // Only Staying can be ended; in any other state the call does nothing. Setting
        // isAction_Hallo makes StayEnd play its animation on its first frame.
        if (m_curGachaState == HalloweenAnimState.Staying)
        {
            isAction_Hallo = true;
            m_curGachaState = HalloweenAnimState.StayEnd;
        }
    }

    private bool CanChangeHalloState()
    {
        // While a zoom is running, only None or Staying allow a change; with no zoom running,
        // every state is allowed.
        bool canChange = (m_curGachaState == HalloweenAnimState.None) || (m_curGachaState == HalloweenAnimState.Staying);

        return (!isZoomIn) ? true : canChange;
    }

    /// <summary>
    /// 开始Halloween抽卡行为（开始，并进行到上一个监听方法了，Halloween的过程动画还未开始）
    /// </summary>
    public void BeginHalloweenGacha()
    {
        if (!CanChangeHalloState())
        {
            return;
        }

        // From None a new camera move starts; from any other allowed state the machine jumps back
        // to StayStart without resetting accumTime.
        if (m_curGachaState == HalloweenAnimState.None)
        {
            isZoomIn = true;
            zoomStart = camera.position;

            // When the Halloween flag is off, m_duration and zoomTarget keep whatever the previous
            // zoom left in them.
            if (m_isHalloween)
            {
                m_duration = duration_Halloween;
                zoomTarget = halloween.position;
            }
            
            m_curGachaState = HalloweenAnimState.ZoomIn;

            m_box_obj.SetActive(false);
        }
        else
        {
            m_curGachaState = HalloweenAnimState.StayStart;
        }
    }

    /// <summary>
    /// Halloween的update时间方法，控制状态处理
    /// </summary>
    private void Update_HalloweenGacha()
    {
        // isAction_Hallo acts as a once-per-state flag: a state that sees it true plays its
        // animation and clears it, and the transition into the next animated state sets it again.
        switch (m_curGachaState)
        {
            // Halloween镜头移动
            case HalloweenAnimState.ZoomIn:
                // This state runs only after the camera move has ended. It re-arms isAction_Hallo
                // every frame so BoxLottery01 plays its animation on entry.
                isAction_Hallo = true;

                if (accumTime >= zoomIn_Hallo)
                {
                    isZoomIn = false;
                    accumTime = 0f;
                    m_curGachaState = HalloweenAnimState.StayStart;
                    return;
                }
                break;

            //镜头停住
            case HalloweenAnimState.StayStart:
                isAction_Hallo = true;
                if (accumTime >= stayStart_Hallo)
                {
                    accumTime = 0f;
                    m_curGachaState = HalloweenAnimState.BoxLottery01;
                    return;
                }
                break;
            
            //抖动
            case HalloweenAnimState.BoxLottery01:
                if (isAction_Hallo == true)
                {
                    PlayAnim("lottery_idle");
                    isAction_Hallo = false;
                }
                if (accumTime >= boxLottery01_Hallo)
                {
                    accumTime = 0f;
                    m_curGachaState = HalloweenAnimState.BoxLottery02;
                    isAction_Hallo = true;
                    return;
                }
                break;
            
            //开
            case HalloweenAnimState.BoxLottery02:
                if (isAction_Hallo == true)
                {
                    PlayAnim("lottery");
                    isAction_Hallo = false;
                }
                if (accumTime >= boxLottery02_Hallo)
                {
                    accumTime = 0f;
                    m_curGachaState = HalloweenAnimState.BoxLottery03;
                    isAction_Hallo = true;

                    if(onHalloSatying != null)
                    {
                        onHalloSatying();
                    }
                    return;
                }
                break;
            
            //开（过程，没有动画）
            case HalloweenAnimState.BoxLottery03:
                if (isAction_Hallo == true)
                {
                    isAction_Hallo = false;
                }
                // This state reuses boxLottery02_Hallo as its wait.
                if (accumTime >= boxLottery02_Hallo)
                {
                    accumTime = 0f;
                    isAction_Hallo = true;
                    m_curGachaState = HalloweenAnimState.Staying;
                    return;
                }
                break;
            
            //停住
            case HalloweenAnimState.Staying:
                // Staying zeroes accumTime and returns before the increment, so it waits
                // indefinitely for SetCurHalloweenStayEnd.
                isZoomIn = false;
                if (isAction_Hallo == true)
                {
                    PlayAnim("lottery_idle");
                    isAction_Hallo = false;
                }
                accumTime = 0f;
                return;

            //回归原位
            case HalloweenAnimState.StayEnd:
                // The camera is held at zoomStart on every frame of this state.
                camera.position = zoomStart;
                if (isAction_Hallo == true)
                {
                    PlayAnim("lottery_to_idle");
                    isAction_Hallo = false;
                }
                if (accumTime >= boxStayEnd_Hallo)
                {
                    accumTime = 0f;
                    isAction_Hallo = true;
                    m_curGachaState = HalloweenAnimState.None;
                    m_officer_obj.SetActive(true);

                    m_box_obj.SetActive(false);
                    
                    if(onHalloSatyEnd != null)
                    {
                        isAction_Hallo = true;
                        print("HalloweenAnimState.StayEnd===　");
                        onHalloSatyEnd();
                    }
                }

                break;

            default:
                // In None, the idle animation plays once while the flag is set; after that,
                // accumTime is held at zero each frame by the early return.
                if (isAction_Hallo == true)
                {
                    isAction_Hallo = false;
                    PlayAnim("idle");
                }
                else
                {
                    accumTime = 0;
                    return;
                }
                break;
        }

        // Shared increment for states that fall through to here. States that switch return first,
        // so the next state starts counting from zero.
        accumTime += Time.deltaTime;
    }

    /// <summary>
    /// 万圣节种子盒子动画备注（从战头上的 节点上获取需要操作的节点物体，动画也应该在战车上调用执行）
    /// </summary>
    /// <param name="officer_obj"></param>
    /// <param name="box_obj"></param>
    public void SetHalloWeenGameObj(GameObject officer_obj, GameObject box_obj)
    {
        m_officer_obj = officer_obj;
        m_box_obj = box_obj;
        // The box starts hidden; BeginHalloweenGacha hides it again and StayEnd hides it at the
        // end.
        box_obj.SetActive(false);
    }

    /// <summary>
    /// 设置不同的颜色盒子球球
    /// </summary>
    /// <param name="index_color"></param>
    public void ChangeHalloBoxColor(int index_color)
    {
    }

    /// <summary>
    /// 播放动画
    /// </summary>
    /// <param name="name"></param>
    public void PlayAnim(string name)
    {
        
    }
}
