/*
 * Moves one battle ship along scripted paths. These are a turn–move–turn sequence toward a target,
 * a curved retreat, and straight runs to a formation slot for reinforcement or the move to a
 * second position. The timed moves share startPos, endPos, m_t and time, so each Init call
 * replaces the previous path. Each Update step returns at once unless its own flag is set.
 * Starting m_t at time_now lets a move begin part-way through. m_state marks the phase: 1 idle, 2
 * turning toward the target, 3 moving, 4 turning to the final heading, 5 retreating.
 */
using UnityEngine;

public class MoveComponent : MonoBehaviour
{
    public Transform m_target;
    public int m_state = 0;

    public GameObject move_p_prefab;

    float rotateSpeed;
    float angleBetween;
    float m_angle;

    float moveSpeed;
    float disBetween;
    float m_move;

    GameObject moveParticle;

    float stopMoveParticleTime = 0f;

    bool isCW = false;
    bool m_isRotate = false;
    bool m_isMove = false;

    public BattleObjCreator shipCreator;

    //撤退
    bool start_retreat = false;
    float time;

    float xSpeed;

    float xDis;
    float zDis;

    float m_t;
    Vector3 startPos;
    Vector3 endPos;



    /// <summary>
    /// Share of the retreat time spent on the curved first part; InitRetreat sets it to 0.5.
    /// </summary>
    float circleratio;
    float p1_startSpeed;
    float p1_acc;


    bool start_reinforce = false;

    bool start_movetop2 = false;

    Vector3 move_vector;
    float move_speed;

    public Transform end_point;

    public void InitRetreat(float time_now, float time_count, bool isAttacker)
    {
        circleratio = 0.5f;
        time = time_count;
        m_t = time_now;

        startPos = this.gameObject.transform.position;
        if (isAttacker)
        {
            endPos = shipCreator.AtkRetreatPos[0].position;
        }
        else
        {
            endPos = shipCreator.DefRetreatPos[0].position;
        }
        // x moves linearly at xSpeed for the whole retreat, while z follows the two-part profile
        // set by CalcZSpeedAndAcc.
        xDis = endPos.x - startPos.x;
        zDis = endPos.z - startPos.z;
        xSpeed = xDis / time;
        start_retreat = true;

        CalcZSpeedAndAcc();

        SetMoveState(5);
        moveParticle.particleSystem.Play();
    }

    /// <summary>
    /// Picks the start speed and acceleration so that z returns to 0 at the end of part 1 with
    /// speed −p1_startSpeed. That equals zDis / part2time, the constant speed of part 2, so
    /// velocity stays continuous. For example, time 4, ratio 0.5, xDis 8 and zDis 2 give xSpeed 2,
    /// start speed −1 and acceleration 1. At t 2, z is −2 + 2 = 0 and speed is 1 = 2 / 2.
    /// </summary>
    void CalcZSpeedAndAcc()
    {
        p1_startSpeed = -(xSpeed) * zDis / (xDis * (1 - circleratio));
        p1_acc = -2 * p1_startSpeed / (time * circleratio);
    }

    void UpdateRetreat()
    {
        if (!start_retreat)
        {
            return;
        }
        // Past the end time the ship leaves both creator lists and is destroyed one second later.
        if (m_t > time)
        {
            start_retreat = false;
            shipCreator.AttackList.Remove(this.gameObject);
            shipCreator.DefendList.Remove(this.gameObject);
            Object.Destroy(this.gameObject, 1f);
        }

        float part1time = time * circleratio;
        float part2time = time - part1time;

        Vector3 xDelta = new Vector3((xSpeed) * m_t, 0, 0);
        Vector3 zDelta = new Vector3(0,0,0);

        // Part 2 moves z linearly from 0 to zDis; the heading updates only during the curved part
        // 1.
        if (m_t > part1time)
        {
            float part2t = m_t - part1time;
            zDelta = new Vector3(0, 0, zDis * part2t / part2time);
        }
        else
        {
            float part1z = p1_startSpeed * m_t + p1_acc * m_t * m_t / 2;
            float part1zSpeed = p1_startSpeed + m_t * p1_acc;
            zDelta = new Vector3(0, 0, part1z);

            UpdateBoatFace(xSpeed, part1zSpeed);
        }            
        

        this.transform.position = startPos + xDelta + zDelta;
        m_t += Time.deltaTime;
    }

