/*
 * Builds and colours the minimap border mesh for one area and runs its selection animation.
 * SetMesh merges the area's polygons into one mesh, which it caches in NewMiniMapMgr by the first
 * key so a later call with that key reuses it. SetColor then writes a highlight-scaled colour into
 * every vertex. Selecting adds a bundled animation; deselecting removes it and restores the origin
 * colour from SetOriginColorAndHi, unless SetLock has frozen selection. Update reapplies colour
 * every frame in the editor, and in play mode only after an inspector change.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class MiniMapShareArea : MonoBehaviour
{
    const float k_blinkFreq = 0.1f;
    /// <summary>
    /// Highlight is packed into vertex colour by this factor: highlight 1 with white gives 0.1 per
    /// channel, so highlight 10 reaches full white.
    /// </summary>
    const float k_hilightPackFactor = 0.1f;

    float scale;
    float m_blinkTime;
    /// <summary>
    /// These defaults read NewMiniMapMgr.Instance when the component is constructed, so the
    /// manager's cHydra is the starting current and origin colour.
    /// </summary>
    public Color m_color = NewMiniMapMgr.Instance.cHydra;
    private Color m_colorPrev = NewMiniMapMgr.Instance.cHydra;
    /// <summary> 区域原始颜色 </summary>
    private Color m_originColor = NewMiniMapMgr.Instance.cHydra;
    private float m_originHilght = 1f;
    public float m_hilight = 1;
    private float m_hilightPrev = 1;
    Mesh m_mesh;
    bool isSelect = false;

    public bool m_isLock = false;
    /// <summary>
    /// The prev fields record what SetColor last applied, so in play mode only an inspector edit of
    /// m_color or m_hilight triggers a forced reapply.
    /// </summary>
    void Update()
    {
        if (!Application.isPlaying)
        {
            SetColor(m_color, m_hilight, true);
        }
        else
        {
            if (m_colorPrev != m_color || m_hilightPrev != m_hilight)
            {
                SetColor(m_color, m_hilight, true);
            }
        }
    }

    void OnDestroy()
    {
        // Edit mode cannot use Destroy, so the held mesh is removed immediately.
        if (!Application.isPlaying)
        {
            DestroyImmediate(m_mesh);
        }
    }

    #region SetMesh
    /// <summary>
    /// Only keys[0] is used, as the cache key in m_areaBorderMesh; on a hit the cached mesh is
    /// shared instead of built.
    /// </summary>
    public void SetMesh(int[] keys, List<Vector3> pointList, int[][] pointsIndex)
    {
        gameObject.name = "border";
        MeshFilter mf = gameObject.GetComponent<MeshFilter>();
        Mesh mesh = null;
        if (NewMiniMapMgr.Instance.m_areaBorderMesh.ContainsKey(keys[0]))
        {
            mesh = NewMiniMapMgr.Instance.m_areaBorderMesh[keys[0]];
            m_mesh = mesh;
            mf.sharedMesh = mesh;
            mf.sharedMesh.name = "border";
            SetColor(m_color, 1, false);
        }
        else
        {
            mesh = new Mesh();
            m_mesh = mesh;
            int vLength = 0; //长度
            int tLength = 0; //长度
            for (int z = 0; z < pointsIndex.Length; z++)
            {
                // Polygons with fewer than three indices cannot form a triangle and are skipped.
                if (pointsIndex[z].Length < 3)
                {
                    continue;
                }
                Mesh meshtemp = NewMiniMapMgr.Instance.CreateBorderMesh(pointList, pointsIndex[z]);
                // Counts are read before appending, so v is where this polygon's vertices start in
                // the merged arrays.
                int v = mesh.vertices.Length;
                int t = mesh.triangles.Length;
                if (z == 0)
                {
                    mesh.vertices = meshtemp.vertices;
                }
                else
                {
                    vLength = v;
                    Vector3[] temp = new Vector3[v + meshtemp.vertices.Length];
                    System.Array.Copy(mesh.vertices, 0, temp, 0, v);
                    System.Array.Copy(meshtemp.vertices, 0, temp, v, meshtemp.vertices.Length);
                    mesh.vertices = temp;
                }

                //添加Triangles
                if (z == 0)
                {
                    mesh.triangles = meshtemp.triangles;
                }
                else
                {
                    int[] ts = (int[])meshtemp.triangles.Clone();
                    for (int i = 0; i < ts.Length; i++)
                    {
                        // Shifts this polygon's indices past the vertices already merged; e.g.
                        // after a 4-vertex polygon, its index 0 becomes 4.
                        ts[i] += vLength;
                    }

                    int[] temp = new int[t + ts.Length];
                    System.Array.Copy(mesh.triangles, 0, temp, 0, t);
                    System.Array.Copy(ts, 0, temp, t, ts.Length);
                    mesh.triangles = temp;
                }

                if (z == 0)
                {
                    mesh.normals = meshtemp.normals;
                }
                else
                {
                    Vector3[] temp = new Vector3[v + meshtemp.normals.Length];
                    System.Array.Copy(mesh.normals, 0, temp, 0, v);
                    System.Array.Copy(meshtemp.normals, 0, temp, v, meshtemp.normals.Length);
                    mesh.normals = temp;
                }
                if (z == 0)
                {
                    mesh.uv = meshtemp.uv;
                }
                else
                {
                    Vector2[] temp = new Vector2[v + meshtemp.uv.Length];
                    System.Array.Copy(mesh.uv, 0, temp, 0, v);
                    System.Array.Copy(meshtemp.uv, 0, temp, v, meshtemp.uv.Length);
                    mesh.uv = temp;
                }
                if (z == 0)
                {
                    mesh.colors = meshtemp.colors;
                }
                else
                {
                    Color[] temp = new Color[v + meshtemp.colors.Length];
                    System.Array.Copy(mesh.colors, 0, temp, 0, v);
                    System.Array.Copy(meshtemp.colors, 0, temp, v, meshtemp.colors.Length);
                    mesh.colors = temp;
                }
            }
            mf.sharedMesh = mesh;
            mf.sharedMesh.name = "border";
            SetColor(m_color, 1, false);
            // Stored after building, so the next SetMesh with the same first key reuses this mesh.
            NewMiniMapMgr.Instance.m_areaBorderMesh[keys[0]] = mesh;
        }
    }
    #endregion

    #region SetColor
    public void SetColor(Color areaColor, float highlight = 1, bool forceSet = false)
    {
        // Does nothing when colour and highlight already match, unless forceSet; Update and
        // SetMesh call it without this check.
        if (!forceSet && areaColor == m_color && Mathf.Approximately(highlight, m_hilight)) return;
 
        if (m_mesh == null)
        {
            // MeshFilter.mesh gives this object its own mesh instance when none is held yet.
            m_mesh = gameObject.GetComponent<MeshFilter>().mesh;
        }
 
        if (m_mesh)
        {
            Color[] colors = m_mesh.colors;
            int vertexCount = m_mesh.vertices.Length;
            Vector2[] uvs = new Vector2[vertexCount];
 
            // A mesh without vertex colours gets a new array sized to its vertex count.
            if (colors == null || colors.Length == 0)
                colors = new Color[vertexCount];
          
            Color vertexColor = highlight * k_hilightPackFactor * areaColor;
            for (int i = 0; i < vertexCount; ++i)
                colors[i] = vertexColor;
            m_mesh.colors = colors;

            m_color = areaColor;
            m_hilight = highlight;
 
            // Syncing the prev values stops Update from reapplying the same colour next frame.
            m_colorPrev = m_color;
            m_hilightPrev = m_hilight;
        }
    }
    #endregion

    public void SetAlpha(float alpha)
    {
        // Alpha goes on the shared material, so every renderer using that material changes.
        this.GetComponent<Renderer>().sharedMaterial.SetFloat(PropertyToId.Property_ID_ALPHA, alpha);
    }

    public void SetSelect(bool isSelect)
    {
        // A locked area ignores both selecting and deselecting, and a call with the current state
        // does nothing.
        if (m_isLock) return;
        if (this.isSelect != isSelect)
        {
            this.isSelect = isSelect;
            if (this.isSelect)
            {
                // A new Animation component with the bundled borderAnim clip is added on each
                // selection and destroyed on deselection.
                Animation a = this.gameObject.AddComponent<Animation>();
                AnimationClip c = BundleManager.Instance.GetObject("MiniMap", "borderAnim", true) as AnimationClip;
                a.AddClip(c, c.name);
                a.clip = c;
                a.Play(c.name);
            }
            else
            {
                Animation a = this.gameObject.GetComponent<Animation>();
                if (a != null)
                {
                    Component.Destroy(a);
                }
                // Restores the colour and highlight last given to SetOriginColorAndHi.
                this.OnCancelSelect();
            }
        }
    }


    void OnCancelSelect()
    {
        this.SetColor(this.m_originColor, this.m_originHilght, false);
    }

    /// <summary> 设置区域原始颜色，改颜色会在cancel选中时恢复 </summary>
    public void SetOriginColorAndHi(Color areaColor, float highlight = 1, bool forceSet = false)
    {
        // The origin values are what deselection restores; the colour is applied now only if it
        // differs from the current one.
        this.m_originColor = areaColor;
        this.m_originHilght = highlight;
        this.SetColor(areaColor, highlight);
    }

    /// <summary>
    /// 设置区域是否被封锁，被封锁的区域不能被选中。跨服城战赛点条件不满足时被设置为锁定
    /// </summary>
    public void SetLock(bool isLock)
    {
        this.m_isLock = isLock;
    }
}
