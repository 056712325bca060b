/*
 * Two-way link between values[0] and the object's world Z; X and Y are kept when a typed value is
 * applied.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
	/// <summary>
	/// Pos类型为Z
	/// </summary>
	public class PosZAttribute
	{
		public PosZAttribute ()
		{
		}
		
		public static void OnManualChanged (CSerialize csObj, TemplateData d)
		{
			Vector3 pos = csObj.gameObject.transform.position;
			
			// ToString followed by Parse accepts any boxed number or numeric string.
			pos.z = float.Parse (d.values [0].ToString ());
			csObj.gameObject.transform.position = pos;
		}
		
		public static void OnSystemChanged (CSerialize csObj, TemplateData d)
		{
			Vector3 pos = csObj.gameObject.transform.position;
			d.values [0] = pos.z;
		}
		
	}
}
