/*
 * Steers a map boat to a point and then has it fire, working through a series of numbered states.
 * GoTarget stores a destination point and a transform whose forward is the final heading. It then
 * sets state 2 and starts a turn. Each frame, Update runs UpdateRotate and UpdateMove, which clear
 * the m_isRotate and m_isMove flags when they finish. It then runs UpdateRotateState, which moves
 * from 2 (turn toward the point) to 3 (sail) to 4 (turn to the target's heading) to 1 (stopped and
 * firing) as each flag clears. The UV animation and the monster material follow the state and the
 * boat's yaw.
 */
using UnityEngine;

public class MoveComponentMap : MonoBehaviour
{
    public Transform m_target;
    public Vector3 m_targetPos;

    public int m_state;

    private float rotateSpeed;//:RotateSpeed:degree/s
    private float angleBetween;//the angle need to rotate
    private float m_angle;//rotted angle

    //for military
    private float moveSpeedMax;
    private float moveSpeedMin;
    /// <summary>
    /// moveSpeed is in units per second and is ramped by moveAcc between moveSpeedMin and
    /// moveSpeedMax. m_move is the distance covered so far out of disBetween.
    /// </summary>
    private float moveSpeed;
    private float moveAcc;
    private float disBetween;
    private float m_move;

    private bool isCW;//true for CW, false for CCW
    private bool m_isRotate;
    private bool m_isMove;

    //for retreat and direct reinforcement
    public BattleObjCreator shipCreator;

    //for retreat
    private float time;
    private float xSpeed;
    private float xDis;
    private float zDis;

    //for retreat and reinforcement and chijertype move
    private float m_t;  //move progress
    private Vector3 startPos;
    private Vector3 endPos;

    //for chijertype move
    private Vector3 move_vector;

    //for cansnipe reach and destroy
    private bool m_reachDestroy;

    public Transform end_point;

    public bool hasShoot;

    private MapBattleBoatUVAnim boatUVAnim;

    private P_MapMonsterChangeMat monsterChangeMat;

    private Transform _cachedTrans;

    /// <summary>
    /// Atan of the speed ratio lies between -90 and 90 degrees, so after the shift and negation the
    /// yaw lies between 0 and 180; a zspeed of 0 gives a yaw of 90.
    /// </summary>
    void UpdateBoatFace(float xspeed, float zspeed)
    {
        float angle = Mathf.Atan(zspeed / xspeed) * Mathf.Rad2Deg;
        angle = angle - 90;

        Vector3 euler = new Vector3(0.0f, -angle, 0.0f); //vanish the x angle and z angle
        Quaternion tmp = Quaternion.Euler(euler);
        transform.rotation = tmp;
    }
    void Awake()
    {
        rotateSpeed = 40.0f;
        moveSpeedMax = 0.2f;
        moveSpeedMin = 0.1f;
        moveAcc = 0.02f;

        m_reachDestroy = false;

        this.hasShoot = false;

        this.boatUVAnim = this.GetComponentInChildren<MapBattleBoatUVAnim>();
        this.monsterChangeMat = this.GetComponent<P_MapMonsterChangeMat>();
        // The delegate returned here supplies hasChanged for the material refresh in
        // UpdateRotateState, and its reference is given back by DecreaseRef in OnDestroy.
        transDelegate = TransformCtrl.Register(cachedTrans);
    }

    void OnDestroy()
    {
        transDelegate.DecreaseRef();
    }

    public Transform cachedTrans
    {
        get
        {
            if (_cachedTrans == null)
            {
                _cachedTrans = transform;
            }
            return _cachedTrans;
        }
    }

    /// <summary>
    /// targetpos is where the boat sails; target only supplies the forward direction for the final
    /// turn. With reachDestroy set, the boat destroys itself on arrival instead of making that
    /// turn.
    /// </summary>
    public void GoTarget(Transform target, Vector3 targetpos, bool reachDestroy = false)
    {
        m_target = target;
        m_targetPos = targetpos;
        if (m_target == null)
        {
            Debug.Log("error");
        }
        m_reachDestroy = reachDestroy;
        m_state = 2;

        boatUVAnim.SetPlayUVAnim(UVAnimConfig.gunboat_move, false, false, false);

        StartRotateToTarget(m_targetPos);
    }

    /// <summary>
    /// Cancels any turn or sail and goes straight to state 1, so the next UpdateRotateState begins
    /// the firing animations.
    /// </summary>
    public void StopMove()
    {
        m_isRotate = false;
        m_isMove = false;
        SetMoveState(1);
    }

    // Update is called once per frame
    void Update()
    {
        // The rotate and move steps run first, so the state machine sees a phase that finished on
        // this same frame.
        UpdateRotate();
        UpdateMove();
        UpdateRotateState();
    }

    void StartRotateToTarget(Vector3 targetpos)
    {
        m_angle = 0.0f;//initial

        //calc angle
        angleBetween = GameUtils.CalcRotateAngleBetween(transform.forward, targetpos - transform.position);
        //calc rotate direction
        isCW = angleBetween > 0 ? true : false;
        // m_angle counts the degrees turned so far toward angleBetween, and the sign of
        // angleBetween picks the direction. An angle of exactly 0 counts as counter-clockwise, and
        // the turn ends on the first UpdateRotate with a zero step.
        m_isRotate = true;
    }

