/*
 * Gives its GameObject a flat w-by-h rectangle mesh with material m_material, built in Awake as a
 * single-cell grid through MapUtils.getRectMesh.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor
{
    public class RectArea : MonoBehaviour
    {
        public float m_w;
        public float m_h;
        public Material m_material;
        // Use this for initialization
        public void Awake()
        {
            Init(m_w, m_h);
        }

        private void Init(float w,float h)
        {
            // Existing components are reused and only missing ones are added. Because the mesh is
            // made in Awake, later changes to m_w or m_h take effect only on a new instance.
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

            mr.material = m_material;

            mf.mesh = MapUtils.getRectMesh(1, 1, w, h);
            mf.mesh.name = "mesh";
        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
