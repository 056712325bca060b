/*
 * Builds a single lookup from island prefab name to mark ID to mark data by scanning the island
 * mark prefab folder. Init numbers each island prefab name by its position in the group list. It
 * then matches files named Mark_<island>_<three digits>.prefab, loads each one and reads slot,
 * rect, waypoint and layer data from its IslandDefaultType component. SMarkObject stores that data
 * and, for each layer, the world-space rectangle that bounds its tiles. Lookups go through
 * Instance, which runs Init on first use.
 */
using System.Collections.Generic;

using System.Text.RegularExpressions;
using MapEditor.Attributes;

namespace MapEditor
{
	public class SMarkObject{
		public int id;
		public UnityEngine.GameObject prefab;
		public SlotAtt[] att;
		public GeneratorA3Attribute.SlotInfo[] slotInfo;
		public Dictionary<string,STileRect> rectInfo;
		public List<List<UnityEngine.Vector3>> waypoint;
		public List<STilePos[]> layers;
		public List<UnityEngine.Rect> layerRect;


		public SMarkObject(int id, 
		                   UnityEngine.GameObject prefab,
		                   SlotAtt[] att,
		                   MapEditor.Attributes.GeneratorA3Attribute.SlotInfo[] slotInfo,
		                   Dictionary<string,STileRect> rectInfo,
		                   List<List<UnityEngine.Vector3>> waypoint,
		                   List<STilePos[]> layers){
			this.id = id;
			this.prefab = prefab;
			this.att = att;
			this.slotInfo = slotInfo;
			this.rectInfo = rectInfo;
			this.waypoint = waypoint;
			this.layers = layers;
			this.layerRect = new List<UnityEngine.Rect>();
			// Builds one bounding rectangle per layer, in the same order as layers, after
			// converting each tile position to a world position.
			foreach(STilePos[] ps in layers){
				// Each bound starts at the opposite extreme so the first tile sets all four. A
				// layer with no tiles keeps these start values.
				float xMax = float.MinValue;
				float xMin = float.MaxValue;
				float yMax = float.MinValue   ;
				float yMin = float.MaxValue;
				foreach(STilePos pos in ps){
					UnityEngine.Vector2 worldPos = TilePostion.TPostoWPos(pos.ToVector2());
					if(xMax < worldPos.x) xMax = worldPos.x;
					if(xMin > worldPos.x) xMin = worldPos.x;
					if(yMax < worldPos.y) yMax = worldPos.y;
					if(yMin > worldPos.y) yMin = worldPos.y;
				}
				UnityEngine.Rect rect = UnityEngine.Rect.MinMaxRect(xMin, yMin, xMax, yMax);
				this.layerRect.Add(rect);
			}
		}

	}

	public class IslandMarkMgr
	{
		private static IslandMarkMgr m_instance = null;

		/// <summary>
		/// Keeps the IDs of different islands apart, because the three-digit mark number stays
		/// below 1000. For example, island 2 with mark 7 gets 2 * 1000 + 7 = 2007.
		/// </summary>
		public const int k_markTypeCount = 1000;

		private const int k_precision = 10000;

		public Dictionary<string ,Dictionary<string ,SMarkObject>> islandMarks;

		/// <summary>
		/// The position of each island prefab name in the group's name list, used as the high part
		/// of a mark's id.
		/// </summary>
		private Dictionary<string,int> prefabNameHashCode;

		/// <summary>
		/// Creates the manager and runs Init on first access. Later calls return the same instance
		/// without scanning the folder again.
		/// </summary>
		public static IslandMarkMgr Instance
        {
            get
            {
                if (null == m_instance)
                {
                    m_instance = new IslandMarkMgr();
                    m_instance.Init();
                }
                return m_instance;
            }
        }

