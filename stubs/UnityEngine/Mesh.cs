// Stand-in for Unity's Mesh: vertex arrays, sub-mesh indices, bounds and normals computed from them (no GPU side).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum MeshTopology
    {
        Triangles = 0,
        Quads = 2,
        Lines = 3,
        LineStrip = 4,
        Points = 5
    }

    public sealed class Mesh : Object
    {
        Vector3[] m_vertices = new Vector3[0];
        Vector3[] m_normals = new Vector3[0];
        Vector4[] m_tangents = new Vector4[0];
        Vector2[] m_uv = new Vector2[0];
        Vector2[] m_uv2 = new Vector2[0];
        Color[] m_colors = new Color[0];
        List<int[]> m_indices = new List<int[]> { new int[0] };
        List<MeshTopology> m_topologies = new List<MeshTopology> { MeshTopology.Triangles };
        Bounds m_bounds;
        bool m_dynamic;

        public Mesh()
        {
            name = "";
        }

        static T[] Copy<T>(T[] source)
        {
            return source == null ? new T[0] : (T[])source.Clone();
        }

        /// <summary>Setting the vertices fits the bounds to them, as the engine does.</summary>
        public Vector3[] vertices
        {
            get { return Copy(m_vertices); }
            set
            {
                m_vertices = Copy(value);
                RecalculateBounds();
            }
        }

        public int vertexCount
        {
            get { return m_vertices.Length; }
        }

        /// <summary>
        /// Normals, tangents, uvs and colours of any length are stored as given in this stub,
        /// whereas Unity rejects such an array with an error when its length differs from the
        /// vertex count.
        /// </summary>
        public Vector3[] normals
        {
            get { return Copy(m_normals); }
            set { m_normals = Copy(value); }
        }

        public Vector4[] tangents
        {
            get { return Copy(m_tangents); }
            set { m_tangents = Copy(value); }
        }

        public Vector2[] uv
        {
            get { return Copy(m_uv); }
            set { m_uv = Copy(value); }
        }

        public Vector2[] uv2
        {
            get { return Copy(m_uv2); }
            set { m_uv2 = Copy(value); }
        }

        /// <summary>Unity 4's name for the second uv set.</summary>
        public Vector2[] uv1
        {
            get { return uv2; }
            set { uv2 = value; }
        }

        public Color[] colors
        {
            get { return Copy(m_colors); }
            set { m_colors = Copy(value); }
        }

        /// <summary>All sub-meshes' triangle indices in one array.</summary>
        public int[] triangles
        {
            get
            {
                List<int> all = new List<int>();
                for (int i = 0; i < m_indices.Count; i++)
                {
                    if (m_topologies[i] == MeshTopology.Triangles)
                    {
                        all.AddRange(m_indices[i]);
                    }
                }
                return all.ToArray();
            }
            set
            {
                // Index values are not checked against the vertex count in this stub, whereas
                // Unity refuses triangles that point past the vertices and logs an error.
                m_indices = new List<int[]> { Copy(value) };
                m_topologies = new List<MeshTopology> { MeshTopology.Triangles };
                RecalculateBounds();
            }
        }

        public int subMeshCount
        {
            get { return m_indices.Count; }
            set
            {
                while (m_indices.Count < value)
                {
                    m_indices.Add(new int[0]);
                    m_topologies.Add(MeshTopology.Triangles);
                }
                if (value >= 0 && m_indices.Count > value)
                {
                    m_indices.RemoveRange(value, m_indices.Count - value);
                    m_topologies.RemoveRange(value, m_topologies.Count - value);
                }
            }
        }

        public Bounds bounds
        {
            get { return m_bounds; }
            set { m_bounds = value; }
        }

        internal bool isDynamic
        {
            get { return m_dynamic; }
        }

        public void SetTriangles(int[] triangles, int submesh)
        {
            SetIndices(triangles, MeshTopology.Triangles, submesh);
        }

        public void SetIndices(int[] indices, MeshTopology topology, int submesh)
        {
            // A sub-mesh index past the end grows the sub-mesh count in this stub, whereas Unity
            // rejects an out-of-range sub-mesh index with an error.
            if (submesh >= m_indices.Count)
            {
                subMeshCount = submesh + 1;
            }
            m_indices[submesh] = Copy(indices);
            m_topologies[submesh] = topology;
            RecalculateBounds();
        }

        public void SetVertices(List<Vector3> inVertices)
        {
            vertices = inVertices.ToArray();
        }

        public void Clear()
        {
            Clear(true);
        }

        /// <summary>Drops the vertex data and the indices; the sub-mesh count stays.</summary>
        public void Clear(bool keepVertexLayout)
        {
            m_vertices = new Vector3[0];
            m_normals = new Vector3[0];
            m_tangents = new Vector4[0];
            m_uv = new Vector2[0];
            m_uv2 = new Vector2[0];
            m_colors = new Color[0];
            for (int i = 0; i < m_indices.Count; i++)
            {
                m_indices[i] = new int[0];
            }
            m_bounds = new Bounds(Vector3.zero, Vector3.zero);
        }

        /// <summary>The box around every vertex.</summary>
        public void RecalculateBounds()
        {
            if (m_vertices.Length == 0)
            {
                m_bounds = new Bounds(Vector3.zero, Vector3.zero);
                return;
            }
            Vector3 min = m_vertices[0];
            Vector3 max = m_vertices[0];
            for (int i = 1; i < m_vertices.Length; i++)
            {
                min = Vector3.Min(min, m_vertices[i]);
                max = Vector3.Max(max, m_vertices[i]);
            }
            m_bounds = new Bounds((min + max) * 0.5f, max - min);
        }

        /// <summary>Each vertex's normal is the normalised sum of its triangles' face normals (weighted by area).</summary>
        public void RecalculateNormals()
        {
            Vector3[] sums = new Vector3[m_vertices.Length];
            for (int s = 0; s < m_indices.Count; s++)
            {
                if (m_topologies[s] != MeshTopology.Triangles)
                {
                    continue;
                }
                int[] tris = m_indices[s];
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    int a = tris[i];
                    int b = tris[i + 1];
                    int c = tris[i + 2];
                    Vector3 face = Vector3.Cross(m_vertices[b] - m_vertices[a], m_vertices[c] - m_vertices[a]);
                    sums[a] += face;
                    sums[b] += face;
                    sums[c] += face;
                }
            }
            for (int i = 0; i < sums.Length; i++)
            {
                sums[i] = sums[i].normalized;
            }
            m_normals = sums;
        }

        /// <summary>Takes over a copy of every array, index list and the bounds of another mesh.</summary>
        internal void CopyFrom(Mesh source)
        {
            m_vertices = Copy(source.m_vertices);
            m_normals = Copy(source.m_normals);
            m_tangents = Copy(source.m_tangents);
            m_uv = Copy(source.m_uv);
            m_uv2 = Copy(source.m_uv2);
            m_colors = Copy(source.m_colors);
            m_indices = new List<int[]>();
            foreach (int[] list in source.m_indices)
            {
                m_indices.Add(Copy(list));
            }
            m_topologies = new List<MeshTopology>(source.m_topologies);
            m_bounds = source.m_bounds;
            m_dynamic = source.m_dynamic;
        }

        public void MarkDynamic()
        {
            m_dynamic = true;
        }
    }

    /// <summary>Stand-in for Unity's MeshFilter: which mesh an object's renderer shows.</summary>
    public sealed class MeshFilter : Component
    {
        Mesh m_mesh;
        // A copied filter shares the original's mesh until it makes its own.
        [System.NonSerialized] bool m_ownsInstance;

        public Mesh sharedMesh
        {
            get { return m_mesh; }
            set
            {
                m_mesh = value;
                m_ownsInstance = false;
            }
        }

        /// <summary>The filter's own copy of the shared mesh, made on first access as the engine does.</summary>
        public Mesh mesh
        {
            get
            {
                if (m_mesh == null)
                {
                    m_mesh = new Mesh();
                    m_ownsInstance = true;
                }
                else if (!m_ownsInstance)
                {
                    Mesh copy = new Mesh();
                    copy.CopyFrom(m_mesh);
                    copy.name = m_mesh.name + " Instance";
                    m_mesh = copy;
                    m_ownsInstance = true;
                }
                return m_mesh;
            }
            set
            {
                m_mesh = value;
                m_ownsInstance = true;
            }
        }
    }
}
