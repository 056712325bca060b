/*
 * Builds and styles the border ribbon mesh drawn around an alliance's territory on the world map.
 * SetMesh picks a corner style and turns per-region point counts into index loops.
 * CreateBorderMesh then pushes each loop out into rings of vertices at the k_lineWidthList
 * distances, collects them in a static BorderMeshRef and copies them into the corner MeshFilter's
 * mesh. SetMeshUV fills UVs separately, choosing one of three layouts from build state and corner
 * type and a level from camera height, and only after SetMesh has set hasInit. SetColor writes
 * vertex colours, and SetMaterial picks among materials cached on WorldMapMgr.
 */
using System.Collections.Generic;
using UnityEngine;


public class MapAllianceTerritory : MonoBehaviour
{
    private const float k_blinkFreq = 0.1f;
    // lod flod min/max
    const float k_ShowMeshLevel_min = 100f;
    /// <summary>
    /// NeedReSetMeshUV and GetMeshUVLodLevel split this 100 to 176 flod range into equal steps.
    /// </summary>
    const float k_ShowMeshLevel_max = 176f;

    /// <summary>
    /// Three vertex offsets relative to a border point's first ring vertex; CreateBorderMesh adds
    /// the point's base index to each.
    /// </summary>
    public struct Triangle
    {
        public int a;
        public int b;
        public int c;

        public Triangle(int x, int y, int z)
        {
            a = x;
            b = y;
            c = z;
        }
    }

    public enum CornerType
    {   
        Right = 0,
        Rounded = 1,
    } 
     
    /// <summary>
    /// Only isBuildDone is read here; it picks the material in SetMaterial and the UV layout in
    /// SetMeshUV, so SetTerritoryData should run before either.
    /// </summary>
    private XLuaStruct.MapTerritoryData territoryData;
    
    private float scale;

    /// <summary>
    /// 闪烁过渡时间
    /// </summary>
    private float m_blinkTime;

    private CornerType m_cornerType;

    /// <summary>
    /// Read at indices 0 to 3 by the material getters below, and only while the matching
    /// WorldMapMgr slot is still null.
    /// </summary>
    public Material[] m_changeMaterials;
    public Transform m_corner;

    /// <summary>
    /// Editable in the inspector; Update compares it and m_hilight with the Prev copies and
    /// re-applies vertex colours when either differs.
    /// </summary>
    public Color m_color = NewMiniMapMgr.Instance.cHydra;      // 颜色
    public Color m_colorPrev = NewMiniMapMgr.Instance.cHydra;    // 记录上一帧颜色
    private Color m_originColor = NewMiniMapMgr.Instance.cHydra; // 初始颜色
    private float m_originHilght = 1f;      // 初始亮度

    /// <summary>
    /// Built by SetMeshWithoutUV and reused on rebuilds; while null, SetMeshUV and SetColor take
    /// the corner MeshFilter's sharedMesh instead.
    /// </summary>
    private Mesh mesh;

    private Mesh m_mesh
    {
        get
        {
            return mesh;
        }
        set
        {
            mesh = value;
        }
    }

    /// <summary>
    /// Seeds WorldMapMgr's shared slot from m_changeMaterials[0] on first use, so the first
    /// instance to ask fixes the material for all territories; the next three getters do the same
    /// for indices 1 to 3.
    /// </summary>
    private Material material
    {
        get
        {
            if (WorldMapMgr.getInstance().m_mapTerritorySharedMaterial == null)
            {
                WorldMapMgr.getInstance().m_mapTerritorySharedMaterial = m_changeMaterials[0];
            }
            return WorldMapMgr.getInstance().m_mapTerritorySharedMaterial;
        }
    }

    private Material material2
    {
        get
        {
            if (WorldMapMgr.getInstance().m_mapTerritorySharedMaterial2 == null)
            {
                WorldMapMgr.getInstance().m_mapTerritorySharedMaterial2 = m_changeMaterials[1];
            }
            return WorldMapMgr.getInstance().m_mapTerritorySharedMaterial2;
        }
    }

