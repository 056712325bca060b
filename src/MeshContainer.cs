/*
 * Caches a mesh's vertex and normal arrays for editing. Unity's Mesh getters return copies, so
 * changes reach the mesh only when Update writes both arrays back.
 */
using UnityEngine;

public class MeshContainer
{
    public Mesh mesh;

    public Vector3[] vertices;

    public Vector3[] normals;

    public MeshContainer(Mesh m)
    {
        this.mesh = m;
        this.vertices = m.vertices;
        this.normals = m.normals;
    }
    public void Update ()
    {
        mesh.vertices = vertices;
        mesh.normals = normals;
    }
}
