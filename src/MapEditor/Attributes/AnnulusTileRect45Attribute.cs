using System;
using System.Collections.Generic;
using UnityEngine;

namespace MapEditor.Attributes
{
	public class AnnulusTileRect45Attribute
	{
		public AnnulusTileRect45Attribute()
		{
			
		}
		
		public static void OnManualChanged(CSerialize csObj, TemplateData d)
		{
			Vector2 tpos = new Vector2((int)d.values[0], (int)d.values[1]);
			Vector2 wpos = TilePostion.TPostoWPos(tpos);
			csObj.gameObject.transform.position = new Vector3(wpos.x, 0, wpos.y);
		}

		public static void OnSystemChanged(CSerialize csObj, TemplateData d)
		{
			Vector3 p = csObj.gameObject.transform.position;
			Vector2 wpos = new Vector2(p.x, p.z);
			Vector2 tpos = TilePostion.WPostoTPos(wpos);
			d.values[0] = (int)tpos.x;
			d.values[1] = (int)tpos.y;
		}
		
		public static IEnumerable<Vector2> GetWorldPos(CSerialize csObj, TemplateData data)
		{
			int px = int.Parse(data.values[0].ToString());
			int py = int.Parse(data.values[1].ToString());
			int minW = int.Parse(data.values[2].ToString());
			int minH = int.Parse(data.values[3].ToString());

			return TilePostion.GetWorldPos(px, py, minW, minH);
		}
		
		public static TileRect GetTileRect(CSerialize csObj, TemplateData data)
		{
			return new TileRect()
			{
				x = int.Parse(data.values[0].ToString()),
				y = int.Parse(data.values[1].ToString()),
				w = int.Parse(data.values[2].ToString()),
				h = int.Parse(data.values[3].ToString())
			};
		}

		public static List<STilePos> GetTiles(CSerialize csObj, TemplateData data)
		{
			List<STilePos> tiles = new List<STilePos>();
			int px = int.Parse(data.values[0].ToString());
			int py = int.Parse(data.values[1].ToString());
			int minW = int.Parse(data.values[2].ToString());
			int minH = int.Parse(data.values[3].ToString());
			int maxW = int.Parse(data.values[4].ToString());
			int maxH = int.Parse(data.values[5].ToString());

			for (int y = -maxH; y < maxH; y++)
			{
				for (int x = -maxW; x < maxW; x++)
				{
					if ((x + y) % 2 == 0)
					{
						if ((Math.Abs(x) > minW && Math.Abs(x) <= maxW) || (Math.Abs(y) > minH && Math.Abs(y) <= maxH))
						{
							tiles.Add(new STilePos(px + x, py + y));	
						}						
					}
				}
			}
			
			return tiles;
		}

		public static IEnumerable<List<STilePos>> GetTilesBlock(CSerialize csObj, TemplateData data, object[] args)
		{
			int maxBlockSize = (int)args[0];
			int x0 = int.Parse(data.values[0].ToString());
			int y0 = int.Parse(data.values[1].ToString());
			int minW = int.Parse(data.values[2].ToString());
			int minH = int.Parse(data.values[3].ToString());
			int maxW = int.Parse(data.values[4].ToString());
			int maxH = int.Parse(data.values[5].ToString());

			int n1 = Mathf.CeilToInt((float)(maxW * 2) / maxBlockSize);
			int n2 = Mathf.CeilToInt((float)(minW * 2) / maxBlockSize);
			n1 = Math.Max(1, n1);
			n2 = Math.Max(1, n2);
			int w1 = Mathf.FloorToInt((float)(maxW * 2 / n1));
			int w2 = Math.Max(1, Mathf.FloorToInt((float)(minW * 2 / n2)));

			int m1 = Mathf.CeilToInt((float)(maxH * 2) / maxBlockSize);
			int m2 = Mathf.CeilToInt((float)(minH * 2) / maxBlockSize);
			m1 = Math.Max(1, m1);
			m2 = Math.Max(1, m2);
			int h1 = Mathf.FloorToInt((float)(maxH * 2 / m1));
			int h2 = Math.Max(1, Mathf.FloorToInt((float)(minH * 2 / m2)));

			int sy = -maxH;
			int sx;
			while (sy < maxH)
			{
				sx = -maxW;
				while (sx < maxW)
				{										
					int w = w1;
					int h = h1;

					if (Math.Abs(sx) <= minW)
					{
						w = w2;
					}
					if (Math.Abs(sy) <= minH)
					{
						h = h2;
					}

					List<STilePos> tiles = new List<STilePos>();
					
					for (int y = sy; y < sy + h; y++)
					{
						for (int x = sx; x < sx + w; x++)
						{
							if ((x + y) % 2 == 0)
							{
								if ((Math.Abs(x) > minW && Math.Abs(x) <= maxW) || (Math.Abs(y) > minH && Math.Abs(y) <= maxH))
								{
									if (x >= -maxW && x <= maxW && y >= -maxH && y <= maxH)
									{
										tiles.Add(new STilePos(x0 + x, y0 + y));
									}
								}
							}
						}
					}
					
					if (Math.Abs(sx) <= minW)
					{
						sx += w2;
					}
					else
					{
						sx += w1;
					}
					
					yield return tiles;
				}
				
				if (Math.Abs(sy) <= minH)
				{
					sy += h2;
				}
				else
				{
					sy += h1;
				}
			}
		}

