/*
 * Builds, stores and queries the editor's area map. RefreshData turns each closed shape of the
 * open map into an area and gives corners at identical positions a shared point id. It puts
 * islands and towers into the shape that contains them, then derives tiles, neighbours, common
 * edges, border loops and triangle meshes. Bake writes that map to a binary file and LoadFromBake
 * reads it back, through nested Read and Write methods that must visit their sections in the same
 * order, each section starting with an int that is -1 for a null field. The lookup methods read
 * areaMap, so RefreshData or LoadFromBake has to run before them.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace MapEditor
{
    /// <summary>
    /// Singleton reached through Instance; its areaMap field is the state that the lookups, Bake
    /// and the mesh and edge helpers share.
    /// </summary>
    public class AreaManager
    {
        /// <summary>
        /// One island or tower placed on the map, serialized as a fixed 24-byte record: three ints
        /// followed by three floats.
        /// </summary>
        public class SAreaObject
        {
            /// <summary>
            /// RefreshData fills this from the prefab instance id result for islands and from the
            /// ID attribute for towers.
            /// </summary>
            public int id;
            /// <summary>
            /// RefreshData parses this from the object's Prefab attribute.
            /// </summary>
            public int type;
            /// <summary>
            /// Tile position packed into one int by STilePos.ToInt; RefreshData derives it from the
            /// x and z of wpos.
            /// </summary>
            public int tpos;
            /// <summary>
            /// World position of the object's transform; RefreshData uses only x and z for the tile
            /// and containment tests.
            /// </summary>
            public Vector3 wpos;

            public SAreaObject()
            {

            }

            /// <summary>
            /// GetBelongTowerByID returns an object prepared by this call when no area holds the
            /// island, so that result has id 0.
            /// </summary>
            public void Reset()
            {
                this.id = 0;
                this.tpos = 0;
                this.wpos = Vector3.zero;
            }

            /// <summary>
            /// Reads fields in exactly the order Write emits them; a record read at the wrong
            /// offset shifts every later section of the stream.
            /// </summary>
            public void Read(BinaryReader br)
            {
                this.id = br.ReadInt32();
                this.type = br.ReadInt32();
                this.tpos = br.ReadInt32();
                float x = br.ReadSingle();
                float y = br.ReadSingle();
                float z = br.ReadSingle();
                this.wpos = new Vector3(x, y, z);
            }

            public void Write(BinaryWriter bw)
            {
                bw.Write(this.id);
                bw.Write(this.type);
                bw.Write(this.tpos);
                bw.Write(this.wpos.x);
                bw.Write(this.wpos.y);
                bw.Write(this.wpos.z);
            }
        }

        /// <summary>
        /// One area built from a closed shape: its corner point ids, the objects standing in it,
        /// its tiles and an optional parent area, all moved through Read and Write.
        /// </summary>
        public class SArea
        {
            /// <summary>
            /// Id of the source shape; RefreshData also uses it as this area's key in SAreaMap.area
            /// and pointIndex.
            /// </summary>
            public int shapeID;
            /// <summary>
            /// Point ids into SAreaMap.pointList and point, in the shape's own order; each id and
            /// the one after it, wrapping from the last back to the first, form an edge.
            /// </summary>
            public List<int> shape;
            // all island object
            public List<SAreaObject> island;
            /// <summary>
            /// Towers standing in the area whose template is a tower kind other than "Tower".
            /// </summary>
            public List<SAreaObject> cityTower;

            // island tile map, <global block pos, block type(1:land, 0:nothing)>
            public Dictionary<int, int> tiles;

            // tower object
            public SAreaObject tower;
            // parent is Sub Area's parent
            public SArea parent;

            public SArea()
            {

            }

            /// <summary>
            /// Sections in order: shape, island, cityTower, tower, tiles, parent. Each starts with
            /// an int; any negative value leaves the field null, while zero gives an empty
            /// collection. For tower and parent the int is only a presence flag.
            /// </summary>
            public void Read(BinaryReader br)
            {
                // read shape id
                this.shapeID = br.ReadInt32();
                // read shape
                int count = br.ReadInt32();
                // A count of 0 still yields an empty list, so null and empty stay distinct across
                // a write and read.
                if (count >= 0)
                {
                    this.shape = new List<int>();
                    for (int i = 0; i < count; ++i)
                    {
                        this.shape.Add(br.ReadInt32());
                    }
                }
                else
                {
                    this.shape = null;
                }
                // read all island id
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.island = new List<SAreaObject>();
                    for (int i = 0; i < count; ++i)
                    {
                        SAreaObject obj = new SAreaObject();
                        obj.Read(br);
                        this.island.Add(obj);
                    }
                }
                else
                {
                    this.island = null;
                }
                // read all city tower id
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.cityTower = new List<SAreaObject>();
                    for (int i = 0; i < count; ++i)
                    {
                        SAreaObject obj = new SAreaObject();
                        obj.Read(br);
                        this.cityTower.Add(obj);
                    }
                }
                else
                {
                    this.cityTower = null;
                }
                // read tower
                count = br.ReadInt32();
                // Write stores 1 here when a tower exists, so this value is a flag, not a count.
                if (count >= 0)
                {
                    this.tower = new SAreaObject();
                    this.tower.Read(br);
                }
                else
                {
                    this.tower = null;
                }
                // read tile map
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.tiles = new Dictionary<int, int>();
                    for (int i = 0; i < count; ++i)
                    {
                        int pos = br.ReadInt32();
                        int type = br.ReadInt32();
                        // Dictionary.Add throws on a repeated tile key, so a stream holding the
                        // same position twice fails to load.
                        this.tiles.Add(pos, type);
                    }
                }
                else
                {
                    this.tiles = null;
                }
                //  read partent
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.parent = new SArea();
                    // Recursive: a parent that has its own parent carries that whole record
                    // inline, so the stream nests as deep as the parent chain.
                    this.parent.Read(br);
                }
                else
                {
                    this.parent = null;
                }
            }

            /// <summary>
            /// Emits the same section order Read expects and writes -1 for each null field.
            /// Changing the order on one side without the other makes files baked before the change
            /// unreadable.
            /// </summary>
            public void Write(BinaryWriter bw)
            {
                // write shape id
                bw.Write(this.shapeID);
                // write shape
                if (this.shape != null)
                {
                    bw.Write(this.shape.Count);
                    foreach (int i in this.shape)
                    {
                        bw.Write(i);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write all island id
                if (this.island != null)
                {
                    bw.Write(this.island.Count);
                    foreach (SAreaObject i in this.island)
                    {
                        i.Write(bw);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write all city tower id
                if (this.cityTower != null)
                {
                    bw.Write(this.cityTower.Count);
                    foreach (SAreaObject i in this.cityTower)
                    {
                        i.Write(bw);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write tower
                if (this.tower != null)
                {
                    // A fixed 1 marks presence; Read accepts any non-negative value here.
                    bw.Write(1);
                    this.tower.Write(bw);
                }
                else
                {
                    bw.Write(-1);
                }
                // write tile map
                if (this.tiles != null)
                {
                    bw.Write(this.tiles.Count);
                    foreach (KeyValuePair<int, int> i in this.tiles)
                    {
                        bw.Write(i.Key);
                        bw.Write(i.Value);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write partent
                if (this.parent != null)
                {
                    bw.Write(1);
                    this.parent.Write(bw);
                }
                else
                {
                    bw.Write(-1);
                }
            }
        }

        /// <summary>
        /// The whole baked area map. Read and Write move sixteen sections in one fixed order, each
        /// count-prefixed with -1 for null. Nested entries reuse SArea and SMesh Read and Write.
        /// </summary>
        public class SAreaMap
        {
            // points for each shape, unique by index
            // <unique point id, <shape id>>
            public Dictionary<int, Vector3> point;
            /// <summary>
            /// Areas keyed by shape id. In RefreshData the point dictionary above maps each point
            /// id to its position, and that id is also the point's index in pointList.
            /// </summary>
            public Dictionary<int, SArea> area;
            /// <summary>
            /// Sub areas; RefreshData leaves this empty, so a fresh bake writes a zero count here
            /// rather than -1.
            /// </summary>
            public Dictionary<int, SArea> insideArea;
            // unique points in world list
            public List<Vector3> pointList;
            // all circle in the world
            public List<List<int>> circle;
            // <shape id, shape points list>
            public Dictionary<int, int[]> pointIndex;
            // <sub area id, shape points list>
            public Dictionary<int, int[]> pointInsideIndex;
            // island not in shape
            public Dictionary<int, int[]> badPointIndex;
            // <shape id, <neighbor area id, main edge>>
            public Dictionary<int, Dictionary<int, int>> shareEdge;
            // mesh for each area
            public Dictionary<int, SMesh> areaMesh;
            /// <summary>
            /// Stays empty after RefreshData, like the other inside collections.
            /// </summary>
            public Dictionary<int, SMesh> areaInsideMesh;
            // border mesh for all border
            public SMesh borderMesh;
            // <shape id, [neighbor shape id]>
            public Dictionary<int, int[]> neighbor;
            // tile map belong to area id
            public Dictionary<int, int> tileIDs;
            /// <summary>
            /// Tile to sub area id; GetTileSubAreaID falls back to 0 for tiles missing here.
            /// </summary>
            public Dictionary<int, int> tileInsideIDs;

            /// <summary>
            /// Left empty by RefreshData; each entry is serialized as a shape id plus a
            /// length-prefixed int array.
            /// </summary>
            public Dictionary<int, int[]> inside;

            public SAreaMap()
            {

            }

            /// <summary>
            /// Reads the sixteen sections in Write's order. A section count below 0 makes the field
            /// null; inner array and dictionary lengths have no null marker.
            /// </summary>
            public void Read(BinaryReader br)
            {
                // read point
                int count = br.ReadInt32();
                if (count >= 0)
                {
                    this.point = new Dictionary<int, Vector3>();
                    for (int i = 0; i < count; ++i)
                    {
                        int key = br.ReadInt32();
                        float x = br.ReadSingle();
                        float y = br.ReadSingle();
                        float z = br.ReadSingle();
                        this.point.Add(key, new Vector3(x, y, z));
                    }
                }
                else
                {
                    this.point = null;
                }
                // read area
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.area = new Dictionary<int, SArea>();
                    for (int i = 0; i < count; ++i)
                    {
                        int key = br.ReadInt32();
                        SArea value = new SArea();
                        value.Read(br);
                        this.area.Add(key, value);
                    }
                }
                else
                {
                    this.area = null;
                }
                // read inside area
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.insideArea = new Dictionary<int, SArea>();
                    for (int i = 0; i < count; ++i)
                    {
                        int key = br.ReadInt32();
                        SArea value = new SArea();
                        value.Read(br);
                        this.insideArea.Add(key, value);
                    }
                }
                else
                {
                    this.insideArea = null;
                }
                // read point list
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.pointList = new List<Vector3>();
                    for (int i = 0; i < count; ++i)
                    {
                        float x = br.ReadSingle();
                        float y = br.ReadSingle();
                        float z = br.ReadSingle();
                        this.pointList.Add(new Vector3(x, y, z));
                    }
                }
                else
                {
                    this.pointList = null;
                }
                // read circle
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.circle = new List<List<int>>();
                    for (int i = 0; i < count; ++i)
                    {
                        // The inner length is the list's own Count, as Write stores it before the
                        // items.
                        int c = br.ReadInt32();
                        List<int> value = new List<int>();
                        for (int k = 0; k < c; ++k)
                        {
                            int p = br.ReadInt32();
                            value.Add(p);
                        }
                        this.circle.Add(value);
                    }
                }
                else
                {
                    this.circle = null;
                }
                // read pointIndex
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.pointIndex = new Dictionary<int, int[]>();
                    for (int i = 0; i < count; ++i)
                    {
                        int shapeID = br.ReadInt32();
                        int c = br.ReadInt32();
                        int[] pointList = new int[c];
                        for (int k = 0; k < c; ++k)
                        {
                            pointList[k] = br.ReadInt32();
                        }
                        this.pointIndex.Add(shapeID, pointList);
                    }
                }
                else
                {
                    this.pointIndex = null;
                }
                // read pointInsideIndex
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.pointInsideIndex = new Dictionary<int, int[]>();
                    for (int i = 0; i < count; ++i)
                    {
                        int shapeID = br.ReadInt32();
                        int c = br.ReadInt32();
                        int[] pointList = new int[c];
                        for (int k = 0; k < c; ++k)
                        {
                            pointList[k] = br.ReadInt32();
                        }
                        this.pointInsideIndex.Add(shapeID, pointList);
                    }
                }
                else
                {
                    this.pointInsideIndex = null;
                }
                // read badPointIndex
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.badPointIndex = new Dictionary<int, int[]>();
                    for (int i = 0; i < count; ++i)
                    {
                        int shapeID = br.ReadInt32();
                        int c = br.ReadInt32();
                        int[] pointList = new int[c];
                        for (int k = 0; k < c; ++k)
                        {
                            pointList[k] = br.ReadInt32();
                        }
                        this.badPointIndex.Add(shapeID, pointList);
                    }
                }
                else
                {
                    this.badPointIndex = null;
                }
                // read shareEdge
                count = br.ReadInt32();
                if (count >= 0)
                {
                    // Each inner entry maps a start point to its end point, in the form
                    // CalShareEdge builds.
                    this.shareEdge = new Dictionary<int,Dictionary<int,int>>();
                    for (int i = 0; i < count; ++i)
                    {
                        int shapeID = br.ReadInt32();
                        int c = br.ReadInt32();
                        Dictionary<int, int> ground = new Dictionary<int, int>();
                        for (int k = 0; k < c; ++k)
                        {
                            int key = br.ReadInt32();
                            int value = br.ReadInt32();
                            ground.Add(key, value);
                        }
                        this.shareEdge.Add(shapeID, ground);
                    }
                }
                else
                {
                    this.shareEdge = null;
                }
                // read areaMesh
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.areaMesh = new Dictionary<int, SMesh>();
                    for (int i = 0; i < count; ++i)
                    {
                        int shapeID = br.ReadInt32();
                        SMesh pointList = new SMesh();
                        pointList.Read(br);
                        this.areaMesh.Add(shapeID, pointList);
                    }
                }
                else
                {
                    this.areaMesh = null;
                }
                // read areaInsideMesh
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.areaInsideMesh = new Dictionary<int, SMesh>();
                    for (int i = 0; i < count; ++i)
                    {
                        int shapeID = br.ReadInt32();
                        SMesh pointList = new SMesh();
                        pointList.Read(br);
                        this.areaInsideMesh.Add(shapeID, pointList);
                    }
                }
                else
                {
                    this.areaInsideMesh = null;
                }
                // read borderMesh
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.borderMesh = new SMesh();
                    this.borderMesh.Read(br);
                }
                else
                {
                    this.borderMesh = null;
                }
                // read neighbor
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.neighbor = new Dictionary<int, int[]>();
                    for (int i = 0; i < count; ++i)
                    {
                        int shapeID = br.ReadInt32();
                        int c = br.ReadInt32();
                        int[] quadType = new int[c];
                        for (int k = 0; k < c; ++k)
                        {
                            quadType[k] = br.ReadInt32();
                        }
                        this.neighbor.Add(shapeID, quadType);
                    }
                }
                else
                {
                    this.neighbor = null;
                }
                // read tileIDs
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.tileIDs = new Dictionary<int,int>();
                    for (int i = 0; i < count; ++i)
                    {
                        int k = br.ReadInt32();
                        int v = br.ReadInt32();
                        this.tileIDs.Add(k, v);
                    }
                }
                else 
                {
                    this.tileIDs = null;
                }
                // read tileInsideIDs
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.tileInsideIDs = new Dictionary<int, int>();
                    for (int i = 0; i < count; ++i)
                    {
                        int k = br.ReadInt32();
                        int v = br.ReadInt32();
                        this.tileInsideIDs.Add(k, v);
                    }
                }
                else
                {
                    this.tileInsideIDs = null;
                }
                // read inside map
                count = br.ReadInt32();
                if (count >= 0)
                {
                    this.inside = new Dictionary<int, int[]>();
                    for (int i = 0; i < count; ++i)
                    {
                        int shapeID = br.ReadInt32();
                        int c = br.ReadInt32();
                        int[] quadType = new int[c];
                        for (int k = 0; k < c; ++k)
                        {
                            quadType[k] = br.ReadInt32();
                        }
                        this.inside.Add(shapeID, quadType);
                    }
                }
                else
                {
                    this.inside = null;
                }
            }

            /// <summary>
            /// The outer fields may be null, but every value inside a non-null collection must be
            /// set, since inner lengths are written without a null check.
            /// </summary>
            public void Write(BinaryWriter bw)
            {
                // write point
                if (this.point != null)
                {
                    bw.Write(this.point.Count);
                    foreach (KeyValuePair<int, Vector3> i in this.point)
                    {
                        bw.Write(i.Key);
                        Vector3 v = i.Value;
                        bw.Write(v.x);
                        bw.Write(v.y);
                        bw.Write(v.z);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write area
                if (this.area != null)
                {
                    bw.Write(this.area.Count);
                    foreach (KeyValuePair<int, SArea> i in this.area)
                    {
                        bw.Write(i.Key);
                        i.Value.Write(bw);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write inside area
                if (this.insideArea != null)
                {
                    bw.Write(this.insideArea.Count);
                    foreach (KeyValuePair<int, SArea> i in this.insideArea)
                    {
                        bw.Write(i.Key);
                        i.Value.Write(bw);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write point list
                if (this.pointList != null)
                {
                    bw.Write(this.pointList.Count);
                    foreach (Vector3 i in this.pointList)
                    {
                        bw.Write(i.x);
                        bw.Write(i.y);
                        bw.Write(i.z);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write circle
                if (this.circle != null)
                {
                    bw.Write(this.circle.Count);
                    foreach (List<int> i in this.circle)
                    {
                        bw.Write(i.Count);
                        foreach (int k in i)
                        {
                            bw.Write(k);
                        }
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write pointIndex
                if (this.pointIndex != null)
                {
                    bw.Write(this.pointIndex.Count);
                    foreach (KeyValuePair<int, int[]> i in this.pointIndex)
                    {
                        bw.Write(i.Key);
                        bw.Write(i.Value.Length);
                        foreach (int k in i.Value)
                        {
                            bw.Write(k);
                        }
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write pointInsideIndex
                if (this.pointInsideIndex != null)
                {
                    bw.Write(this.pointInsideIndex.Count);
                    foreach (KeyValuePair<int, int[]> i in this.pointInsideIndex)
                    {
                        bw.Write(i.Key);
                        bw.Write(i.Value.Length);
                        foreach (int k in i.Value)
                        {
                            bw.Write(k);
                        }
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write badPointIndex
                if (this.badPointIndex != null)
                {
                    bw.Write(this.badPointIndex.Count);
                    foreach (KeyValuePair<int, int[]> i in this.badPointIndex)
                    {
                        bw.Write(i.Key);
                        bw.Write(i.Value.Length);
                        foreach (int k in i.Value)
                        {
                            bw.Write(k);
                        }
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write shareEdge
                if (this.shareEdge != null)
                {
                    bw.Write(this.shareEdge.Count);
                    foreach (KeyValuePair<int, Dictionary<int, int>> i in this.shareEdge)
                    {
                        bw.Write(i.Key);
                        bw.Write(i.Value.Count);
                        foreach (KeyValuePair<int, int> k in i.Value)
                        {
                            bw.Write(k.Key);
                            bw.Write(k.Value);
                        }
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write areaMesh
                if (this.areaMesh != null)
                {
                    bw.Write(this.areaMesh.Count);
                    foreach (KeyValuePair<int, SMesh> i in this.areaMesh)
                    {
                        bw.Write(i.Key);
                        i.Value.Write(bw);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write areaInsideMesh
                if (this.areaInsideMesh != null)
                {
                    bw.Write(this.areaInsideMesh.Count);
                    foreach (KeyValuePair<int, SMesh> i in this.areaInsideMesh)
                    {
                        bw.Write(i.Key);
                        i.Value.Write(bw);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write borderMesh
                if (this.borderMesh != null)
                {
                    // RefreshData never sets borderMesh, so a fresh bake writes -1 here.
                    bw.Write(1);
                    this.borderMesh.Write(bw);
                }
                else
                {
                    bw.Write(-1);
                }
                // write neighbor
                if (this.neighbor != null)
                {
                    bw.Write(this.neighbor.Count);
                    foreach (KeyValuePair<int, int[]> i in this.neighbor)
                    {
                        bw.Write(i.Key);
                        bw.Write(i.Value.Length);
                        foreach (int k in i.Value)
                        {
                            bw.Write(k);
                        }
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // Section order must match Read: tileIDs, then tileInsideIDs, then inside.
                if (this.tileIDs != null)
                {
                    bw.Write(this.tileIDs.Count);
                    foreach (KeyValuePair<int, int> i in this.tileIDs)
                    {
                        bw.Write(i.Key);
                        bw.Write(i.Value);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                if (this.tileInsideIDs != null)
                {
                    bw.Write(this.tileInsideIDs.Count);
                    foreach (KeyValuePair<int, int> i in this.tileInsideIDs)
                    {
                        bw.Write(i.Key);
                        bw.Write(i.Value);
                    }
                }
                else
                {
                    bw.Write(-1);
                }
                // write inside map
                if (this.inside != null)
                {
                    bw.Write(this.inside.Count);
                    foreach (KeyValuePair<int, int[]> i in this.inside)
                    {
                        bw.Write(i.Key);
                        bw.Write(i.Value.Length);
                        foreach (int k in i.Value)
                        {
                            bw.Write(k);
                        }
                    }
                }
                else
                {
                    bw.Write(-1);
                }
            }
        }

#pragma warning disable 162
        public const float k_lineWidth1 = 2f;
        public const float k_lineWidth2 = 4.5f;
        public const float k_lineWidth3 = 18f;
        public const float k_borderWidth = 1.0f;
        // a dot line every 200m
        public const float k_dotLineGap = 200;
        public const int k_insideCircle = 1;
        private const bool k_debug = false;

        /// <summary>
        /// Created on first access to Instance and shared by every caller afterwards.
        /// </summary>
        private static AreaManager m_instance;

        /// <summary>
        /// Replaced as a whole by RefreshData and LoadFromBake, and set to null when loading fails,
        /// so a reference held across those calls may be out of date.
        /// </summary>
        public SAreaMap areaMap;

        private List<GameObject> m_demoArea = new List<GameObject>();

        /// <summary>
        /// Resolved once when the instance is built: two folders above Application.dataPath, then
        /// into AppExe.
        /// </summary>
        private string debugFile = Path.GetFullPath(Application.dataPath + "/../../AppExe/AreaStatistics.csv");

        /// <summary>
        /// STilePos.ToInt values of the four diagonal steps (1,1), (-1,1), (1,-1) and (-1,-1).
        /// </summary>
        private int[] checkPos = new int[]{new STilePos(1, 1).ToInt(), new STilePos(-1, 1).ToInt(), 
                                           new STilePos(1, -1).ToInt(), new STilePos(-1, -1).ToInt()};
        private List<int> _removeTiles = new List<int>();

        private Dictionary<int, int> _allTiles = new Dictionary<int, int>();

        public static AreaManager Instance
        {
            get
            {
                if(m_instance == null)
                {
                    m_instance = new AreaManager();
                }
                return m_instance;
            }
        }

        public void DebugData()
        {

        }

        public void Statistics()
        {
        }

        /// <summary>
        /// Returns the tower of the first area whose island list has this id, which is null when
        /// that area has no tower. Every area's island list must be non-null, as RefreshData makes
        /// it.
        /// </summary>
        public SAreaObject GetBelongTowerByID(int islandID)
        {
            SAreaObject ret = new SAreaObject();
            ret.Reset();

            foreach (var i in areaMap.area)
            {
                foreach (SAreaObject k in i.Value.island)
                {
                    if (k.id == islandID)
                    {
                        return i.Value.tower;
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Returns -1 when no area has this tower.
        /// Areas saved without a tower are skipped.
        /// </summary>
        public int GetTowerAreaID(int towerID)
        {
            // Returns the first match in dictionary order; for areas built by RefreshData the
            // returned shapeID equals the dictionary key.
            Dictionary<int, SArea> area = areaMap.area;
            foreach (KeyValuePair<int, SArea> i in area)
            {
                if (i.Value.tower != null && towerID == i.Value.tower.id)
                {
                    return i.Value.shapeID;
                }
            }
            return -1;
        }

        /// <summary>
        /// Linear scan of every area's cityTower list; a miss goes through MapUtils.Assert and then
        /// gives -1. Each area needs a non-null cityTower list, which RefreshData creates but a
        /// bake section stored as -1 would not.
        /// </summary>
        public int GetTowerCityAreaID(int towerCityID)
        {
            Dictionary<int, SArea> area = areaMap.area;
            foreach (KeyValuePair<int, SArea> i in area)
            {
                foreach (SAreaObject k in i.Value.cityTower)
                {
                    if (k.id == towerCityID)
                    {
                        return i.Value.shapeID;
                    }
                }
            }

            MapUtils.Assert(false, "Can't find area id");
            return -1;
        }

        /// <summary>
        /// Scans every island of every area, so its cost grows with the total island count; a miss
        /// goes through MapUtils.Assert and then gives -1.
        /// </summary>
        public int GetIslandAreaID(int islandID)
        {
            Dictionary<int, SArea> area = areaMap.area;
            foreach (KeyValuePair<int, SArea> i in area)
            {
                foreach (SAreaObject k in i.Value.island)
                {
                    if (k.id == islandID)
                    {
                        return i.Value.shapeID;
                    }
                }
            }

            MapUtils.Assert(false, "Can't find area id");
            return -1;
        }

        /// <summary>
        /// Matches against the same island lists as GetIslandAreaID, so both return the same area
        /// for a given id.
        /// </summary>
        public int GetTradeIslandAreaID(int islandID)
        {
            Dictionary<int, SArea> area = areaMap.area;
            foreach (KeyValuePair<int, SArea> i in area)
            {
                foreach (SAreaObject k in i.Value.island)
                {
                    if (k.id == islandID)
                    {
                        return i.Value.shapeID;
                    }
                }
            }

            MapUtils.Assert(false, "Can't find area id");
            return -1;
        }

        /// <summary>
        /// Only returns a message naming the statistics file path held in debugFile.
        /// </summary>
        public string DemoShowArea()
        {
            return "More Detail: " + debugFile;
        }

        /// <summary>
        /// DestroyImmediate removes each object at once, which editor code needs when not in play
        /// mode.
        /// </summary>
        public string ClearDemoArea()
        {
            foreach (GameObject i in m_demoArea)
            {
                Object.DestroyImmediate(i);
            }
            return "Clear Over.";
        }

        /// <summary>
        /// Maps each island id to its area's tower, which may be null. Dictionary.Add throws if the
        /// same island id appears in two areas.
        /// </summary>
        public Dictionary<int, SAreaObject> GetIslandTowerMap()
        {
            Dictionary<int, SAreaObject> ret = new Dictionary<int,SAreaObject>();
            foreach (KeyValuePair<int, SArea> i in areaMap.area)
            {
                foreach (SAreaObject k in i.Value.island)
                {
                    ret.Add(k.id, i.Value.tower);
                }
            }
            return ret;
        }

        // calculate the share edge between neighbor 
        /// <summary>
        /// For each pair of areas with a common segment: key GetShareKey(area, neighbour), value the
        /// common segments as start point -> end point in the area's own order.
        /// </summary>
        public Dictionary<int, Dictionary<int, int>> CalShareEdge(Dictionary<int, int[]> area)
        {
            Dictionary<int, Dictionary<int, int>> ret = new Dictionary<int, Dictionary<int, int>>();
            // <segment key (lower point, higher point), areas having it>
            Dictionary<int, List<int>> segments = new Dictionary<int, List<int>>();
            // First pass: each edge of each area, including the closing edge from the last point
            // back to the first, is keyed by its two point ids with the smaller first, so both
            // directions meet under one key.
            foreach (KeyValuePair<int, int[]> i in area)
            {
                for (int k = 0; k < i.Value.Length; ++k)
                {
                    int a = i.Value[k];
                    int b = i.Value[(k + 1) % i.Value.Length];
                    // Example: area 3 = [0,1,2,5] and area 7 = [1,0,4] both produce
                    // GetShareKey(0,1) for their 0-1 edge, so that segment's list becomes [3,7].
                    // Point ids must stay within 0..65535 for keys to stay distinct.
                    int key = GetShareKey(Math.Min(a, b), Math.Max(a, b));
                    if (!segments.ContainsKey(key))
                    {
                        segments.Add(key, new List<int>());
                    }
                    segments[key].Add(i.Key);
                }
            }
            // Second pass: for each edge, every other area holding the same segment gets an entry
            // keyed by (this area, other). In the example, area 3 stores 0 -> 1 under
            // GetShareKey(3,7) and area 7 stores 1 -> 0 under GetShareKey(7,3), so each pair
            // appears once per direction.
            foreach (KeyValuePair<int, int[]> i in area)
            {
                for (int k = 0; k < i.Value.Length; ++k)
                {
                    int a = i.Value[k];
                    int b = i.Value[(k + 1) % i.Value.Length];
                    foreach (int other in segments[GetShareKey(Math.Min(a, b), Math.Max(a, b))])
                    {
                        // An area that lists a segment twice finds itself in the list; skipping it
                        // keeps an area from becoming its own neighbour.
                        if (other == i.Key)
                        {
                            continue;
                        }
                        int shareKey = GetShareKey(i.Key, other);
                        if (!ret.ContainsKey(shareKey))
                        {
                            ret.Add(shareKey, new Dictionary<int, int>());
                        }
                        // Keyed by start point: in a shape without repeated points each point
                        // starts only one edge, so entries do not overwrite one another.
                        ret[shareKey][a] = b;
                    }
                }
            }
            return ret;
        }

        // calculate the mesh for convenient draw
        public Dictionary<int, SMesh> CalAreaMesh(Dictionary<int, int[]> area, List<Vector3> pointList)
        {
            // One mesh per area under the same key; each mesh holds its own copies of the vertex
            // positions, so meshes share no vertex arrays.
            Dictionary<int, SMesh> ret = new Dictionary<int, SMesh>();
            foreach (KeyValuePair<int, int[]> i in area)
            {
                ret.Add(i.Key, CalOneAreaMesh(pointList, i.Value));
            }
            return ret;
        }

        /// <summary>
        /// The area's polygon cut into triangles (ear clipping in XZ), one vertex per shape point,
        /// each triangle clockwise seen from above so it faces up.
        /// </summary>
        public SMesh CalOneAreaMesh(List<Vector3> pointList, int[] pointsIndex)
        {
            SMesh ret = new SMesh();
            int n = pointsIndex.Length;
            // Vertices are local to this mesh: triangle indices point into v, not into the global
            // pointList.
            Vector3[] v = new Vector3[n];
            float s = 0f;
            for (int i = 0; i < n; ++i)
            {
                v[i] = pointList[pointsIndex[i]];
            }
            // s is twice the signed polygon area in XZ (shoelace sum), positive when the points
            // run counter-clockwise in the sense Cross uses. For the square
            // (0,0),(10,0),(10,10),(0,10) in x,z it comes to 200.
            for (int i = 0; i < n; ++i)
            {
                s += v[i].x * v[(i + 1) % n].z - v[(i + 1) % n].x * v[i].z;
            }
            // the points left to cut, counter-clockwise
            List<int> left = new List<int>();
            for (int i = 0; i < n; ++i)
            {
                // A clockwise shape is walked backwards, so the clipping loop only sees
                // counter-clockwise order; an s of exactly 0 keeps the given order.
                left.Add(s >= 0 ? i : n - 1 - i);
            }
            List<int> triangles = new List<int>();
            // Each round cuts one ear, so a simple polygon of n points ends with n - 2 triangles;
            // the square yields two.
            while (left.Count >= 3)
            {
                int ear = -1;
                for (int k = 0; k < left.Count && ear < 0; ++k)
                {
                    int a = left[(k + left.Count - 1) % left.Count], b = left[k], c = left[(k + 1) % left.Count];
                    // A reflex or straight corner (Cross <= 0) cannot be an ear while more than
                    // three points remain.
                    if (left.Count > 3 && Cross(v[a], v[b], v[c]) <= 0f)
                    {
                        continue;
                    }
                    bool empty = true;
                    foreach (int p in left)
                    {
                        // Another remaining point inside the triangle or on its edges (all three
                        // turns >= 0) blocks the ear, so no cut crosses the outline.
                        if (p != a && p != b && p != c && Cross(v[a], v[b], v[p]) >= 0f && Cross(v[b], v[c], v[p]) >= 0f && Cross(v[c], v[a], v[p]) >= 0f)
                        {
                            empty = false;
                            break;
                        }
                    }
                    // With three points left the last triangle is taken as it is, whatever its
                    // turn.
                    if (empty || left.Count == 3)
                    {
                        ear = k;
                    }
                }
                // No ear means the outline crosses itself or repeats points; the assertion reports
                // the point ids and the mesh keeps the triangles cut so far.
                if (ear < 0)
                {
                    MapUtils.Assert(false, "Area can not be cut into triangles", pointsIndex);
                    break;
                }
                // Written a, c, b, the reverse of the counter-clockwise walk, so triangles wind
                // clockwise seen from +y, Unity's front-face order. In the square the first ear is
                // point 0 between 3 and 1, giving (3,1,0); the remaining [1,2,3] then gives
                // (3,2,1).
                triangles.Add(left[(ear + left.Count - 1) % left.Count]);
                triangles.Add(left[(ear + 1) % left.Count]);
                triangles.Add(left[ear]);
                // Removing only the ear's tip leaves its two neighbours adjacent for the next
                // round.
                left.RemoveAt(ear);
            }
            ret.vertices = v;
            ret.triangles = triangles.ToArray();
            return ret;
        }

        // turn of a -> b -> c in XZ: positive when counter-clockwise
        private static float Cross(Vector3 a, Vector3 b, Vector3 c)
        {
            // Cross product of a->b and b->c in XZ; for (0,0),(10,0),(10,10) it is 10*10 - 0*0 =
            // 100, a left turn.
            return (b.x - a.x) * (c.z - b.z) - (b.z - a.z) * (c.x - b.x);
        }

        /// <summary>
        /// Reloads areaMap from the bake file, including the staleness check LoadFromBake makes.
        /// </summary>
        public void BeginGetAreaTile()
        {
            LoadFromBake();
        }

        /// <summary>
        /// The map tiles inside the area's shape: 1 for land (earth flag), 0 for sea.
        /// </summary>
        private Dictionary<int, int> GetShapeTile(SArea area)
        {
            Dictionary<int, int> ret = new Dictionary<int, int>();
            // Rebuilds the outline as a CShape from areaMap.point, so each of the area's point ids
            // must already be in that dictionary.
            CShape shape = new CShape(area.shapeID);
            foreach (int i in area.shape)
            {
                shape.AddPoint(areaMap.point[i]);
            }
            shape.CloseShape();
            // Flags are read from MapFlagManager here; RefreshData calls MapFlagManager.Open()
            // before its first call to this method.
            MapFlagManager flags = MapFlagManager.Instance;
            foreach (Vector2 pos in shape.GetShapePoint())
            {
                STilePos tile = new STilePos(TilePostion.WPostoTPos(pos));
                // Only tile coordinates in 1..tw and 1..th, inclusive, are kept; positions that
                // convert to tiles outside the map are dropped.
                if (0 < tile.x && tile.x <= flags.tw && 0 < tile.y && tile.y <= flags.th)
                {
                    // Indexer assignment rather than Add, so several positions landing on one tile
                    // overwrite one another with the same flag result instead of throwing.
                    ret[tile.ToInt()] = (flags.GetFlags(tile.x, tile.y) & (int)PhysicsFlags.Earth) != 0 ? 1 : 0;
                }
            }
            return ret;
        }

        // tile pos
        private IEnumerable<STilePos> GetAreaTile(SArea area, int clipBorder = 0)
        {
            yield return null;
        }

        // tile pos
        public IEnumerable<STilePos> GetAreaTileFromAreaID(int areaID, int clipBorder = 0)
        {
            yield return null;
        }

        // tile pos
        public IEnumerable<STilePos> GetSubAreaTileFromSubAreaID(int areaID, int clipBorder = 0)
        {
            yield return null;
        }

        public IEnumerable<STilePos> GetAreaTileFromTowerID(int towerID, int clipBorder = 0)
        {
            yield return null;
        }

        public void EndGetAreaTile()
        {
        }

        /// <summary>
        /// The bake of the open map, beside its saved file.
        /// </summary>
        public string GetBakeFileName()
        {
            return MapUtils.pathJoin(CMap.mapFileRootPath, CMap.Instance.name + "Bake.bin");
        }

        /// <summary>
        /// Rebuilds from the live map before writing, so the file reflects the map as it is now,
        /// not the areaMap last loaded.
        /// </summary>
        public void Bake()
        {
            RefreshData();
            // FileMode.Create replaces any existing bake file.
            FileStream fInfo = new FileStream(GetBakeFileName(), FileMode.Create);
            BinaryWriter bw = new BinaryWriter(fInfo);
            areaMap.Write(bw);
            // Closing the FileStream flushes its buffered bytes to disk.
            fInfo.Close();

            MapUtils.LogInfo("Bake Finished");
        }

        /// <summary>
        /// Reads the file written by Bake; the finally block closes the stream on both success and
        /// failure.
        /// </summary>
        public void LoadFromBake()
        {
            FileInfo fMapInfo = new FileInfo(CMap.Instance.mapFileName);
            FileInfo fBakeInfo = new FileInfo(GetBakeFileName());
            // A map saved after the last bake makes the bake stale. A missing bake file reports
            // the earliest time FileInfo can give, so it also takes this branch.
            if (fMapInfo.LastWriteTimeUtc > fBakeInfo.LastWriteTimeUtc)
            {
                MapUtils.Assert(false, "Please Run MapEditor/BakeTileInfo First.");
            }

            FileStream fInfo = null;
            try 
            {
                // areaMap is replaced before reading, so a partial read never mixes with the
                // previous map.
                areaMap = new SAreaMap();
                fInfo = new FileStream(GetBakeFileName(), FileMode.Open);
                BinaryReader br = new BinaryReader(fInfo);
                areaMap.Read(br);
            }
            catch(Exception e) 
            {
                // Any exception, such as a missing file or a truncated stream, leaves areaMap
                // null, so the lookups throw until a later load or RefreshData succeeds.
                areaMap = null;
                MapUtils.LogInfo(e.StackTrace);
                MapUtils.Assert(false, "Load Bake Layer Failed, Please Re-Bake Layer.");
            }
            finally
            {
                if(fInfo != null)
                    fInfo.Close();
            }
        }

        /// <summary>
        /// Rebuilds areaMap from the open map: every closed shape of its layers is an area, with the
        /// islands (NewIsland, by prefab instance id) and towers (by ID; the "Tower" template is the
        /// area's tower, the other tower templates its city towers) standing in it, its tiles,
        /// neighbours, common edges, the outer border and the meshes. This editor version has no
        /// sub areas, so the inside collections stay empty.
        /// </summary>
        public void RefreshData()
        {
            areaMap = new SAreaMap();
            // Every collection starts empty here rather than null; shareEdge, circle and areaMesh
            // are assigned at the end, and borderMesh stays null, which bakes as -1.
            areaMap.point = new Dictionary<int, Vector3>();
            areaMap.area = new Dictionary<int, SArea>();
            areaMap.insideArea = new Dictionary<int, SArea>();
            areaMap.pointList = new List<Vector3>();
            areaMap.pointIndex = new Dictionary<int, int[]>();
            areaMap.pointInsideIndex = new Dictionary<int, int[]>();
            areaMap.badPointIndex = new Dictionary<int, int[]>();
            areaMap.neighbor = new Dictionary<int, int[]>();
            areaMap.tileIDs = new Dictionary<int, int>();
            areaMap.tileInsideIDs = new Dictionary<int, int>();
            areaMap.inside = new Dictionary<int, int[]>();
            areaMap.areaInsideMesh = new Dictionary<int, SMesh>();

            // SortedDictionary keeps shapes in ascending ShapeID order, which fixes the point id
            // numbering and which shape wins when an object lies in several. A later layer's shape
            // with the same ShapeID replaces the earlier one.
            SortedDictionary<int, CShape> shapes = new SortedDictionary<int, CShape>();
            foreach (CLayer layer in CMap.Instance.layers.Values)
            {
                foreach (CShape shape in layer.ShapeManager.GetShapes())
                {
                    // Open outlines and those with fewer than three points cannot bound an area
                    // and are skipped.
                    if (shape.Close && shape.Points.Count >= 3)
                    {
                        shapes[shape.ShapeID] = shape;
                    }
                }
            }

            // shapes share their common points: one id per position
            Dictionary<Vector3, int> pointIDs = new Dictionary<Vector3, int>();
            // Dictionary<Vector3,int> matches through Vector3.Equals, which compares components
            // exactly, so only corners at identical coordinates merge. Example: shape 5 with
            // corners A, B, C gets ids 0, 1, 2; shape 8 with B, C, D reuses 1 and 2 and adds D as
            // 3.
            foreach (CShape shape in shapes.Values)
            {
                int[] index = new int[shape.Points.Count];
                for (int i = 0; i < index.Length; ++i)
                {
                    Vector3 p = shape.Points[i];
                    // TryGetValue writes an existing id straight into index[i]; a new position
                    // takes the next pointList index as its id, keeping point and pointList in
                    // step.
                    if (!pointIDs.TryGetValue(p, out index[i]))
                    {
                        index[i] = areaMap.pointList.Count;
                        pointIDs.Add(p, index[i]);
                        areaMap.pointList.Add(p);
                        areaMap.point.Add(index[i], p);
                    }
                }
                SArea area = new SArea();
                area.shapeID = shape.ShapeID;
                // area.shape is a copy of index, while pointIndex keeps the array itself.
                area.shape = new List<int>(index);
                area.island = new List<SAreaObject>();
                area.cityTower = new List<SAreaObject>();
                areaMap.area.Add(shape.ShapeID, area);
                areaMap.pointIndex.Add(shape.ShapeID, index);
            }

            // Second phase: place each island and tower; objects of other templates are ignored.
            foreach (CGameObject obj in CMap.Instance.objects.Values)
            {
                bool isIsland = obj.objTemplate == "NewIsland";
                if (!isIsland && !MapUtils.IsTower(obj.objTemplate))
                {
                    continue;
                }
                SAreaObject o = new SAreaObject();
                o.wpos = obj.gameObject.transform.position;
                // int.Parse throws if the instance id result or the ID attribute is not a whole
                // number.
                o.id = int.Parse((isIsland ? obj.GetResult("GetPrefabInsID") : obj.GetAttributeByName("ID").values[0]).ToString());
                o.type = int.Parse(obj.GetAttributeByType("Prefab").values[0].ToString());
                // Tile of the object's XZ position, packed the same way as the tile keys.
                o.tpos = new STilePos(TilePostion.WPostoTPos(new Vector2(o.wpos.x, o.wpos.z))).ToInt();

                SArea area = null;
                // The first containing shape in ascending ShapeID wins; the test uses the XZ
                // position at y = 0.
                foreach (CShape shape in shapes.Values)
                {
                    if (shape.InShape(new Vector3(o.wpos.x, 0, o.wpos.z)))
                    {
                        area = areaMap.area[shape.ShapeID];
                        break;
                    }
                }
                // An island outside every shape is recorded in badPointIndex under its own id,
                // with its tile as the only entry; a tower outside every shape is dropped.
                if (area == null)
                {
                    if (isIsland)
                    {
                        areaMap.badPointIndex[o.id] = new int[] { o.tpos };
                    }
                }
                else if (isIsland)
                {
                    area.island.Add(o);
                }
                else if (obj.objTemplate == "Tower")
                {
                    // A second "Tower" in one area trips the assertion and then replaces the
                    // first.
                    MapUtils.Assert(area.tower == null, "Area has two towers", area.shapeID);
                    area.tower = o;
                }
                else
                {
                    area.cityTower.Add(o);
                }
            }

            // Flags must be open before GetShapeTile reads them.
            MapFlagManager.Open();
            foreach (SArea area in areaMap.area.Values)
            {
                area.tiles = GetShapeTile(area);
                foreach (int tile in area.tiles.Keys)
                {
                    // A tile covered by more than one area ends up with the area visited last.
                    areaMap.tileIDs[tile] = area.shapeID;
                }
            }

            // Each shareEdge key names an (area, neighbour) pair with both directions present, so
            // decoding them lists every neighbour under each area. Areas with no common edge get
            // no neighbor entry.
            areaMap.shareEdge = CalShareEdge(areaMap.pointIndex);
            Dictionary<int, List<int>> neighbor = new Dictionary<int, List<int>>();
            foreach (int key in areaMap.shareEdge.Keys)
            {
                int main = 0, sub = 0;
                DecodeShareKey(key, ref main, ref sub);
                if (!neighbor.ContainsKey(main))
                {
                    neighbor.Add(main, new List<int>());
                }
                neighbor[main].Add(sub);
            }
            foreach (KeyValuePair<int, List<int>> i in neighbor)
            {
                areaMap.neighbor.Add(i.Key, i.Value.ToArray());
            }
            // Border loops and meshes depend only on pointIndex and pointList, which are complete
            // by now.
            areaMap.circle = GetEdge();
            areaMap.areaMesh = CalAreaMesh(areaMap.pointIndex, areaMap.pointList);
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException for a tile that no area covers.
        /// </summary>
        public int GetTileAreaID(int pos)
        {
            return areaMap.tileIDs[pos];
        }

        /// <summary>
        /// Returns 0 when the tile has no sub area; after RefreshData tileInsideIDs is empty, so
        /// every tile gives 0.
        /// </summary>
        public int GetTileSubAreaID(int pos)
        {
            int areaId;
            if (areaMap.tileInsideIDs.TryGetValue(pos, out areaId))
                return areaId;
            return 0;
        }

        /// <summary>
        /// The outer borders: the segments only one area has, chained into closed point loops in
        /// that area's order.
        /// </summary>
        private List<List<int>> GetEdge()
        {
            // <point, <other point, areas having the segment>>
            Dictionary<int, Dictionary<int, int>> edge = new Dictionary<int, Dictionary<int, int>>();
            // First pass counts how many area edges use each undirected segment and stores the
            // count under both a->b and b->a; the inner loop's increment step swaps a and b for
            // its second turn.
            foreach (int[] p in areaMap.pointIndex.Values)
            {
                for (int k = 0; k < p.Length; ++k)
                {
                    int a = p[k], b = p[(k + 1) % p.Length];
                    for (int d = 0; d < 2; ++d, a = p[(k + 1) % p.Length], b = p[k])
                    {
                        if (!edge.ContainsKey(a))
                        {
                            edge.Add(a, new Dictionary<int, int>());
                        }
                        int count;
                        edge[a].TryGetValue(b, out count);
                        edge[a][b] = count + 1;
                    }
                }
            }
            Dictionary<int, List<int>> next = new Dictionary<int, List<int>>();
            // Second pass keeps only segments used by one area, in the direction that area walks
            // them; a point can start several such links where border loops touch.
            foreach (int[] p in areaMap.pointIndex.Values)
            {
                for (int k = 0; k < p.Length; ++k)
                {
                    int a = p[k], b = p[(k + 1) % p.Length];
                    if (edge[a][b] == 1)
                    {
                        if (!next.ContainsKey(a))
                        {
                            next.Add(a, new List<int>());
                        }
                        next[a].Add(b);
                    }
                }
            }
            // Example: squares A = [0,1,2,3] and B = [1,4,5,2] share 1-2, which is counted twice
            // and dropped; the links left are 0->1, 1->4, 4->5, 5->2, 2->3 and 3->0, and they
            // chain from 0 into the single loop [0,1,4,5,2,3].
            List<List<int>> ret = new List<List<int>>();
            // Each outer round starts at the smallest remaining point id and follows links,
            // consuming each one, until it returns to the start or reaches a point with no link
            // left. The points visited form one loop, without repeating the start.
            while (next.Count > 0)
            {
                List<int> loop = new List<int>();
                int start = next.Keys.Min();
                int cur = start;
                List<int> to;
                while (next.TryGetValue(cur, out to))
                {
                    loop.Add(cur);
                    // Where a point has several outgoing links, the first one stored is taken and
                    // the rest stay for a later pass through that point.
                    int n = to[0];
                    to.RemoveAt(0);
                    if (to.Count == 0)
                    {
                        next.Remove(cur);
                    }
                    cur = n;
                    if (cur == start)
                    {
                        break;
                    }
                }
                // The outer loop ends once next is empty, and it gets there because each inner
                // step removes one link.
                ret.Add(loop);
            }
            return ret;
        }

        private int GetShareKey(int main, int sub)
        {
            // main goes to the high 16 bits and sub to the low 16: GetShareKey(3,7) = 3*65536 + 7
            // = 196615. Both must be within 0..65535, since a larger or negative sub spills into
            // the main bits.
            return (main << 16) | sub;
        }

        private void DecodeShareKey(int key, ref int main, ref int sub)
        {
            // Masking after the arithmetic shift recovers main even when it is 32768 or more and
            // the packed key is negative; 196615 decodes to main 3 and sub 7.
            main = (key >> 16) & 0x0000FFFF;
            sub = (key & 0x0000FFFF);
        }
    }
}
