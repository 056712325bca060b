/*
 * Maps one uniform scale value onto all three local scale axes and reads it back from X alone.
 */
using UnityEngine;

namespace MapEditor.Attributes
{
    public class ScaleAttribute
    {
        public ScaleAttribute() { }

        public static void OnManualChanged(CSerialize csObj, TemplateData d)
        {
            float scale = float.Parse(d.values[0].ToString());
            Vector3 vv = new Vector3(scale, scale, scale);
            csObj.gameObject.transform.localScale = vv;
        }

        public static void OnSystemChanged(CSerialize csObj, TemplateData d)
        {
            Vector3 scale = csObj.gameObject.transform.localScale;
            // Only X is stored, so a local scale of (2, 3, 4) becomes (2, 2, 2) at the next manual
            // change.
            d.values[0] = scale.x;
        }

    }
}
