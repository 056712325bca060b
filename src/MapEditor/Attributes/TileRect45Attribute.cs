/*
 * Holds a tile-space rectangle in values[0..3] as x, y, w and h, and turns it into an object
 * position, a TileRect, world positions, a checkerboard tile list and a gizmo outline. Only x and
 * y are tied to the transform: OnManualChanged places the object at the world point of tile (x,
 * y), and OnSystemChanged writes the object's tile back. The gizmo is drawn from the stored tile
 * values alone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MapEditor.Attributes
{
    /// <summary>
    /// TileRect type
    /// </summary>
    public class TileRect45Attribute
    {
        public TileRect45Attribute() { }

        public static void OnManualChanged(CSerialize csObj, TemplateData d)
        {
            // The (int) casts unbox, so values[0] and values[1] must hold boxed ints.
            Vector2 t = new Vector2((int)d.values[0] , (int)d.values[1]);
            Vector2 w = TilePostion.TPostoWPos(t);

            csObj.gameObject.transform.position = new Vector3(w.x, 0f, w.y);
        }

        public static void OnSystemChanged(CSerialize csObj, TemplateData d)
        {
            Vector3 vv3 = csObj.gameObject.transform.position;
            Vector2 w = new Vector2(vv3.x, vv3.z);
            Vector2 t = TilePostion.WPostoTPos(w);

            // Truncation is toward zero: tile 3.7 is stored as 3 and -0.5 as 0.
            d.values[0] = (int)t.x;
            d.values[1] = (int)t.y;
        }

        public static IEnumerable<Vector2> GetWorldPos(CSerialize csObj, TemplateData data)
        {
            int x, y, w, h;

            try
            {
                // Parsing the text lets a boxed number of any type or a numeric string through; a
                // fraction such as "2.5" throws FormatException.
                x = int.Parse(data.values[0].ToString());
                y = int.Parse(data.values[1].ToString());

                w = int.Parse(data.values[2].ToString());
                h = int.Parse(data.values[3].ToString());

                return TilePostion.GetWorldPos(x, y, w, h);
            }
            finally
            {
            }
        }

        public static TileRect GetTileRect(CSerialize csObj, TemplateData data)
        {
            return new TileRect()
            {
                x = int.Parse(data.values[0].ToString()),
                y = int.Parse(data.values[1].ToString()),
                w = int.Parse(data.values[2].ToString()),
                h = int.Parse(data.values[3].ToString()),
            };
        }

        public static List<STilePos> GetTiles(CSerialize csObj, TemplateData data)
        {
            List<STilePos> poss = new List<STilePos>();
            int x = int.Parse(data.values[0].ToString());
            int y = int.Parse(data.values[1].ToString());
            int w = int.Parse(data.values[2].ToString());
            int h = int.Parse(data.values[3].ToString());

            // Keeps only cells whose row and column offsets sum to an even number, and w or h of
            // zero or less gives an empty list. Example: x = 10, y = 20, w = 3, h = 2 yields (10,
            // 20), (12, 20) and (11, 21).
            for (int i = 0; i < h; i++)
            {
                for (int j = 0; j < w; j++)
                {
                    if ((j + i) % 2 == 0)
                        poss.Add(new STilePos(x + j, y + i));
                }
            }

            return poss;
        }


        #region Gizmos
        static void _fixTileData(TemplateData data)
        {
        }

        private static Vector3[] GetLines(CSerialize cSer, TemplateData vdata)
        {
            // The object's position is not added here, so the outline stays at the stored tile
            // rectangle when the object is dragged.
            float x = (int)vdata.values[0];
            float z = (int)vdata.values[1];
            float w = (int)vdata.values[2];
            float h = (int)vdata.values[3];

            Vector3[] lines = MapUtils.GetGizmosTileRect45(x,z,w,h);
            return lines;
        }

        private static void DrawRect(CSerialize cSer, TemplateData vdata)
        {
            Vector3[] lines = GetLines(cSer, vdata);

            MapUtils.GizmosDrawLines(lines);
        }


        public static void OnDrawGizmos(CSerialize cSer, TemplateData vdata)
        {
            int co = System.Convert.ToInt32((string)vdata.debugValues[0], 16);

            Gizmos.color = MapUtils.GetColor(co);
            DrawRect(cSer, vdata);
        }

        public static void OnDrawGizmosSelected(CSerialize cSer, TemplateData vdata)
        {
            int co = System.Convert.ToInt32((string)vdata.debugValues[1], 16);

            Gizmos.color = MapUtils.GetColor(co);
            DrawRect(cSer, vdata);
        }
        #endregion
    }
}
