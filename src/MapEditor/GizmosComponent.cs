/*
 * Forwards Unity's OnDrawGizmos and OnDrawGizmosSelected callbacks to the onDraw and
 * onDrawSelected delegates set by its owner.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor
{
    public  class GizmosComponent : MonoBehaviour
    {
        public delegate void DelegateDraw();

        public DelegateDraw onDraw { get; set; }
        public DelegateDraw onDrawSelected { get; set; }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnDrawGizmos()
        {
            // Both delegates must be assigned before gizmos are drawn, because they are invoked
            // directly.
            this.onDraw();
        }

        void OnDrawGizmosSelected()
        {
            this.onDrawSelected();
        }
    }
}
