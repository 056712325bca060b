using UnityEngine;

namespace MapEditor.Attributes
{
    /// <summary>
    /// Pos类型为X
    /// </summary>
    public class PosXAttribute
    {
        public PosXAttribute()
        {
        }

        /// <summary>
        /// Copies values[0] into world X.
        /// </summary>
        public static void OnManualChanged(CSerialize csObj, TemplateData d)
        {
            Vector3 pos = csObj.gameObject.transform.position;
            pos.x = float.Parse(d.values[0].ToString());
            csObj.gameObject.transform.position = pos;
        }

        /// <summary>
        /// Copies world X back into values[0].
        /// </summary>
        public static void OnSystemChanged(CSerialize csObj, TemplateData d)
        {
            Vector3 pos = csObj.gameObject.transform.position;
            d.values[0] = pos.x;
        }
    }
}
