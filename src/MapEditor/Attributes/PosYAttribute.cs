/*
 * Keeps values[0] and the object's world Y in step: OnManualChanged moves the object to the
 * entered height, and OnSystemChanged copies its current height back.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
    /// <summary>
    /// Pos类型为Y
    /// </summary>
    public class PosYAttribute
    {
        public PosYAttribute() { }

        public static void OnManualChanged(CSerialize csObj, TemplateData d)
        {
            csObj.IsPosYFixed = false;
            Vector3 pos = csObj.gameObject.transform.position;

            // Parsing the text form accepts a boxed number or a string; a non-numeric string
            // throws FormatException, and X and Z are kept.
            pos.y = float.Parse(d.values[0].ToString());
            csObj.gameObject.transform.position = pos;
        }

        public static void OnSystemChanged(CSerialize csObj, TemplateData d)
        {
            Vector3 pos = csObj.gameObject.transform.position;
            d.values[0] = pos.y;
        }

    }
}
