/*
 * Turns m_aimPart about the world Y axis toward a target at a capped rate. StartAimTarget stores
 * the target and starts aiming. Each Update then recomputes the signed angle and rotates by one
 * step, or by the remaining angle, at which point aiming stops.
 */
using UnityEngine;

public class UVAimComponent : MonoBehaviour {


    public float m_aimRotateSpeed;          //aim rotate speed

    public Transform m_aimPart;             //the aim part

    private bool m_isAimCW;                 //CW or CCW

	public bool m_isAiming;                 //is aiming

    private Transform m_aimTarget;          //the aim target
    private Vector3 m_aimPosition;          //the target position

    private float m_aimAngle;               //the between_angle

    void Awake()
    {
        if(m_aimPart == null)
        {
            m_aimPart = this.transform;
        }

        // This overrides any inspector value with 40 degrees per second.
        m_aimRotateSpeed = 40.0f;
    }

	// Use this for initialization
	void Start () {
        // Start clears the flag, so a StartAimTarget call made before Start runs is cancelled.
        m_isAiming = false;
	}
	
	// Update is called once per frame
	void Update () {
        UpdateAim();
	}

    private void UpdateAim()
    {
        if(!m_isAiming)
        {
            return;
        }
        CalcTargetAngle();
        float rotateStep = m_aimRotateSpeed * Time.deltaTime;
        rotateStep = m_isAimCW ? rotateStep : -rotateStep;
        // For example, at 40°/s and a 0.02 s frame the step is 0.8°. A 10° gap turns by 0.8°,
        // while a 0.5° gap snaps the full 0.5° and ends aiming.
        if (Mathf.Abs(m_aimAngle) > Mathf.Abs(rotateStep))
        {
            m_aimPart.Rotate(new Vector3(0.0f, rotateStep, 0.0f), Space.World);
        }
        else
        {
            m_aimPart.Rotate(new Vector3(0.0f, m_aimAngle, 0.0f), Space.World);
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
        // The position is saved as a fallback, used when the target transform later compares equal
        // to null, as a destroyed Unity object does.
        m_aimPosition = target.position;
        m_isAiming = true;
    }

    private void CalcTargetAngle()
    {
        Vector3 aimTargetPos;
        if (m_aimTarget != null)
        {
            aimTargetPos = m_aimTarget.position;
        }
        else
        {
            aimTargetPos = m_aimPosition;
        }
        m_aimAngle = GameUtils.CalcRotateAngleBetween(m_aimPart.forward,
            aimTargetPos - m_aimPart.position);
        // The sign of the angle picks the turning direction used in UpdateAim.
        m_isAimCW = m_aimAngle > 0 ? true : false;
    }

    public void SetAimPart(Transform part)
    {
        m_aimPart = part;
    }
}
