/*
 * Moves a battle ship along scripted paths driven by elapsed time. InitRetreat, InitReinforcement
 * and InitMoveToP2 fix a start and end position and a duration, then raise one flag. Each frame,
 * Update adds Time.deltaTime to the progress m_t and places the ship on the matching closed-form
 * path. When a reinforcement or P2 move runs past its duration, it starts a turn toward
 * end_point's forward, and UpdateRotate sets state 1 when that turn ends. A retreat instead
 * removes the ship from the creator's attack list and destroys it. GoTarget offers a separate
 * turn-then-sail path at constant speed.
 */
using UnityEngine;

public class MoveComponent_out : MonoBehaviour
{
    public Transform m_target;

    public int m_state;

    public GameObject move_p_prefab;

    private float rotateSpeed;//:RotateSpeed:degree/s
    private float angleBetween;//the angle need to rotate
    private float m_angle;//rotted angle

    //for direct move
    private float moveSpeed;
    private float disBetween;
    private float m_move;

    private GameObject moveParticle;
    private float stopMoveParticleTime;

    private bool isCW;//true for CW, false for CCW
    private bool m_isRotate;
    private bool m_isMove;

    //for retreat and direct reinforcement
    public BattleObjCreator shipCreator;

    //for retreat
    private bool start_retreat;
    private float time;
    private float xSpeed;
    private float xDis;
    private float zDis;

    //for retreat and reinforcement and chijertype move
    private float m_t;  //move progress
    private Vector3 startPos;
    private Vector3 endPos;
    /// <summary>
    /// Fraction of the retreat duration spent on the curved first phase; the remainder is a
    /// straight run in z.
    /// </summary>
    private float circleratio;

    //for retreat, calc z position
    private float p1_startSpeed;
    private float p1_acc;

    //for direct reinforcement
    private bool start_reinforce;

    //for chijertype move
    private bool start_movetop2;
    private Vector3 move_vector;
    private float move_speed;

    private Transform end_point;

    /// <summary>
    /// The retreat always heads to the first retreat point of the ship's side. x moves at a
    /// constant xDis/time, and the z motion comes from CalcZSpeedAndAcc.
    /// </summary>
    public void InitRetreat(float time_now, float time_count,bool isAttacker)
    {
        circleratio = 0.5f;

        time = time_count;
        m_t = time_now;
        startPos = gameObject.transform.position;
        if (isAttacker == true)
        {
            endPos = shipCreator.AtkRetreatPos[0].position;//fixed index
        }
        else
        {
            endPos = shipCreator.DefRetreatPos[0].position;//fixed index
        }
        
        xDis = endPos.x - startPos.x;
        zDis = endPos.z - startPos.z;
        xSpeed = xDis / time;
        start_retreat = true;

        CalcZSpeedAndAcc();

        SetMoveState(5);
    }

    /// <summary>
    /// Picks the phase-1 z motion so that z returns to 0 exactly at time*circleratio and ends with
    /// the speed that phase 2 uses. With time 4, circleratio 0.5, xDis 8 and zDis 2: xSpeed is 2,
    /// the start speed is -1 and the acceleration is 1. At t=2, z is -2+2=0 and its speed is 1,
    /// which equals zDis/2 for phase 2.
    /// </summary>
    void CalcZSpeedAndAcc()
    {
        //cause starting inital time vspeed is zero, so p1_pos = p1_startspeed*t+p1_acc*t*t/2;
        p1_startSpeed = -xSpeed * zDis / (xDis * (1-circleratio));
        p1_acc = -2 * p1_startSpeed / (time * circleratio);
    }

