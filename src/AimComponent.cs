/*
 * Turns an aim part about its local Y axis toward a target transform at a fixed angular speed. If
 * that transform is gone, it aims at the target's last known position instead. StartAimTarget
 * begins an aim, and Update advances it each frame through UpdateAim. The aim ends once the
 * remaining angle fits in one frame's step. Aiming pauses while the CombatComponent reports
 * destruction or the MoveComponent state is not 1.
 */
using UnityEngine;

//瞄准目标
public class AimComponent : MonoBehaviour
{

    //部分瞄准旋转速度（角度/秒）
    public float m_aimRotateSpeed;

    //瞄准部分
    public Transform m_aimPart;

    //瞄准顺时针
    private bool m_isAimCW;

    //正在瞄准
    private bool m_isAiming;

    //要瞄准的目标
    private Transform m_aimTarget;

    //要瞄准的目标坐标
    private Vector3 m_aimPosition;

    private CombatComponent m_combat;
    private MoveComponent m_move;

    //目标角度
    private float m_aimAngle;


    // Use this for initialization
    void Awake()
    {
        // Falls back to this object's own transform when no aim part is assigned.
        if (m_aimPart == null)
        {
            m_aimPart = this.transform;
        }

        m_combat = this.transform.GetComponent<CombatComponent>();
        m_move = this.transform.GetComponent<MoveComponent>();

        // Overrides any inspector value with 40 degrees per second.
        m_aimRotateSpeed = 40f;
    }

    // Use this for initialization
    void Start()
    {
        m_isAiming = false;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateAim();
    }

    //更新瞄准
    private void UpdateAim()
    {
        // Both components are read every frame, so this object needs a CombatComponent and a
        // MoveComponent.
        if (m_isAiming == false || m_combat.m_isDestroyed || m_move.m_state != 1)
        { return; }

        CalcTargetAngle();
        //UVA模型瞄准为等效瞄准
        float realAngel = m_aimRotateSpeed * Time.deltaTime;
        // The step takes the sign of the remaining angle; at 40 degrees per second and 0.02 s per
        // frame it is 0.8 degrees.
        realAngel = m_isAimCW ? realAngel : -realAngel;

        // A larger remaining angle turns by one step; otherwise the part turns by exactly the
        // remainder and the aim ends, e.g. 0.5 left with a 0.8 step turns 0.5 and stops. A
        // remaining angle of 0 also ends the aim.
        if (Mathf.Abs(m_aimAngle) > Mathf.Abs(realAngel))
        {
            m_aimPart.Rotate(new Vector3(0, realAngel, 0));
        }
        else
        {
            m_aimPart.Rotate(new Vector3(0, m_aimAngle, 0));   
            m_isAiming = false;
        }   
    }

    /// <summary>
    /// 瞄准一个目标
    /// </summary>
    /// <param name="target"></param>
    public void StartAimTarget(Transform target)
    {
        if (target == null)
        { return; }

        m_aimTarget = target;
        // Caches the position so CalcTargetAngle can still finish the aim if the target transform
        // is destroyed.
        m_aimPosition = target.position;
        m_isAiming = true;
    }

    //计算转向旋转角度
    private void CalcTargetAngle()
    {
        Vector3 targetPos;

        if (m_aimTarget != null)
        {
            targetPos = m_aimTarget.position;
        }
        else
        {
            targetPos = m_aimPosition;
        }

        m_aimAngle = GameUtils.CalcRotateAngleBetween(m_aimPart.forward, (targetPos - m_aimPart.position));
        // Only the sign of the angle sets the flag; UpdateAim uses it just to pick the direction
        // of the step.
        m_isAimCW = m_aimAngle > 0 ? true : false;
    }

    /// <summary>
    /// 设置当前瞄准部分
    /// </summary>
    /// <param name="part"></param>
    public void SetAimPart(Transform part)
    {
        m_aimPart = part;
    }
}
