/*
 * Drives one boat's movement on the battle map as a per-frame state machine held in m_state.
 * GoTarget turns the boat toward a point (state 2), moves it there (state 3), then turns it to
 * match m_target's facing (state 4) before it settles and plays its attack (state 1); InitRetreat
 * starts a timed curved path instead (state 5). Each Update runs the turn step, the move step, the
 * state transitions and the retreat step in that order, so a transition sees the m_isRotate and
 * m_isMove flags cleared in the same frame. Turning and moving advance by per-frame amounts and
 * clamp the last step so the boat lands exactly on the target angle or point. After turns and
 * moves, UpdateShipMat passes the yaw to the material component when the registered transform
 * delegate reports a change.
 */
using UnityEngine;

public class FVMoveComponent : MonoBehaviour
{
    public FVShipGroupHandle m_handle;
    public bool playAtt = true;
    public bool enableRotate = true;
    public Transform m_target;                  // 船应该朝向的目标

    public Vector3 m_targetPos;                 // 船移动位置目标
    public Vector3 m_targetDir;                 // 船从出生点到移动位置的方向
    /// <summary>
    /// Values set in this class: 0 after StopAll, 1 stationary or attacking, 2 turning toward the
    /// move target, 3 moving, 4 the final turn to match m_target's facing, 5 retreating.
    /// </summary>
    public int m_state;                         // 运动状态
    public bool localMove;
    public float rotateSpeed;                   // 船的转弯速度
    /// <summary>
    /// Signed: a positive value means a clockwise turn, which is what sets isCW.
    /// </summary>
    private float angleBetween;                 // 船朝向和目标位置之间的角度差
    private float m_angle;                      // 计算器当前转动角度
    public float moveSpeedMax;                  // 船的最大线性运动速度
    public float moveSpeedMin;                  // 船的最小线性运动速度
    private float moveSpeed;                    // 当前线性运动速度
    public float moveAcc;                       // 船的线性加速度
    private float disBetween;                   // 船当前位置和目标位置之间的距离
    private float m_move;                       // 计算器，记录已经移动的位置
    private bool isCW;                          // 船是否顺时针转向
    private bool m_isRotate;                    // 是否在转动中
    private bool m_isMove;                      // 是否在线性运动中
    public BattleObjCreator shipCreator;
    private float time;                             // 撤退时间长度
    private float xSpeed;                           // x方向速度
    private float xDis;                             // x方向距离

    private float zDis;                             // z方向距离
    private float m_t;                               // 当前计时

    private Vector3 startPos;                       //撤退开始位置
    private Vector3 endPos;                         //撤退结束位置

    private Vector3 move_vector;
    private bool m_reachDestroy;                    // 到达目标回收
    public Transform end_point;
    public bool hasShoot;

    // 原地攻击程序
    public bool m_isNeedPause = false;
    private P_MapMonsterChangeMat m_mat;
    private MapBattleBoatUVAnim m_anim;

    private float circleratio;                      //曲线运动百分比
    private bool start_retreat;
    private float p1_startSpeed;                    //曲线撤退第一段初始速度
    private float p1_acc;                           //曲线撤退第一段加速度
    private Transform _cachedTrans;
    /// <summary>
    /// Looks up transform on first read only; later reads return the stored reference.
    /// </summary>
    public Transform cachedTrans
    {
        get
        {
            if (_cachedTrans == null)
            {
                _cachedTrans = this.transform;
            }
            return _cachedTrans;
        }
    }

    /// <summary>
    /// Reports only turning and straight moves; a retreat in progress does not count.
    /// </summary>
    public bool IsMoving
    {
        get
        {
            return m_isMove || m_isRotate;
        }
    }

