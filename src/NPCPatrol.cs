/*
 * Moves a patrol object around a centre object from server time. It circles at m_radius, one lap
 * per m_patrolTimeMS, until a straight phase begins, then slides toward the centre until that
 * phase ends. After that it hides the centre and keeps the patrol object on it. Reset sets the
 * defaults (10 s lap, radius 2, no straight phase), and Init replaces them. Start calls Reset and
 * then applies Init's values again if Init ran earlier, since Reset would otherwise overwrite
 * them. After each move, the patrol object's ShipUVAnim receives its heading.
 */
using UnityEngine;

public class NPCPatrol : MonoBehaviour
{
    public GameObject m_midObj;
    public GameObject m_patrolObj;
    public double m_startTimeMS;
    public double m_patrolTimeMS;

    public double m_straightStartTimeMS;
    public double m_straightEndTimeMS;
    public Vector3 m_startPos;
    public double m_straightTimeMS;

    public int m_radius;

    protected ShipUVAnim m_ShipPos;

    public int m_state; //0 暂停状态  1 策划时间状态 2 战役状态

    /// <summary>
    /// Set by Init so that Start knows to restore the values Init set.
    /// </summary>
    private bool m_inited;

    void Start()
	{
        // The values are saved before Reset overwrites them; the current enabled state is passed
        // back unchanged.
        bool inited = m_inited;
        int r = m_radius;
        double startTime = m_startTimeMS, patrolTime = m_patrolTimeMS, sStart = m_straightStartTimeMS, sEnd = m_straightEndTimeMS;
        Reset();
        if (inited)
        {
            Init(enabled, r, startTime, patrolTime, sStart, sEnd);
        }
	}

    bool IsInCircle(double timeMS)
    {
        // A straight start of zero or below means there is no straight phase, so the object
        // circles at all times, even before m_startTimeMS.
        if (0 < m_straightStartTimeMS)
        {
            return (m_startTimeMS <= timeMS && timeMS < m_straightStartTimeMS);
        }
        return true;
    }

    bool IsInStraight(double timeMS)
    {
        if (0 < m_straightStartTimeMS)
        {
            return (m_straightStartTimeMS <= timeMS && timeMS < m_straightEndTimeMS);
        }
        return false;
    }

    void Update()
    {
        double nowTimeMS = GameUtils.ServerTimeMSec;
        if (IsInCircle(nowTimeMS))
        {
            DoCircle(nowTimeMS);
        }
        else if (IsInStraight(nowTimeMS))
        {
            DoStraight(nowTimeMS);
        }
        else
        {
            m_midObj.SetActive(false);
            m_patrolObj.transform.position = m_midObj.transform.position;
        }
    }

    void DoCircle(double timeMS)
    {
        if (0 < m_radius)
        {
            // Example: with start 0 and a 10000 ms lap, time 2500 gives 90 degrees and an offset
            // of (radius, 0, 0); time 0 gives (0, 0, radius).
            double delta = (timeMS - m_startTimeMS) % m_patrolTimeMS;
            float sita = (float)(delta / m_patrolTimeMS) * 360f * Mathf.Deg2Rad;
            float x = m_radius * Mathf.Sin(sita);
            float z = m_radius * Mathf.Cos(sita);

            Vector3 pos = new Vector3(x, 0, z);
            Vector3 srcPos = m_patrolObj.transform.position;
            m_patrolObj.transform.position = m_midObj.transform.position + pos;
            Vector3 dstPos = m_patrolObj.transform.position - srcPos;

            // The heading changes only when the object actually moved, so a still frame keeps its
            // old facing.
            if (!dstPos.Equals(Vector3.zero))
            {
                m_patrolObj.transform.forward = dstPos;//沿Z轴朝向为移动方向
                m_ShipPos.SetMatAndRot(m_patrolObj.transform.rotation.eulerAngles.y);
            }
        }
    }

    void DoStraight(double timeMS)
    {
        // A zero m_startPos means the start point is not yet set. It is taken once from where the
        // circle would be at the straight start, and Init resets it to zero.
        if (m_startPos.Equals(Vector3.zero))
        {
            double delta = (m_straightStartTimeMS - m_startTimeMS) % m_patrolTimeMS;
            float sita = (float)(delta / m_patrolTimeMS) * 360f * Mathf.Deg2Rad;
            float x = m_radius * Mathf.Sin(sita);
            float z = m_radius * Mathf.Cos(sita);

            Vector3 pos = new Vector3(x, 0, z);
            m_startPos = m_midObj.transform.position + pos;
        }

        double d = timeMS - m_straightStartTimeMS;
        // Example: 1000 ms into a 4000 ms straight phase puts the object a quarter of the way from
        // the start point to the centre.
        m_patrolObj.transform.position = Vector3.Lerp(m_startPos, m_midObj.transform.position, (float)(d / (m_straightEndTimeMS - m_straightStartTimeMS)));
        m_patrolObj.transform.forward = m_midObj.transform.position - m_startPos;
        m_ShipPos.SetMatAndRot(m_patrolObj.transform.rotation.eulerAngles.y);
    }

    public void Reset()
    {
        m_midObj.SetActive(true);
        m_patrolObj.SetActive(true);
        m_ShipPos = m_patrolObj.GetComponent<ShipUVAnim>();
        m_ShipPos.Reset();

        m_startTimeMS = GameUtils.ServerTimeMSec;
        // The default lap lasts 10 seconds, in milliseconds.
        m_patrolTimeMS = 10 * 1000;
        m_radius = 2;
        m_state = 1;

        m_straightStartTimeMS = 0;
        m_straightEndTimeMS = 0;
    }

    public void Init(bool isAble, int r, double startTime, double patrolTimeMS, double startSTime, double endTime)
    {
        m_midObj.SetActive(true);
        // isAble decides whether Update runs at all.
        this.enabled = isAble;
        m_inited = true;

        m_radius = r;
        m_startTimeMS = startTime;
        m_patrolTimeMS = patrolTimeMS;
        m_straightStartTimeMS = startSTime;
        m_straightEndTimeMS = endTime;
        m_startPos = Vector3.zero;
    }
}
