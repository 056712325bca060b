/*
 * A tile component built on ObjectInfoBase that stores its parent transform's GameObject in
 * layerObj on every frame.
 */
using UnityEngine;

namespace MapEditor
{
    public class CTileObject : ObjectInfoBase
    {
        GameObject layerObj;

        private void Update()
        {
            layerObj = this.gameObject.transform.parent.gameObject;
           
        }
        public void OnDrawGizmosSelected()
        {

        }

        void OnDestroy()
        {

        }
    }
}
