using UnityEngine;

/// <summary>
/// The ship that patrols round a city: it sails the rectangle patrolPos1 -> 2 -> 3 -> 4 and back
/// to 1, a step each time its city updates it (UpdatePos), facing the way it goes.
/// </summary>
public class PatrolShip : MonoBehaviour
{
    public Vector3 patrolPos1;
    public Vector3 patrolPos2;
    public Vector3 patrolPos3;
    public Vector3 patrolPos4;
    public Vector3 centerPos;
    public float speed = 0.3f;
    public GameObject m_base;
    public LodPatrolShip lodPatrolShip;

    private bool m_isMoving = false;
    private int m_target = 0;
    private Vector3[] m_corners = new Vector3[4];

    void Awake()
    {
        if (m_base == null)
        {
            Transform b = transform.Find("Base");
            if (b != null)
            {
                m_base = b.gameObject;
            }
        }
        if (lodPatrolShip == null)
        {
            lodPatrolShip = GetComponent<LodPatrolShip>();
        }
    }

    /// <summary>
    /// Takes the corners as they are now and sets off toward the corner after the start.
    /// </summary>
    public void SetMovePos()
    {
        m_corners[0] = patrolPos1;
        m_corners[1] = patrolPos2;
        m_corners[2] = patrolPos3;
        m_corners[3] = patrolPos4;
        if (!m_isMoving)
        {
            m_isMoving = true;
            m_target = 1;
        }
    }

    public void StopMove()
    {
        m_isMoving = false;
    }

    public void UpdatePos()
    {
        if (!m_isMoving)
        {
            return;
        }
        Vector3 pos = transform.position;
        Vector3 target = m_corners[m_target];
        float step = speed * Time.deltaTime;
        Vector3 diff = target - pos;
        if (diff.magnitude <= step)
        {
            transform.position = target;
            m_target = (m_target + 1) % m_corners.Length;
        }
        else
        {
            transform.position = pos + diff.normalized * step;
        }
        Vector3 dir = m_corners[m_target] - transform.position;
        dir.y = 0;
        if (dir.sqrMagnitude > 0.0001f)
        {
            transform.forward = dir.normalized;
        }
    }
}
