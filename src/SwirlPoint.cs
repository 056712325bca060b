/*
 * Wraps a swirl map point whose mesh holds two variant objects, its first and second child, which
 * are fetched lazily and cached. SetSwirlType turns one on and the other off, and spawning
 * activates the mesh before the base spawn logic runs.
 */
using UnityEngine;

public class SwirlPoint : ForDemoFakeBase
{
    private GameObject m_swirl1;
    public GameObject swirl1
    {
        get
        {
            if (m_swirl1 == null && mesh != null)
            {
                // The child is cached after the first lookup made while mesh exists.
                m_swirl1 = mesh.transform.GetChild(0).gameObject;
            }
            return m_swirl1;
        }
    }

    private GameObject m_swirl2;
    public GameObject swirl2
    {
        get
        {
            if (m_swirl2 == null && mesh != null)
            {
                m_swirl2 = mesh.transform.GetChild(1).gameObject;
            }
            return m_swirl2;
        }
    }

    void Awake()
    {
        init();
    }

    public override void SendMessageToFlash()
    {
    }

    public override void HideText()
    {
    }

    public override void ShowText()
    {
    }

    public override void OnSpawn()
    {
        if (mesh != null)
        {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        if (mesh != null)
        {
        }

        base.OnDespawn();
    }

    // 设置漩涡类型
    public void SetSwirlType(int type)
    {
        // Nothing changes while mesh is null.
        if (mesh != null)
        {
            // Only 1 selects the first variant; any other value shows the second.
            if (type == 1)
            {
                swirl2.SetActive(false);
                swirl1.SetActive(true);
            }
            else
            {
                swirl1.SetActive(false);
                swirl2.SetActive(true);
            }
        }
    }

   
}