		public static bool IsIn(CSerialize csObj, TemplateData data, object[] args)
		{
			int x0 = int.Parse(data.values[0].ToString());
			int y0 = int.Parse(data.values[1].ToString());
			int minW = int.Parse(data.values[2].ToString());
			int minH = int.Parse(data.values[3].ToString());
			int maxW = int.Parse(data.values[4].ToString());
			int maxH = int.Parse(data.values[5].ToString());
			int x = (int)args[0];
			int y = (int)args[1];

			int dx = Math.Abs(x - x0);
			int dy = Math.Abs(y - y0);
			if (dx <= maxW && dy <= maxH && ((dx > minW && dx <= maxW) || (dy > minH && dy <= maxH)))
			{
				return true;
			}
			
			return false;
		}

		private static void _fixTileData(TemplateData data)
		{
			
		}
#if UNITY_EDITOR
        public static TemplateData OnCustomInspectorGUI(string attributeName, CSerialize csObj, TemplateData data)
		{
			return data;
		}
		
		private static Vector3[] GetLines(CSerialize cSer, TemplateData vdata)
		{
			float px = (int) vdata.values[0];
			float py = (int) vdata.values[1];
			float minW = (int) vdata.values[2];
			float minH = (int) vdata.values[3];
			float maxW = (int) vdata.values[4];
			float maxH = (int) vdata.values[5];

			float x0 = px - minW;
			float y0 = py - minH;
			float x1 = px - maxW;
			float y1 = py - maxH;
			Vector3[] v1 = MapUtils.GetGizmosTileRect45(x0 + 1, y0 + 1, minW * 2 - 1, minH * 2 - 1);
			Vector3[] v2 = MapUtils.GetGizmosTileRect45(x1, y1, maxW * 2, maxH * 2);
			Vector3[] ret = new Vector3[v1.Length + v2.Length];
			v1.CopyTo(ret, 0);
			v2.CopyTo(ret, v1.Length);
			return ret;
		}
		
		public static int GetArea(CSerialize cSer, TemplateData vdata)
		{
			float minW = (int) vdata.values[2];
			float minH = (int) vdata.values[3];
			float maxW = (int) vdata.values[4];
			float maxH = (int) vdata.values[5];

			return ((int)(maxW * 2) * (int)(maxH * 2) - (int)(minW * 2) * (int)(minH * 2)) / 2;
		}

		private static void DrawRect(CSerialize cSer, TemplateData vdata)
		{
			Vector3[] v = GetLines(cSer, vdata);
			MapUtils.GizmosDrawLines(v);
		}

		public static void OnDrawGizmos(CSerialize cSer, TemplateData vdata)
		{
			int v = Convert.ToInt32((string)vdata.debugValues[0], 16);
			Gizmos.color = MapUtils.GetColor(v);
			DrawRect(cSer, vdata);			
		}
		
		public static void OnDrawGizmosSelected(CSerialize cSer, TemplateData vdata)
		{
			int v = Convert.ToInt32((string)vdata.debugValues[1], 16);
			Gizmos.color = MapUtils.GetColor(v);
			DrawRect(cSer, vdata);			
		}
#endif
	}
}
