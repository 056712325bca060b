// Stand-in for Unity's GameObject.CreatePrimitive: a unit cube with its mesh, renderer and box collider.
namespace UnityEngine
{
    public enum PrimitiveType
    {
        Cube = 3
    }

    public sealed partial class GameObject
    {
        public static GameObject CreatePrimitive(PrimitiveType type)
        {
            GameObject go = new GameObject(type.ToString());
            Mesh mesh = new Mesh();
            mesh.name = type.ToString();
            // Only eight shared corners and no normals or UVs here, where Unity's cube mesh has 24
            // vertices, four per face.
            Vector3[] v = new Vector3[8];
            for (int i = 0; i < 8; i++)
                v[i] = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
            mesh.vertices = v;
            mesh.triangles = new int[]
            {
                0, 2, 3, 0, 3, 1,  4, 5, 7, 4, 7, 6,  0, 4, 6, 0, 6, 2,
                1, 3, 7, 1, 7, 5,  0, 1, 5, 0, 5, 4,  2, 6, 7, 2, 7, 3
            };
            go.AddComponent<MeshFilter>().sharedMesh = mesh;
            Material material = new Material(Shader.Find("Diffuse"));
            material.name = "Default-Material";
            go.AddComponent<MeshRenderer>().sharedMaterial = material;
            go.AddComponent<BoxCollider>();
            return go;
        }
    }
}
