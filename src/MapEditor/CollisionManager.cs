/*
 * Loads per-map collision data from XML files and serves it scaled up on request. CollisionObject
 * maps layer keys to arrays of collision tiles and caches, per layer and scale, a list in which
 * each tile grows into a square block of tiles. CollisionManager is a lazily created singleton
 * that keeps loaded objects by name. In play mode a loaded object is reused; outside play mode
 * every request reads the file again.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace MapEditor
{
	[XmlRoot("layer")]
	public class CollisionObject
	{
		[XmlElement("name")]
		public string name { set; get; }

		[XmlElement("collision")]
		public SerializableDictionary<int, STilePos[]> collision;

		/// <summary>
		/// Cache filled by Get, keyed by layer and then by scale; XmlIgnore keeps it out of the
		/// file.
		/// </summary>
		[XmlIgnore]
		private Dictionary<int, Dictionary<int, List<STilePos>>> collisionScale;



		public class ColBorder
		{
			/// <summary>
			/// Bounds start inverted so that the first tile sets all four; a layer with no tiles
			/// leaves them inverted.
			/// </summary>
			public int minX = int.MaxValue;
			public int maxX = int.MinValue;
			public int minY = int.MaxValue;
			public int maxY = int.MinValue;
		}
		
		[XmlIgnore]
		private Dictionary<int, ColBorder> m_border;
		/// <summary>
		/// The tiles of a layer with each tile grown to a scale x scale block, worked out once per
		/// layer and scale.
		/// </summary>
		public List<STilePos> Get(int layer, int scale)
		{
			if (collisionScale == null)
			{
				collisionScale = new Dictionary<int, Dictionary<int, List<STilePos>>>();
			}
			if (!collisionScale.ContainsKey(layer))
			{
				collisionScale.Add(layer, new Dictionary<int, List<STilePos>>());
			}
			List<STilePos> tiles;
			// Example: tile (2,3) at scale 2 becomes (4,6), (4,7), (5,6) and (5,7). A layer
			// missing from collision caches an empty list, and scale 0 also yields an empty list.
			if (!collisionScale[layer].TryGetValue(scale, out tiles))
			{
				tiles = new List<STilePos>();
				if (collision.ContainsKey(layer))
				{
					foreach (STilePos pos in collision[layer])
					{
						for (int i = 0; i < scale; i++)
						{
							for (int j = 0; j < scale; j++)
							{
								tiles.Add(new STilePos(pos.x * scale + i, pos.y * scale + j));
							}
						}
					}
				}
				collisionScale[layer].Add(scale, tiles);
			}
			return tiles;
		}

		/// <summary>
		/// Bounding box of one layer's tiles; the key must exist in collision or the lookup throws.
		/// </summary>
		private ColBorder ReCalcBorder(int key)
		{
			ColBorder border = new ColBorder();
			foreach (STilePos pos in collision[key])
			{
				if (pos.x < border.minX)
				{
					border.minX = pos.x;
				}
				if (pos.x > border.maxX)
				{
					border.maxX = pos.x;
				}

				if (pos.y < border.minY)
				{
					border.minY = pos.y;
				}
				if (pos.y > border.maxY)
				{
					border.maxY = pos.y;
				}
			}
			return border;
		}
	}

	public class CollisionManager
	{
        private const bool k_debug = true;

        private static CollisionManager m_intance;
        /// <summary>
        /// Created on first use, with Init run before the instance is returned.
        /// </summary>
        public static CollisionManager Instance
        {
            get
            {
                if (m_intance == null)
                {
                    m_intance = new CollisionManager();
                    m_intance.Init();
                }
                return m_intance;
            }
        }
        public static string k_islandLayer = "Island";
        public static string k_waterLayer = "Water";


        Dictionary<string, CollisionObject> collisionObject;

        void Init()
        {
            collisionObject = new Dictionary<string, CollisionObject>();
        }

        public CollisionObject GetCollisionObject(string name)
        {
            // The cached object is returned only in play mode; in the editor the file is read on
            // every call. A missing file returns null and leaves any cached entry as it was.
            if (collisionObject.ContainsKey(name) && Application.isPlaying)
            {
                return collisionObject[name];
            }
            else
            {
                CollisionObject obj = LoadCollisionObject(name);
                if (obj != null)
                {
                    if (collisionObject.ContainsKey(name))
                    {
                        collisionObject[name] = obj;
                    }
                    else
                    {

                        collisionObject.Add(name, obj);
                    }
                }
                return obj;
            }
        }
        string savingPath
        {
            get
            {
                // The files sit under Application.dataPath in MapEditor/MapData/CollisionObject,
                // each named after its object with .xml added.
                return MapUtils.pathJoin(Application.dataPath, "MapEditor", "MapData", "CollisionObject");
            }
        }

        string GetName(string name)
        {
            return MapUtils.pathJoin(savingPath, name + ".xml");
        }

        public CollisionObject LoadCollisionObject(string name)
        {
            CollisionObject obj = null;
            string fullPath = GetName(name);
            if (File.Exists(fullPath))
            {
                obj = (CollisionObject)DataManager.LoadFromXml(fullPath, typeof(CollisionObject));
            }
            return obj;
        }
	}
}
