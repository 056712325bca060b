/*
 * Same as the 45-degree origin variant but builds an axis-aligned rectangle with
 * MapUtils.GetGizmosRect. values[0..3] are x, z, w and h, offset from the parent's origin because
 * GetLines resets the object's localPosition to zero.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
	public class OriginPointRectAttribute
	{
		public OriginPointRectAttribute ()
		{
		}
		
		public static void OnManualChanged (CSerialize csObj, TemplateData d)
		{
		}
		
		private static Vector3[] GetLines (CSerialize cSer, TemplateData vdata)
		{
			float x = (float)vdata.values [0];
			float z = (float)vdata.values [1];
			float w = (float)vdata.values [2];
			float h = (float)vdata.values [3];

			cSer.gameObject.transform.localPosition = Vector3.zero;
			
			Vector3[] lines = MapUtils.GetGizmosRect (cSer.gameObject.transform.position.x + x, 
			                                         cSer.gameObject.transform.position.z + z, 
			                                         w, h);
			return lines;
		}

        private static void DrawRect(CSerialize cSer, TemplateData vdata)
        {
            Vector3[] lines = GetLines(cSer, vdata);

            MapUtils.GizmosDrawLines(lines);
        }
		
		
		public static void OnDrawGizmos (CSerialize cSer, TemplateData vdata)
		{
			// debugValues[0] is read as base 16, so "FF" gives 255 and a non-hex string throws
			// FormatException; the result goes to MapUtils.GetColor.
			int co = Convert.ToInt32 ((string)vdata.debugValues [0], 16);
			
			Gizmos.color = MapUtils.GetColor (co);
			DrawRect (cSer, vdata);
		}
		
		public static void OnDrawGizmosSelected (CSerialize cSer, TemplateData vdata)
		{
			int co = Convert.ToInt32 ((string)vdata.debugValues [1], 16);
			
			Gizmos.color = MapUtils.GetColor (co);
			DrawRect (cSer, vdata);
		}
	}
}
