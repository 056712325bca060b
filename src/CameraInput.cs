/*
 * Lazily created singleton that turns SwfInput touches into per-frame camera gestures. Update must
 * run once per frame before the getters are read. It tracks the single-finger drag positions read
 * by GetDTPos and the two-finger distance change returned by GetScale.
 */
using UnityEngine;

public class CameraInput
{
    private static CameraInput m_instance;

    public static CameraInput Instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new CameraInput();
                m_instance.Init();
            }
            return m_instance;
        }
    }

    private int m_lastTouchCount;
    private int m_curTouchCount;

    private Vector2 m_posCur0 = Vector2.zero;
    private Vector2 m_posLast0 = Vector2.zero;
    private Vector2 m_posCur1 = Vector2.zero;
    private Vector2 m_posLast1 = Vector2.zero;
    private Vector2 m_pinchCur0 = Vector2.zero;
    private Vector2 m_pinchLast0 = Vector2.zero;

    private Vector2 m_dtPosCur = Vector2.zero;
    private Vector2 m_dtPosLast = Vector2.zero;

    private float m_scale;

    public float GetScale()
    {
        return m_scale;
    }

    /// <summary>
    /// These three report only with exactly one touch, so a second finger suppresses the drag
    /// states.
    /// </summary>
    public bool IsDown()
    {
        return SwfInput.touchCount == 1 && SwfInput.GetTouch(0).phase == TouchPhase.Began;
    }

    public bool IsMoving()
    {
        return SwfInput.touchCount == 1 && SwfInput.GetTouch(0).phase == TouchPhase.Moved;
    }

    public bool IsUp()
    {
        return SwfInput.touchCount == 1 && SwfInput.GetTouch(0).phase == TouchPhase.Ended;
    }

    public float GetX(int p)
    {
        return GetPos(p).x;
    }

    public float GetY(int p)
    {
        return GetPos(p).y;
    }

    public Vector2 GetPos(int p)
    {
        return SwfInput.GetTouch(p).position;

    }

    public Vector2 GetDTPos(int p)
    {
        return m_posCur0 - m_posLast0;
    }

    int GetTouchCount()
    {
        return SwfInput.touchCount;
    }

    /// <summary>
    /// Expects at least two active touches, since it reads touch index 1.
    /// </summary>
    public Vector2 GetCenterPos()
    {
        return (GetPos(0) + GetPos(1)) / 2f;
    }
    public void Init()
    {

    }

    public void DebugInput()
    {

    }

    public void Update()
    {
        if (IsMoving() == true)
        {
            // 移动摄像头要移动两次的差距，这样touch的点才是正确的点
            m_posLast0 = m_posCur0 == Vector2.zero ? GetPos(0) : m_posCur0;
            m_posCur0 = GetPos(0);
        }
        else
        {
            // Clearing when not moving means a new drag starts with a zero delta rather than jumping from
            // a stale position.
            m_posLast0 = Vector2.zero;
            m_posCur0 = Vector2.zero;
        }

        m_lastTouchCount = m_curTouchCount;
        m_curTouchCount = GetTouchCount();

        // Second-finger and pinch positions update only while exactly two touches are down.
        if (m_curTouchCount == 2)
        {
            m_posLast1 = m_posCur1;
            m_posCur1 = GetPos(1);
            m_pinchLast0 = m_pinchCur0;
            m_pinchCur0 = GetPos(0);
        }

        // Needs two consecutive two-touch frames, so the first pinch frame reports 0 instead of
        // measuring against stale positions. Example: a finger distance of 100 last frame and 120
        // now gives 20; closing the fingers gives a negative value.
        if (m_lastTouchCount == 2 && m_curTouchCount == 2)
        {
            // 两个 Touch 的距离的变化
            m_scale = Vector2.Distance(m_pinchCur0, m_posCur1) - Vector2.Distance(m_pinchLast0, m_posLast1);
        }
        else
        {
            m_scale = 0f;
        }
    }
}
