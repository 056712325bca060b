/*
 * Gives each wave one of five mesh copies. Each copy stores its own random value from 0 to 1 in
 * the green channel of every vertex color. The pool is static: the first instance to wake builds
 * it from its own shared mesh, and every later instance only picks an entry.
 */
using UnityEngine;

public class MapSeaWaveInit : MonoBehaviour
{
	const int WAVE_POOL_SIZE = 5;//池子多额预制体数量

	Mesh m_mesh;
	Mesh m_sharedMesh;
	MeshFilter m_meshFilter;
	static Mesh[] m_pool;

	void InitWaveMeshPool()
	{
		if (m_pool == null)
		{
			m_pool = new Mesh[WAVE_POOL_SIZE];
			for (int i = 0; i < WAVE_POOL_SIZE; ++i)
			{
				m_pool[i] = Instantiate(m_sharedMesh) as Mesh;
				//color的g作为offset
				Vector3[] verts = m_pool[i].vertices;
				Color[] cols = new Color[verts.Length];
				float offset = Random.Range(0.0f, 1.0f);
				for (int j = 0, jmax = verts.Length; j < jmax; ++j)
				{
					cols[j] = m_pool[i].colors[j];
					cols[j].g = offset;
				}
				m_pool[i].colors = cols;
			}
		}
	}

	void Awake()
	{
		m_meshFilter = GetComponent<MeshFilter>();
		m_sharedMesh = m_meshFilter.sharedMesh;
		InitWaveMeshPool();
		RandomMesh();
	}

	void RandomMesh()
	{
		// The int overload excludes the upper bound, so the index runs from 0 to 4.
		int randIndex = Random.Range(0, WAVE_POOL_SIZE);
		m_meshFilter.sharedMesh = m_pool[randIndex];
	}
}
