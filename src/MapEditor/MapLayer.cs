/*
 * Builds the ground mesh for one map layer, and nothing is built until Init is called on the added
 * component. Init stores the map type, the row and column counts and the cell size, and reuses or
 * adds a MeshFilter and MeshRenderer. It then picks a square-grid or a 45-degree mesh from
 * MapUtils according to the map type.
 */
using UnityEngine;

namespace MapEditor
{
    public class MapLayer : MonoBehaviour
    {
        private EMapType m_mapType;
        private int m_nRows;
        private int m_nCols;
        private float m_w;
        private float m_h;

        public MapLayer()
        {
        }

        public void Init(EMapType mapType, int row, int col, float w, float h)
        {
            m_mapType = mapType;
            m_nRows = row;
            m_nCols = col;
            m_w = w;
            m_h = h;

            MeshFilter mf = this.gameObject.GetComponent<MeshFilter>();
            if (mf == null)
            {
                mf = this.gameObject.AddComponent<MeshFilter>();
            }
            MeshRenderer mr = this.gameObject.GetComponent<MeshRenderer>();
            if (mr == null)
            {
                mr = this.gameObject.AddComponent<MeshRenderer>();
            }

            // Any EMapType other than Normal and Degree45 leaves the filter's mesh as it was.
            switch (m_mapType)
            {
                case EMapType.Normal:
                    mf.mesh = MapUtils.getRectMesh(row, col, w, h);
                    mf.mesh.name = "mesh";
                    break;
                case EMapType.Degree45:
                    mf.mesh = MapUtils.getRect45Mesh(row, col, w, h);
                    mf.mesh.name = "mesh";
                    break;
            }
        }


        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
