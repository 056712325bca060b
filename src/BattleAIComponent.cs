/*
 * Drives one battle boat through two state machines that run every frame. m_aiState steers: 0
 * picks a target through shipCreator and plans a turn, 3 turns while moving, 1 and 2 move straight
 * at slow or fast speed, and 4 waits for the attack animation; each timed state returns to 0 once
 * m_t passes m_tCount. m_animState separately alternates move and attack animations on boatAnim.
 * Once m_hp drops below zero, it plays the stop animation, then removes the boat from its
 * creator's list and destroys it.
 */
using UnityEngine;

public class BattleAIComponent : MonoBehaviour {

    private Transform myTransform;
    public bool m_isAttacker;
    public GameObject m_target;
    public Vector3 m_targetPos;
    public Transform m_posTrans;
    public BattleObjCreator shipCreator;
    public MapBattleBoatUVAnim boatAnim;

    public int m_aiState;
    public float m_fireRange;
    public float m_avoidRange;
    public float m_t;
    public float m_tCount;
    public float m_speed;
    public float m_rotateSpeed;

    public float m_slowlSpeed;
    public float m_fastSpeed;

    public int m_animState;
    public float m_sideDis;

    public int m_hp;
    // Use this for initialization
	void Awake () 
    {
        SetParamTest();
        myTransform = transform;

        // -1 matches no case in SelectUpdateByState, so the boat does not steer until m_aiState
        // changes; m_speed is set again below.
        SetAIState(-1);
        boatAnim = gameObject.GetComponentInChildren<MapBattleBoatUVAnim>();

        m_speed = 0.04f;

        m_animState = -1;
        // Integer Range excludes 100, so hp starts between 80 and 99.
        m_hp = UnityEngine.Random.Range(80,100);
	}

    void SetParamTest()
    {
        m_fastSpeed = 0.08f;
        m_slowlSpeed = 0.03f;
        m_fireRange = 0.6f;
        m_avoidRange = 1f;
        m_sideDis = 1f;
    }

	// Update is called once per frame
	void Update () 
    {
	    SelectUpdateByState();

        UpdateAnim();
	}

    void SelectUpdateByState()
    {
        switch (m_aiState)
        {
            case 0:
                UpdateWaitAndSelect();
            	break;
            case 4:
                UpdateFire();
            	break;
            case 1:
            case 2:
                UpdateMove();
            	break;
            case 3:
                UpdateRotateMove();
            	break;
        }
    }

    /// <summary>
    /// Entering a timed state resets m_t; other values only store the number, and 5 matches no
    /// update case, which halts steering after death.
    /// </summary>
    void SetAIState(int state)
    {
        this.m_aiState = state;
        switch (state)
        {
            case 4://fire
                boatAnim.PlayAttack();
            	break;
            case 1://move
                m_t = 0f;
                boatAnim.PlayMove();
                m_speed = m_slowlSpeed;
            	break;
            case 2:
                m_t = 0f;
                boatAnim.PlayMove();
                m_speed = m_fastSpeed;
            	break;
            case 3:
                 m_t = 0f;
            	break;
        }
    }

    void UpdateWaitAndSelect()
    {
        if(m_target == null)
        {
            GameObject target = shipCreator.FindNearestEnemy(m_isAttacker,gameObject);
            if(target != null)
            {
                m_target = target;
            }
            else
            {
                return;
            }
        }

        float angel = GameUtils.CalcRotateAngleBetween(myTransform.forward,m_target.transform.position - myTransform.position);
        int sideAngle = 1;
        if(angel > 0)
        {
            sideAngle = -1;
        }

        // When nearly facing the target (under 15), the boat turns away by 70 to 110 toward the
        // side opposite the angle's sign, over 1.5 to 2.5 s; e.g. angle 10, r -90 and m_tCount 2
        // give m_rotateSpeed -45 per second. Otherwise it turns by the full angle over 3 to 7 s,
        // e.g. 60 over 4 s is 15 per second.
        if(Mathf.Abs(angel) < 15)
        {
            float r = sideAngle * UnityEngine.Random.Range(70f,110f);
            m_tCount = UnityEngine.Random.Range(1.5f,2.5f);
            m_rotateSpeed = r/m_tCount; 
            m_speed = UnityEngine.Random.Range(0.06f,0.08f);
        }
        else
        {
            m_tCount = UnityEngine.Random.Range(3f,7f);
            m_rotateSpeed = angel/m_tCount; 
            m_speed = UnityEngine.Random.Range(0.03f,0.04f);
        }

        SetAIState(3);
    }

    void UpdateFire()
    {
        if(boatAnim.m_isPlayEnd)
        {
            // Forward plus right points halfway between them, turning the boat 45 degrees to its
            // right before it moves away.
            myTransform.LookAt(myTransform.position + myTransform.forward + myTransform.right);
            // SetAIState resets m_t, and the m_tCount set after it bounds this move.
            SetAIState(1);
            m_tCount = UnityEngine.Random.Range(3f,5f);
        }
    }

    void UpdateMove()
    {
        // The state switches before this frame's step, so the boat still moves once more here.
        if(m_t > m_tCount)
        {
            SetAIState(0);
        }
        myTransform.position = myTransform.position + myTransform.forward * m_speed * Time.deltaTime;       
        shipCreator.CheckCollider(gameObject);
        m_t += Time.deltaTime;    
    }

    void UpdateRotateMove()
    {
        if(m_t > m_tCount)
        {
            SetAIState(0);
        }     
        // Per-frame yaw is deltaTime times m_rotateSpeed, so over m_tCount seconds the total turn
        // approximates the planned angle.
        myTransform.Rotate(new Vector3(0f,Time.deltaTime * m_rotateSpeed,0f));
        myTransform.position = myTransform.position + myTransform.forward * m_speed * Time.deltaTime;           
        shipCreator.CheckCollider(gameObject);
        m_t += Time.deltaTime; 
    }

    void UpdateAnim()
    {
        // The m_animState check makes the death branch run once.
        if(m_hp < 0 && m_animState != 2)
        {
            boatAnim.PlayStop(false);
            SetAIState(5);
            m_animState = 2;
        }

        switch (m_animState)
        {
            case -1:
                boatAnim.PlayMove();
                m_animState = 0;
                break;
            case 0:
                if(boatAnim.m_isPlayEnd)
                {
                    boatAnim.PlayAttack();
                    boatAnim.m_target = m_target;
                    m_animState = 1;
                }
                break;
            case 1:
                if(boatAnim.m_isPlayEnd)
                {
                    boatAnim.PlayMove();
                    m_animState = 0;
                }
                break;  
            case 2:
                if(boatAnim.m_isPlayEnd)
                {
                    if(m_isAttacker)
                    {
                        shipCreator.AttackList.Remove(gameObject);
                    }
                    else
                    {
                        shipCreator.DefendList.Remove(gameObject);
                    }
                    Destroy(this.gameObject);
                }
                break;
        }
    }
}