    //! UA: 根据前进的斜率调整船的角度
    private void UpdateBoatFace(float xspeed, float zspeed)
    {
        // Converts the path slope to a yaw: with xspeed 1 and zspeed 1, Atan gives 45 degrees and
        // the yaw becomes 270 - 45 = 225. Only the ratio of the two speeds enters the result.
        float boatNormalAngle = Mathf.Atan(zspeed / xspeed) * Mathf.Rad2Deg;

        boatNormalAngle = 270.0f - boatNormalAngle;

        Vector3 boatEulerAngle = new Vector3(0, boatNormalAngle, 0);
        Quaternion qBoat = Quaternion.Euler(boatEulerAngle);
        cachedTrans.rotation = qBoat;

    }

    // Use this for initialization
    void Awake()
    {
        // Default tuning: 65 degrees per second of turning, speed kept between 0.3 and 0.7 units
        // per second, with 0.04 added or removed each frame.
        rotateSpeed = 65.0f;
        moveSpeedMax = 0.7f;
        moveSpeedMin = 0.3f;
        moveAcc = 0.04f;
        m_reachDestroy = false;
        hasShoot = false;
        m_mat = this.GetComponent<P_MapMonsterChangeMat>();
        m_anim = this.GetComponentInChildren<MapBattleBoatUVAnim>();
        // Init releases the earlier registration before it registers again, so the single
        // DecreaseRef in OnDestroy pairs with the latest Register.
        transDelegate = TransformCtrl.Register(cachedTrans);
        myTransform = this.transform;
        // Used only by the debug spin in Update, which adds one degree of yaw per frame.
        rotate = new Vector3(0, 1, 0);
    }

    void OnDestroy()
    {
        transDelegate.DecreaseRef();
    }

    /// <summary>
    /// Resets a reused boat: clears the reach-destroy and shot flags, looks up the material and
    /// animation components again, re-registers the transform and unlinks m_handle. StopMove leaves
    /// it in state 1 with hasShoot false, so if playAtt is set the next Update plays the attack or
    /// pause animation once.
    /// </summary>
    public void Init()
    {
        m_reachDestroy = false;
        hasShoot = false;
        m_mat = this.GetComponent<P_MapMonsterChangeMat>();
        m_anim = this.GetComponentInChildren<MapBattleBoatUVAnim>();
        if (transDelegate != null)
        {
            transDelegate.DecreaseRef();
        }
        transDelegate = TransformCtrl.Register(cachedTrans);
        myTransform = this.transform;
        m_handle = null;
        rotate = new Vector3(0, 1, 0);
        StopMove();
    }

    /// <summary>
    /// Starts a move: stores the facing target and destination, enters state 2 and begins the turn.
    /// With reachDestroy true the GameObject is destroyed on arrival instead of settling, but
    /// arrival is only handled when playAtt is set.
    /// </summary>
    public void GoTarget(Transform target, Vector3 targetpos, bool reachDestroy = false)
    {
        m_target = target;
        m_targetPos = targetpos;
        m_reachDestroy = reachDestroy;
        m_state = 2;
        if (m_anim != null)
        {
            m_anim.PlayMove();
        }
        StartRotateToTarget(m_targetPos);
    }

    public void SetPos(Vector3 pos)
    {
        // With localMove set, positions throughout this class are in the parent's space; otherwise
        // they are in world space.
        if (localMove)
        {
            cachedTrans.localPosition = pos;
        }
        else
        {
            cachedTrans.position = pos;
        }
    }

    // 停止移动，但保留弹道，不变成静止
    public void StopMove()
    {
        // State 1 keeps the stationary branch running, which refreshes the material and may play
        // the attack once.
        m_isRotate = false;
        m_isMove = false;
        SetMoveState(1);
    }

    // 停止所有动作，变成静止状态
    public void StopAll()
    {
        // State 0 matches no animation branch, so UpdateRotateState only refreshes the material.
        m_isRotate = false;
        m_isMove = false;
        SetMoveState(0);
    }

