/*
 * Two-way link between values[0] and the object's local X scale; Y and Z scale are left unchanged
 * when a typed value is applied.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
	/// <summary>
	/// Pos类型为Scale
	/// </summary>
    public class ScaleXAttribute
	{
        public ScaleXAttribute() { }
		
		public static void OnManualChanged (CSerialize csObj, TemplateData d)
		{
			Vector3 scale = csObj.gameObject.transform.localScale;


            // A non-numeric string in values[0] throws FormatException.
            scale.x = float.Parse(d.values[0].ToString());
			csObj.gameObject.transform.localScale = scale;
		}
		
		public static void OnSystemChanged (CSerialize csObj, TemplateData d)
		{
			Vector3 scale = csObj.gameObject.transform.localScale;
            d.values[0] = scale.x;
		}
		
	}
}
