/*
 * Steers a ship through a state machine. GoTarget rotates it in place toward a point, then moves
 * it with acceleration and deceleration. On arrival the stop state faces the target and plays the
 * attack animation once. InitRetreat runs a separate timed curved path that writes world position
 * directly. Each Update runs rotation, movement, state transitions and retreat in that order,
 * unless a debug flag replaces them all with a constant spin. localMove chooses between
 * parent-local and world coordinates.
 */
using UnityEngine;

public class FVMotherShipMoveComponent : MonoBehaviour {
    /// <summary>
    /// The transform is looked up once on first access and reused after that.
    /// </summary>
    public UnityEngine.Transform cachedTrans {
        get {
            if ( null == _cachedTrans ) {
                _cachedTrans = transform;
            }
            return _cachedTrans;
        }
    }
    
    /// <summary>
    /// Retreat is not counted here, because it uses its own start_retreat flag.
    /// </summary>
    public bool IsMoving
    {
        get { return m_isMove || m_isRotate; }
    }

    void UpdateBoatFace(float xspeed,float zspeed)
    {

        // Facing comes from the velocity ratio: x 1 and z 1 give 45°, then 270 - 45 = 225° of yaw.
        float anglez = Mathf.Atan(zspeed/xspeed)*Mathf.Rad2Deg;

        anglez=270-anglez;
        Vector3 eulerAngle = new Vector3(0, anglez, 0);
        Quaternion rotation = Quaternion.Euler(eulerAngle);

        cachedTrans.rotation = rotation;
        
    }

	// Use this for initialization
	void Awake() {
        // These tuning values override any inspector values. The acceleration is added per frame
        // and is not scaled by deltaTime.
        rotateSpeed = 65f;
        moveSpeedMax = 0.7f;
        moveSpeedMin = 0.3f;
        moveAcc = 0.04f;

        m_reachDestroy = false;
        hasShoot = false;
        m_mat = GetComponent<P_MapMonsterChangeMat>();

        m_anim = GetComponentInChildren<MapBattleBoatUVAnim>();
        // The transform is registered for change tracking; OnDestroy calls DecreaseRef once.
        transDelegate = TransformCtrl.Register(cachedTrans);

        myTransform = transform;

        rotate = new Vector3(0, 1, 0);
	}

    void OnDestroy() {
        transDelegate.DecreaseRef();
    }

    /// <summary>
    /// Re-reads the components, clears the shot flag and stops in state 1. StopAll uses state 0
    /// instead.
    /// </summary>
    public void Init()
    {
        m_reachDestroy = false;
        hasShoot = false;
        m_mat = GetComponent<P_MapMonsterChangeMat>();

        m_anim = GetComponentInChildren<MapBattleBoatUVAnim>();
        transDelegate = TransformCtrl.Register(cachedTrans);

        myTransform = transform;

       

        rotate = new Vector3(0, 1, 0);
        StopMove();
    }

    public void GoTarget(Transform target,Vector3 targetpos,bool reachDestroy = false)
    {
        m_target = target;
        m_targetPos = targetpos;
        m_reachDestroy=reachDestroy;

        // Every trip starts with rotation; movement begins only when UpdateRotateState sees the
        // rotation finished.
        m_state = FVMotherShipMoveState.FVMS_MOVE_STATE_ROTATE_TO_POINT;
        if (m_anim != null)
            m_anim.PlayMove();

        StartRotateToTarget(m_targetPos);
    }

    public void SetPos(Vector3 pos) {
        if (localMove) {
            cachedTrans.localPosition = pos;
        }
        else {
            cachedTrans.position = pos;
        }
    }

    public void StopMove()
    {
        m_isRotate = false;
        m_isMove = false;
        SetMoveState(1);
    }

    public void StopAll()
    {
        m_isRotate = false;
        m_isMove = false;
        SetMoveState(0);
    }

    void Update() {
        // 调试你的旋转速度
        if (DebugUI.boatRotate) {
            myTransform.Rotate(rotate);
        }
        else {
            UpdateRotate();
            UpdateMove();
            UpdateRotateState();

            UpdateRetreat();
        }
    }

    void StartRotateToTarget(Vector3 targetpos)
    {
        m_angle = 0f;
        if (localMove) {
            // In local mode the forward vector is converted into the parent's space, so the angle
            // is measured in the same frame as localPosition.
            Vector3 forward = cachedTrans.parent.worldToLocalMatrix.MultiplyVector(cachedTrans.forward);
            angleBetween =
                GameUtils.CalcRotateAngleBetween(forward,
					 					   targetpos - cachedTrans.localPosition);
        }
        else {
            angleBetween =
                GameUtils.CalcRotateAngleBetween(cachedTrans.forward,
					 					   targetpos - cachedTrans.position);
        }

        // This direction is computed from world position and is used only by world-mode
        // translation.
        m_targetDir = (targetpos - cachedTrans.position).normalized;
        // The sign of the signed angle picks the turning direction for UpdateRotate.
        isCW = angleBetween > 0 ? true : false;
        m_isRotate = true;


        // With rotation disabled, the ship turns by the whole angle at once and starts moving in
        // the same call.
        if(!enableRotate)
        {
            m_isRotate = false;
            if (localMove) {
                cachedTrans.Rotate(new Vector3(0, angleBetween, 0), Space.Self);
            }
            else {
                cachedTrans.Rotate(new Vector3(0, angleBetween, 0), Space.World);
            }
            SetMoveState(FVMotherShipMoveState.FVMS_MOVE_STATE_MOVE);
            StartMoveToTarget(m_targetPos);
        }
    }