    void UpdateRetreat()
    {
        if (!start_retreat)
            return;
        else
        {
            // The ship leaves the attack list at once, but the object lingers for one second, and
            // this frame's position update still runs.
            if (m_t > time)
            {
                start_retreat = false;
                shipCreator.AttackList.Remove(gameObject);

                Destroy(gameObject, 1.0f);
            }
            float pos1time = time * circleratio;
            float pos2time = time - pos1time;

            // The x offset grows linearly. The z offset follows the parabola in phase 1, then a
            // straight line from 0 to zDis in phase 2.
            Vector3 pos1 = new Vector3(xSpeed * m_t, 0.0f, 0.0f);
            Vector3 pos2 = Vector3.zero;
            if (m_t > pos1time)
            {
                float tp2 = m_t - pos1time;
                pos2 = new Vector3(0, 0, zDis * tp2 / pos2time);
            }
            else
            {
                float z_pos1 = p1_startSpeed * m_t + p1_acc * m_t * m_t / 2;
                float z_speed1 = p1_startSpeed + m_t * p1_acc;

                pos2 = new Vector3(0, 0, z_pos1);

                // The heading follows the velocity only during phase 1; in phase 2 the ship keeps
                // its last phase-1 facing.
                UpdateBoatFace(xSpeed, z_speed1);
            }
            

            transform.position = startPos + pos1 + pos2;
			m_t += Time.deltaTime;
        }
    }

    void UpdateBoatFace(float xspeed,float zspeed)
    {
        // Atan2 keeps the quadrant. Moving along +x gives -90 and a yaw of 90, and moving along +z
        // gives a yaw of 0, so the boat faces its direction of travel.
        float angle = Mathf.Atan2(zspeed, xspeed) * Mathf.Rad2Deg;
        angle = angle - 90;

        Vector3 euler = new Vector3(0.0f, -angle, 0.0f); //vanish the x angle and z angle
        Quaternion tmp = Quaternion.Euler(euler);
        transform.rotation = tmp;
    }

    public void InitMoveToP2(bool isAttacker, int startindex, int endindex, float time_now, float time_count)
    {
        if (isAttacker == true)
        {
            // Type 1 attackers ignore the given indices and pair their own slot with the slot 12
            // further on, folding slots above 12 back first. Slot 15 goes from 3 to 15, and slot 5
            // goes from 5 to 17.
            if (this.gameObject.GetComponent<CombatComponent>().m_boatType == 1)
            {
                int startpos = this.gameObject.GetComponent<CombatComponent>().m_posIndex;
                if (startpos > 12)
                {
                    startpos = startpos - 12;
                }
                int endpos = startpos + 12;
                startPos = shipCreator.AttackPos[startpos].position;
                endPos = shipCreator.AttackPos[endpos].position;
                end_point = shipCreator.AttackPos[endpos];
            }else{
                startPos = shipCreator.AttackPos[startindex].position;
                endPos = shipCreator.AttackPos[endindex].position;
                end_point = shipCreator.AttackPos[endindex];
            }
        }
        else
        {
            Debug.LogError("impossible condition defend to p2");
        }

        move_vector = endPos - startPos;
        // The speed makes the straight path take time_count: 6 units over 3 seconds gives 2 per
        // second, which places the ship 3 units along at m_t 1.5.
        move_speed = Vector3.Magnitude(move_vector) / time_count;
		move_vector.Normalize ();

        start_movetop2 = true;

        transform.position = startPos + move_speed * m_t * move_vector;
        transform.LookAt(endPos);
        time = time_count;
        // Progress starts at time_now, so a move can begin partway along its path.
        m_t = time_now;

        SetMoveState(3);
    }

    void UpdateMoveToP2()
    {
        if (!start_movetop2)
            return;
        else
        {
            if (m_t > time)
            {
                start_movetop2= false;

                // Once the timed move is over, the end point's forward gives the final heading.
                StartRotateToDir(end_point);
            }

            transform.position = startPos + move_speed * m_t * move_vector;
			m_t += Time.deltaTime;
        }
    }

    //for ammend to be directed reinforce

