/*
 * A tile layer of the map: its size, its tile width and height, and a grid of tile type values.
 * The layer is saved to XML as elements plus a tiles attribute string, and to binary after the
 * common CSerialize head. CMap.CreateLayer sets the sizes, calls InitTiles and then OnInitEnd.
 * CreateTiles then fills rectangles of the grid through CreateTile. The CLayerObject added in
 * OnInitEnd points back at this layer, which is how CMap finds it again when saving.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace MapEditor
{
    [XmlRootAttribute("layer")]
    public class CLayer : CSerialize, IBinSerial
    {
        [XmlIgnoreAttribute]
        private Dictionary<int, int[]> m_shapes = new Dictionary<int, int[]>();

        [XmlIgnoreAttribute]
        public CShapeManager ShapeManager = new CShapeManager();

        #region XmlElement
        [XmlElementAttribute("name")]
        public string name
        {
            get;
            set;
        }

        [XmlElementAttribute("mapType")]
        public EMapType mapType
        {
            get;
            set;
        }

        /// <summary>
        /// Length of each grid row; x coordinates run from 1 to nRows.
        /// </summary>
        [XmlElementAttribute("nRows")]
        public int nRows
        {
            get;
            set;
        }

        /// <summary>
        /// Number of grid rows; y coordinates run from 1 to nCols.
        /// </summary>
        [XmlElementAttribute("nCols")]
        public int nCols
        {
            get;
            set;
        }

        [XmlElementAttribute("tw")]
        public float tw
        {
            get;
            set;
        }

        [XmlElementAttribute("th")]
        public float th
        {
            get;
            set;
        }

        [XmlElementAttribute("tiles")]
        [XmlIgnoreAttribute]
        public int[][] tiles;

        /// <summary>
        /// The tile grid in the .xml form, which XmlSerializer cannot write as a jagged array: rows
        /// joined by ';', the values of a row by ','.
        /// </summary>
        [XmlAttributeAttribute("tiles")]
        public string tilesText
        {
            // For example, tiles {{1,2},{3,4}} gives "1,2;3,4". A null grid gives null, so
            // XmlSerializer leaves the attribute out.
            get { return tiles == null ? null : string.Join(";", System.Array.ConvertAll(tiles, row => string.Join(",", row))); }
            // Empty entries between ';' are dropped, and each value goes through int.Parse.
            set { tiles = System.Array.ConvertAll(value.Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries), row => System.Array.ConvertAll(row.Split(','), int.Parse)); }
        }

        #endregion

        #region Xml ingnoreAttribute
        /// <summary>
        /// Points drawn as one polyline by DrawRect; not saved.
        /// </summary>
        [XmlIgnoreAttribute]
        public Vector3[] lines;

        [XmlIgnoreAttribute]
        public Vector3 off;

        [XmlIgnoreAttribute]
        private Dictionary<int, Vector3> m_pointDict;

        [XmlIgnoreAttribute]
        public bool isCreateFence;
        #endregion


        public CLayer()
        {

        }

        public override void CollectSerializeInfoStart()
        {
        }

        public override void CollectSerializeInfoEnd()
        {
        }

        public override void OnInitCoroutineEnd(GameObject coroutineObject)
        {
        }

        /// <summary>
        /// Builds the layer's scene object in the export container, tagged with the type's full
        /// name so CMap.CollectSerializeInfoStart finds it.
        /// </summary>
        public override void OnInitEnd()
        {
            gameObject = ObjectManager.Instance.CreateObject(id, EObjType.Export);
            gameObject.name = name;
            // CMap.CollectSerializeInfoStart reads this layer back through ObjectInfoBase.info to
            // rebuild its layer table.
            gameObject.AddComponent<CLayerObject>().info = this;
            gameObject.tag = this.GetType().FullName;
        }

        private void DrawRect()
        {
            MapUtils.GizmosDrawLines(lines);
        }

        public void CreateFence()
        {

        }

        public List<STilePos> GetFencePoints()
        {
            List<STilePos> fence = new List<STilePos>();

            return fence;
        }

        public void InitTiles()
        {
            // Indexed [y][x]: nCols arrays, each holding nRows zeros. For example, nRows 3 and
            // nCols 2 give two arrays of three.
            tiles = new int[nCols][];
            for (int y = 0; y < nCols; y++)
            {
                tiles[y] = new int[nRows];
            }
        }

        public void CreateTile(int tx, int ty, int type)
        {
            // Coordinates are one-based, so (1,1) sets tiles[0][0]. There is no bounds check here;
            // CreateTiles does it.
            tiles[ty - 1][tx - 1] = type;
        }

        public void CreateTiles(int tx, int ty, int w, int h, int type)
        {

            var poses = TilePostion.GetTilePos(tx, ty, w, h);

            foreach (var pos in poses)
            {
                // Positions at 0 or below are skipped. x must not exceed nRows and y must not exceed nCols,
                // as InitTiles allocates. For example, with nRows = 10 x from 1 to 10 is written.
                if (0 < pos.x && 0 < pos.y && pos.x <= nRows && pos.y <= nCols)
                {
                    CreateTile(pos.x, pos.y, type);
                }
            }
        }

        public void WriteBin(BinaryWriter writer)
        {
            // The common head comes first. ReadBin reads the same fields in the same order, so the
            // two methods must change together.
            WriteSerializeBin(writer);
            writer.Write(name ?? string.Empty);
            writer.Write((int)mapType);
            writer.Write(nRows);
            writer.Write(nCols);
            writer.Write(tw);
            writer.Write(th);
            // The row count is followed by each row as its length and then its values. A null grid
            // writes 0 and comes back as an empty array, not null.
            writer.Write(tiles == null ? 0 : tiles.Length);
            if (tiles != null)
            {
                foreach (int[] row in tiles)
                {
                    writer.Write(row.Length);
                    foreach (int t in row)
                    {
                        writer.Write(t);
                    }
                }
            }
        }

        public void ReadBin(BinaryReader reader)
        {
            ReadSerializeBin(reader);
            name = reader.ReadString();
            mapType = (EMapType)reader.ReadInt32();
            nRows = reader.ReadInt32();
            nCols = reader.ReadInt32();
            tw = reader.ReadSingle();
            th = reader.ReadSingle();
            // Row lengths come from the stream, so the rows read need not match nRows.
            tiles = new int[reader.ReadInt32()][];
            for (int y = 0; y < tiles.Length; y++)
            {
                tiles[y] = new int[reader.ReadInt32()];
                for (int x = 0; x < tiles[y].Length; x++)
                {
                    tiles[y][x] = reader.ReadInt32();
                }
            }
        }
    }
}
