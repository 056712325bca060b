/*
 * Two-way link between values[0] and the object's local Y scale; X and Z scale are kept when a
 * typed value is applied.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
	/// <summary>
	/// Pos类型为Scale
	/// </summary>
	public class ScaleYAttribute
	{
		public ScaleYAttribute ()
		{
		}
		
		public static void OnManualChanged (CSerialize csObj, TemplateData d)
		{
			Vector3 scale = csObj.gameObject.transform.localScale;
			
			
			// Any boxed number or numeric string parses; other text throws FormatException.
			scale.y = float.Parse (d.values [0].ToString ());
			csObj.gameObject.transform.localScale = scale;
		}
		
		public static void OnSystemChanged (CSerialize csObj, TemplateData d)
		{
			Vector3 scale = csObj.gameObject.transform.localScale;
			d.values [0] = scale.y;
		}
		
	}
}