    private Material material3
    {
        get
        {
            if (WorldMapMgr.getInstance().m_mapTerritorySharedMaterial3 == null)
            {
                WorldMapMgr.getInstance().m_mapTerritorySharedMaterial3 = m_changeMaterials[2];
            }
            return WorldMapMgr.getInstance().m_mapTerritorySharedMaterial3;
        }
    }

    private Material material4
    {
        get
        {
            if (WorldMapMgr.getInstance().m_mapTerritorySharedMaterial4 == null)
            {
                WorldMapMgr.getInstance().m_mapTerritorySharedMaterial4 = m_changeMaterials[3];
            }
            return WorldMapMgr.getInstance().m_mapTerritorySharedMaterial4;
        }
    }

    /// <summary>
    /// One offset distance per vertex ring; its length is the ring count per border point in mesh
    /// and UV building, and NeedReSetMeshUV needs more than three entries.
    /// </summary>
    public float[] k_lineWidthList;
    /// <summary>
    /// V coordinates for ring 0, ring 1 and the last ring in CreateBorderMeshUV and
    /// CreateBorderMeshUV3, so at least three entries are read.
    /// </summary>
    public float[] k_lineUVList;

    private bool isSelect; //是否被选中

    /// <summary>
    /// Level count for GetMeshUVLodLevel; it must exceed 3 for the step there to be finite and
    /// positive.
    /// </summary>
    public int cornerLength;
    private List<Vector3> pointList;
    private int[] m_pointIndex;
    private List<Vector3> m_cornerPtList = new List<Vector3>();

    private List<Vector3> m_pointList
    {
        get
        {
            if (pointList == null)
            {
                pointList = new List<Vector3>();
            }
            return pointList;
        }
        set { pointList = value; }
    }

    private int[] m_indexSingle = new int[1];
    public float m_speed = 3f;
    public float m_hilight = 1f;
    private float m_hilightPrev = 1f;
    public float k_hilightPackFactor = 0.1f;
    public bool m_needPlayAnim;

    // 三角形网格的边缘点index，一个组数组的数量代表一块不规则区域
    private int[][] m_pointsIndex;

    /// <summary>
    /// Static, so every instance shares it; SetMeshWithoutUV resets it before each build and copies
    /// it into the mesh right after.
    /// </summary>
    private static BorderMeshRef meshRef = new BorderMeshRef();
    /// <summary>
    /// Reused by GetTrianglesIndexsByLength, which clears and refills it on every call, so a
    /// returned dictionary holds only until the next call.
    /// </summary>
    private static Dictionary<int, Triangle> mTriangles = new Dictionary<int, Triangle>();
     
    /// <summary>
    /// Set by SetMesh and cleared by ResetData; SetMeshUV does nothing while it is false.
    /// </summary>
    private bool hasInit;

    private LodControlBase lodCom;
    #region public func
    public void ResetData()
    {
        hasInit = false;
    }
    private void OnEnable()
    {
    }

    public void ResetMesh()
    {
    }

    #endregion

    // Use this for initialization
    void Awake()
    {
        lodCom = GetComponent<LodControlBase>();
    }

    // Update is called once per frame
    void Update()
    {
        // In edit mode colours are re-applied every frame so inspector edits show at once; in play
        // mode only when m_color or m_hilight differ from the last applied values.
        if (!Application.isPlaying)
        {
            SetOriginColorAndHi(m_color, m_hilight, true);
        }
        else if (m_colorPrev != m_color || m_hilightPrev != m_hilight)
        {
            SetOriginColorAndHi(m_color, m_hilight, true);
        }

    }

    #region private func
    // 设置联盟领土数据
    public void SetTerritoryData(XLuaStruct.MapTerritoryData data)
    {
        territoryData = new XLuaStruct.MapTerritoryData();
        territoryData = data;
    }

    public void SetPlayAnim(bool isPlay)
    {
        // Uses the legacy Animation component and sets every state's speed to m_speed each time
        // playback starts.
        if (isPlay)
        {
            animation.Play();
            foreach (AnimationState s in animation)
            {
                s.speed = m_speed;
            }
        }
        else
        {
            animation.Stop();
        }
    }

