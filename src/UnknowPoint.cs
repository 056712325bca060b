/*
 * Marks an unexplored map spot. SetSize shows one of three size variants, which are the first
 * three children of mesh, then attaches a tip to this object keyed by the given position. The
 * variants are fetched lazily and cached.
 */
using UnityEngine;

public class UnknowPoint : ForDemoFakeBase
{
    private GameObject m_size1;
    public GameObject size1
    {
        get
        {
            if (m_size1 == null && mesh != null)
            {
                m_size1 = mesh.transform.GetChild(0).gameObject;
            }
            return m_size1;
        }
    }

    private GameObject m_size3;
    public GameObject size3
    {
        get
        {
            if (m_size3 == null && mesh != null)
            {
                m_size3 = mesh.transform.GetChild(1).gameObject;
            }
            return m_size3;
        }
    }

    private GameObject m_size5;
    public GameObject size5
    {
        get
        {
            if (m_size5 == null && mesh != null)
            {
                m_size5 = mesh.transform.GetChild(2).gameObject;
            }
            return m_size5;
        }
    }

    void Awake()
    {
    }

    void Update()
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

    public void SetSize(int size, int pos)
    {
        if (mesh != null)
        {
            // All three are hidden first, so only one stays visible after a resize.
            size1.SetActive(false);
            size3.SetActive(false);
            size5.SetActive(false);
            // Size 1 to 2 shows size1, 3 to 4 shows size3, and anything else shows size5,
            // including 0, negatives and 5 or more; for example, size 4 shows size3.
            if (size >= 1 && size <= 2)
            {
                size1.SetActive(true);
            }
            else if (size > 2 && size <= 4)
            {
                size3.SetActive(true);
            }
            else
            {
                size5.SetActive(true);
            }
            HandleTip(pos);
        }
    }

    public void HandleTip(int pos)
    {
        int objectID = 0;
        // The position passed to SetSize becomes the tip's base ID.
        long baseID = pos;
        int type = 1;
        string titleKey = "UnknowMapPoint";
        string strColor = "UnknowMapPoint";
        string content = "UnknowMapPoint";

        long unitID = 0;
        string iconSpriteName = null;
        GameObject tipObj = transform.gameObject;
        if (tipObj != null)
        {
            // An existing TipPos is reused, so repeated calls reinitialise one tip instead of
            // adding more components.
            TipPos tip = tipObj.GetComponent<TipPos>();
            if (!tip)
            {
                tip = tipObj.AddComponent<TipPos>();
            }

            // type == 1 is always true here, and the same key is passed for the title, the color
            // and the content.
            tip.Init(type == 1, titleKey, strColor, content,
                        baseID, (double)unitID, 0f, iconSpriteName, 0, false, false);
        }
    }
}