    void UpdateTestRotate() {
        UnityEngine.Vector3 angle = new UnityEngine.Vector3(0, 1, 0);
        cachedTrans.Rotate(angle);
        GetComponent<P_MapMonsterChangeMat>().SetMatAndLocalRotByAngle(cachedTrans.rotation.eulerAngles.y);

    }

    void StartRotateToDir(Transform dir)
    {
        m_angle = 0f;
        angleBetween =
            GameUtils.CalcRotateAngleBetween(cachedTrans.forward,
                                             dir.forward);

        isCW = angleBetween > 0 ? true : false;
        m_isRotate = true;
    }

    void StartMoveToTarget(Vector3 targetpos)
    {
        // Progress and speed are reset, so each leg starts from rest.
        m_move = 0f;
        moveSpeed = 0f;

        if (localMove) {
            disBetween =
                (targetpos - cachedTrans.localPosition).magnitude;
            move_vector =
                (targetpos - cachedTrans.localPosition).normalized;

            startPos = cachedTrans.localPosition;
            endPos = targetpos;
        }
        else {
            disBetween =
                (targetpos - cachedTrans.position).magnitude;
            move_vector =
                (targetpos - cachedTrans.position).normalized;

            startPos = cachedTrans.position;
            endPos = targetpos;
        }

        m_isMove = true;
    }

    void UpdateRotate()
    {
        if (!m_isRotate) return;

        float dis = rotateSpeed * Time.deltaTime;

        if (!isCW)
            dis = -dis;

        m_angle += dis;

        // An overshoot is clipped. With angleBetween 30, m_angle 28 and a step of 3, the step
        // becomes 2, so the turn ends at exactly 30.
        if (Mathf.Abs(m_angle) > Mathf.Abs(angleBetween))
        {
            m_angle -= dis;
            dis = angleBetween - m_angle;
            m_angle = angleBetween;
            m_isRotate = false;
        }

        if (localMove) {
            cachedTrans.Rotate(new Vector3(0, dis, 0), Space.Self);
        }
        else {
            cachedTrans.Rotate(new Vector3(0, dis, 0), Space.World);
        }
    }

    void UpdateMove()
    {
        if (!m_isMove) return;

            // Speed grows by moveAcc per frame up to the maximum over the first 80% of the
            // distance, then falls toward the minimum floor. For disBetween 10, braking starts at
            // 8.
            if (m_move<0.8f*disBetween)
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




        

        float dis = moveSpeed * Time.deltaTime;
        m_move += dis;

        // Like the rotation, the last step is clipped so the travelled distance equals disBetween.
        if (m_move > disBetween)
        {
            m_move -= dis;
            dis = disBetween - m_move;
            m_move = disBetween;
            m_isMove = false;
        }

        // Local mode places the ship by the fraction travelled. World mode adds each step along
        // m_targetDir.
        if (localMove) {
            cachedTrans.localPosition =
                GameUtils.Lerp(startPos, endPos, m_move / disBetween);
        }
        else {
            cachedTrans.Translate(m_targetDir * dis, Space.World);
        }
    }

    /// <summary>
    /// Refreshes the ship material from its yaw only when the transform changed or the material is
    /// not initialised, then clears the change flag.
    /// </summary>
    public void UpdateShipMat() {
        if ( null != m_mat ) {
            if ( transDelegate.hasChanged || !m_mat.m_isInit ) {

                m_mat.SetMatAndLocalRotByAngle(cachedTrans.rotation.eulerAngles.y, true);
                transDelegate.hasChanged = false;
            }
        }
    }
    private void SetMoveState(int state) {
        m_state = state;
    }

