/*
 * Builds the binary world-map file for the current editor map. Export calls Begin, which creates a
 * fresh SWorldMapData and runs a fixed sequence of Collect steps. Each step reads one kind of data
 * from CMap.Instance.objects or from the mark, flag, area and prefab managers, and fills one
 * section. The filled structure is written with BinaryWriter to MapEditor/MapData/Export/<map
 * name>.bytes, and End copies that file over BundleRes/WorldMap/WorldMapData/<map name>.bytes.
 * Tower data takes an extra stage: _GenTowerSovereigntyData gathers each tower's record into
 * m_sovereigntyTwers, and CollectTowerBPos then flattens that dictionary into the tower list and
 * battle-position tables.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.Linq;
using MapEditor;
using Hashtable = System.Collections.Hashtable;
using LitJson;

namespace MapEditor
{
    /// <summary>
    /// Holds the map being built in worldMapData and the per-tower records in m_sovereigntyTwers.
    /// Export is the only public member, so every run starts with Begin.
    /// </summary>
    public class ClientData2Bin
    {
        /// <summary>
        /// Per-tower record gathered before it is flattened into STower entries and battle-position
        /// tables. It is a struct, so a copy read from m_sovereigntyTwers must be stored back under
        /// its key after any change, as both _Gen methods do. The three dictionaries share the same
        /// slot-index keys, which lets CollectTowerBPos find the direction and march points for
        /// each battle point.
        /// </summary>
        struct SovereigntyTower
        {
            /// <summary>
            /// Tower tile position; CollectTowerBPos converts it to world coordinates for STower.x
            /// and y.
            /// </summary>
            public STilePos pos;
            public int showType;
            public int showIndex;
            public int id;
            public int level;
            public string prefabName;
            /// <summary>
            /// Slot index to tile, found as the slot's offset converted to tiles plus pos.
            /// </summary>
            public Dictionary<int, STilePos> battle_points;
            public Dictionary<int, IslandSlotDir> dir_points;
            /// <summary>
            /// Slot index to two march points, marchPoint0 first and marchPoint second.
            /// </summary>
            public Dictionary<int, List<Vector3>> way_points;
        }

        /// <summary>
        /// Rebuilt by Begin on each Export; every Collect method writes into this one shared
        /// instance.
        /// </summary>
        SWorldMapData worldMapData;

        /// <summary>
        /// Keyed by tower ID. Begin does not clear it, so entries survive repeated Export calls on
        /// one instance; a tower seen again has its points rebuilt rather than appended.
        /// </summary>
        Dictionary<int, SovereigntyTower> m_sovereigntyTwers = new Dictionary<int, SovereigntyTower>();

        /// <summary>
        /// Copies the map's name, type ID and size into the header. Must run before
        /// CollectPhysicsData, whose asserts compare the flag grid against the w and h set here.
        /// </summary>
        void CollectMapHeadData()
        {
            var name = CMap.Instance.name;
            worldMapData.metaData.name = CMap.Instance.name;
            worldMapData.metaData.id = CMap.Instance.TypeID;
            // w takes the row count and h the column count; the flag manager's tw and th must
            // match these to pass the asserts.
            worldMapData.metaData.w = CMap.Instance.nRows;
            worldMapData.metaData.h = CMap.Instance.nCols;
        }

        /// <summary>
        /// Copies the per-tile flag grid into a jagged array indexed [y][x], with each entry
        /// narrowed to a byte.
        /// </summary>
        void CollectPhysicsData()
        {
            MapFlagManager.Open();
            {
                int w = MapFlagManager.Instance.tw;
                int h = MapFlagManager.Instance.th;
                // Stops the export if the flag manager's size disagrees with the header, so flags
                // line up with the map's tiles.
                MapUtils.Assert(w == worldMapData.metaData.w, "Map Flags width Error");
                MapUtils.Assert(h == worldMapData.metaData.h, "Map Flags height Error");
                byte[][] flags = new byte[h][];
                for (int y = 0; y < 0 + h; ++y)
                {
                    flags[y] = new byte[w];
                    for (int x = 0; x < 0 + w; ++x)
                    {
                        // The flag manager is read 1-based: flags[0][0] comes from tile (1, 1) and
                        // flags[h-1][w-1] from (w, h). The byte cast keeps only the low 8 bits of
                        // each flag value.
                        flags[y][x] = (byte)MapFlagManager.Instance.GetFlags(x + 1, y + 1);
                    }
                }
                worldMapData.flags = flags;
            }
        }

        /// <summary>
        /// Flattens the island mark manager's type, then name, then mark dictionaries into two
        /// arrays: one SIslandMark per mark, and one SIslandWayPoint per non-empty type, taken from
        /// that type's waypoint entry.
        /// </summary>
        void CollectMark()
        {
            Dictionary<string, Dictionary<string, SMarkObject>> project_island_marks = IslandMarkMgr.Instance.islandMarks;

            // The first pass sizes both arrays. For example, types A with 3 marks, B with none and
            // C with 2 give mark_cnt 5 and waypoint_cnt 2.
            int mark_cnt = 0;
            int waypoint_cnt = 0;

            foreach (var _type in project_island_marks.Keys)
            {
                if (project_island_marks[_type].Count > 0)
                {
                    ++waypoint_cnt;
                }

                foreach (var name in project_island_marks[_type].Keys)
                {
                    ++mark_cnt;
                }
            }

            worldMapData.islandMarks = new SIslandMark[mark_cnt];
            worldMapData.islandWaypoints = new SIslandWayPoint[waypoint_cnt];

            int ix = 0;
            int wx = 0;
            // The second pass fills the arrays. Skipping empty types keeps wx in step with
            // waypoint_cnt, so in the example wx runs 0 then 1 while ix runs 0 to 4.
            foreach (var _type in project_island_marks.Keys)
            {
                bool waypoint_flag = false;
                if (project_island_marks[_type].Count == 0) continue;

                foreach (var name in project_island_marks[_type].Keys)
                {
                    SMarkObject mark_object = project_island_marks[_type][name];

                    // The waypoint entry also falls through below and gets its own islandMarks
                    // slot, which is why mark_cnt counts every name.
                    if (name == MapGlobalConfig.k_waypointPrefabName)
                    {
                        waypoint_flag = true;

                        worldMapData.islandWaypoints[wx] = new SIslandWayPoint();
                        worldMapData.islandWaypoints[wx].id = mark_object.id;
                        // One inner array per waypoint path; each List<Vector3> becomes a
                        // Vector3[].
                        worldMapData.islandWaypoints[wx].waypoints = new Vector3[mark_object.waypoint.Count][];
                        for (int i = 0; i < mark_object.waypoint.Count; i++)
                        {
                            worldMapData.islandWaypoints[wx].waypoints[i] = mark_object.waypoint[i].ToArray();
                        }
                    }

                    worldMapData.islandMarks[ix].id = mark_object.id;
                    // The slot count comes from slotInfo, but the loop also reads att[s], so att
                    // must have at least as many entries as slotInfo.
                    int slot_cnt = mark_object.slotInfo.Length;
                    worldMapData.islandMarks[ix].islandSlot = new SIslandSlot[slot_cnt];
                    for (int s = 0; s < slot_cnt; ++s)
                    {
                        // Type and direction are narrowed to short and byte. The position comes
                        // from slotInfo, and the march, show and port points come from att.
                        worldMapData.islandMarks[ix].islandSlot[s].type = (short)mark_object.att[s].type;
                        worldMapData.islandMarks[ix].islandSlot[s].dir = (byte)mark_object.att[s].dir;
                        worldMapData.islandMarks[ix].islandSlot[s].x = mark_object.slotInfo[s].vpos.x;
                        worldMapData.islandMarks[ix].islandSlot[s].y = mark_object.slotInfo[s].vpos.y;
                        worldMapData.islandMarks[ix].islandSlot[s].z = mark_object.slotInfo[s].vpos.z;
                        worldMapData.islandMarks[ix].islandSlot[s].marchX0 = mark_object.att[s].marchPoint0.x;
                        worldMapData.islandMarks[ix].islandSlot[s].marchY0 = mark_object.att[s].marchPoint0.y;
                        worldMapData.islandMarks[ix].islandSlot[s].marchZ0 = mark_object.att[s].marchPoint0.z;
                        worldMapData.islandMarks[ix].islandSlot[s].marchX = mark_object.att[s].marchPoint.x;
                        worldMapData.islandMarks[ix].islandSlot[s].marchY = mark_object.att[s].marchPoint.y;
                        worldMapData.islandMarks[ix].islandSlot[s].marchZ = mark_object.att[s].marchPoint.z;
                        worldMapData.islandMarks[ix].islandSlot[s].showX = mark_object.att[s].showPoint.x;
                        worldMapData.islandMarks[ix].islandSlot[s].showY = mark_object.att[s].showPoint.y;
                        worldMapData.islandMarks[ix].islandSlot[s].showZ = mark_object.att[s].showPoint.z;
                        worldMapData.islandMarks[ix].islandSlot[s].portX = mark_object.att[s].portPoint.x;
                        worldMapData.islandMarks[ix].islandSlot[s].portY = mark_object.att[s].portPoint.y;
                        worldMapData.islandMarks[ix].islandSlot[s].portZ = mark_object.att[s].portPoint.z;
                        worldMapData.islandMarks[ix].islandSlot[s].portType = (byte)mark_object.att[s].portType;
                    }
                    ++ix;
                }

                // Stops the export, using the type key as message, if a non-empty type has no
                // entry named k_waypointPrefabName. Without that entry, its islandWaypoints slot
                // would keep its default value while wx still advances.
                MapUtils.Assert(waypoint_flag, _type);
                ++wx;
            }

        }

        /// <summary>
        /// Builds one SIsland per "NewIsland" object and stores the island prefab name list that
        /// each island's i field indexes.
        /// </summary>
        void CollectIsland()
        {
            worldMapData.mapIslands = new SMapIslands();
            List<SIsland> islands = new List<SIsland>();
            worldMapData.mapIslands.islands = islands;

            SerializableDictionary<string, CGameObject> objects = CMap.Instance.objects;
            {
                foreach (var value in objects)
                {
                    if (value.Value.objTemplate == "NewIsland")
                    {
                        TemplateData d = value.Value.GetAttributeByType("Prefab");
                        // The prefab index is narrowed to a byte, so values above 255 keep only
                        // their low 8 bits (300 becomes 44).
                        byte i = (byte)(int)d.values[0];

                        var dx = value.Value.GetAttributeByType("PosX");
                        float x = (float)dx.values[0];

                        var dz = value.Value.GetAttributeByType("PosZ");
                        // The PosZ value is stored as the island's y.
                        float y = (float)dz.values[0];

                        var dm = value.Value.GetAttributeByType("IslandMark");
                        // IslandMark value 2 supplies the mine level and value 4 the temple level,
                        // both narrowed to bytes.
                        byte mlevel = (byte)(int)dm.values[2];
                        byte tlevel = (byte)(int)value.Value.GetAttributeByType("IslandMark").values[4];

                        SIsland island = new SIsland();
                        var tpos = TilePostion.WPostoTPos(new Vector2(x, y));

                        // int.Parse throws if the instance ID result is not a plain integer
                        // string, which stops the export.
                        island.id = int.Parse(value.Value.GetResult("GetPrefabInsID").ToString());

                        SMarkObject markObject = IslandMarkMgr.Instance.GetMarkInfoByObject(value.Value);
                        // Islands with no mark info get markType -1; the others carry their mark's
                        // id narrowed to short.
                        if (null == markObject)
                        {
                            island.markType = -1;
                        }
                        else
                        {
                            island.markType = (short)markObject.id;
                        }
                        island.i = i;
                        // The float positions are truncated toward zero, so 12.9 becomes 12 and
                        // -0.5 becomes 0.
                        island.x = (int)x;
                        island.y = (int)y;
                        // s is set to 1 for every island.
                        island.s = 1;
                        island.mineLevel = mlevel;
                        island.templeLevel = tlevel;
                        islands.Add(island);
                    }
                }
            }

            // Island i values index this list.
            string[] strs = PrefabManager.Instance.GetNameList("newisland");
            var strList = new List<string>(strs);
            worldMapData.mapIslands.prefabNames = strList;
        }

        /// <summary>
        /// Writes one SWorldMapSymble per "Wonder" object. A counting pass sizes the array and a
        /// filling pass fills it; both walk the same dictionary with the same test, so the count
        /// matches the fill.
        /// </summary>
        void CollectWonder()
        {
            int nWonder = 0;
            SerializableDictionary<string, CGameObject> objects = CMap.Instance.objects;
            {
                foreach (var value in objects)
                {
                    if (value.Value.objTemplate == "Wonder")
                    {
                        ++nWonder;
                    }
                }
            }

            worldMapData.wonder = new SWorldMapSymble[nWonder];
            int iWonder = 0;
            {
                foreach (var value in objects)
                {
                    if (value.Value.objTemplate == "Wonder")
                    {
                        SWorldMapSymble symble = new SWorldMapSymble();
                        {
                            TemplateData d = value.Value.GetAttributeByType("Prefab");
                            byte t = (byte)(int)d.values[0];

                            var dx = value.Value.GetAttributeByType("TilePos");
                            // TilePos values are read as floats and truncated to int; value 0
                            // gives x and value 1 gives the symbol's y.
                            int x = (int)(float)dx.values[0];

                            var dz = value.Value.GetAttributeByType("TilePos");
                            int z = (int)(float)dz.values[1];

                            // MeshTileRect2D holds x, y and then two extents. For example, (10,
                            // 20, 4, 6) gives minX 10, minY 20, maxX 14 and maxY 26, with the
                            // third value added to x and the fourth to y.
                            object[] arr = value.Value.GetAttributeByType("MeshTileRect2D").values;
                            int rectx = (int)arr[0];
                            int recty = (int)arr[1];
                            int recth = (int)arr[2];
                            int rectw = (int)arr[3];

                            symble.type = t;
                            symble.x = x;
                            symble.y = z;
                            symble.minX = rectx;
                            symble.minY = recty;
                            symble.maxX = rectx + recth;
                            symble.maxY = recty + rectw;
                        }
                        worldMapData.wonder[iWonder] = symble;
                        ++iWonder;
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same two-pass layout and field mapping as CollectWonder, applied to "Tower"
        /// objects and stored in worldMapData.tower.
        /// </summary>
        void CollectTower()
        {
            int nTower = 0;
            SerializableDictionary<string, CGameObject> objects = CMap.Instance.objects;
            {
                foreach (var value in objects)
                {
                    if (value.Value.objTemplate == "Tower")
                    {
                        ++nTower;
                    }
                }
            }

            worldMapData.tower = new SWorldMapSymble[nTower];
            int iTower = 0;
            {
                foreach (var value in objects)
                {
                    if (value.Value.objTemplate == "Tower")
                    {
                        SWorldMapSymble symble = new SWorldMapSymble();
                        {
                            TemplateData d = value.Value.GetAttributeByType("Prefab");
                            byte t = (byte)(int)d.values[0];

                            var dx = value.Value.GetAttributeByType("TilePos");
                            int x = (int)(float)dx.values[0];

                            var dz = value.Value.GetAttributeByType("TilePos");
                            int z = (int)(float)dz.values[1];

                            object[] arr = value.Value.GetAttributeByType("MeshTileRect2D").values;
                            int rectx = (int)arr[0];
                            int recty = (int)arr[1];
                            int recth = (int)arr[2];
                            int rectw = (int)arr[3];

                            symble.type = t;
                            symble.x = x;
                            symble.y = z;
                            symble.minX = rectx;
                            symble.minY = recty;
                            symble.maxX = rectx + recth;
                            symble.maxY = recty + rectw;
                        }
                        worldMapData.tower[iTower] = symble;
                        ++iTower;
                    }
                }
            }
        }

        /// <summary>
        /// Builds one SReef per "Reef" object and stores the reef prefab list that i indexes.
        /// </summary>
        void CollectReef()
        {
            worldMapData.mapReefs = new SMapReefs();
            List<SReef> reefs = new List<SReef>();
            worldMapData.mapReefs.reefs = reefs;

            SerializableDictionary<string, CGameObject> objects = CMap.Instance.objects;
            {
                foreach (var value in objects)
                {
                    if (value.Value.objTemplate == "Reef")
                    {
                        TemplateData dp = value.Value.GetAttributeByType("Prefab");
                        byte i = (byte)(int)dp.values[0];

                        var dx = value.Value.GetAttributeByType("PosX");
                        // Adding 0.001 before flooring absorbs float error just under a whole
                        // number: 4.9996 floors to 5 rather than 4, while 4.5 still gives 4 and
                        // -0.5 gives -1.
                        int x = Mathf.FloorToInt((float)dx.values[0] + 0.001f);

                        var dy = value.Value.GetAttributeByType("PosY");
                        int y = Mathf.FloorToInt((float)dy.values[0] + 0.001f);

                        var dz = value.Value.GetAttributeByType("PosZ");
                        int z = Mathf.FloorToInt((float)dz.values[0] + 0.001f);

                        var ds = value.Value.GetAttributeByType("Scale");
                        // A single Scale value is used for all three axes.
                        float s = (float)ds.values[0];

                        var dr = value.Value.GetAttributeByType("Rota");
                        // Rota values 0, 1 and 2 go to rx, ry and rz as floats, without rounding.
                        float rx = (float)dr.values[0];

                        var dry = value.Value.GetAttributeByType("Rota");
                        float ry = (float)dry.values[1];

                        var drz = value.Value.GetAttributeByType("Rota");
                        float rz = (float)drz.values[2];

                        SReef reef = new SReef();
                        reef.i = i;
                        reef.x = x;
                        reef.y = y;
                        reef.z = z;
                        reef.sx = s;
                        reef.sy = s;
                        reef.sz = s;
                        reef.rx = rx;
                        reef.ry = ry;
                        reef.rz = rz;
                        reefs.Add(reef);
                    }
                }
            }

            string[] strs = PrefabManager.Instance.GetNameList("reef");
            var strList = new List<string>(strs);
            worldMapData.mapReefs.prefabNames = strList;
        }

        /// <summary>
        /// Builds one SOrnament per "Ornament" object, with its prefab index and integer position,
        /// plus the ornament prefab list.
        /// </summary>
        void CollectOrnament()
        {
            worldMapData.mapOrnaments = new SMapOrnaments();
            List<SOrnament> ornaments = new List<SOrnament>();
            worldMapData.mapOrnaments.ornaments = ornaments;

            SerializableDictionary<string, CGameObject> objects = CMap.Instance.objects;
            {
                foreach (var value in objects)
                {
                    if (value.Value.objTemplate == "Ornament")
                    {
                        TemplateData dp = value.Value.GetAttributeByType("Prefab");
                        byte i = (byte)(int)dp.values[0];

                        var dx = value.Value.GetAttributeByType("PosX");
                        // The int cast truncates toward zero, unlike the floor used for reefs, so
                        // -1.7 becomes -1 here.
                        int x = (int)(float)dx.values[0];

                        var dy = value.Value.GetAttributeByType("PosY");
                        int y = (int)(float)dy.values[0];

                        var dz = value.Value.GetAttributeByType("PosZ");
                        int z = (int)(float)dz.values[0];

                        SOrnament ornament = new SOrnament();
                        ornament.i = i;
                        ornament.x = x;
                        ornament.y = y;
                        ornament.z = z;
                        ornaments.Add(ornament);
                    }
                }
            }

            string[] strs = PrefabManager.Instance.GetNameList("ornaments");
            var strList = new List<string>(strs);
            worldMapData.mapOrnaments.prefabNames = strList;
        }

        /// <summary>
        /// Has the same shape as CollectOrnament, applied to "Cloud" objects with the cloud prefab
        /// list.
        /// </summary>
        void CollectCloud()
        {
            worldMapData.mapClouds = new SMapClouds();
            List<SCloud> clouds = new List<SCloud>();
            worldMapData.mapClouds.clouds = clouds;

            SerializableDictionary<string, CGameObject> objects = CMap.Instance.objects;
            {
                foreach (var value in objects)
                {
                    if (value.Value.objTemplate == "Cloud")
                    {
                        TemplateData dp = value.Value.GetAttributeByType("Prefab");
                        byte i = (byte)(int)dp.values[0];

                        var dx = value.Value.GetAttributeByType("PosX");
                        int x = (int)(float)dx.values[0];

                        var dy = value.Value.GetAttributeByType("PosY");
                        int y = (int)(float)dy.values[0];

                        var dz = value.Value.GetAttributeByType("PosZ");
                        int z = (int)(float)dz.values[0];

                        SCloud cloud = new SCloud();
                        cloud.i = i;
                        cloud.x = x;
                        cloud.y = y;
                        cloud.z = z;
                        clouds.Add(cloud);
                    }
                }
            }

            string[] strs = PrefabManager.Instance.GetNameList("cloud");
            var strList = new List<string>(strs);
            worldMapData.mapClouds.prefabNames = strList;
        }

        /// <summary>
        /// Builds one SColorOcean per "ColorOcean" object from its TileCircle centre and radius. No
        /// prefab list is stored for this section.
        /// </summary>
        void CollectColorOcean()
        {
            worldMapData.mapColorOceans = new SMapColorOceans();
            List<SColorOcean> oceans = new List<SColorOcean>();
            worldMapData.mapColorOceans.oceans = oceans;

            SerializableDictionary<string, CGameObject> objects = CMap.Instance.objects;
            {
                foreach (var value in objects)
                {
                    if (value.Value.objTemplate == "ColorOcean")
                    {
                        TemplateData dTileCircle = value.Value.GetAttributeByType("TileCircle");
                        // Parsing the ToString form accepts values held as integers or as integer
                        // strings. A value whose text is not a whole number, such as "3.5", throws
                        // and stops the export.
                        int x = int.Parse(dTileCircle.values[0].ToString());
                        int y = int.Parse(dTileCircle.values[1].ToString());
                        int r = int.Parse(dTileCircle.values[2].ToString());

                        SColorOcean ocean = new SColorOcean();
                        ocean.x = x;
                        ocean.y = y;
                        ocean.r = r;
                        oceans.Add(ocean);
                    }
                }
            }
        }

        /// <summary>
        /// Hands the tower-area section the five parts of AreaManager's current area map as they
        /// are, with no conversion.
        /// </summary>
        void CollectTowerArea()
        {
            worldMapData.mapTowerArea = new STowerArea();
            worldMapData.mapTowerArea.pointList = AreaManager.Instance.areaMap.pointList;
            worldMapData.mapTowerArea.area = AreaManager.Instance.areaMap.pointIndex;
            worldMapData.mapTowerArea.border = AreaManager.Instance.areaMap.circle;
            worldMapData.mapTowerArea.shareEdge = AreaManager.Instance.areaMap.shareEdge;
            worldMapData.mapTowerArea.areaMesh = AreaManager.Instance.areaMap.areaMesh;
        }

        /// <summary>
        /// Builds the tower list and battle-position tables in two stages. It first records every
        /// tower object into m_sovereigntyTwers, then walks that dictionary to emit one STower per
        /// entry and, for each battle point, its march points and facing keyed by map tile.
        /// </summary>
        void CollectTowerBPos()
        {
            worldMapData.mapTower = new SMapTowers();
            List<STower> towers = worldMapData.mapTower.towers = new List<STower>();
            Dictionary<string, int> names = new Dictionary<string, int>();
            List<string> strList = new List<string>();
            worldMapData.towerBPos = new STowerPortBPos();
            Dictionary<int, List<Vector3>> bPosDic = worldMapData.towerBPos.bPosDic = new Dictionary<int, List<Vector3>>();
            Dictionary<int, int> dirDic = worldMapData.towerBPos.dirs = new Dictionary<int, int>();

            SerializableDictionary<string, CGameObject> objects = CMap.Instance.objects;
            {
                foreach (var value in objects)
                {
                    //岛屿跳过
                    switch (value.Value.objTemplate)
                    {
                        // Island and annulus-area objects are skipped before the tower check.
                        case "NewIsland":
                        case "AnnulusArea":
                            continue;
                    }

                    //城堡标记
                    if (MapUtils.IsTower(value.Value.objTemplate))
                    {
                        // Fills or refreshes this tower's record in m_sovereigntyTwers.
                        _GenTowerSovereigntyData(value.Value);
                    }
                }
            }
            // The list is attached before it is filled; later Adds show up in the section because
            // both refer to the same List.
            worldMapData.mapTower.prefabNames = strList;
            var etor = m_sovereigntyTwers.GetEnumerator();
            while (etor.MoveNext())
            {
                var cur = etor.Current;
                var pos = cur.Value.pos;
                var point = cur.Value.battle_points;
                var dir = cur.Value.dir_points;
                var ways = cur.Value.way_points;
                string name = cur.Value.prefabName;

                // Deduplicates prefab names so towers sharing a prefab share an index. Prefabs A,
                // B, A give indices 0, 1, 0 and a list of A, B, in the dictionary's enumeration
                // order.
                if (!names.ContainsKey(name))
                {
                    names.Add(name, strList.Count);
                    strList.Add(name);
                }
                int idx = names[name];

                STower tower = new STower();
                tower.i = idx;
                // The tile position is converted to world coordinates, then truncated to int.
                var vpos = TilePostion.TPostoWPos(pos.ToInt());
                tower.x = (int)vpos.x;
                tower.y = (int)vpos.y;
                towers.Add(tower);

                foreach (var p in point)
                {
                    var tPos = p.Value;
                    // Each battle point is keyed by its tile through GetMapKey. Dictionary.Add
                    // throws if two battle points, from any towers, map to the same key, which
                    // stops the export.
                    var key = WorldMapConfig.GetMapKey(tPos.x, tPos.y);
                    // The way and dir lookups use the same slot key as the battle point, which
                    // _GenTowerSovereigntyData provides by filling all three dictionaries with the
                    // same index. The march list is copied into a new List.
                    var wayList = new List<Vector3>(ways[p.Key]);
                    var playerDir = (int)dir[p.Key];

                    bPosDic.Add(key, wayList);
                    dirDic.Add(key, playerDir);
                }
            }
        }

        /// <summary>
        /// Adds one battle point, keyed by its index, to the record for its TowerID, creating the
        /// record or its battle_points dictionary when missing. It also refreshes the prefab name
        /// from the Prefab attribute's debug value. Adding the same index twice for one tower
        /// throws.
        /// </summary>
        void _GenTowerBattlePointData(CGameObject obj)
        {
            var id = obj.GetAttributeByName("TowerID");
            var cur_index = obj.GetAttributeByName("index");
            var pos = obj.GetAttributeByName("tilePos");
            int tower_id = (int)id.values[0];
            int index = (int)cur_index.values[0];
            STilePos _pos = new STilePos(pos.values[0], pos.values[1]);

            SovereigntyTower tower;

            if (m_sovereigntyTwers.ContainsKey((tower_id)))
            {
                tower = m_sovereigntyTwers[tower_id];

                var d = obj.GetAttributeByType("Prefab");
                tower.prefabName = (string)d.debugValues[0];

                if (null == tower.battle_points)
                {
                    tower.battle_points = new Dictionary<int, STilePos>();
                }
                tower.battle_points.Add(index, _pos);
                // Writes the modified struct copy back; without this line the change would be
                // lost.
                m_sovereigntyTwers[tower_id] = tower;
            }
            else
            {
                tower = new SovereigntyTower();
                tower.prefabName = (string)obj.GetAttributeByType("Prefab").debugValues[0];
                tower.battle_points = new Dictionary<int, STilePos>();
                tower.battle_points.Add(index, _pos);
                m_sovereigntyTwers.Add(tower_id, tower);
            }
        }

        /// <summary>
        /// Creates or refreshes the record for one tower object: ID, level, tile position, show
        /// type and index, prefab name, and one battle point, direction and pair of march points
        /// per slot of the object's tower mark.
        /// </summary>
        void _GenTowerSovereigntyData(CGameObject obj)
        {
            var id = obj.GetAttributeByName("ID");
            var pos = obj.GetAttributeByName("tilePos");
            var level = obj.GetAttributeByName("level");
            var show_type = obj.GetAttributeByName("ShowType");
            var show_index = obj.GetAttributeByName("ShowIndex");
            int tower_id = (int)id.values[0];
            int lv = (int)level.values[0];
            STilePos _pos = new STilePos(pos.values[0], pos.values[1]);
            // ShowType and ShowIndex go through ToString and int.Parse, so they may be stored as
            // numbers or as numeric strings.
            int type = int.Parse(show_type.values[0].ToString());
            int index = int.Parse(show_index.values[0].ToString());

            SovereigntyTower tower;
            // Both branches set the same fields. An existing record, such as one left by an
            // earlier Export, has its three point dictionaries replaced instead of extended.
            if (m_sovereigntyTwers.ContainsKey(tower_id))
            {
                tower = m_sovereigntyTwers[tower_id];
                tower.id = tower_id;
                tower.level = lv;
                tower.pos = _pos;
                tower.showType = type;
                tower.showIndex = index;
                var d = obj.GetAttributeByType("Prefab");
                tower.prefabName = (string)d.debugValues[0];

                tower.battle_points = new Dictionary<int, STilePos>();
                tower.dir_points = new Dictionary<int, IslandSlotDir>();
                tower.way_points = new Dictionary<int, List<Vector3>>();

                SMarkObject2 markInfo = TowerMarkMgr.Instance.GetMarkInfoByObject(obj);
                // Each slot offset, taken from its world X and Z, is converted to a tile offset
                // and added to the tower's tile. att must have at least as many entries as slot.
                for (int i = 0; i < markInfo.slot.Length; i++)
                {
                    Vector3 p = markInfo.slot[i].pos;
                    STilePos ip = TilePostion.OffWPostoTPos(new Vector2(p.x, p.z));
                    tower.battle_points.Add(i, ip + _pos);
                    tower.dir_points.Add(i, markInfo.att[i].dir);

                    tower.way_points.Add(i, new List<Vector3>());
                    tower.way_points[i].Add(markInfo.att[i].marchPoint0);
                    tower.way_points[i].Add(markInfo.att[i].marchPoint);
                }

                // Stores the struct copy back so the changes take effect.
                m_sovereigntyTwers[tower_id] = tower;
            }
            else
            {
                tower = new SovereigntyTower();
                tower.id = tower_id;
                tower.level = lv;
                tower.pos = _pos;
                tower.prefabName = (string)obj.GetAttributeByType("Prefab").debugValues[0];
                tower.showType = type;
                tower.showIndex = index;

                tower.battle_points = new Dictionary<int, STilePos>();
                tower.dir_points = new Dictionary<int, IslandSlotDir>();
                tower.way_points = new Dictionary<int, List<Vector3>>();

                SMarkObject2 markInfo = TowerMarkMgr.Instance.GetMarkInfoByObject(obj);
                for (int i = 0; i < markInfo.slot.Length; i++)
                {
                    Vector3 p = markInfo.slot[i].pos;
                    STilePos ip = TilePostion.OffWPostoTPos(new Vector2(p.x, p.z));
                    tower.battle_points.Add(i, ip + _pos);
                    tower.dir_points.Add(i, markInfo.att[i].dir);

                    tower.way_points.Add(i, new List<Vector3>());
                    tower.way_points[i].Add(markInfo.att[i].marchPoint0);
                    tower.way_points[i].Add(markInfo.att[i].marchPoint);
                }

                m_sovereigntyTwers.Add(tower_id, tower);
            }
        }

        /// <summary>
        /// The sections this editor places nothing for (dark seas, area decorations, lighthouse
        /// ships, trade islands, minimap meshes, the water mask, gates, the old border lines) are
        /// written empty, so the file keeps the layout MapData reads.
        /// </summary>
        void CollectUnplaced()
        {
            worldMapData.mapDarkSea.darkSea = new List<SDarkSea>();
            worldMapData.mapDarkSea.prefabNames = new List<string>();
            worldMapData.areaDecorateLines.prefabNames = new string[0];
            worldMapData.areaDecorateLines.decorates = new SRectAreaDecorate[0];
            worldMapData.towerMPos.mPosDic = new Dictionary<int, List<Vector3>>();
            worldMapData.tradeIsLand.tradeIslands = new List<STradeIslandPoint>();
            worldMapData.tradeIsLand.prefabNames = new List<string>();
            worldMapData.miniMapMesh = new SMiniMap[0];
            worldMapData.islandWaterMask.mask = new int[0, 0];
            worldMapData.gates = new SGate[0];
            worldMapData.borderLines.prefabNames = new string[0];
            worldMapData.borderLines.borderPoints = new SBorderPoint[0];
        }

        /// <summary>
        /// Runs the Collect steps on a fresh SWorldMapData. CollectMapHeadData must come before
        /// CollectPhysicsData because of its size asserts; CollectTowerBPos fills
        /// m_sovereigntyTwers itself before reading it.
        /// </summary>
        void Begin()
        {
            worldMapData = new SWorldMapData();
            CollectMapHeadData();
            CollectMark();
            CollectPhysicsData();
            CollectIsland();
            CollectWonder();
            CollectTower();
            CollectReef();
            CollectOrnament();
            CollectCloud();
            CollectColorOcean();
            CollectTowerArea();
            CollectTowerBPos();
            CollectUnplaced();
        }

        /// <summary>
        /// Copies the exported file into the bundle resource folder, overwriting any older copy.
        /// The source path is built the same way as in Export, so the two must stay in step.
        /// </summary>
        void CopyFile()
        {
            var path = MapUtils.pathJoin(new string[] { Application.dataPath, "MapEditor", "MapData", "Export", CMap.Instance.name + ".bytes" });
            var copyPath = MapUtils.pathJoin(new string[] { Application.dataPath, "BundleRes", "WorldMap", "WorldMapData", CMap.Instance.name + ".bytes" });
            File.Copy(path, copyPath, true);
        }

        void End()
        {
            CopyFile();
        }

        /// <summary>
        /// Builds the data, writes it to the export folder, then copies it into the bundle folder.
        /// </summary>
        public void Export()
        {
            Begin();
            var path = MapUtils.pathJoin(new string[] { Application.dataPath, "MapEditor", "MapData", "Export", CMap.Instance.name + ".bytes" });
            // FileMode.Create truncates an existing file, so an older export is fully replaced.
            FileStream fs = new FileStream(path, FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fs);
            worldMapData.Write(bw);
            // The stream is closed before End copies the file, so the copy reads the finished
            // output.
            fs.Close();
            End();
        }
    }
}