    void UpdateTestRotate()
    {
        transform.Rotate(new Vector3(0.0f, 1, 0.0f));
        monsterChangeMat.SetMatAndLocalRotByAngle(transform.rotation.eulerAngles.y);
    }

    void StartRotateToDir(Transform dir)
    {
        m_angle = 0.0f;//initial

        //calc angle
        angleBetween = GameUtils.CalcRotateAngleBetween(transform.forward, dir.forward);
        //calc rotate direction
        isCW = angleBetween > 0 ? true : false;
        m_isRotate = true;
    }

    void StartMoveToTarget(Vector3 targetpos)
    {
        // The distance is fixed when the move starts. UpdateMove then travels along the current
        // forward, so the preceding turn must already face the point.
        m_move = 0.0f;
        moveSpeed = 0;
        //calc dis
        disBetween = (targetpos - transform.position).magnitude;
        m_isMove = true;
    }

    void UpdateRotate()
    {
        if (!m_isRotate)
        {
            return;
        }

        float deltaAngle = rotateSpeed * Time.deltaTime;
        if (!isCW)
        {
            deltaAngle = -deltaAngle;
        }

        m_angle += deltaAngle;
        // On overshoot, the last step is undone and replaced by the remaining signed angle, which
        // works for either sign. With angleBetween 30, m_angle 29 and a step of 2, the step
        // becomes 1 and the turn ends at exactly 30. With -30, -29 and -2, it becomes -1.
        if (Mathf.Abs(m_angle) > Mathf.Abs(angleBetween))
        {
            if (isCW)
            {
                m_angle -= deltaAngle;
                deltaAngle = angleBetween - m_angle;
                m_angle = angleBetween;
            }
            else
            {
                m_angle -= deltaAngle;
                deltaAngle = angleBetween - m_angle;
                m_angle = angleBetween;
            }
            m_isRotate = false;
        }

        transform.Rotate(new Vector3(0, deltaAngle, 0), Space.World);
    }
    void UpdateMove()
    {
        if (!m_isMove)
        {
            return;
        }
        // Speeds up over the first 80 percent of the distance and slows for the rest, clamped
        // between 0.1 and 0.2. moveAcc is added once per frame, so going from 0 to the 0.2 cap
        // takes ten frames.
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
        float deltaMove = moveSpeed * Time.deltaTime;

        m_move += deltaMove;
        // The final step is trimmed so the total travelled equals disBetween exactly.
        if (m_move > disBetween)
        {
            m_move -= deltaMove;
            deltaMove = disBetween - m_move;
            m_move = disBetween;
            m_isMove = false;
        }
        transform.Translate(transform.forward.normalized * deltaMove, Space.World);
    }

    void SetMoveState(int state)
    {
        m_state = state;
    }

    TransformDelegate transDelegate;
    void UpdateRotateState()
    {
        // In state 1 the material is re-aimed every frame. The first frame plays the first-fire
        // clip; after that, the fire loop starts whenever the current clip reports it has ended.
        if (m_state == 1)
        {
            //adjust mat angle, to make mat straightly to top
            monsterChangeMat.SetMatAndLocalRotByAngle(transform.rotation.eulerAngles.y);

            if (hasShoot == false)
            {
                hasShoot = true;
                boatUVAnim.SetPlayUVAnim(UVAnimConfig.gunboat_firstFire, false, false, false);
            }
            else if (boatUVAnim.m_isPlayEnd == true)
            {
                boatUVAnim.SetPlayUVAnim(UVAnimConfig.gunboat_fireLoop, false, false, false);
            }
            
        }
        else
        {
            if (m_state == 2)
            {
                //Behavior:Turn to position dir
                if (!m_isRotate)
                {
                    boatUVAnim.SetPlayUVAnim(UVAnimConfig.gunboat_move, false, false, false);
                    SetMoveState(3);
                    StartMoveToTarget(m_targetPos);
                }
            }
            else if (m_state == 3)
            {
                //Behavior:Go to  position
                if (!m_isMove)
                {
                    // Returning here skips the material refresh for an object that is being
                    // destroyed.
                    if (m_reachDestroy)
                    {
                        Destroy(gameObject);
                        return;
                    }

                    SetMoveState(4);
                    boatUVAnim.SetPlayUVAnim(UVAnimConfig.gunboat_stop, false, false, false);

                    StartRotateToDir(m_target);
                }
            }
            else if (m_state == 4)
            {
                //Behavior:Turn to outdir
                if (!m_isRotate)
                {
                    SetMoveState(1);
                }
            }

            // Outside state 1, the material is refreshed only when the transform changed or the
            // material is not yet initialised. The flag is then cleared, so the next refresh waits
            // for another change.
            if (monsterChangeMat != null)
            {
                //only update when the transform changed or the mat is not initialized yet
                if (transDelegate.hasChanged || !monsterChangeMat.m_isInit)
                {
                    monsterChangeMat.SetMatAndLocalRotByAngle(cachedTrans.rotation.eulerAngles.y, true);
                    transDelegate.hasChanged = false;
                }
            }
        }
    }
}