    // Update is called once per frame
    void Update()
    {
        // The DebugUI.boatRotate switch replaces all movement with a constant spin and freezes the
        // state machine and any retreat.
        if (DebugUI.boatRotate)
        {
            myTransform.Rotate(rotate);
        }
        else
        {
            // The order matters: the turn and move steps clear m_isRotate and m_isMove, and
            // UpdateRotateState reads those flags in the same frame to advance the state.
            UpdateRotate();
            UpdateMove();
            UpdateRotateState();
            UpdateRetreat();
        }
    }

    private void StartRotateToTarget(Vector3 targetpos)
    {
        m_angle = 0;

        if (localMove)
        {
            // Brings the forward vector into parent space so it can be compared with the local
            // offset to the target.
            Vector3 forwardLocal = cachedTrans.parent.worldToLocalMatrix.MultiplyVector(cachedTrans.forward);
            angleBetween = GameUtils.CalcRotateAngleBetween(forwardLocal, targetpos - cachedTrans.localPosition);

        }
        else
        {
            angleBetween = GameUtils.CalcRotateAngleBetween(cachedTrans.forward, targetpos - cachedTrans.position);

        }

        // UpdateMove translates along this direction when localMove is off.
        m_targetDir = (targetpos - cachedTrans.position).normalized;


        isCW = angleBetween > 0 ? true : false;

        m_isRotate = true;

        // With turning disabled the boat snaps through the whole angle in one Rotate, skips the
        // wait in state 2, enters state 3 and starts the move at once.
        if (!enableRotate)
        {
            m_isRotate = false;
            if (localMove)
            {
                cachedTrans.Rotate(new Vector3(0, angleBetween, 0), Space.Self);
            }
            else
            {
                cachedTrans.Rotate(new Vector3(0, angleBetween, 0), Space.World);
            }
            //! UA 船转弯完成后执行的操作
            SetMoveState(3);
            StartMoveToTarget(m_targetPos);
        }
    }

    // 测试代码
    void UpdateTestRotate()
    {
        cachedTrans.Rotate(new Vector3(0, 1, 0));
        this.GetComponent<P_MapMonsterChangeMat>().SetMatAndLocalRotByAngle(cachedTrans.rotation.eulerAngles.y, false);
    }

    /// <summary>
    /// Sets up a turn that matches dir's forward vector rather than one that points at a position;
    /// UpdateRotate plays it out.
    /// </summary>
    private void StartRotateToDir(Transform dir)
    {
        m_angle = 0;
        angleBetween = GameUtils.CalcRotateAngleBetween(cachedTrans.forward, dir.forward);

        isCW = angleBetween > 0 ? true : false;

        m_isRotate = true;
    }

    /// <summary>
    /// Records start, end, distance and unit direction and resets travelled distance and speed to
    /// zero, so every move ramps up from rest.
    /// </summary>
    private void StartMoveToTarget(Vector3 targetpos)
    {
        m_move = 0;
        moveSpeed = 0;
        if (localMove)
        {
            disBetween = ((targetpos) - cachedTrans.localPosition).magnitude;
            move_vector = (targetpos - cachedTrans.localPosition).normalized;

            startPos = cachedTrans.localPosition;
            endPos = targetpos;

        }
        else
        {
            disBetween = (targetpos - cachedTrans.position).magnitude;
            move_vector = (targetpos - cachedTrans.position).normalized;

            startPos = cachedTrans.position;
            endPos = targetpos;
        }


        m_isMove = true;
    }

    private void UpdateRotate()
    {
        if (!m_isRotate)
        {
            return;
        }

        // Example: rotateSpeed 65 at 0.1 s per frame gives 6.5 degrees a step; for angleBetween 30
        // the fifth step would reach 32.5, so it is cut to 4 and the turn ends at exactly 30.
        float deltaR = rotateSpeed * Time.deltaTime;
        if (!isCW)
        {
            deltaR = -deltaR;
        }

        m_angle += deltaR;

        // Compares magnitudes so the check works in both turn directions; an angleBetween of 0
        // ends the turn on its first frame with a zero step.
        if (Mathf.Abs(m_angle) > Mathf.Abs(angleBetween))
        {
            m_angle -= deltaR;
            deltaR = angleBetween - m_angle;
            m_angle = angleBetween;

            m_isRotate = false;
        }
        if (localMove)
        {
            cachedTrans.Rotate(new Vector3(0, deltaR, 0), Space.Self);
        }
        else
        {
            cachedTrans.Rotate(new Vector3(0, deltaR, 0), Space.World);
        }
    }

