/*
 * Shows one tower or checkpoint on the minimap: a logo quad that shows one cell of a 3x3 atlas and
 * is tinted by owner, plus a union icon, a label and a scalable base. A static pool of five
 * meshes, cloned from the first logo's mesh, and one set of UVs shrunk to a single cell are shared
 * by every instance. Each icon copies a pool mesh and offsets those UVs to its cell. Owner colours
 * come from MiniMapMgr's onwerColor table. SetMinimapIcon also spawns a linked MiniMapIconTower
 * the first time it runs.
 */
using UnityEngine;
public class MiniMapTowerIcon : MonoBehaviour
{
    public int checkPoint = -1;
    public int owner = -1;
    public const int k_rectCount = 3;
    /// <summary>
    /// Width of one atlas cell in UV space, matching k_rectCount cells per row.
    /// </summary>
    const float k_off = 1f / 3f;
    public GameObject logo;
    public TextMesh txtMesh;
    public UnionIcon objIcon;

    public GameObject mIcon;
    public GameObject mIconBG;

    public GameObject objBase;

    float curScale = 0;
    Mesh m_mesh;
    Mesh m_sharedMesh;
    MeshFilter m_meshFilter;
    /// <summary>
    /// Static, so the pool and cell UVs are built once and shared by every tower icon.
    /// </summary>
    static Vector2[] uv;
    static Mesh[] m_meshPool;

    static int colorCnt = 5;

    MiniMapIconTower m_minimapIcon;
    public MiniMapIconTower minimapIcon
    {
        get
        {
            return m_minimapIcon;
        }
        set
        {
            m_minimapIcon = value;
        }
    }

    void Start()
    {
        Init();
    }

    void OnDestroy()
    {
        if (m_mesh != null)
            Destroy(m_mesh);
    }

    /// <summary>
    /// Runs only while the pool is null: clones the shared mesh colorCnt times and divides its UVs
    /// by 3, e.g. (1,1) becomes (0.33,0.33), fitting the quad to the atlas cell at the UV origin.
    /// </summary>
    void InitMeshPool()
    {
        if (m_meshPool == null)
        {
            m_meshPool = new Mesh[colorCnt];
            for (int i = 0, imax = m_meshPool.Length; i < imax; i++)
            {
                m_meshPool[i] = (Mesh)GameObject.Instantiate(m_sharedMesh);
            }
            Vector2[] temp = m_meshPool[0].uv;
            uv = new Vector2[temp.Length];
            for (int i = 0; i < temp.Length; i++)
            {
                uv[i] = temp[i] / k_rectCount;
            }
        }
    }

    /// <summary>
    /// Called from Start and again from SetTowerIcon; without a logo nothing is set up.
    /// </summary>
    void Init()
    {
        if (logo != null)
        {
            m_meshFilter = logo.GetComponent<MeshFilter>();
            m_sharedMesh = m_meshFilter.sharedMesh;
            InitMeshPool();
        }
    }

    public void SetTowerIcon(int checkPoint, int owner)
    {
        Init();
        this.checkPoint = checkPoint;
        this.owner = owner;
        //无联盟直接设置为无主,寻找plistname==2187
        owner = 1;

        if (checkPoint >= 0)
        {
            // The column comes from the checkpoint and the row from owner 1; e.g. checkPoint 5
            // gives x 2, y 1 and offset (0.67, 0.33).
            int x = checkPoint % k_rectCount;
            int y = owner % k_rectCount;
            int index = y * k_rectCount + x;
            // Each icon gets its own copy of a pooled mesh, so UVs and colours set here affect
            // only this icon.
            if (m_mesh == null)
                m_mesh = (Mesh)GameObject.Instantiate(m_meshPool[this.owner]);
            // The copy is made once, so later owner changes keep the first pool mesh; this.owner
            // must be within 0 to colorCnt-1.
            m_meshFilter.sharedMesh = m_mesh;
            logo.SetActive(true);
            Vector2[] uvs = new Vector2[uv.Length];
            for (int i = 0; i < uv.Length; i++)
            {
                uvs[i] = uv[i] + new Vector2(k_off * x, k_off * y);
            }
            m_mesh.uv = uvs;

            {
                Color tempColor = new Color(1, 1, 1, 1);
                tempColor = this.GetColorByOwner(this.owner);
                Color[] colors = m_mesh.colors;
                int vertexCount = m_mesh.vertices.Length;

                if (colors == null || colors.Length == 0)
                    colors = new Color[vertexCount];

                // A neutral owner on checkpoint 1 or 2 replaces the owner colour with white at 0.3
                // alpha.
                if (this.owner == 1)
                {
                    if (checkPoint == 1 || checkPoint == 2)
                    {
                        tempColor = new Color(1, 1, 1, 0.3f);
                    }
                }

                for (int i = 0; i < vertexCount; ++i)
                    colors[i] = tempColor;
                m_mesh.colors = colors;
            }
        }
        else
        {
            // A negative checkpoint hides the logo and leaves the mesh untouched.
            logo.SetActive(false);
        }
    }

