using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;

namespace MapEditor
{
    [XmlRoot("MapFlags")]
    public class MapFlagManager : IXmlSerializable
    {
		[XmlIgnore]
		private const bool k_isDebug = false;                    //表示当前游戏是否是调试状态 
		[XmlIgnore]
		private const float k_maxHeight = 0.1f;
		
        [XmlIgnore]
        private static MapFlagManager m_intance;

		[XmlElement("flags")]
		public Int32[][] flags;

		[XmlIgnore]
		public SerializableDictionary<Vector2, bool> cachePoint;
		[XmlIgnore]
		public float startTime;
		[XmlIgnore]
		public float endTime;


		[XmlIgnore]
		public static MapFlagManager Instance
        {
            get 
			{
				if (m_intance == null)
				{
					m_intance = new MapFlagManager();
					m_intance.Init();
				}
				return m_intance;
            }
        }

		
		[XmlIgnore]
		public static string xmlPath { get { return MapUtils.pathJoin(Application.dataPath, "MapEditor", "MapData", "Save"); } }
        
		/// <summary>
		/// Rebuilds the flags from the open map's layers; false when no map is open.
		/// </summary>
		public static bool Open()
		{
			m_intance = new MapFlagManager();
			m_intance.Init();
			return m_intance.flags != null;
		}

        #region 公共属性，对应每一种寻路格子的宽和高
		/// <summary>
		/// Width comes from the first row, so flags must hold at least one row; every row is
		/// assumed to be as long as the first.
		/// </summary>
		[XmlIgnore]
        public int tw { get { return flags[0].Length; } }       //寻路层地图宽
		[XmlIgnore]
        public int th { get { return flags.Length; } }        //寻路层地图高
        #endregion

        /// <summary>
        /// The flags of tile (x, y), 1-based as the exporters count tiles.
        /// </summary>
        public int GetFlags(int x, int y)
        {
            return flags[y - 1][x - 1];
        }

        /// <summary>
        /// One row per map column count (nCols rows of nRows tiles, indexed [y][x] as the layers'
        /// tiles are); each tile's flags are the bits its layers set there.
        /// </summary>
        void Init()
        {
            if (!CMap.Instance.isInit)
            {
                return;
            }
            flags = new Int32[CMap.Instance.nCols][];
            for (int y = 0; y < flags.Length; y++)
            {
                flags[y] = new Int32[CMap.Instance.nRows];
            }
            foreach (CLayer layer in CMap.Instance.layers.Values)
            {
                if (layer.tiles == null)
                {
                    continue;
                }
                for (int y = 0; y < flags.Length && y < layer.tiles.Length; y++)
                {
                    for (int x = 0; x < flags[y].Length && x < layer.tiles[y].Length; x++)
                    {
                        flags[y][x] |= layer.tiles[y][x];
                    }
                }
            }
        }
        
        public Dictionary<int, float> GetTilesArea(GameObject obj, int layer = -1)
        {
            return null;
        }

        #region 几何判断
        /// <summary>
        /// 核心算法，判读一个点是否在一个三角形内
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="c"></param>
        /// <param name="p"></param>
        /// <returns></returns>
        public static bool IsInTriangle(Vector2 a, Vector2 b, Vector2 c, Vector2 p)
        {
            Vector2 ab = b - a;
            Vector2 ac = c - a;
            Vector2 ap = p - a;
            // c1 is the signed area of abc, and c2, c3 and c4 are the sub-areas around p. Negating
            // them when c1<0 makes the test work for either winding. Points on an edge count as
            // inside.
            float c1 = (ab.x * ac.y - ab.y * ac.x);
            float c2 = (ab.x * ap.y - ab.y * ap.x);
            float c3 = (ap.x * ac.y - ap.y * ac.x);
            float c4 = c1 - c2 - c3;
            if (c1 < 0)
            {
                c2 = -c2;
                c3 = -c3;
                c4 = -c4;
            }
            return (c2 >= 0 && c3 >= 0 && c4 >= 0);
        }

        #endregion

        #region IXmlSerializable 成员


        /// <summary>
        /// Custom XML methods write and read nothing, so the flags are not stored by XmlSerializer.
        /// </summary>
        public void WriteXml(XmlWriter write)
        {
        }


        public void ReadXml(XmlReader reader)
        {

        }

        #endregion

        #region IXmlSerializable 成员

        public System.Xml.Schema.XmlSchema GetSchema()
        {
            return null;
        }

        #endregion
    }
}
