/*
 * Syncs values[0..2] with the object's local Euler angles in both directions.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
	public class RotaAttribute
	{
		public RotaAttribute ()
		{
		}
		
		public static void OnManualChanged (CSerialize csObj, TemplateData d)
		{
			// Each entry must be a boxed float for the unboxing cast to succeed.
			csObj.gameObject.transform.localEulerAngles = new Vector3 (
				(float)d.values [0],
				(float)d.values [1],
				(float)d.values [2]);
		}
		
		public static void OnSystemChanged (CSerialize csObj, TemplateData d)
		{
			// Unity reports these angles in the range 0 to 360, so an entered -90 is read back as
			// 270.
			Vector3 rt = csObj.gameObject.transform.localEulerAngles;
			
			d.values [0] = rt.x;
			d.values [1] = rt.y;
			d.values [2] = rt.z;
		}
		
	}
}
