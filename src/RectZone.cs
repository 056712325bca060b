/*
 * Builds a flat ring mesh that traces a rounded rectangle. GameUtils.GetRoundRect gives an inner
 * and an outer outline, at scale minus and plus half the edge width, and their points are
 * interleaved into a strip closed by repeating the first pair. UV x runs across the band (0 inner,
 * 1 outer) and UV y runs along the perimeter. Create rebuilds everything, while SetEdgeSize
 * followed by ResetEdgeSize only moves the vertices of the existing mesh.
 */
using UnityEngine;

public class RectZone : MonoBehaviour 
{
    public Material material;
    
    public Vector2 scale;
    
    public float edgeSize;
    
    public float radius;
    public int slice;
    
    private GameObject meshGo;
    private Mesh _mesh;

    /// <summary>
    /// A value of -1 means no scaled edge size has been set, so edgeSize is used as it is.
    /// </summary>
    private float m_edgeSize = -1;

    void OnDestroy()
    {
        _Clear();
    }

    private void _Clear()
    {
        if (Application.isPlaying)
        {
            Destroy(_mesh);
            Destroy(meshGo);
        }
        else
        {
            DestroyImmediate(_mesh);
            DestroyImmediate(meshGo);
        }
    }
    public void Create()
    {
        _Clear();
        _Create();
    }

    public void SetEdgeSize(float scale)
    {
        // The factor scales the inspector value; for example, edgeSize 2 with factor 0.5 gives a
        // band 1 wide.
        m_edgeSize = edgeSize * scale;
    }

    private float GetEdgeSize()
    {
        if (m_edgeSize == -1)
        {
            return edgeSize;
        }

        return m_edgeSize;
    }

    /// <summary>
    /// Only the positions are replaced; triangles and UVs stay from the last Create, so radius,
    /// slice and scale must still give the same point count.
    /// </summary>
    public void ResetEdgeSize()
    {
        MeshFilter meshFilter = null;
        if (meshGo != null)
        {
            meshFilter = meshGo.GetComponent<MeshFilter>();
        }
        if (meshFilter != null && _mesh != null)
        {
            
            float edge = GetEdgeSize();

            // The outer outline is grown by half the edge and the inner one is shrunk by half the
            // edge, so the band is centred on scale.
            var pointList2 = GameUtils.GetRoundRect(Vector3.zero, scale.x + edge / 2, scale.y + edge / 2, radius, slice);
            var pointList1 = GameUtils.GetRoundRect(Vector3.zero, scale.x - edge / 2, scale.y - edge / 2, radius, slice);
            
            int count = (pointList1.Count << 1) + 2;
            Vector3[] verts = new Vector3[count];
            
            int iVert = 0;
            for (int i = 0, icnt = pointList1.Count; i < icnt; ++i)
            {
                verts[iVert] = pointList1[i];
                ++iVert;

                verts[iVert] = pointList2[i];
                ++iVert;
            }
            verts[iVert] = pointList1[0];
            ++iVert;
            verts[iVert] = pointList2[0];

            _mesh.vertices = verts;
            meshFilter.mesh = _mesh;
        }
    }

    private void _Create()
    {
        float edge = GetEdgeSize();

        Vector3 height = new Vector3(0, 0.2f, 0);
        
        var pointList2 = GameUtils.GetRoundRect(Vector3.zero, scale.x + edge / 2, scale.y + edge / 2, radius, slice);
        var pointList1 = GameUtils.GetRoundRect(Vector3.zero, scale.x - edge / 2, scale.y - edge / 2, radius, slice);
        
        
        // With n outline points there are 2n+2 vertices: one inner and outer pair per point, plus
        // the repeated first pair that closes the loop.
        int count = (pointList1.Count << 1) + 2;
        Vector3[] verts = new Vector3[count];
        Vector2[] uvs = new Vector2[count];
        int[] tris = new int[pointList1.Count * 6];
        
        int iVert = 0;
        
        float unitLen = 1.0f / (pointList1.Count - 1);
        
        float length = Mathf.PI * 2 * radius + (scale.x - 2 * radius) * 2 + (scale.y - 2 * radius) * 2;
        // Each step inside a corner adds one slice of a quarter-circle arc, as a fraction of the
        // total perimeter length.
        float radius4Length = Mathf.PI / 2 * radius / slice / length;   
        float widthLength = (scale.x - 2 * radius) / length;     
        float heightLength = (scale.y - 2 * radius) / length;     
        
        // Starting at minus one straight width means the first point adds that width back and
        // lands at 0.
        float uvx = -widthLength;
        for (int i = 0, icnt = pointList1.Count; i < icnt; ++i)
        {
            // The point list is treated as groups of slice+1 points. The first point of each group
            // adds a straight side (a width for group 0, a height for the others), and the rest
            // add arc steps.
            float x = i % (slice + 1);
            float y = i / (slice + 1);
            
            if (x == 0)
            {
                uvx += y != 0 ? heightLength : widthLength;                
            }
            else
            {
                uvx += radius4Length;
            }
            
            verts[iVert] = pointList1[i];
            uvs[iVert] = new Vector2(0, uvx);
            ++iVert;

            verts[iVert] = pointList2[i];
            uvs[iVert] = new Vector2(1, uvx);    
            ++iVert;
        }
        verts[iVert] = pointList1[0];
        // The closing pair gets v = 1 so the texture wraps once around the ring.
        uvs[iVert] = new Vector2(0, 1);
        ++iVert;
        verts[iVert] = pointList2[0];
        uvs[iVert] = new Vector2(1, 1); 
        
        iVert = 0;
        for (int i = 0, icnt = pointList1.Count; i < icnt; ++i)
        {
            // Quad i joins pairs i and i+1 as two triangles. For n = 4, the last quad uses
            // vertices 6 to 9, with 8 and 9 being the closing copies.
            tris[iVert++] = i * 2;
            tris[iVert++] = i * 2 + 3;
            tris[iVert++] = i * 2 + 1;
                    
            tris[iVert++] = i * 2;
            tris[iVert++] = i * 2 + 2;
            tris[iVert++] = i * 2 + 3;
        }
        
        meshGo = new GameObject("mesh");
        // Placed on the MapAndMiniMap layer so only cameras that include that layer draw it.
        meshGo.layer = LayerMask.NameToLayer("MapAndMiniMap");
        
        _mesh = new Mesh();
        _mesh.vertices = verts;
        _mesh.triangles = tris;
        _mesh.uv = uvs;
        
        var render = meshGo.AddComponent<MeshRenderer>();
        render.sharedMaterial = material;
        
        var filter = meshGo.AddComponent<MeshFilter>();
        filter.mesh = _mesh;
        
        var meshTrans = meshGo.transform;
        // The mesh object becomes a child with an identity local transform, so the ring follows
        // this object's placement.
        meshTrans.parent = transform;
        meshTrans.localScale = Vector3.one;
        meshTrans.localPosition = Vector3.zero;
        meshTrans.localRotation = Quaternion.identity;
    }
}
