/*
 * Draws a 45-degree rectangle gizmo that follows the object. values[0..3] hold x, z, w and h, and
 * the rectangle is built at the object's world X and Z plus x and z. OnDrawGizmos and
 * OnDrawGizmosSelected differ only in taking the colour from debugValues[0] or debugValues[1].
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
	public class Rect45Attribute
	{
		public Rect45Attribute ()
		{
		}
		
		public static void OnManualChanged (CSerialize csObj, TemplateData d)
		{
		}
		/// <summary>
		/// 需要加载的tile
		/// </summary>
		/// <param name="attributeName"></param>
		/// <param name="csObj"></param>
		/// <param name="data"></param>
		/// <returns></returns>
		private static Vector2[] GetTileInArea (string attributeName, CSerialize csObj, TemplateData data)
		{
			Vector3[] lines = GetLines (csObj, data);

			// The tile query uses the raw stored values, not offset by the object's position, with
			// tile size from CMap.Instance.
			return MapUtils.GetTilesInRect45 ((float)data.values [0], 
			                                  (float)data.values [1], 
			                                  (float)data.values [2], 
			                                  (float)data.values [3],
                                              CMap.Instance.tileWidth,
                                              CMap.Instance.tileHeight);
		}
		
		private static Vector3[] GetLines (CSerialize cSer, TemplateData vdata)
		{
			// These casts unbox, so each entry must hold a boxed float; a boxed int or double
			// throws InvalidCastException.
			float x = (float)vdata.values [0];
			float z = (float)vdata.values [1];
			float w = (float)vdata.values [2];
			float h = (float)vdata.values [3];
			
			// Example: an object at (4, 0, 6) with x = 1 and z = -2 gives (5, 4); world Y is
			// ignored.
			Vector3[] lines = MapUtils.GetGizmosRect45 (cSer.gameObject.transform.position.x + x, 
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
