/*
 * Collects vertex, index and UV lists for combined meshes, appending each quad from AddPlane4 into
 * one shared buffer.
 */
using UnityEngine;
using System.Collections.Generic;

namespace MapEditor {
	// 把所有网格以Mesh方式合并到一起，进一步提高效率
	public class MeshBuffer {
		public List<Vector3> vertices;
		public List<int> triangles;
		public List<Vector2> uv;

		public string prefabName;
		public string matName;

		public MeshBuffer() {
			vertices = new List<Vector3>();
			triangles = new List<int>();
			uv = new List<Vector2>();
		}

		public void AddPlane4(Vector3[] verts) {
			MapUtils.Assert(verts.Length == 4);

			// Indices are offset by the vertices already held; for example, a third quad starts at
			// 8 and yields triangles (8,10,9) and (8,11,10).
			int off = vertices.Count;
			for (int i = 0; i < verts.Length; i++) {
				vertices.Add(verts[i]);
			}

			triangles.Add(off);
			triangles.Add(off + 2);
			triangles.Add(off + 1);
			triangles.Add(off);
			triangles.Add(off + 3);
			triangles.Add(off + 2);

			uv.Add(new Vector2(0, 0));
			uv.Add(new Vector2(1, 0));
			uv.Add(new Vector2(1, 1));
			uv.Add(new Vector2(0, 1));
		}
	}
}
