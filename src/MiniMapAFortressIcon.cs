/*
 * Shows a fortress marker on the minimap, with a logo, owner text and icon parts that can be
 * toggled, scaled and faded. Init caches the logo's mesh, which InitMeshPool needs to build a
 * static pool of nine copies and a UV set scaled to a third. Both are shared by all instances.
 */
using UnityEngine;

public class MiniMapAFortressIcon : MonoBehaviour
{
    public GameObject objBase;
    public GameObject logo;
    public TextMesh txtMesh;
    public int owner = -1;
    public UnionIcon objIcon;
    public GameObject mIcon;
    public GameObject mIconBG;
    private float curScale = 0f;

    private Mesh m_mesh;
    private Mesh m_sharedMesh;
    private MeshFilter m_meshFilter;

    public const int k_rectCount = 3;
    const float k_off = 1f / 3;

    static Vector2[] uv;
    static Mesh[] m_meshPool;

    void Start()
    {
        Init();
    }

    void InitMeshPool()
    {
        // Runs once per type, since pool and uv are static, so later instances reuse the first
        // instance's copies; Init must have set m_sharedMesh beforehand.
        if (m_meshPool == null)
        {
            m_meshPool = new Mesh[9];
            for (int i = 0, iMax = m_meshPool.Length; i < iMax; i++)
            {
                m_meshPool[i] = Mesh.Instantiate(m_sharedMesh) as Mesh;
            }

            var temp = m_meshPool[0].uv;
            uv = new Vector2[temp.Length];
            for (int i = 0; i < temp.Length; i++)
            {
                // Divides each UV by 3 in both axes, so (1, 1) becomes (0.33, 0.33).
                uv[i] = temp[i] / 3;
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

    public void SetFortressIconActive(bool show)
    {
        logo.SetActive(show);
    }

    public void SetFortressIcon(int owner)
    {
        // Re-reads the logo mesh before storing the owner; the overload below reuses the stored
        // owner.
        Init();
        this.owner = owner;        
    }

    public void SetFortressIcon()
    {
        SetFortressIcon(owner);        
    }
  
    public void SetCheckPoint(int _owner)
    {
        owner = _owner;
    }

    public void SetText(string txt)
    {
        txt = GameUtils.ConverCharArrayToUnicode(txt);
        txtMesh.gameObject.SetActive(true);
        this.txtMesh.text = txt;
    }

    public void SetScale(float s)
    {
        // curScale starts at 0, so the first non-zero scale is always applied; only X and Z scale,
        // and Y stays 1.
        if(s == curScale)
        {
            return;
        }
        curScale = s;
        objBase.transform.localScale = new Vector3(s, 1, s);
    }

    public void SetSelectAreaCtowerShow()
    {
        gameObject.SetActive(true);
        objIcon.gameObject.SetActive(false);
        txtMesh.gameObject.SetActive(false);
        mIcon.SetActive(true);
        mIconBG.SetActive(true);
    }

    public void SetAlpha(float a)
    {
        // Both shared materials change, so every object that uses them fades too.
        mIcon.GetComponent<Renderer>().sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
        mIconBG.GetComponent<Renderer>().sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
    }
}
