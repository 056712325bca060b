/*
 * Draws a thin closed outline around the ground area seen by the main camera. Awake builds a strip
 * mesh from the points in m_pointList. UpdateBorderMesh then raycasts the four viewport corners,
 * clamps the hits to the cell bounds and writes the new vertices into that same mesh.
 */
using UnityEngine;

public class MiniRealMapRect : MonoBehaviour {
	public MeshFilter m_mesh;
	public float[] k_lineWidthArr = new float[]{0f,0.1f};
	public Vector3[] m_pointList;
	public float height;

	private RaycastHit hitOut;

	void Awake()
	{
		ReSetBorderMesh ();
	}

	public void CreateRect()
	{
	}

	public Vector3[] getRect()
	{
		Vector3[] resultVec = new Vector3[4];
		Ray ray4 = Camera.main.ViewportPointToRay(Vector3.zero);
		Ray ray1 = Camera.main.ViewportPointToRay(Vector3.right);
		Ray ray2 = Camera.main.ViewportPointToRay(Vector3.up);
		Ray ray3 = Camera.main.ViewportPointToRay(Vector3.one);
		float rayLength = 2500;
		// Corners are stored as bottom-left, top-left, top-right, bottom-right, so they run around
		// the rectangle; a ray that misses within 2500 units leaves its entry at Vector3.zero.
		if ( Physics.Raycast(ray4, out hitOut,rayLength))
		{
			resultVec[0] = hitOut.point;
		}
		
		if ( Physics.Raycast(ray2, out hitOut,rayLength))
		{
			resultVec[1] = hitOut.point;
		}

		if ( Physics.Raycast(ray3, out hitOut,rayLength))
		{
			resultVec[2] = hitOut.point;
		}
		
		if ( Physics.Raycast(ray1, out hitOut,rayLength))
		{
			resultVec[3] = hitOut.point;
		}
		
		Vector2 cellMinPos = CameraUtils.Instance.CELL_MIN_POS;
		Vector2 cellMaxPos = CameraUtils.Instance.CELL_MAX_POS;
		
		for (int i=0; i<resultVec.Length; i++) {
			// Clamping is done in rotated space against the cell bounds, then the point is rotated
			// back, keeping its y.
			Vector3 tempVec =  CameraUtils.Instance.CoordToRotatedPos(resultVec[i]);
			
			float tempX = Mathf.Clamp(tempVec .x, cellMinPos.x, cellMaxPos.x);
			float tempZ = Mathf.Clamp(tempVec .z, cellMinPos.y, cellMaxPos.y);
			resultVec[i] = CameraUtils.Instance.RotatedPosToCoord(new Vector3(tempX,tempVec .y,tempZ));
		}

		return resultVec;
	}

	public void UpdateBorderMesh()
	{
		Vector3[] p_pointList = getRect ();
		Vector3[] vertices = getRectMeshVertices (p_pointList);
		// The mesh must have been built from four points so that these eight vertices match its
		// triangles.
		m_mesh.sharedMesh.vertices = vertices;
	}

	public void ReSetBorderMesh()
	{
		Vector3[] p_pointList = m_pointList;
		Mesh mesh = getRectMesh (p_pointList);
		m_mesh.sharedMesh = mesh;
	}

	public Vector3[] getRectMeshVertices(Vector3[] pointList)
	{
		Vector3[] vertices = new Vector3[pointList.Length * 2];
		
		for (int i = 0; i < pointList.Length; i++)
		{
			Vector3 point = pointList[i];
			
			// nextPoint holds corner i-1 and lastPoint holds corner i+1, both wrapping around the
			// ring.
			Vector3 nextPoint = pointList[(i-1+pointList.Length)%pointList.Length];
			Vector3 lastPoint = pointList[(i+1)%pointList.Length];
			
			Vector3 lNext = lastPoint - point;
			Vector3 lastN = lNext.normalized;
			Vector3 nextN = (nextPoint - point).normalized;
			
			float halfAngle = Vector3.Angle(nextN, lastN) / 2;
			float a = Mathf.Deg2Rad * halfAngle;
			
			
			Vector3 pn = lastN + nextN;
			
			Vector3 n = Vector3.Cross(lastN, nextN);
			
			// The sign of the cross product's y flips the offset for corners turning the other
			// way; Mathf.Sign returns 1 for 0.
			float sin = Mathf.Sin(a) * Mathf.Sign(n.y);
			
			for ( int j = 0; j <= 1; j++ )
			{
				// Dividing by the sine of the half angle keeps the strip's perpendicular width
				// equal to the entry; e.g. at a right angle 0.1/sin 45° ≈ 0.141. Vertex 2i uses
				// entry 0 and vertex 2i+1 uses entry 1.
				float l = k_lineWidthArr[j] / sin;
				
				Vector3 p = point + pn.normalized * l;
				
				vertices[j + i * 2] = p;
			}
		}
		return vertices;
	}

	public Mesh getRectMesh(Vector3[] pointList)
	{
		Mesh mesh = new Mesh();
		
		Vector3[] vertices = getRectMeshVertices (pointList);
				
		mesh.vertices = vertices;
		
		int fi = 2;
		
		int[] triangles = new int[pointList.Length * 3 * 2];
		int index = 0;
		for (int i = 0; i < pointList.Length * 2; i += fi)
		{
			// Two triangles join corner i's vertex pair to the next corner's pair, wrapping so
			// that the last side closes the loop; with four points the final step uses 6,0,1 and
			// 6,1,7.
			triangles[index++] = i;
			triangles[index++] = (i + 0x2) % (pointList.Length * 2);
			triangles[index++] = (i + 0x3) % (pointList.Length * 2);
			
			triangles[index++] = i % (pointList.Length * 2);
			triangles[index++] = (i + 0x3) % (pointList.Length * 2);
			triangles[index++] = (i + 0x1) % (pointList.Length * 2);
		}
		
		mesh.triangles = triangles;
		
		Vector3[] nor = new Vector3[pointList.Length * 2];
		for (int i = 0; i < pointList.Length * 2; i++)
		{
			nor[i] = -Vector3.forward;
		}
		mesh.normals = nor;
		
		Vector2[] uv = new Vector2[pointList.Length * 2];
		for (int i = 0; i < pointList.Length * 2; i++)
		{
			uv[i] = new Vector2(0.5f, 0.5f);
		}
		mesh.uv = uv;
		
		Color[] colors = new Color[pointList.Length * 2];
		for ( int i = 0; i < pointList.Length * 2; i++ )
		{
			colors[i] = new Color(1, 1, 1, 1);
		}
		mesh.colors = colors;
		return mesh;
	}
}