    void UpdateBoatFace(float xspeed,float zspeed)
    {
        // Atan2 keeps the sign of x, so the heading is right either way along x. Subtracting 90
        // aligns it with the model's forward.
        float sita = Mathf.Atan2(zspeed, xspeed) * Mathf.Rad2Deg;
        sita -= 90;
        // Yaw is 90 − angle. Motion along +x gives angle 0 and yaw 90, so forward points along +x;
        // motion along +z gives yaw 0.
        Vector3 dir = new Vector3(0, -sita, 0);
        Quaternion qq = Quaternion.Euler(dir);
        this.transform.rotation = qq;
    }

    public void InitMoveToP2(bool isAttacker,int startindex,int endindex,float time_now,float time_count)
    {
        if (start_retreat)
            return;

        if (isAttacker)
        {
            if (startindex >= 0)
            {
                // Attacker SAM ships go from slot posIndex to the slot 12 above it; posIndex 15
                // becomes start 3 and end 15. Other types use the given indices.
                if (m_combat.m_boatType == (int)BattleObjType.SHIP_SAM)
                {
                    int start = m_combat.m_posIndex;
                    if (start >= 12)
                        start -= 12;
                    int end = start + 12;

                    startPos = shipCreator.AttackPos[start].position;
                    endPos = shipCreator.AttackPos[end].position;

                    end_point = shipCreator.AttackPos[end];
                }
                else
                {
                    startPos = shipCreator.AttackPos[startindex].position;
                    endPos = shipCreator.AttackPos[endindex].position;

                    end_point = shipCreator.AttackPos[endindex];
                }
            }
            else
            {
                if (m_combat.m_boatType == (int)BattleObjType.SHIP_SAM)
                {                    
                    startPos = shipCreator.AtkBornPos.position;
                    endPos = shipCreator.AttackPos[m_combat.GetRealPos(endindex)].position;

                    end_point = shipCreator.AttackPos[m_combat.GetRealPos(endindex)];
                }
                else
                {
                    startPos = shipCreator.AtkBackUpPos[BattleConfig.getBackPosByTargetIndex(endindex)].position;
                    endPos = shipCreator.AttackPos[m_combat.GetRealPos(endindex)].position;

                    end_point = shipCreator.AttackPos[m_combat.GetRealPos(endindex)];
                }
            }
        }
        else
        {
            if (startindex >= 0)
            {
                // A defender with a start index is rejected with an error, and no state changes.
                Debug.LogError("impossible condition defend to p2");
                return;
            }

            if (m_combat.m_boatType == (int)BattleObjType.SHIP_AIR)
            {
                startPos = shipCreator.DefBornPos.position;
                endPos = shipCreator.DefendPos[m_combat.GetRealPos(endindex)].position;

                end_point = shipCreator.DefendPos[m_combat.GetRealPos(endindex)];
            }
            else
            {
                startPos = shipCreator.DefBackUpPos[BattleConfig.getBackPosByTargetIndex(endindex)].position;
                endPos = shipCreator.DefendPos[m_combat.GetRealPos(endindex)].position;

                end_point = shipCreator.DefendPos[m_combat.GetRealPos(endindex)];
            }
        }

        // Speed is path length over time_count, so startPos + speed·m_t·dir reaches endPos when
        // m_t equals time_count. For example, length 10 over 5 seconds with time_now 2 puts the
        // ship 4 units along.
        move_vector = endPos - startPos;
        move_speed = Vector3.Magnitude(move_vector) / time_count;
        move_vector.Normalize();

        start_movetop2 = true;
        this.transform.position = startPos + move_speed * m_t * move_vector;
        this.transform.forward = move_vector;

        time = time_count;
        m_t = time_now;

        SetMoveState(3);
        moveParticle.particleSystem.Play();
    }

    void UpdateMoveToP2()
    {
        if (!start_movetop2)
            return;

        // On arrival the ship starts turning to match end_point's forward direction.
        if (m_t > time)
        {
            start_movetop2 = false;
            StartRotateToDir(end_point); 
        }

        this.transform.position = startPos + move_speed * m_t * move_vector;
        m_t += Time.deltaTime;
    }