    public void InitReinforcement(bool isAttacker,int pos, float time_now, float time_count)
    {
        if (isAttacker == true)
        {
            // A reinforcement starts at the backup point that BattleConfig maps from the target
            // slot, and ends at that slot on the ship's side.
            startPos = shipCreator.AtkBackUpPos[BattleConfig.getBackPosByTargetIndex(pos)].position;
            endPos = shipCreator.AttackPos[pos].position;
            end_point = shipCreator.AttackPos[pos];
        }
        else
        {
            startPos = shipCreator.DefBackUpPos[BattleConfig.getBackPosByTargetIndex(pos)].position;
            endPos = shipCreator.DefendPos[pos].position;
            end_point = shipCreator.DefendPos[pos];
        }

        move_vector = endPos - startPos;
        move_speed = Vector3.Magnitude(move_vector) / time_count;
		move_vector.Normalize ();

        start_reinforce = true;

        transform.position = startPos + move_speed * m_t * move_vector;
        transform.LookAt(endPos);
        time = time_count;
        m_t = time_now;

        SetMoveState(3);
    }

    void UpdateReinforcement()
    {
        if (!start_reinforce)
            return;
        else
        {
            if (m_t > time)
            {
                start_reinforce = false;

                StartRotateToDir(end_point);
            }

            transform.position = startPos + move_speed * m_t * move_vector;
			m_t += Time.deltaTime;
        }
    }

    // Use this for initialization
    void Awake()
    {
        stopMoveParticleTime = -1;

        rotateSpeed = 40.0f;
        moveSpeed = 0.2f;

        start_retreat = false;
        start_reinforce = false;
        start_movetop2 = false;
    }

    public void GoTarget(Transform target)
    {
        // Ships that are not alive ignore the order.
        if (!gameObject.GetComponent<CombatComponent>().isAlive())
        {
            return;
        }

        m_target = target;

        if (m_target == null)
        {
            Debug.Log("error");
        }

        m_state = 2;

        StartRotateToTarget(m_target.position);
    }

    public void StopMove()
    {
        m_isRotate = false;
        m_isMove = false;
        SetMoveState(1);
    }

    // Update is called once per frame
    void Update()
    {
        UpdateRotate();
        UpdateMove();
        UpdateRetreat();
        UpdateReinforcement();

        UpdateMoveToP2();
    }

    void UpdateDelayStopParticle()
    {
        if (stopMoveParticleTime > 0.0f)
        {
            stopMoveParticleTime -= Time.deltaTime;
            if (stopMoveParticleTime <= 0)
            {
                stopMoveParticleTime = -1.0f;
            }
        }
    }

    void StartRotateToTarget(Vector3 targetpos)
    {
        m_angle = 0.0f;//initial

        //calc angle
        angleBetween = GameUtils.CalcRotateAngleBetween(transform.forward, targetpos - transform.position);
        //calc rotate direction
        isCW = angleBetween > 0 ? true : false;
        m_isRotate = true;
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
        m_move = 0.0f;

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
            // Ending any turn, including the one after a timed move, sets state 1.
            SetMoveState(1);
        }

        transform.Rotate(new Vector3(0, deltaAngle, 0), Space.World);
    }
    void UpdateMove()
    {
        if (!m_isMove)
        {
            return;
        }
        // Constant speed of 0.2 per second; the final step is trimmed to land exactly on
        // disBetween.
        float deltaMove = moveSpeed * Time.deltaTime;

        m_move += deltaMove;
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

    /// <summary>
    /// Advances GoTarget's sequence. State 2 waits for the turn, then sails to the target's
    /// position. State 3 waits for arrival, then turns to the target's forward. State 4 waits for
    /// that turn, then sets state 1.
    /// </summary>
    void UpdateRotateState()
    {
        if (m_state == 2)
        {
            //Behavior:Turn to target dir
            if (!m_isRotate)
            {
                SetMoveState(3);
                StartMoveToTarget(m_target.position);
            }
        }
        else if (m_state == 3)
        {
            //Behavior:Go to  target
            if (!m_isMove)
            {
                SetMoveState(4);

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
    }
}
