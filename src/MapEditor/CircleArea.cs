/*
 * Gives its GameObject a filled circle mesh of radius m_adius with material m_material, built once
 * in Awake by MapUtils.getCircleMesh at a fixed precision of 64.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor
{
    public class CircleArea : MonoBehaviour
    {
        private const int k_precision = 64;
        public float m_adius;
		public Material m_material;
		// Use this for initialization
		public void Awake ()
		{
            Init(m_adius, k_precision);		    
		}

		private void Init (float r,int precision)
		{
			// An existing MeshFilter and MeshRenderer are reused and only missing ones are added,
			// so components set up on a prefab are not duplicated.
			MeshFilter mf = this.gameObject.GetComponent<MeshFilter> ();
			if (mf == null) {
				mf = this.gameObject.AddComponent<MeshFilter> ();
			}
			MeshRenderer mr	= this.gameObject.GetComponent<MeshRenderer> ();
			if (mr == null) {
				mr = this.gameObject.AddComponent<MeshRenderer> ();
			}
            mr.material = m_material;
            mf.mesh = MapUtils.getCircleMesh(r, precision);
            mf.mesh.name = "mesh";
		}
	
		void Start ()
		{
		
		}
	
		void Update ()
		{
			
		}
    }
}