    private void UpdateMove()
    {
        if (!m_isMove)
        {
            return;
        }

        // Speed climbs by moveAcc each frame for the first 80% of the distance, capped at
        // moveSpeedMax, then falls each frame toward moveSpeedMin; with the defaults it takes 18
        // frames from rest to reach 0.7.
        if (m_move < 0.8f * disBetween)
        {
            moveSpeed += moveAcc;
            if (moveSpeed > moveSpeedMax)
            {
                moveSpeed = moveSpeedMax;
            }
        }
        else
        {
            moveSpeed -= moveAcc;
            if (moveSpeed < moveSpeedMin)
            {
                moveSpeed = moveSpeedMin;
            }
        }

        float deltaX = moveSpeed * Time.deltaTime;

        m_move += deltaX;
        // The last step is shortened to the remaining distance, so m_move ends equal to disBetween
        // and the move flag clears.
        if (m_move > disBetween)
        {
            m_move -= deltaX;
            deltaX = disBetween - m_move;
            m_move = disBetween;
            m_isMove = false;
        }
        if (localMove)
        {
            // Divides by disBetween. A target at the current position takes the end point.
            cachedTrans.localPosition = GameUtils.Lerp(startPos, endPos, disBetween > 0 ? m_move / disBetween : 1f);
        }
        else
        {
            // World mode moves by the per-frame step, while local mode sets the position from the
            // fraction travelled.
            cachedTrans.Translate(m_targetDir * deltaX, Space.World);
        }
    }

    public void UpdateShipMat()
    {
        if (m_mat != null)
        {
            // Reapplies the material only when the delegate flags a transform change or the
            // material has not initialised, then clears the flag so unchanged frames skip the
            // work.
            if (transDelegate.hasChanged || !m_mat.m_isInit)
            {
                m_mat.SetMatAndLocalRotByAngle(cachedTrans.rotation.eulerAngles.y, true);
                transDelegate.hasChanged = false;
            }
        }
    }

    private void SetMoveState(int state)
    {
        m_state = state;
    }

#region //2-24定点移动重写
    Transform myTransform;
    Vector3 rotate;
    //获取变换状态相关代理
    TransformDelegate transDelegate = null;
#endregion

    private void UpdateRotateState()
    {
        if (m_state == 1)   // 静止
        {
            UpdateShipMat();

            // hasShoot is reset only in Awake and Init, so a later GoTarget that settles again
            // does not replay the animation.
            if (playAtt && !hasShoot)
            {
                hasShoot = true;

                if (m_anim != null)
                {
                    if (m_isNeedPause)
                    {
                        m_anim.PlayStop(true);
                    }
                    else
                    {
                        //由于在开始处先scale有个闪，所以在此处播动画
                        m_anim.PlayAttack();
                    }
                }
            }
        }
        else
        {
            if (m_state == 2)  // 正在转向
            {
                // The turn has finished: resume the move animation if the previous clip has ended,
                // then start the straight move to m_targetPos.
                if (!m_isRotate)
                {
                    if (m_anim != null && m_anim.m_isPlayEnd)
                    {
                        m_anim.PlayMove();
                    }
                    SetMoveState(3);
                    StartMoveToTarget(m_targetPos);
                }
            }
            else if (m_state == 3)  // 正在前进
            {
                // Arrival is handled only when playAtt is set; without it the boat stays in state
                // 3 after it stops.
                if (!m_isMove && playAtt)
                {
                    if (m_reachDestroy)
                    {
                        Destroy(this.gameObject);
                        // Returning skips the material refresh for an object that is being
                        // destroyed.
                        return;
                    }
                    // Boats with a non-gunboat animation wait in state 4 for the final turn;
                    // gunboats and boats without an animation go straight to state 1 while that
                    // turn still runs in UpdateRotate.
                    if (m_anim != null && m_anim.m_boatType != UVAnimBoatType.gunboat)
                    {
                        SetMoveState(4);
                    }
                    else
                    {
                        SetMoveState(1);
                    }
                    if (m_anim != null && m_anim.m_isPlayEnd)
                    {
                        m_anim.PlayStop(false);
                    }
                    // Turns to match m_target's forward vector, not to face m_target's position.
                    StartRotateToDir(m_target);
                }
            }
            else if (m_state == 4)  // 算法别扭的多转了一下，现在只有大船才用到
            {
                if (!m_isRotate)
                {
                    SetMoveState(1);
                }
            }

            // 刷新船的直朝向
            UpdateShipMat();
        }
    }

