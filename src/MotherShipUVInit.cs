/*
 * Points the quad's four UVs at one cell of a uv_width × uv_height atlas, counting cells row by
 * row from the top.
 */
using UnityEngine;

public class MotherShipUVInit : MonoBehaviour {
	public int uv_width;
	public int uv_height;
	public int uvCount;
	
	public MeshFilter m_mesh;

	// Use this for initialization
	void Awake () {
		//逻辑uv连接
		Vector2[] vecs = m_mesh.mesh.uv;
		// For example, width 4, height 2 and count 5 give row 0, column 1, so u runs 0.25–0.5 and
		// v runs 0–0.5.
		int uv_loopY = uv_height - 1 - uvCount/uv_width;
		int uv_loopX = uvCount%uv_width;

		float dx = 1.0f/uv_width;
		float dy = 1.0f/uv_height;

		vecs[3].x = uv_loopX * dx;
		vecs[3].y = (uv_loopY + 1) * dy;
		
		vecs[1].x = (uv_loopX + 1) * dx;
		vecs[1].y = (uv_loopY + 1) * dy;

		vecs[0].x = uv_loopX * dx;
		vecs[0].y = uv_loopY * dy;

		vecs[2].x = (uv_loopX + 1) * dx;
		vecs[2].y = uv_loopY * dy;
		
		m_mesh.mesh.uv = vecs;
	}
}
