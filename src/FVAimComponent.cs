/*
 * Turns an aim part around the world Y axis toward a target transform or a fixed point at a
 * limited speed. A start call sets the goal and flags aiming. Each update recomputes the signed
 * angle still to turn and rotates by at most speed times deltaTime, snapping the last step and
 * clearing the flag. A live target is followed only while its PoolObject reports IsSpawned;
 * otherwise the position stored at start is used.
 */
using UnityEngine;

public class FVAimComponent : MonoBehaviour
{
    public float m_aimRotateSpeed; //瞄准旋转速度
    public Transform m_aimPart;
    
    bool m_isAimCW; //是否顺时针
    public bool m_isAiming; //是否正在转向
    Transform m_aimTarget;
    Vector3 m_aimPosition;
    float m_aimAngle; //需要瞄准的角度
    
    public bool isPassiveUpdate{ get { return false; } }

    void Awake()
    {
        if (m_aimPart == null)
            m_aimPart = transform;
        
        // Integer Random.Range excludes its upper bound, so the speed is a whole number from 35 to
        // 44 degrees per second.
        m_aimRotateSpeed = UnityEngine.Random.Range(35, 45);
    }

    [SerializeField]
    private PoolObject poolState;
    public void OnSpawn(object sender, System.EventArgs e)
    {
        m_isAiming = false;
    }

    void Update()
    {
        UpdateAim();
    }

    public void SelfUpdate()
    {
        UpdateAim();
    }

    private void UpdateAim()
    {
        if (!m_isAiming)
        {
            return;
        }
        CalcTargetAngle();
        float angle = m_aimRotateSpeed * Time.deltaTime;
        angle = m_isAimCW ? angle : -angle;

        // With speed 40 and a 0.02 s frame the step is 0.8 degrees: a remaining 10 degrees turns
        // by 0.8, while a remaining 0.5 turns exactly 0.5 and ends aiming.
        if (Mathf.Abs(m_aimAngle) > Mathf.Abs(angle))
        {
            m_aimPart.Rotate(new Vector3(0, angle, 0), Space.World);
        }
        else
        {
            m_aimPart.Rotate(new Vector3(0, m_aimAngle, 0), Space.World);
            m_isAiming = false;
        }
    }

    public void StartAimTarget(Transform target)
    {
        if(target == null)
        {
            return;
        }

        m_aimTarget = target;
        m_aimPosition = target.position;
        poolState = target.GetComponent<PoolObject>();
        if (poolState == null)
        {
            Debug.LogError("Aim target is not a pool obj");
        }

        m_isAiming = true;
    }

    public void StartAimTargetPos(Vector3 targetPos)
    {
        m_aimTarget = null;
        // Flattened to the aim part's height so the turn stays in the horizontal plane.
        m_aimPosition = GameUtils.GetVector3AssinHeight(targetPos, m_aimPart.position.y);
        m_isAiming = true;
    }

    private void CalcTargetAngle()
    {
        Vector3 aimPos;
        if (m_aimTarget != null && (poolState != null &&  poolState.IsSpawned) )
        {
            aimPos = m_aimTarget.position;
        }
        else
        {
            aimPos = m_aimPosition;
        }
        m_aimAngle = GameUtils.CalcRotateAngleBetween(m_aimPart.forward, aimPos - m_aimPart.position);
        m_isAimCW = (m_aimAngle > 0) ? true : false;
    }

    public void SetAimPart(Transform part)
    {
        m_aimPart = part;
    }
}