    /*撤退开始*/

    public void InitRetreat(float time_now, float time_count, Vector3 retreatPos)
    {
        // circleratio 0.5 gives each half of time_count to one part of the curve; time_now becomes
        // the starting clock, so the path can begin partway along.
        circleratio = 0.5f;
        time = time_count;
        m_t = time_now;
        startPos = cachedTrans.position;
        endPos = retreatPos;
        xDis = endPos.x - startPos.x;
        zDis = endPos.z - startPos.z;
        // x advances linearly over the whole duration at xDis / time per second.
        xSpeed = xDis / time;

        start_retreat = true;

        CalcZSpeedAndAcc();
        // State 5 matches no transition branch, so UpdateRotateState only refreshes the material
        // during the retreat.
        SetMoveState(5);
    }

    private void CalcZSpeedAndAcc()
    {

        // Chosen so the z offset returns to 0 at the end of part one, when p1_acc = -2·v0/T1. Part
        // two then covers all of zDis linearly.
        p1_startSpeed = -zDis / (time * (1 - circleratio));
        // Example: time 2 and zDis 4 give p1_startSpeed -4 and p1_acc 8; at t = 1 the offset is -4
        // + 4 = 0 and the z speed is +4, equal to part two's 4 / 1, so the speed does not jump
        // between parts.
        p1_acc = -2 * p1_startSpeed / (time * circleratio);
    }

    private void UpdateRetreat()
    {
        if (!start_retreat)
        {
            return;
        }
        // The frame on which the clock passes time still places the boat before the retreat ends.
        if (m_t > time)
        {
            start_retreat = false;
        }

        float firstPartR = time * circleratio;
        float secondPartR = time - firstPartR;

        Vector3 firstpartXvec = new Vector3(xSpeed * m_t, 0, 0);
        Vector3 firstpartZvec = Vector3.zero;

        // Part two: z grows linearly from 0 to zDis over the remaining time while x continues its
        // straight line.
        if (m_t > firstPartR)
        {
            float secondPartZ = m_t - firstPartR;
            firstpartZvec = new Vector3(0, 0, (zDis) * secondPartZ / secondPartR);
        }
        else
        {
            // Part one: z follows v0·t + a·t²/2, first moving against zDis and then back to 0, and
            // the yaw follows the current x and z speeds; after this part the yaw keeps its last
            // value.
            float t = m_t;
            float f_deltaV = p1_startSpeed * t + p1_acc * t * t / 2;
            float now_part1zspeed = p1_startSpeed + t * p1_acc;

            firstpartZvec = new Vector3(0, 0, (f_deltaV));
            UpdateBoatFace(xSpeed, now_part1zspeed);
        }

        // Positions are computed from startPos each frame, so they do not build on earlier frames;
        // the clock advances only after the boat is placed.
        cachedTrans.position = startPos + firstpartXvec + firstpartZvec;

        m_t += Time.deltaTime;
    }
}