    public void SetTowerIcon(int owner)
    {
        // Keeps the stored checkpoint, so call SetCheckPoint first to change both.
        SetTowerIcon(checkPoint, owner);
    }

    public void SetCheckPoint(int checkpoint)
    {
        this.checkPoint = checkpoint;
    }

    public void SetText(string txt)
    {
        txt = GameUtils.ConverCharArrayToUnicode(txt);
        {
            this.txtMesh.gameObject.SetActive(true);
            this.txtMesh.text = txt;
        }
    }

    public void SetIcon(int icon)
    {
        if (icon > 0)
        {
            this.objIcon.gameObject.SetActive(true);
            WorldMapMgr.SetUnionIcon(this.objIcon, icon);
        }
        else
        {
            // With no union icon, checkpoint 4 hides the icon; other checkpoints show a
            // placeholder tinted red.
            if (this.checkPoint == 4)
            {
                GameUtils.TrySetAcitve(this.objIcon.gameObject, false);
            }
            else
            {
                GameUtils.TrySetAcitve(this.objIcon.gameObject, true);
                this.objIcon.SetIcon(-1, 16);
                this.objIcon.SetColor(Color.red, Color.red);
            }
        }
    }

    public void SetScale(float s)
    {
        // Repeated values are skipped; only X and Z are scaled, and height stays 1.
        if (s == curScale) return;
        curScale = s;
        objBase.transform.localScale = new Vector3(s, 1, s);
    }

    public void SetSelectAreaCtowerShow()
    {
        this.gameObject.SetActive(true);
        objIcon.gameObject.SetActive(false);
        txtMesh.gameObject.SetActive(false);
        this.mIcon.SetActive(true);
        this.mIconBG.SetActive(true);
    }
    public void SetMIconColor(int owner)
    {
        Color c = GetColorByOwner(owner);
        this.SetLogoColor(c);
    }

    /// <summary>
    /// Maps owners 0 to 4 onto MiniMapMgr owner keys; any other owner uses key 0.
    /// </summary>
    Color GetColorByOwner(int owner)
    {
        int colorkey = 0;
        if (owner == 1)
        {
            colorkey = MiniMapMgr.PointOwnerUnoccupiedOrNeutral;
        }
        else if (owner == 2)
        {
            colorkey = MiniMapMgr.PointOwnerFriendly;
        }
        else if (owner == 0)
        {
            colorkey = MiniMapMgr.PointOwnerEnemy;
        }
        else if (owner == 3)
        {
            colorkey = MiniMapMgr.PointOwnerFriendlyBySetting;
        }
        else if (owner == 4)
        {
            colorkey = MiniMapMgr.PointOwnerEnemyBySetting;
        }
        Color color = Singleton<MiniMapMgr>.Instance.onwerColor[colorkey];
        return color;
    }

    public void SetLogoColor(Color LOGOColor)
    {
        // Accessing mesh gives mIcon its own instance, so tinting does not change other icons that
        // use the shared mesh.
        Mesh mesh = this.mIcon.GetComponent<MeshFilter>().mesh;
        Color[] colors = mesh.colors;
        int vertexCount = mesh.vertexCount;
        if (colors == null || colors.Length == 0)
            colors = new Color[vertexCount];

        for (int i = 0; i < vertexCount; ++i)
            colors[i] = LOGOColor;
        mesh.colors = colors;
    }

    public void SetAlpha(float a)
    {
        // Alpha goes on shared materials, so it reaches every renderer that uses them.
        this.mIcon.GetComponent<Renderer>().sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
        this.mIconBG.GetComponent<Renderer>().sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, a);
    }

    /// <summary>
    /// 建筑图标的设置 currcolor
    /// </summary>
    public void SetMinimapIcon(XLuaStruct.MiniMapIconData data)
    {
        // The tower icon is spawned from the pool once, parented under the manager's towers node
        // and placed at the converted coordinate at height 0; later calls only refresh its data.
        if (minimapIcon == null)
        {
            Vector2 posCoordinate = WorldMapConfig.CoordinateToPos(data.pos);
            GameObject minimapIconGo = PoolManager.Spawn("MiniMapIconTower", false);
            minimapIconGo.transform.parent = NewMiniMapMgr.Instance.m_towersIconParent.transform;
            minimapIconGo.transform.position = new Vector3(posCoordinate.x, 0, posCoordinate.y);
            MiniMapIconTower iconTower = minimapIconGo.GetComponent<MiniMapIconTower>();
            minimapIcon = iconTower;
        }
        // Type 4 selects icon type 1; every other type uses 0.
        int iconType = data.type != 4 ? 0 : 1;
        minimapIcon.SetShowData(data);
        minimapIcon.SetIconType(iconType);
        minimapIcon.SetIcon();
    }
}
