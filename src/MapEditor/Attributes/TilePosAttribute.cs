/*
 * Places an object from the tile coordinates in values[0] and values[1] via
 * TilePostion.TPostoWPos. When the editor moves the object, its world X and Z are turned back into
 * tile coordinates.
 */
using UnityEngine;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
	/// <summary>
	/// TilePos type
	/// </summary>
	public class TilePosAttribute
	{
		public TilePosAttribute ()
		{
		}
		
		public static void OnManualChanged (CSerialize csObj, TemplateData d)
		{
			// Both values must format as whole numbers, or int.Parse throws FormatException.
			Vector2 t = new Vector2 ((float)int.Parse (d.values [0].ToString ()), (float)int.Parse (d.values [1].ToString ()));
			Vector2 w = TilePostion.TPostoWPos (t);
			
			// The tile's second coordinate becomes world Z, and the height is reset to 0.
			csObj.gameObject.transform.position = new Vector3 (w.x, 0f, w.y);
		}
		
		public static void OnSystemChanged (CSerialize csObj, TemplateData d)
		{
			Vector3 vv3 = csObj.gameObject.transform.position;
			Vector2 w = new Vector2 (vv3.x, vv3.z);
			Vector2 t = TilePostion.WPostoTPos (w);
			
			d.values [0] = t.x;
			d.values [1] = t.y;
		}
		
	}
}