    private void UpdateRotateState() {
        if (m_state == FVMotherShipMoveState.FVMS_MOVE_STATE_STOP)
        {
            // The stop state hides the move particle every frame. hasShoot limits the facing and
            // the attack animation to one play per trip.
            m_handle.m_idle.SetMove(false);
            if (playAtt && !hasShoot)
            {
                hasShoot = true;
                m_handle.m_shoot.SetFaceToTarget();
                if (m_anim != null) {
                    if (m_isNeedPause) {
                        m_anim.PlayStop(true);
                    }
                    else {
                        m_anim.PlayAttack();
                    }
                }
            }
        }else if (m_state == FVMotherShipMoveState.FVMS_MOVE_STATE_ROTATE_TO_POINT)
        {
            if (!m_isRotate)
            {
                // The move animation restarts only if the previous one has finished.
                if (m_anim != null && m_anim.m_isPlayEnd) {
                    m_anim.PlayMove();
                }
                    
                SetMoveState(FVMotherShipMoveState.FVMS_MOVE_STATE_MOVE);
                StartMoveToTarget(m_targetPos);
            }
        }
        else if (m_state == FVMotherShipMoveState.FVMS_MOVE_STATE_MOVE)
        {
            m_handle.m_idle.SetMove(true);
            // With playAtt off, the ship stays in the move state after arriving, so the attack
            // branch never runs and the move particle stays on.
            if (!m_isMove && playAtt)
            {
                SetMoveState(FVMotherShipMoveState.FVMS_MOVE_STATE_STOP);
            }
        }
        else if(m_state == FVMotherShipMoveState.FVMS_MOVE_STATE_ROTATE_TO_DIR)
        {
            // StartRotateToDir does not set this state; a caller must set it for the ship to reach
            // stop.
            if (!m_isRotate)
            {
                SetMoveState(FVMotherShipMoveState.FVMS_MOVE_STATE_STOP);
            }
        }
    }

    /// <summary>
    /// x moves linearly over time_count. z takes two phases split by circleratio 0.5. time_now lets
    /// the path start part-way through.
    /// </summary>
    public void InitRetreat(float time_now, float time_count, Vector3 retreatPos)
    {
        circleratio = 0.5f;
        time = time_count;
        m_t = time_now;
        startPos = cachedTrans.position;
        endPos = retreatPos;
        xDis = endPos.x - startPos.x;
        zDis = endPos.z - startPos.z;
        xSpeed = xDis / time;
        start_retreat = true;
        CalcZSpeedAndAcc();
        SetMoveState(FVMotherShipMoveState.FVMS_MOVE_STATE_RETREAT);
    }

    void CalcZSpeedAndAcc()
    {
        // Example: time 4, xDis 8, zDis 4 give xSpeed 2, p1_startSpeed -2 and p1_acc 2. z then
        // dips to -1 at t 1 and returns to 0 at t 2, because v0*T + a*T²/2 = 0.
        p1_startSpeed = -xSpeed * zDis / (xDis * (1 - circleratio));
        p1_acc = -2 * p1_startSpeed / (time * circleratio);
    }

    void UpdateRetreat()
    {
        if (!start_retreat)
            return;

        if (m_t > time)
            start_retreat = false;
            
        // Despite the names, the first phase lasts time * circleratio and the second lasts the
        // remainder.
        float p2_time = time * circleratio; 
        float p1_time = time - p2_time;
        Vector3 position1 = new Vector3(xSpeed * m_t, 0, 0);
        Vector3 position2 = Vector3.zero;



        if (m_t > p2_time)
        {
            float p2t = m_t - p2_time;
            // The second phase covers zDis linearly: in the example, z rises from 0 at t 2 to 4 at
            // t 4.
            position2 = new Vector3(0, 0, zDis * p2t / p1_time);
        }
        else
        {
            float p1z_speed = p1_startSpeed * m_t + p1_acc * m_t * m_t / 2;
            float p1z_speed_forface = p1_startSpeed + m_t * p1_acc;
            position2 = new Vector3(0, 0, p1z_speed);
            // Facing follows the velocity only during the first phase; the second phase keeps the
            // last facing.
            UpdateBoatFace(xSpeed, p1z_speed_forface);
        }

        // Position is rebuilt from startPos every frame in world space, whatever localMove says.
        cachedTrans.position = startPos + position1 + position2;
        m_t += Time.deltaTime;
      
    }

    public UnityEngine.Transform m_target = null;
    public UnityEngine.Vector3 m_targetPos;
    public UnityEngine.Vector3 m_targetDir;
    public int m_state;
    public bool localMove = false;

    /// <summary>
    /// When false, the ship never leaves the move state after arriving.
    /// </summary>
    public bool playAtt = true;
    public bool enableRotate=true;
    public float rotateSpeed;

    public FVMotherShipHandle m_handle;
	
	private float angleBetween;
	private float m_angle;
	
    public float moveSpeedMax;
	public float moveSpeedMin;

    private float moveSpeed;
    public float moveAcc;
	private float disBetween;
	private float m_move;
	private bool isCW;
	private bool m_isRotate;
	
	private bool m_isMove;
	
	public BattleObjCreator shipCreator;

    private float time;
    private float xSpeed;
    private float xDis;
    private float zDis;
    private float m_t;
    private Vector3 startPos;
    private Vector3 endPos;
    private Vector3 move_vector;
    private bool m_reachDestroy;
    public Transform end_point;
    public bool hasShoot;

    public bool m_isNeedPause = false;

    private P_MapMonsterChangeMat m_mat;
    private MapBattleBoatUVAnim m_anim;

    private float circleratio;
    private bool start_retreat = false;
    private float p1_startSpeed;
    private float p1_acc;
    private Transform _cachedTrans;
    private TransformDelegate transDelegate;

    Transform myTransform;
    Vector3 rotate;

};
