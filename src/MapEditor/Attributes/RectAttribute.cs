/*
 * Axis-aligned counterpart of the 45-degree rect gizmo. values[0..3] give x, z, w and h, offset
 * from the object's own world X and Z and built by MapUtils.GetGizmosRect. It is drawn in the
 * debugValues[0] colour normally and in the debugValues[1] colour when selected.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
	public class RectAttribute
	{
		public RectAttribute ()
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
			
			// Unlike the origin variant, the object is not moved, so the rectangle follows it as
			// it is dragged.
			Vector3[] lines = MapUtils.GetGizmosRect (cSer.gameObject.transform.position.x + x, 
			                                         cSer.gameObject.transform.position.z + z, 
			                                         w, h);
			return lines;
		}
		
		private static void DrawRect (CSerialize cSer, TemplateData vdata)
		{
			Vector3[] lines = GetLines (cSer, vdata);
			
			MapUtils.GizmosDrawLines (lines);
		}
		
		
		public static void OnDrawGizmos (CSerialize cSer, TemplateData vdata)
		{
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