    public void InitReinforcement(bool isAttacker,int pos, float time_now, float time_count)
    {
        if (isAttacker)
        {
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
        move_vector.Normalize();

        start_reinforce = true;
        this.transform.position = startPos + move_speed * m_t * move_vector;
        this.transform.LookAt(endPos);
        

        time = time_count;
        m_t = time_now;
        moveParticle.particleSystem.Play();

        SetMoveState(3);
    }

    void UpdateReinforcement()
    {
        if (!start_reinforce)
            return;

        if (m_t > time)
        {
            start_reinforce = false;
            StartRotateToDir(end_point);  
        }

        this.transform.position = startPos + move_speed * m_t * move_vector;
        m_t += Time.deltaTime;
    }


    private void Awake()
    {
        // The wake particle is created once, at height 0.05 under the ship, and stopped. Move
        // starts play it, and finished turns stop it.
        moveParticle = Instantiate(move_p_prefab, GameUtils.GetVector3AssinHeight(this.transform.position,0.05f), this.transform.rotation) as GameObject;
        moveParticle.particleSystem.Stop();
        stopMoveParticleTime = -1;

        moveParticle.transform.parent = this.transform;

        // Turn rate is in degrees per second and move speed in units per second, both for the
        // target sequence.
        rotateSpeed = 40f;
        moveSpeed = 0.2f;
        start_retreat = false;
        start_reinforce = false;
        start_movetop2 = false;

        m_combat = this.transform.GetComponent<CombatComponent>();
    }

    CombatComponent m_combat;    

    public void GoTarget(Transform target)
    {
        // Dead ships ignore new targets.
        if (!m_combat.isAlive())
            return;

        m_target = target;
        if (m_target == null)
        {
            Debug.Log("error");
        }      
        m_state = 2;
        StartRotateToTarget(m_target.position);

        moveParticle.particleSystem.Play();
       
    }

    public void StopMove()
    {
       
        m_isRotate = false;
        m_isMove = false;
        SetMoveState(1);
    }

   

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
        // Counts down only while positive; at zero the wake object is deactivated and the timer is
        // parked at −1.
        if (stopMoveParticleTime > 0)
        {
            stopMoveParticleTime -= Time.deltaTime;
            if (stopMoveParticleTime <= 0)
            {
                stopMoveParticleTime = -1;
                moveParticle.SetActive(false);
            }
        }
    }

    void StartRotateToTarget(Vector3 targetpos)
    {
        m_angle = 0;
        // A positive signed angle sets isCW and positive yaw steps; m_angle counts the turn made
        // so far.
        angleBetween = GameUtils.CalcRotateAngleBetween(this.transform.forward, targetpos - this.transform.position);
        isCW = angleBetween > 0 ? true : false;
        m_isRotate = true;
    }


    void StartRotateToDir(Transform dir)
    {
        m_angle = 0;
        angleBetween = GameUtils.CalcRotateAngleBetween(this.transform.forward, dir.forward);
        isCW = angleBetween > 0 ? true : false;
        m_isRotate = true;
    }
    void StartMoveToTarget(Vector3 targetpos)
    {
        m_move = 0;
        disBetween = (targetpos - this.transform.position).magnitude;
        m_isMove = true;
    }

    void UpdateRotate()
    {
        if (!m_isRotate)
        {
            return;
        }

        float delta = rotateSpeed * Time.deltaTime;
        if (!isCW)
        {
            delta = -delta;
        }
        m_angle += delta;

        // The last step is trimmed to land exactly on angleBetween. For example, a target of 30 at
        // 40°/s with 0.1 s frames gives 4° steps; the eighth would reach 32, so it is undone to 28
        // and a 2° step finishes.
        if (Mathf.Abs(m_angle) > Mathf.Abs(angleBetween))
        {
            if (isCW)
            {
                m_angle -= delta;
                delta = angleBetween - m_angle;
                m_angle = angleBetween;
            }
            else
            {
                m_angle -= delta;
                delta = angleBetween - m_angle;
                m_angle = angleBetween;
            }

            m_isRotate = false;
            SetMoveState(1);
            moveParticle.particleSystem.Stop();
        }
        this.transform.Rotate(new Vector3(0, delta, 0), Space.World);
    }

    void UpdateMove()
    {
        if (!m_isMove)
        {
            return;
        }
        float delta = moveSpeed * Time.deltaTime;
        m_move += delta;
        // Same trimming as the rotation, so the ship stops exactly disBetween along its forward.
        if (m_move > disBetween)
        {
            m_move -= delta;
            delta = disBetween - m_move;
            m_move = disBetween;
            m_isMove = false;

        }
        this.transform.Translate(this.transform.forward.normalized * delta, Space.World);

    }

    void SetMoveState(int state)
    {
        m_state = state;
        
    }

    /// <summary>
    /// Advances the target sequence as each motion ends: state 2 starts the move, state 3 starts
    /// the turn to the target's forward, and state 4 returns to idle and stops the wake.
    /// </summary>
    void UpdateRotateState()
    {
        if (m_state == 2)
        {
            if (!m_isRotate)
            {
                SetMoveState(3);
                StartMoveToTarget(m_target.position);
            }
        }
        else if (m_state == 3)
        {
            if (!m_isMove)
            {
                SetMoveState(4);
                StartRotateToDir(m_target);
            }
        }
        else if (m_state == 4)
        {
            if (!m_isRotate)
            {
                SetMoveState(1);
                moveParticle.particleSystem.Stop();
            }
        }
    }





}
