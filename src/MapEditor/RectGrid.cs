/*
 * A MonoBehaviour whose inspector fields describe a grid, 32 x 32 tiles of 1 x 1 by default, which
 * Awake hands to Init once.
 */
namespace MapEditor
{
	using UnityEngine;
	
	public class RectGrid : MonoBehaviour
	{
		public Material m_material;

		public int m_nRows = 32;
		
		public int m_nCols = 32;
		
		public float m_tileWidth = 1f;
		
		public float m_tileHeight = 1f;
		
		public RectGrid()
		{
		}
		
		public void Awake()
		{
			this.Init(this.m_nRows, this.m_nCols, this.m_tileWidth, this.m_tileHeight);
		}
		
		private void Init(int row, int col, float width, float height)
		{
		}
		
		private void Update()
		{
		}
	}
}
