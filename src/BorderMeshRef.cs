/*
 * Holds reusable mesh-building buffers with capacities set for 2048 vertices and 16384 triangle
 * indices; Reset empties them all, and List.Clear keeps the capacity already allocated.
 */
using UnityEngine;
using System.Collections.Generic;

public class BorderMeshRef {
	
	private const int MAX_VERTICES_COUNT = 2048;

    public List<Vector3> vertices = new List<Vector3>(MAX_VERTICES_COUNT);
    public List<int> triangles = new List<int>(16384);
    public List<Vector3> normals = new List<Vector3>(MAX_VERTICES_COUNT);
    public List<Color> colors = new List<Color>(MAX_VERTICES_COUNT);
    public List<Vector2> uvs = new List<Vector2>(MAX_VERTICES_COUNT);

    public void Reset()
    {
        vertices.Clear();
        triangles.Clear();
        normals.Clear();
        colors.Clear();
        uvs.Clear();
    }
}
