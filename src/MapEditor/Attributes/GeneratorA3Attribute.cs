/*
 * Groups tile-set helpers and record types under a class whose static fields hold state that every
 * caller shares. IslandTilePos stores tile positions in insertion order. It also keeps a
 * dictionary keyed by STilePos.ToInt() that rejects duplicates and answers membership with one
 * lookup. IslandTiles takes such a set, records its bounding box in SetTiles, and finds edge tiles
 * by probing the set through HasPoint. SetValue and GetValue write and read one
 * TemplateData.values entry by index. RandomIslandInfo, RandomIslandStruct and SlotInfo are plain
 * records of prefab, position and tile data.
 */
namespace MapEditor.Attributes
{
	using System.Collections.Generic;
	using UnityEngine;
	
	public class GeneratorA3Attribute
	{
		private const int k_template = 0;
		
		private const int k_nonEmptyRate = 1;
		
		private const int k_smallRate = 2;
		
		private const int k_midRate = 3;
		
		private const int k_bigRate = 4;
		
		private const int k_bigSubRate = 5;
		
		private const int k_midSubRate = 6;
		
		private const int k_subOffsetMid = 7;
		
		private const int k_subOffsetSmall = 8;
		
		private const int k_gapBig = 9;
		
		private const int k_gapMidBig = 10;
		
		private const int k_gapMidMid = 11;
		
		private const int k_gapSmallBig = 12;
		
		private const int k_gapSmallMid = 13;
		
		private const int k_gapSmallSmall = 14;
		
		private const int k_dynParamStart = 15;
		
		private const int k_paramPairCount = 1;
		
		private const int k_maxLoopCnt = 1000;
		
		/// <summary>
		/// Every m_ field is static, so all instances and callers share one copy, and whatever
		/// fills them replaces the values left from before.
		/// </summary>
		private static int m_areaTX = 0;
		
		private static int m_areaTY = 0;
		
		private static int m_areaTW = 0;
		
		private static int m_areaTH = 0;
		
		private static int m_mapWidth = 0;
		
		private static int m_mapHeight = 0;
		
		private static int m_nonEmptyRate = 0;
		
		private static int m_smallRate = 0;
		
		private static int m_midRate = 0;
		
		private static int m_bigRate = 0;
		
		private static int m_bigSubRate = 0;
		
		private static int m_midSubRate = 0;
		
		private static float m_subOffsetMid = 0f;
		
		private static float m_subOffsetSmall = 0f;
		
		private static int m_gapBig = 0;
		
		private static int m_gapMidBig = 0;
		
		private static int m_gapMidMid = 0;
		
		private static int m_gapSmallBig = 0;
		
		private static int m_gapSmallMid = 0;
		
		private static int m_gapSmallSmall = 0;
		
		private static Vector2 m_offset = default(Vector2);
		
		private static int m_totalTileCount = 0;
		
		private static int m_targetTileCount = 0;
		
		private static int m_targetSmall = 0;
		
		private static int m_targetMid = 0;
		
		private static int m_targetBig = 0;
		
		private static int m_smallCount = 0;
		
		private static int m_midCount = 0;
		
		private static int m_bigCount = 0;
		
		private static List<GeneratorA3Attribute.RandomIslandInfo> m_infos;
		
		private static List<GeneratorA3Attribute.RandomIslandInfo> m_infosSmall;
		
		private static List<GeneratorA3Attribute.RandomIslandInfo> m_infosMid;
		
		private static List<GeneratorA3Attribute.RandomIslandInfo> m_infosBig;
		
		private static List<GeneratorA3Attribute.RandomIslandStruct> m_randoms;
		
		private static List<GeneratorA3Attribute.RandomIslandStruct> m_randomSmall;
		
		private static List<GeneratorA3Attribute.RandomIslandStruct> m_randomMid;
		
		private static List<GeneratorA3Attribute.RandomIslandStruct> m_randomBig;
		
		public GeneratorA3Attribute()
		{
		}
		
		public static void OnManualChanged(CSerialize csObj, TemplateData d)
		{
		}
		
		public static void SetValue(TemplateData d, int index, object value)
		{
			d.values[index] = value;
		}
		
		public static object GetValue(TemplateData d, int index, object value)
		{
			return d.values[index];
		}
		
		public static TemplateData OnCustomInspectorGUI(string attributeName, CSerialize csObj, TemplateData data)
		{
			return data;
		}
		
		/// <summary>
		/// Ties one RandomIslandInfo to a placement and its own tile bounds; as a class, every list
		/// holding the same reference sees one shared record.
		/// </summary>
		public class RandomIslandStruct
		{
			public GeneratorA3Attribute.RandomIslandInfo Info;
			
			public Vector2 Pos;
			
			public Vector2 MinTile;
			
			public Vector2 MaxTile;
			
			public STileRect tileRect;
			
			public RandomIslandStruct()
			{
			}
		}
		
		/// <summary>
		/// A struct, so assignment copies all seven fields, and a change to a copy does not reach
		/// the original.
		/// </summary>
		public struct SlotInfo
		{
			public int id;
			
