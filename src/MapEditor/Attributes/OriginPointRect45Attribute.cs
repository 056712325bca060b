/*
 * Draws a 45-degree rectangle gizmo from values[0..3], which hold x, z, w and h, anchored at the
 * parent's origin rather than at the object itself. GetLines first snaps the object to
 * localPosition zero, so its world position equals its parent's, and then offsets by x and z. The
 * two gizmo callbacks differ only in which debugValues colour string they read.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
	public class OriginPointRect45Attribute
	{
		public OriginPointRect45Attribute ()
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

			// The tile query uses the stored values as they are, without the object's position,
			// with tile size taken from CMap.Instance; the GetLines call above still resets
			// localPosition.
			return MapUtils.GetTilesInRect45 ((float)data.values [0], 
			                                  (float)data.values [1], 
			                                  (float)data.values [2], 
			                                  (float)data.values [3],
                                              CMap.Instance.tileWidth,
                                              CMap.Instance.tileHeight);
		}
		
		private static Vector3[] GetLines (CSerialize cSer, TemplateData vdata)
		{
			float x = (float)vdata.values [0];
			float z = (float)vdata.values [1];
			float w = (float)vdata.values [2];
			float h = (float)vdata.values [3];

			// Example: with the parent at world (10, 0, 5) and x = 2, z = 3, the rect is built
			// from (12, 8), wherever the object had been dragged.
			cSer.gameObject.transform.localPosition = Vector3.zero;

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
			// The colour string is parsed as base 16, so "FF" gives 255, and a non-hex string
			// throws FormatException.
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
