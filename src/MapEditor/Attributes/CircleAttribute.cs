using System;
using UnityEngine;

namespace MapEditor.Attributes
{
	public class CircleAttribute
	{
		public CircleAttribute()
		{
			
		}
		
		public static void OnManualChanged(CSerialize csObj, TemplateData d)
		{
		}
        
#if UNITY_EDITOR
        public static TemplateData OnCustomInspectorGUI(string attributeName, CSerialize csObj, TemplateData data)
		{
			return data;
		}
		
		private static Vector3[] GetLines(CSerialize cSer, TemplateData vdata)
		{
			float dx = (float)vdata.values[0];
			float dy = (float)vdata.values[1];
			float radius = (float)vdata.values[2];

			Vector3[] ret;
			Vector3 pos = cSer.gameObject.transform.position;
			ret = MapUtils.GetGizmosCircle(pos.x + dx, cSer.gameObject.transform.position.z + dy, radius);
			
			return ret;
		}
		
		private static void DrawCircle(CSerialize cSer, TemplateData vdata)
		{
			Vector3[] v = GetLines(cSer, vdata);
			MapUtils.GizmosDrawLines(v);
		}
		
		public static void OnDrawGizmos(CSerialize cSer, TemplateData vdata)
		{
			int v = Convert.ToInt32((string)vdata.debugValues[0], 16);
			Gizmos.color = MapUtils.GetColor(v);
			DrawCircle(cSer, vdata);
		}
		
		public static void OnDrawGizmosSelected(CSerialize cSer, TemplateData vdata)
		{
			int v = Convert.ToInt32((string)vdata.debugValues[1], 16);
			Gizmos.color = MapUtils.GetColor(v);
			DrawCircle(cSer, vdata);
		}
#endif
	}
}