		public void Init(){
			this.islandMarks = new Dictionary<string, Dictionary<string, SMarkObject>>();
			this.prefabNameHashCode = new Dictionary<string, int>();
			string[] islandPrefabsNames = PrefabManager.Instance.GetNameList(MapGlobalConfig.k_islandPrefabGroupName);
			string dirPath = MapUtils.pathJoin(new string[]{UnityEngine.Application.dataPath,"BundleRes",
							   	           "WorldMap","WorldMapIslandMarks"
							               });
			System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(dirPath);
			System.IO.FileInfo[] fis = di.GetFiles();
			int indexCount = 0;
			// Every island gets an empty mark table, even one with no mark files. Add throws if
			// the name list repeats a name.
			foreach(string k in islandPrefabsNames){
				islandMarks.Add(k,new Dictionary<string, SMarkObject>());
				prefabNameHashCode.Add(k , indexCount ++);
			}
			// Files that don't fit the pattern are skipped, including "Mark_X_001.prefab.meta",
			// because the pattern is anchored at the end.
			foreach(System.IO.FileInfo fi in fis){
				// Group 1 is the island name and group 2 the three-digit mark ID. The .* is
				// greedy, so the name may contain underscores: Mark_Rock_A_012.prefab gives
				// "Rock_A" and "012".
				Regex regex = new Regex("^Mark_(.*)_(\\d\\d\\d)\\.prefab$");
				string fileName = fi.Name;
				if(regex.IsMatch(fileName)){
					Match match = regex.Match(fileName);
					if(match.Groups[1].Value.Length > 0 && match.Groups[2].Value.Length > 0){
						string islandName = match.Groups[1].Value;
						string markID = match.Groups[2].Value;
						// Marks for islands that are not in the prefab name list are ignored.
						if(islandMarks.ContainsKey(islandName)){
							// int.Parse turns "012" into 12 for the id, while the table key keeps
							// the zero-padded string "012".
							int index = prefabNameHashCode[islandName] * k_markTypeCount + int.Parse(markID);
							UnityEngine.GameObject go = UnityEngine.Resources.LoadAssetAtPath<UnityEngine.GameObject>("Assets/BundleRes/WorldMap/WorldMapIslandMarks/" + fileName);
							IslandDefaultType islandType = go.GetComponent<IslandDefaultType>(); 
							SMarkObject sm = new SMarkObject(index,
							                                 go,
							                                 islandType.GetSlotAtt(),
							                                 islandType.GetSlotInfos(),
							                                 islandType.GetRectInfos(),
							                                 islandType.GetWayPoint(),
							                                 islandType.GetLayer());
							islandMarks[islandName].Add(markID,sm);
						}
					}
				}
			}

		}

		/// <summary>
		/// Returns the live inner table rather than a copy, or null when the prefab name has no
		/// entry.
		/// </summary>
		public Dictionary<string,SMarkObject> GetMarks(string prefabName){
			if(this.islandMarks.ContainsKey(prefabName)){
				return islandMarks[prefabName];
			}else {
				return null;
			}
		}

		/// <summary>
		/// The mark named by the object's IslandMark attribute (values[0]) among the marks of the
		/// prefab its Prefab attribute picks; null when it has none.
		/// </summary>
		public SMarkObject GetMarkInfoByObject(CSerialize ser){
			TemplateData markData = ser.GetAttributeByType("IslandMark");
			// Returns null when the IslandMark attribute comes back without a type name.
			if(markData.typeName == null){
				return null;
			}
			TemplateData prefabData = ser.GetAttributeByType("Prefab");
			// debugValues[0] of the Prefab attribute names the prefab group and values[0] is an
			// index into that group's name list. Together they give the prefab name used as the
			// key.
			string tableIndex = (string)prefabData.debugValues[0];
			int index = int.Parse(prefabData.values[0].ToString());
			Dictionary<string,SMarkObject> marks = GetMarks(PrefabManager.Instance.GetNameList(tableIndex)[index]);
			string markName = markData.values[0].ToString();
			if(marks != null && marks.ContainsKey(markName)){
				return marks[markName];
			}
			return null;
		}


	}


}
