// Stand-in for Unity's MeshCollider: a collider shaped by a mesh, tested here by the mesh's bounds.
namespace UnityEngine
{
    public class MeshCollider : Collider
    {
        Mesh m_SharedMesh;

        // as in Unity, a mesh collider added beside a MeshFilter takes that filter's mesh
        public Mesh sharedMesh
        {
            get
            {
                if (m_SharedMesh == null && gameObject != null)
                {
                    MeshFilter filter = GetComponent<MeshFilter>();
                    if (filter != null)
                    {
                        m_SharedMesh = filter.sharedMesh;
                    }
                }
                return m_SharedMesh;
            }
            set { m_SharedMesh = value; }
        }

        internal override Bounds LocalBounds
        {
            get
            {
                Mesh mesh = sharedMesh;
                return mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.zero);
            }
        }
    }
}