    public void SetMaterial()
    {
        CornerType type = m_cornerType;
        Transform tran = GetTranByType(type);
        // Built territories get the first shared material; unfinished ones get the fourth for
        // Right corners and the third for Rounded.
        tran.renderer.material = territoryData.isBuildDone ? material : (type == CornerType.Right ? material4 : material3);
    }

    void OnDestroy()
    {
        // A mesh made with new Mesh() is not released along with the component, so in edit mode it
        // is destroyed here.
        if (!Application.isPlaying)
        {
            DestroyImmediate(m_mesh);
        }
    }
    #endregion

    #region Mesh

    /// <summary>
    /// Turns per-region point counts into consecutive index loops into the flat point list: counts
    /// [3, 4] give [[0,1,2],[3,4,5,6]].
    /// </summary>
    public int[][] GetPointIndexOnlyEdge(int[] _pointIndex)
    {
        int gCount = _pointIndex.Length;
        int[][] pointsIndex = new int[gCount][];
        int nextIndex = 0;
        for (int k = 0; k < gCount; k++)
        {
            int pCount = _pointIndex[k];
            pointsIndex[k] = new int[pCount];
            for (int p = 0; p < pCount; p++)
            {
                pointsIndex[k][p] = nextIndex++;
            }
        }

        return pointsIndex;
    }

    Transform GetTranByType(CornerType type)
    {
        // Every corner type maps to m_corner, so both styles share one renderer and mesh filter.
        return m_corner;
    }

    MeshFilter GetMeshByType(CornerType type)
    {
        Transform pTrans = GetTranByType(type);
        MeshFilter pFilter = pTrans.GetComponent<MeshFilter>();
        return pFilter;
    }

    public CornerType GetCornerType(int territorySType)
    {
        if (territorySType == 0)
        {
            return CornerType.Rounded;
        }
        else
        {
            return CornerType.Right;
        }
    }

    public void SetMesh(int territorySType, List<Vector3> pointList, int[] _pointIndex, List<Vector3> pointList_noAccess, int[] pointIndex_noAccess, bool needUpdateOnce = false)
    {
        m_cornerType = GetCornerType(territorySType);

        if(m_cornerType != CornerType.Right)
        {
            // Rounded borders take their points from WorldMapMgr.GetCornerPoint, and each region
            // count is multiplied by 7 to index that list; this changes the caller's array in
            // place.
            pointList = WorldMapMgr.getInstance().GetCornerPoint(m_cornerType, pointList, _pointIndex);
            for (int i = 0; i < _pointIndex.Length; i++)
            {
                _pointIndex[i] *= 7;
            }
            SetMeshWithoutUV(m_cornerType, pointList, _pointIndex);
        }
        else
        {
            SetMeshWithoutUV(m_cornerType, pointList_noAccess, pointIndex_noAccess);
        }
      
        hasInit = true;

        // UVs are forced right after the geometry so the new vertices match the current camera
        // flod; the default old LodInfo is never compared, because the force flag skips the change
        // test.
        LodInfo newFlod = new LodInfo();
        lodCom.isNeedUpdateOnce = true;
        newFlod.flod = CameraUtils.Instance.CameraCtr.curLodInfo.flod;
        SetAllMeshUV(newFlod, new LodInfo(), true);
    }

    // 线条是由两种线拼接组成的,放球的时候位置是沿着左下角的顶点向左右延伸的所以直线是由两个三角形组成的，
    // 转弯的时候则是由一个三角形和一个直线组成的，两个直线的4个顶点构成三角形。
    public void SetMeshWithoutUV(CornerType type,List<Vector3> pointList, int[] _pointIndex)
    {
        m_pointList = pointList;
        int[][] pointsIndex = GetPointIndexOnlyEdge(_pointIndex);
        m_pointsIndex = pointsIndex;

        meshRef.Reset();
        int border_width = 0;
        int whole_length = 0;

        for (int i = 0; i < pointsIndex.Length; i++)
        {
            // Loops with fewer than three points are skipped, and SetMeshUV applies the same
            // filter, which keeps the UV count equal to the vertex count.
            if (pointsIndex[i].Length < 3)
            {
                continue;
            }
            float[] k_lineWidth = k_lineWidthList;
            BorderMeshRef borderMesh = CreateBorderMesh(pointList, pointsIndex[i], k_lineWidth, meshRef);
        }
        Mesh mesh = m_mesh != null ? m_mesh : new Mesh();
        mesh.Clear();
        mesh.vertices = meshRef.vertices.ToArray();
        mesh.triangles = meshRef.triangles.ToArray();
        mesh.normals = meshRef.normals.ToArray();
        mesh.colors = meshRef.colors.ToArray();
        m_mesh = mesh;

        MeshFilter pMeshFilter = GetMeshByType(type);
        pMeshFilter.sharedMesh = mesh;
        pMeshFilter.sharedMesh.name = "territory";
    }

