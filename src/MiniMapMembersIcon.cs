/*
 * Shows a member marker with a logo, a label, and the mIcon and mIconBG objects. It uses the same
 * 3 by 3 atlas constants, static pool fields, and scale, text and alpha helpers as the fortress
 * icon. Init only caches the logo's MeshFilter and its shared mesh. SeIcon records owner and shows
 * the logo without changing its mesh.
 */
using UnityEngine;

public class MiniMapMembersIcon : MonoBehaviour
{
    public const int k_rectCount = 3;
    private const float k_off = 1.0f / k_rectCount;

    public GameObject logo;
    public TextMesh txtMesh;
    public UnionIcon objIcon;
    public GameObject mIcon;                          // 震慑部
    public GameObject mIconBG;                        // 震慑部背景
    public GameObject objBase;

    private float curScale;

    Mesh m_mesh;
    Mesh m_sharedMesh;
    MeshFilter m_meshFilter;


    public int owner = -1;

    static Mesh[] m_meshPool;
    static Vector2[] uv;

    void Start()
    {
        Init();
    }

    private void InitMeshPool()
    {
        if (m_meshPool == null)
        {
            m_meshPool = new Mesh[k_rectCount * k_rectCount];

            for (int i = 0, n = m_meshPool.Length; i < n; i++)
            {
                m_meshPool[i] = Instantiate(m_sharedMesh) as Mesh;
            }

            Vector2[] rawUV = m_meshPool[0].uv;
            uv = new Vector2[rawUV.Length];

            for (int i = 0; i < rawUV.Length; i++)
            {
                uv[i] = rawUV[i] / k_rectCount;
            }
        }
    }

    void Init()
    {
        if (logo != null)
        {
            m_meshFilter = logo.GetComponent<MeshFilter>();
            m_sharedMesh = m_meshFilter.sharedMesh;
        }
    }

    public void SeIcon(int owner)
    {
        Init();
        this.owner = owner;
        logo.SetActive(true);
    }

    public void SetIcon()
    {
    }

    public void SetCheckPoint(int _owner)
    {
        this.owner = _owner;
    }

    public void SetText(string txt)
    {
        // Text goes through GameUtils.ConverCharArrayToUnicode before display.
        txt = GameUtils.ConverCharArrayToUnicode(txt);
        txtMesh.gameObject.SetActive(true);
        txtMesh.text = txt;
    }

    public void SetScale(float s)
    {
        // Exact-match skip. Only x and z change; y stays 1.
        if (s == curScale) return;

        curScale = s;
        objBase.transform.localScale = new Vector3(s, 1, s);
    }

    public void SetSelectAreaCtowerShow()
    {
        // Shows the whole icon with only mIcon and mIconBG visible, hiding the union icon and
        // label.
        this.gameObject.SetActive(true);
        objIcon.gameObject.SetActive(false);
        txtMesh.gameObject.SetActive(false);
        mIcon.SetActive(true);
        mIconBG.SetActive(true);

    }

    public void SetAlpha(float a)
    {
        // Writes shared materials, so all renderers using them change together.
        mIcon.GetComponent<Renderer>().sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
        mIconBG.GetComponent<Renderer>().sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
    }

}
