/*
 * Two-way link between values[0] and the object's local Z scale; X and Y scale are kept when a
 * typed value is applied.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
	/// <summary>
	/// PosZ类型为ScaleZ
	/// </summary>
	public class ScaleZAttribute
	{
		public ScaleZAttribute ()
		{
		}
		
		public static void OnManualChanged (CSerialize csObj, TemplateData d)
		{
			Vector3 scale = csObj.gameObject.transform.localScale;
			
			
			// Any boxed number or numeric string parses; other text throws FormatException.
			scale.z = float.Parse (d.values [0].ToString ());
			csObj.gameObject.transform.localScale = scale;
		}
		
		public static void OnSystemChanged (CSerialize csObj, TemplateData d)
		{
			Vector3 scale = csObj.gameObject.transform.localScale;
			d.values [0] = scale.z;
		}
		
	}
}