    public bool NeedReSetMeshUV(LodInfo newLod, LodInfo oldLod)
    {
        float[] k_lineWidth = k_lineWidthList;
        // Thresholds run from 100 up to 176 in len - 3 equal steps; with six widths the step is 76
        // / 3 and the thresholds are 100, 125.3, 150.7 and 176. A rebuild is needed as soon as
        // IsLodChanged reports a change for any of them.
        float step = (k_ShowMeshLevel_max - k_ShowMeshLevel_min) / ((k_lineWidth.Length) - 3);
        for (int i = 2; i < k_lineWidth.Length; i++)
        {
            if (CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShowMeshLevel_min + step * (i - 2)))
            {
                return true;
            }
        }
        return false;
    }

    public int GetMeshUVLodLevel(float flod)
    {
        // A higher flod gives a lower level. With cornerLength 7 the step is 19 and the thresholds
        // are 100, 119, 138, 157 and 176: flod 90 gives 6, 130 gives 4, 176 gives 2, and anything
        // above 176 falls through to cornerLength - 10, here -3.
        float step = (k_ShowMeshLevel_max - k_ShowMeshLevel_min) / (cornerLength - 3);

        for (int i = 0; i < cornerLength - 2; i++)
        {
            if (flod <= (k_ShowMeshLevel_min + step * i))
            {
                return cornerLength - i - 1;
            }
        }
        return cornerLength - 10;
    }

    // 不同镜头高度 minimap
    public void SetAllMeshUV(LodInfo curFlod, LodInfo oldFlod = new LodInfo(), bool isForce = false)
    {
        CornerType type = m_cornerType;

        SetMeshUV(type, curFlod, oldFlod, isForce);
        SetOriginColorAndHi(m_color, m_hilight, true);
    }

    public void SetMeshUV(CornerType type,LodInfo curFlod,LodInfo oldFlod = new LodInfo(),bool isForce = false)
    {
        bool needReset = isForce ? true : NeedReSetMeshUV(oldFlod, curFlod);
        int lodLevel = GetMeshUVLodLevel(curFlod.flod);

        if (!hasInit || !needReset)
        {
            return;
        }

        int[][] pointsIndex = m_pointsIndex;
        List<Vector3> pointList = m_pointList;
        List<Vector2> listUV = new List<Vector2>();
        for (int i = 0; i < pointsIndex.Length; i++)
        {
            if (pointsIndex[i].Length < 3)
            {
                continue;
            }
            float[] k_lineWidth = k_lineWidthList;

            // Unfinished territories use UVs that follow the border (UV2 for Rounded, UV3 for
            // Right); finished ones use the per-level layout of CreateBorderMeshUV for either
            // corner type, which matches SetMaterial.
            if(!territoryData.isBuildDone && type == CornerType.Rounded)
            {
                CreateBorderMeshUV2(pointList, pointsIndex[i], k_lineWidth, listUV, lodLevel);
            }
            else if(!territoryData.isBuildDone)
            {
                CreateBorderMeshUV3(pointList, pointsIndex[i], k_lineWidth, listUV, lodLevel);
            }
            else
            {
                CreateBorderMeshUV(pointList, pointsIndex[i], k_lineWidth, listUV, lodLevel);
            }
            
        }

        if (m_mesh == null)
        {
            m_mesh = GetMeshByType(type).sharedMesh;
        }

        // Each generator adds points times width count, the same as CreateBorderMesh, so uv gets
        // one entry per vertex.
        m_mesh.uv = listUV.ToArray();
        MeshFilter pMeshFilter = GetMeshByType(type);
        pMeshFilter.sharedMesh.uv = m_mesh.uv;
    }

    public void SetOriginColorAndHi(Color areaColor, float highlight = 1f, bool forceSet = false)
    {
        // SetColor runs before the fields are updated, so its unchanged-check compares against the
        // previous values; the Prev copies then stop Update from applying the same values again.
        SetColor(m_cornerType, areaColor, highlight, forceSet);

        //记录1级颜色以便平滑变化
        m_color = areaColor;
        m_hilight = highlight;
        m_colorPrev = m_color;
        m_hilightPrev = m_hilight;
    }

    public void SetColor(CornerType type, Color areaColor, float highlight = 1f, bool forceSet = false)
    {
        if (!forceSet && areaColor == m_color && Mathf.Approximately(highlight, m_hilight))
        {
            return;
        }

        //给Mesh的每个点设置顶点颜色
        if (m_mesh == null)
        {
            m_mesh = GetMeshByType(type).sharedMesh;
        }
        if (m_mesh)
        {
            Color[] colors = m_mesh.colors;
            int pointsCount = m_mesh.vertices.Length;
            if (colors == null || colors.Length == 0)
            {
                colors = new Color[pointsCount];
            }
            // The whole colour, alpha included, is scaled: highlight 1 with factor 0.1 turns (1,
            // 0.5, 0, 1) into (0.1, 0.05, 0, 0.1).
            Color col = highlight * k_hilightPackFactor * areaColor;
            for (int i = 0; i < pointsCount; i++)
            {
                colors[i] = col;
            }
            m_mesh.colors = colors;
        }
    }

    public void SetAlpha(float alpha)
    {
        // sharedMaterial is the material asset itself, so every renderer using it gets the new
        // alpha.
        renderer.sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, alpha);
    }

    /// <summary>
    /// Gives each border point a running signed distance along the loop, used as U. A segment along
    /// +x or +z adds its length, one along -x or -z subtracts it, and a diagonal keeps the last
    /// sign, which starts at -1. A 2-by-2 square walked +z, +x, -z, -x yields [0, 2, 4, 2];
    /// offScale 3 makes that [0, 0.67, 1.33, 0.67].
    /// </summary>
    public static float[] CreateBorderMeshUVPos(List<Vector3> pointList, int[] pointsIndex, float[] k_lineWidthArr, int offScale = 1)
    {
        List<float> startUV = new List<float>();
        float cout = 0;
        float dirInt = -1;
        for (int i = 0, count = pointsIndex.Length; i < count; i++)
        {
            var point0 = pointList[pointsIndex[i % count]];
            var point1 = pointList[pointsIndex[(i + 1) % count]];
            var distance = point1 - point0;
            var len = distance.magnitude;
            startUV.Add(cout / offScale);
            if (distance.x == 0)
            {
                dirInt = distance.z > 0 ? 1 : -1;
            }
            else if (distance.z == 0)
            {
                dirInt = distance.x > 0 ? 1 : -1;
            }

            cout += dirInt * len;
        }

        return startUV.ToArray();
    }

    /// <summary>
    /// Vertices run point by point, then ring by ring, as in CreateBorderMesh. Rings 0, 1 and the
    /// last get the running distance as U and V 0.98, 0.78 and 0.01. Middle rings get U 0 and a V
    /// that falls from 0.9 in steps of 0.89 / (lodLevel - 1) down to 0.01 at ring lodLevel, and
    /// stays 0.01 past it. With lodLevel 4, rings 2 to 4 get about 0.60, 0.31 and 0.01.
    /// </summary>
    public static void CreateBorderMeshUV2(List<Vector3> pointList, int[] pointsIndex, float[] k_lineWidthArr, List<Vector2> listUV, int lodLevel = 2)
    {
        float[] startUV = CreateBorderMeshUVPos(pointList, pointsIndex, k_lineWidthArr);
        var k_lineLen = k_lineWidthArr.Length;
        var groupCount = k_lineLen;
        var pointCount = pointsIndex.Length * groupCount;
        Vector2 uv = new Vector2();
        for (int i = 0; i < pointCount; i++)
        {
            var startUVy = startUV[i / groupCount];

            if (i % groupCount == 0)
            {
                uv = new Vector2(startUVy, 0.98f);
            }
            else if (i % groupCount == 1)
            {
                uv = new Vector2(startUVy, 0.78f);    
            }
            else if (i % groupCount == groupCount - 1)
            {
                uv = new Vector2(startUVy, 0.01f);

            }
            else
            {
                int index = i % groupCount;
                float step = 0.89f / (lodLevel - 1);
                if (index <= lodLevel)
                {
                    uv = new Vector2(0, 0.9f - step * (index - 1));
                }
                else
                {
                    uv = new Vector2(0, 0.01f);
                }
            }
            listUV.Add(uv);
        }
    }

    /// <summary>
    /// Same layout as CreateBorderMeshUV2, except that the running distance is divided by 3 and the
    /// outer-ring V values come from k_lineUVList.
    /// </summary>
    public void CreateBorderMeshUV3(List<Vector3> pointList, int[] pointsIndex, float[] k_lineWidthArr, List<Vector2> listUV, int lodLevel = 2)
    {
        var uvOffset = 3;
        float[] startUV = CreateBorderMeshUVPos(pointList, pointsIndex, k_lineWidthArr, uvOffset);
        var k_lineLen = k_lineWidthArr.Length;
        var groupCount = k_lineLen;
        var pointCount = pointsIndex.Length * groupCount;
        Vector2 uv = new Vector2();
        for (int i = 0; i < pointCount; i++)
        {
            var startUVy = startUV[i / groupCount];

            if (i % groupCount == 0)
            {
                uv = new Vector2(startUVy, k_lineUVList[0]);
            }
            else if (i % groupCount == 1)
            {
                uv = new Vector2(startUVy, k_lineUVList[1]);
            }
            else if (i % groupCount == groupCount - 1)
            {
                uv = new Vector2(startUVy, k_lineUVList[2]);

            }
            else
            {
                int index = i % groupCount;
                float step = 0.89f / (lodLevel - 1);
                if (index <= lodLevel)
                {
                    uv = new Vector2(0, 0.9f - step * (index - 1));
                }
                else
                {
                    uv = new Vector2(0, 0.01f);
                }
            }
            listUV.Add(uv);
        }
    }

    /// <summary>
    /// No running distance here: the outer rings share U = (lodLevel - 2 + 0.5) / 10, the centre of
    /// one tenth of the U range per level, so level 2 gives 0.05 and level 4 gives 0.25.
    /// </summary>
    public void CreateBorderMeshUV(List<Vector3> pointList, int[] pointsIndex, float[] k_lineWidthArr, List<Vector2> listUV, int lodLevel = 2)
    {
        var k_lineLen = k_lineWidthArr.Length;
        var groupCount = k_lineLen;
        var pointCount = pointsIndex.Length * groupCount;
        float startU = (lodLevel - 2 + 0.5f) / 10f;
        Vector2 uv = new Vector2();
        for (int i = 0; i < pointCount; i++)
        {
            if (i % groupCount == 0)
            {
                uv = new Vector2(startU, k_lineUVList[0]);
            }
            else if (i % groupCount == 1)
            {
                uv = new Vector2(startU, k_lineUVList[1]);
            }
            else if (i % groupCount == groupCount - 1)
            {
                uv = new Vector2(startU, k_lineUVList[2]);
            }
            else
            {
                int index = i % groupCount;
                float step = 0.89f / (lodLevel - 1);
                if (index <= lodLevel)
                {
                    uv = new Vector2(0, 0.9f - step * (index - 1));
                }
                else
                {
                    uv = new Vector2(0, 0.01f);
                }
            }
            listUV.Add(uv);
        }
    }

    /// <summary>
    /// Appends to meshRef rather than replacing it, so several loops share one mesh;
    /// meshRefVertexCount shifts this loop's triangle indices past the vertices of earlier loops.
    /// </summary>
    public BorderMeshRef CreateBorderMesh(List<Vector3> pointList, int[] pointsIndex, float[] k_lineWidthArr, BorderMeshRef meshRef)
    {
        var k_lineLen = k_lineWidthArr.Length;
        var groupCount = k_lineLen;
        var pointCount = pointsIndex.Length * groupCount;
        int meshRefVertexCount = meshRef.vertices.Count;

        for (int i = 0; i < pointsIndex.Length; i++)
        {
            var point = pointList[pointsIndex[i]];
            var prevPoint = pointList[pointsIndex[(i - 1 + pointsIndex.Length) % pointsIndex.Length]];
            var postPoint = pointList[pointsIndex[(i + 1) % pointsIndex.Length]];

            // The unit directions to the next and previous neighbours add up to the corner's
            // bisector, and the sign of the cross product's y tells convex corners from concave
            // ones.
            var prevDistance = (postPoint - point);
            var prevDir = prevDistance.normalized;
            var postDir = (prevPoint - point).normalized;

            var midAngle = Vector3.Angle(postDir, prevDir) / 2;
            var midAngleN = Mathf.Deg2Rad * midAngle;
            var nextDirm = prevDir + postDir;
            var cross = Vector3.Cross(prevDir, postDir);

            float sin = Mathf.Sin(midAngleN) * Mathf.Sign(cross.y);
            for (int j = 0; j <= groupCount - 1; j++)
            {
                // Moving width / sin(half angle) along the bisector keeps the vertex at that width
                // from both edges; at a right angle sin 45° is about 0.707, so width 1 moves about
                // 1.41.
                float distanceAdd = k_lineWidthArr[j] / sin;
                var capPos = nextDirm.normalized * distanceAdd + point;
                meshRef.vertices.Add(capPos);
            }
        }

        var trianglesMap = GetTrianglesIndexsByLength(groupCount);
        int vertexCount = pointsIndex.Length * groupCount;
        for (int i = 0; i < pointsIndex.Length; i++)
        {
            for (int j = 0; j < (groupCount - 1) * 2; j++)
            {
                var index = i * 3 * (groupCount - 1) * 2 + (j * 3);
                var triangle = trianglesMap[j];
                meshRef.triangles.Add(i * groupCount + triangle.a + meshRefVertexCount);
                // Only b and c can reach past the last point, so the modulo wraps them onto the
                // first point and closes the loop; a stays below groupCount.
                meshRef.triangles.Add((i * groupCount + triangle.b) % vertexCount + meshRefVertexCount);
                meshRef.triangles.Add((i * groupCount + triangle.c) % vertexCount + meshRefVertexCount);
            }
        }

        for (int i = 0; i < pointCount; i++)
        {
            meshRef.normals.Add(-Vector3.forward);
        }
 
        for (int i = 0; i < pointCount; i++)
        {
            meshRef.colors.Add(m_color);
        }

        return meshRef;
    }

    /// <summary>
    /// For each ring pair p0 and p0 + 1, it adds two triangles that join this point's offsets p0
    /// and p0 + 1 to the next point's offsets p0 + groupCount and p0 + groupCount + 1. Keys count
    /// down from the top. With groupCount 3, keys 3 and 2 hold (0,3,4) and (0,4,1), and keys 1 and
    /// 0 hold (1,4,5) and (1,5,2).
    /// </summary>
    public static Dictionary<int, Triangle> GetTrianglesIndexsByLength(int groupCount)
    {
        mTriangles.Clear();

        int triangleCount = 2 * (groupCount - 1);
        for (int i = 0; i < triangleCount; i += 2)
        {
            var p0 = i >> 1;
            mTriangles.Add(triangleCount - i - 1, new Triangle(p0, p0 + groupCount, p0 + groupCount + 1));
            mTriangles.Add(triangleCount - i - 2, new Triangle(p0, p0 + groupCount + 1, p0 + 1));
        }
        return mTriangles;
    }
    #endregion
}
