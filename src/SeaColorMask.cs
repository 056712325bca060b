/*
 * Builds a flat mesh in the XZ plane: a filled inner area with uv (1,1) surrounded by an edge band
 * whose outer vertices have uv (0,0). Corners are square when radius is 0 or less and rounded
 * otherwise, using outlines from GameUtils.GetRoundRect. RecreateMesh adds the renderer and filter
 * on first use, rebuilds the geometry, and runs on every OnValidate. IsInRange tests a world point
 * against the outer rectangle.
 */
using UnityEngine;
using System.Collections.Generic;

public class SeaColorMask : MonoBehaviour
{
    private Mesh _mesh;
    public CornerType cornerType = CornerType.Rounded;
    private Transform _cachedTrans;
    public float scaleX = 30;
    public float scaleZ = 30;
    public float edgeX = 5;
    public float edgeZ = 5;
    public float radius = 2.5f;
    public int slice = 10;

    public Transform cachedTrans
    {
        get
        {
            if (_cachedTrans == null)
            {
                _cachedTrans = transform;
            }
            return _cachedTrans;
        }
    }

    public void RecreateMesh()
    {
        if (!_mesh)
        {
            var renderer = gameObject.AddComponent<MeshRenderer>();
            renderer.sharedMaterial = BundleManager.Instance.GetObject("MatMiniMapBlackSea") as Material;

            var meshfilter = gameObject.AddComponent<MeshFilter>();
            _mesh = new Mesh();
            meshfilter.sharedMesh = _mesh;
        }
        // Clearing first lets the new vertex array be smaller than the old one without old
        // triangles indexing past it.
        _mesh.Clear();
        var vertices = new List<Vector3>(8);
        var indices = new List<int>(30);
        var uvs = new List<Vector2>(8);

        // The shape follows radius, so a cornerType set in the inspector is overwritten here.
        cornerType = radius > 0 ? CornerType.Rounded : CornerType.Right;

        GetVertices(cornerType, vertices, indices, uvs);

        _mesh.vertices = vertices.ToArray();
        _mesh.triangles = indices.ToArray();
        _mesh.uv = uvs.ToArray();
    }

    void OnValidate()
    {
        RecreateMesh();
    }

    public void GetVertices(CornerType ct, List<Vector3> vertices, List<int> indices, List<Vector2> uvs)
    {
        var maxX = scaleX - edgeX;
        var maxZ = scaleZ - edgeZ;
        var cnt = Vector3.zero;
        if (cornerType == CornerType.Right)
        {
            // Vertices 0-3 are the inner corners at ±(scale - edge) and 4-7 the outer corners at
            // ±scale. With the defaults 30 and 5, x is ±25 inside and ±30 outside.
            vertices.Add(new Vector3(cnt.x - maxX, 0, cnt.z - maxZ));
            vertices.Add(new Vector3(cnt.x - maxX, 0, cnt.z + maxZ));
            vertices.Add(new Vector3(cnt.x + maxX, 0, cnt.z + maxZ));
            vertices.Add(new Vector3(cnt.x + maxX, 0, cnt.z - maxZ));

            vertices.Add(new Vector3(cnt.x - scaleX, 0, cnt.z - scaleZ));
            vertices.Add(new Vector3(cnt.x - scaleX, 0, cnt.z + scaleZ));
            vertices.Add(new Vector3(cnt.x + scaleX, 0, cnt.z + scaleZ));
            vertices.Add(new Vector3(cnt.x + scaleX, 0, cnt.z - scaleZ));

            for (var i = 0; i < 4; i++)
            {
                // Each side i forms a quad from inner i, outer i, outer i+1 and inner i+1, with
                // the modulo wrapping side 3 back to corner 0.
                indices.Add(i);
                indices.Add(i + 4);
                indices.Add(4 + (i + 1) % 4);

                indices.Add(i);
                indices.Add(4 + (i + 1) % 4);
                indices.Add((i + 1) % 4);

                // The uv list follows vertex order: four (1,1) for the inner corners added here,
                // then four (0,0) for the outer ones.
                uvs.Add(Vector2.one);
            }
            for (int i = 0; i < 4; i++)
            {
                uvs.Add(Vector2.zero);
            }

            indices.Add(0);
            indices.Add(1);
            indices.Add(2);

            indices.Add(0);
            indices.Add(2);
            indices.Add(3);
        }
        else
        {
            //outer
            List<Vector3> outerRoundVerts = GameUtils.GetRoundRect(Vector3.zero, scaleX, scaleZ, radius, slice);
            //inner
            List<Vector3> innerRoundVerts = GameUtils.GetRoundRect(Vector3.zero, scaleX - 2 * edgeX, scaleZ - 2 * edgeZ, radius, slice);
            //center
            vertices.Add(cnt); uvs.Add(Vector2.one);
            // Vertex 0 is the centre, then inner and outer points interleave: inner i at 2i+1 and
            // outer i at 2i+2. The outer list is indexed by the inner count, so it needs at least
            // as many points.
            for (int i = 0, cnt1 = innerRoundVerts.Count; i < cnt1; i++)
            {
                //innner
                vertices.Add(innerRoundVerts[i]); uvs.Add(Vector2.one);
                //outer
                vertices.Add(outerRoundVerts[i]); uvs.Add(Vector2.zero);
            }

            for (int i = 0, cnt1 = innerRoundVerts.Count; i < cnt1; i++)
            {
                // Each outline point gets a fan triangle from the centre, then two triangles for
                // its band quad. With 4 points, i = 3 gives 0,1,7 and 7,2,8 and 7,1,2, wrapping to
                // the first pair.
                indices.Add(0);
                indices.Add((i + 1) % cnt1 * 2 + 1);
                indices.Add(i * 2 + 1);

                indices.Add(i * 2 + 1);
                indices.Add((i + 1) % cnt1 * 2 + 2);
                indices.Add((i + 1) * 2);

                indices.Add(i * 2 + 1);
                indices.Add((i + 1) % cnt1 * 2 + 1);
                indices.Add((i + 1) % cnt1 * 2 + 2);
            }
        }
    }

    public bool IsInRange(float x, float z)
    {
        // Bounds are inclusive and axis-aligned on the transform position, ignoring rotation and
        // scale. At x = 100 with scaleX 30, any x from 70 to 130 is in range.
        return !(x < this.cachedTrans.position.x - this.scaleX ||
            x > this.cachedTrans.position.x + this.scaleX ||
            z < this.cachedTrans.position.z - this.scaleZ ||
            z > this.cachedTrans.position.z + this.scaleZ);
    }

    public enum CornerType
    {
        Right,
        Rounded,
    }
}