			public IslandSlotDir dir;
			
			public STilePos pos;
			
			public IslandSlotType type;
			
			public Vector3 vpos;
			
			public STilePos marchOffPos0;
			
			public STilePos marchOffPos;
			
			public SlotInfo(int id, STilePos pos, IslandSlotType type, Vector3 vpos, IslandSlotDir dir, STilePos marchOffPos0, STilePos marchOffPos)
			{
				this.id = id;
				this.pos = pos;
				this.type = type;
				this.vpos = vpos;
				this.dir = dir;
				this.marchOffPos0 = marchOffPos0;
				this.marchOffPos = marchOffPos;
			}
		}
		
		public class IslandTilePos
		{
			public List<STilePos> tiles = null;
			
			/// <summary>
			/// Maps pos.ToInt() to that tile's index in tiles; the indices stay correct as long as
			/// tiles only grows through Add.
			/// </summary>
			private Dictionary<int, int> index;
			
			public IslandTilePos()
			{
				this.tiles = new List<STilePos>();
				this.index = new Dictionary<int, int>();
			}
			
			public void Add(STilePos pos)
			{
				// Two positions with the same ToInt() value count as one tile: the later one is
				// dropped and the first keeps its place in tiles.
				int key = pos.ToInt();
				if (!this.index.ContainsKey(key))
				{
					this.tiles.Add(pos);
					this.index.Add(pos.ToInt(), this.tiles.Count - 1);
				}
			}
			
			public bool HasPoint(STilePos pos)
			{
				return this.index.ContainsKey(pos.ToInt());
			}
		}
		
		public class IslandTiles
		{
			private STilePos min;
			
			private STilePos max;
			
			/// <summary>
			/// Held by reference: later Add calls on that IslandTilePos show up here, but min and
			/// max change only when SetTiles runs again.
			/// </summary>
			private GeneratorA3Attribute.IslandTilePos meshTiles = null;
			
			private Dictionary<int, GeneratorA3Attribute.IslandTiles> borderCache;
			
			public IslandTiles(GeneratorA3Attribute.IslandTilePos meshTiles)
			{
				this.SetTiles(meshTiles);
			}
			
			/// <summary>
			/// Keeps only tiles with at least one of their four edge neighbours missing from the set;
			/// diagonals are not checked. An empty set gives an empty list.
			/// </summary>
			public static List<STilePos> GetMeshBorderTile(GeneratorA3Attribute.IslandTilePos tpos)
			{
				// The result keeps the order of tpos.tiles and holds each border tile once, since
				// the scan stops at the first missing neighbour.
				List<STilePos> list = new List<STilePos>();
				STilePos[] neighbourOffsets = new STilePos[]
                {
                    new STilePos(0, 1),
                    new STilePos(1, 0),
                    new STilePos(0, -1),
                    new STilePos(-1, 0)
                };
				foreach (STilePos current in tpos.tiles)
				{
					bool onBorder = false;
					// For example, in the two-tile set (0,0),(1,0) both tiles are border tiles,
					// because (0,1) and (1,1) are missing.
					for (int i = 0; i < neighbourOffsets.Length; i++)
					{
						STilePos offset = neighbourOffsets[i];
						if (!tpos.HasPoint(current + offset))
						{
							onBorder = true;
							break;
						}
					}
					if (onBorder)
					{
						list.Add(current);
					}
				}
				return list;
			}
			
			public void SetTiles(GeneratorA3Attribute.IslandTilePos tiles)
			{
				this.meshTiles = tiles;
				// Replacing the set also replaces borderCache, so nothing cached for the previous
				// tiles remains.
				this.borderCache = new Dictionary<int, GeneratorA3Attribute.IslandTiles>();
				// Starting at the extreme ints lets the first tile set both corners; an empty set
				// leaves min at (int.MaxValue, int.MaxValue) and max at (int.MinValue,
				// int.MinValue), an inverted box.
				int minX = int.MaxValue;
				int minY = int.MaxValue;
				int maxX = int.MinValue;
				int maxY = int.MinValue;
				foreach (STilePos current in this.meshTiles.tiles)
				{
					minX = Mathf.Min(minX, current.x);
					minY = Mathf.Min(minY, current.y);
					maxX = Mathf.Max(maxX, current.x);
					maxY = Mathf.Max(maxY, current.y);
				}
				// For tiles (2,3) and (5,1), min is (2,1) and max is (5,3); each axis is taken on
				// its own, so a corner need not be a tile.
				this.min = new STilePos(minX, minY);
				this.max = new STilePos(maxX, maxY);
			}
		}
		
		public class RandomIslandInfo
		{
			public string PrefName;
			
			public GameObject Obj;
			
			public List<Vector2> Tiles;
			
			public List<Vector2> EdgeTiles;
			
			/// <summary>
			/// Stays null until a caller builds an IslandTiles for this info.
			/// </summary>
			public GeneratorA3Attribute.IslandTiles tilePos = null;
			
			public Vector2 MinTile;
			
			public Vector2 MaxTile;
		}
	}
}
