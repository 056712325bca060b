/*
 * Shows a fortress marker whose logo is one cell of a 3 by 3 texture atlas, chosen by owner, along
 * with a label and the mIcon and mIconBG objects. A static pool of nine mesh copies is built once
 * from the first initialized instance's logo mesh and is shared by all instances, so every icon
 * with one owner uses the same mesh. Init runs both in Start and in SetFortressIcon, so the pool
 * exists even if an icon is set before Start.
 */
using UnityEngine;

public class MiniMapFortressIcon : MonoBehaviour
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
                // Base UVs are shrunk to one atlas cell, so (1,1) becomes (1/3,1/3).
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

            InitMeshPool();
        }
    }

    public void SetFortressIcon(int owner)
    {
        Init();
        this.owner = owner;

        if (owner >= 0)
        {
            // For owner 0 to 8 the index equals owner. Row shifts U and column shifts V: owner 5
            // gives row 1 and column 2, so UV (1,1) maps to (2/3,1).
            int row = owner / k_rectCount;
            int col = owner % k_rectCount;
            int index = row * k_rectCount + col;

            m_mesh = m_meshPool[index];
            m_meshFilter.sharedMesh = m_mesh;

            logo.SetActive(true);

            Vector2[] nuvs = new Vector2[uv.Length];
            for (int i = 0; i < uv.Length; i++)
            {
                nuvs[i] = uv[i] + new Vector2(k_off * row, k_off * col);
            }
            m_mesh.uv = nuvs;
            
            // Every vertex is painted opaque white. An empty colors array is first sized to the
            // vertex count.
            Color c = new Color(1, 1, 1, 1);
            Color[] colors = m_mesh.colors;
            int vertexCount = m_mesh.vertices.Length;
            if (colors == null || colors.Length == 0)
            {
                colors = new Color[vertexCount];
            }
            for (int i = 0; i < vertexCount; i++)
            {

                colors[i] = c;
            }

            m_mesh.colors = colors;
        }
        else
        {
            // A negative owner hides the logo.
            logo.SetActive(false);
        }
    }

    public void SetFortressIcon()
    {
        SetFortressIcon(this.owner);
    }

    public void SetCheckPoint(int _owner)
    {
        this.owner = _owner;
    }

    public void SetText(string txt)
    {
        txt = GameUtils.ConverCharArrayToUnicode(txt);
        txtMesh.gameObject.SetActive(true);
        txtMesh.text = txt;
    }

    public void SetScale(float s)
    {
        if (s == curScale) return;

        curScale = s;
        objBase.transform.localScale = new Vector3(s, 1, s);
    }

    public void SetSelectAreaCtowerShow()
    {
        this.gameObject.SetActive(true);
        objIcon.gameObject.SetActive(false);
        txtMesh.gameObject.SetActive(false);
        mIcon.SetActive(true);
        mIconBG.SetActive(true);

    }

    /// <summary>
    /// Shared materials are written, so all renderers using them fade together.
    /// </summary>
    public void SetAlpha(float a)
    {
        mIcon.GetComponent<Renderer>().sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
        mIconBG.GetComponent<Renderer>().sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
    }

}
