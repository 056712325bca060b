/*
 * Connects the city building's visible model to its CityShootShell shooter: it picks the shoot
 * points, points the aim at this model, and relays the fire animation's event to the shooter.
 */
using UnityEngine;

public class CityShootShellDelegate : MonoBehaviour {
    public Animator m_cityShootAnim;
    public Transform m_shootPoint2;
    public Transform m_cityShootVirtualObj;
    public CityShootShell m_citySS;
    public GameObject[] m_shootPoints;
    // Use this for initialization
    void Start () {
        // Start clears the links, so Init must run after this object's Start or the links it set
        // are lost.
        Reset();
	}

    void Awake()
    {
        // The animator stays off until Init, so no fire event runs before a shooter is linked.
        m_cityShootAnim.enabled = false;
    }
    public void Init(Transform cityshootVObj, CityShootShell citySS)
    {
        m_cityShootVirtualObj = cityshootVObj;
        m_citySS = citySS;
        m_cityShootVirtualObj.GetComponent<AimComponent>().SetAimPart(transform);

        m_citySS.m_shootPoint=getActiveShootPoint();
        if (m_shootPoint2 != null&& m_shootPoint2.gameObject.active)
        {
            m_citySS.m_shootPoint2 = m_shootPoint2;
        }
        else
        {
            m_citySS.m_shootPoint2 = null;
        }
        m_citySS.InitParticle();

        m_cityShootAnim.enabled = true;
    }

    /// <summary>
    /// The first active point wins, and index 0 is used if none is active, so the array needs at
    /// least one entry.
    /// </summary>
    Transform getActiveShootPoint()
    {
        for (int i = 0; i < m_shootPoints.Length; ++i)
        {
            if (m_shootPoints[i].active)
            return m_shootPoints[i].transform;
        }
        return m_shootPoints[0].transform;
    }
    public void Reset()
    {
        m_cityShootVirtualObj = null;
        m_citySS = null;
    }
    void UpdateShoot()
    {
       
    }
    /// <summary>
    /// Called by the fire animation's event; does nothing once Reset has cleared the shooter.
    /// </summary>
    public void CityShootEvent(int shootindex)
    {
        if (m_citySS != null)
        {
            m_citySS.ShootTargetByAnim(shootindex);
        }
    }
}
