/*
 * Shakes a ship. PlayRecoil records the current position and rotation. Each Update then places the
 * ship at that position plus the track offset, sampled at m_t / tCount and turned by the recorded
 * rotation. After tCount seconds it snaps back and stops.
 */
using UnityEngine;

/// <summary>
/// 月岳晃动脚本
/// </summary>

public class FVMotherShipRecoil : MonoBehaviour 
{
    public bool m_hasRecoil = false;
    public float tCount;
    public float m_t = 0;
    public Vector3 startPos;
    public Vector3 targetPos;
    public Vector3 selfPos;
    public Transform cacheTrans;
    public Quaternion ang;
    public FVMotherShipHandle m_handle;
    public TrackInfoTest m_track;

    void Awake()
    {
        Init();
    }

    public void Init()
    {
        m_t = 0f;
        cacheTrans = base.transform;
        startPos = base.transform.position;
        targetPos = base.transform.position;
    }

    void Update()
    {
        UpdatePos();
    }

    public void PlayRecoil() 
    {
        // A call during a running shake records the displaced position and keeps m_t, so the shake
        // continues around the new point.
        selfPos = base.transform.position;
        m_hasRecoil = true;
        ang = base.transform.rotation;
    }

    
    public void UpdatePos()
    {
        if (!m_hasRecoil)
            return;

        Vector3 lastPos = cacheTrans.position;
        m_t += Time.deltaTime;

        // The offset is applied around selfPos each frame, and the
        // end snaps the ship back to selfPos.
        Vector3 target = m_track.Evaluate(m_t / tCount);

        if (m_t > tCount)
        {
            cacheTrans.position = selfPos;
            m_t = 0;
            m_hasRecoil = false;
        }
        else
        {
            // The track offset is rotated into the ship's recorded orientation, so it is given in
            // the ship's local frame.
            cacheTrans.position = selfPos + ang*target;
        }
    }
}
