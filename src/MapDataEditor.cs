/*
 * Defines the records of a binary map format and how each is written with BinaryWriter and read
 * back with BinaryReader. Each type's Read must consume exactly what its Write emits, in the same
 * order and with the same widths, because the stream has no tags and one mismatch shifts every
 * later value. Lists, arrays and dictionaries are stored as an Int32 count followed by their
 * items. Most SMap* wrappers pair a list of item records with a count-prefixed list of prefab name
 * strings, and STowerArea nests SMesh records inside its own layout.
 */
#define MAPEDITOR_DEBUG_ERROR

using System.IO;
using System;
using System.Collections.Generic;
using UnityEngine;
using MapEditor;

public struct SIsland
{
    public int id;
    public short markType;
    public byte i;
    public int x;
    public int y;
    public int s;
    public byte mineLevel;
    public byte templeLevel;
    public int markOffX;
    public int markOffY;

    /// <summary>
    /// Stream order differs from declaration order: markOffX and markOffY come before mineLevel and
    /// templeLevel. That gives 29 bytes per record (4+2+1+4×5+1+1), and Write must keep the same
    /// sequence.
    /// </summary>
    public void Read(BinaryReader br)
    {
        this.id = br.ReadInt32();
        this.markType = br.ReadInt16();
        this.i = br.ReadByte();
        this.x = br.ReadInt32();
        this.y = br.ReadInt32();
        this.s = br.ReadInt32();
        this.markOffX = br.ReadInt32();
        this.markOffY = br.ReadInt32();
        this.mineLevel = br.ReadByte();
        this.templeLevel = br.ReadByte();
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(this.id);
        bw.Write(this.markType);
        bw.Write(this.i);
        bw.Write(this.x);
        bw.Write(this.y);
        bw.Write(this.s);
        bw.Write(this.markOffX);
        bw.Write(this.markOffY);
        bw.Write(this.mineLevel);
        bw.Write(this.templeLevel);
    }
}

public struct STower
{
    public int i;
    public int x;
    public int y;
    /// <summary>
    /// Three Int32 values, 12 bytes per record, in the same order as Write.
    /// </summary>
    public void Read(BinaryReader br)
    {
        this.i = br.ReadInt32();
        this.x = br.ReadInt32();
        this.y = br.ReadInt32();
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(this.i);
        bw.Write(this.x);
        bw.Write(this.y);
    }
}

public struct SDarkSea
{
    public int id;
    public int x;
    public int y;
    public int z;
    public float rx;
    public float ry;
    public float rz;
    public float sx;
    public float sy;
    public float sz;

    /// <summary>
    /// Four Int32 values followed by six floats, 40 bytes per record; Write emits the same
    /// sequence.
    /// </summary>
    public void Read(BinaryReader br)
    {
        this.id = br.ReadInt32();
        this.x = br.ReadInt32();
        this.y = br.ReadInt32();
        this.z = br.ReadInt32();
        this.rx = br.ReadSingle();
        this.ry = br.ReadSingle();
        this.rz = br.ReadSingle();
        this.sx = br.ReadSingle();
        this.sy = br.ReadSingle();
        this.sz = br.ReadSingle();
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(this.id);
        bw.Write(this.x);
        bw.Write(this.y);
        bw.Write(this.z);
        bw.Write(this.rx);
        bw.Write(this.ry);
        bw.Write(this.rz);
        bw.Write(this.sx);
        bw.Write(this.sy);
        bw.Write(this.sz);
    }
}

public struct SReef
{
    public byte i;
    public int x;
    public int y;
    public int z;
    public float rx;
    public float ry;
    public float rz;
    public float sx;
    public float sy;
    public float sz;

    public void Read(BinaryReader br)
    {
        // Same layout as SDarkSea except that the leading field is one byte instead of an Int32.
        // Each record is therefore 37 bytes, and neither type can read the other's data.
        this.i = br.ReadByte();
        this.x = br.ReadInt32();
        this.y = br.ReadInt32();
        this.z = br.ReadInt32();
        this.rx = br.ReadSingle();
        this.ry = br.ReadSingle();
        this.rz = br.ReadSingle();
        this.sx = br.ReadSingle();
        this.sy = br.ReadSingle();
        this.sz = br.ReadSingle();
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(this.i);
        bw.Write(this.x);
        bw.Write(this.y);
        bw.Write(this.z);
        bw.Write(this.rx);
        bw.Write(this.ry);
        bw.Write(this.rz);
        bw.Write(this.sx);
        bw.Write(this.sy);
        bw.Write(this.sz);
    }
}

public struct SOrnament
{
    public byte i;
    public int x;
    public int y;
    public int z;
    public void Read(BinaryReader br)
    {
        // One byte followed by three Int32 values, 13 bytes per record; SCloud uses an identical
        // layout.
        this.i = br.ReadByte();
        this.x = br.ReadInt32();
        this.y = br.ReadInt32();
        this.z = br.ReadInt32();
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(this.i);
        bw.Write(this.x);
        bw.Write(this.y);
        bw.Write(this.z);
    }
}

public struct SCloud
{
    public byte i;
    public int x;
    public int y;
    public int z;

    public void Read(BinaryReader br)
    {
        this.i = br.ReadByte();
        this.x = br.ReadInt32();
        this.y = br.ReadInt32();
        this.z = br.ReadInt32();
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(this.i);
        bw.Write(this.x);
        bw.Write(this.y);
        bw.Write(this.z);
    }
}

public struct SColorOcean
{
    public int x;
    public int y;
    public int r;
    public void Read(BinaryReader br)
    {
        // Three Int32 values, 12 bytes per record.
        this.x = br.ReadInt32();
        this.y = br.ReadInt32();
        this.r = br.ReadInt32();
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(this.x);
        bw.Write(this.y);
        bw.Write(this.r);
    }
}

public struct SMetaData
{
    public string name;
    public int id;
    public int w;
    public int h;

    public void Read(BinaryReader br)
    {
        // BinaryReader.ReadString expects the length-prefixed form that BinaryWriter.Write(string)
        // produces. The record therefore has a variable size, and name must be non-null when
        // writing.
        this.name = br.ReadString();
        this.id = br.ReadInt32();
        this.w = br.ReadInt32();
        this.h = br.ReadInt32();
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(this.name);
        bw.Write(this.id);
        bw.Write(this.w);
        bw.Write(this.h);
    }
}

public struct SMapIslands
{
    /// <summary>
    /// count is set only by Read. Write ignores it and uses islands.Count, so after the list is
    /// edited this field can be stale.
    /// </summary>
    public int count;
    public List<SIsland> islands;
    public List<string> prefabNames;

    /// <summary>
    /// Both lists must be non-null. The islands are written first, then the prefab names, each
    /// group preceded by its Int32 count.
    /// </summary>
    public void Write(BinaryWriter bw)
    {
        int cnt = islands.Count;
        bw.Write(cnt);
        for (int i = 0; i < cnt; ++i)
            islands[i].Write(bw);
        int cnt1 = prefabNames.Count;
        bw.Write(cnt1);
        for (int i = 0; i < cnt1; ++i)
            bw.Write(prefabNames[i]);
    }

    public void Read(BinaryReader br)
    {
        this.count = br.ReadInt32();
        this.islands = new List<SIsland>();
        for (int i = 0; i < this.count; ++i)
        {
            // Each record is filled in a local and then added, because a List indexer returns a
            // copy of the struct and calling Read on islands[i] would change only that copy.
            SIsland it = new SIsland();
            it.Read(br);
            this.islands.Add(it);
        }

        // The prefab name count is independent of the island count. Either may be zero, which
        // gives an empty list.
        int cnt1 = br.ReadInt32();
        this.prefabNames = new List<string>();
        for (int i = 0; i < cnt1; ++i)
            this.prefabNames.Add(br.ReadString());
    }
}

public struct SMapReefs
{
    /// <summary>
    /// As in SMapIslands, count reflects only the last Read and is not used by Write.
    /// </summary>
    public int count;
    public List<SReef> reefs;
    public List<string> prefabNames;

    public void Write(BinaryWriter bw)
    {
        int cnt = reefs.Count;
        bw.Write(cnt);
        for (int i = 0; i < cnt; ++i)
            reefs[i].Write(bw);

        int cnt1 = prefabNames.Count;
        bw.Write(cnt1);
        for (int i = 0; i < cnt1; ++i)
            bw.Write(prefabNames[i]);
    }
    public void Read(BinaryReader br)
    {
        // Reads the reef count, that many 37-byte SReef records, then the prefab name count and
        // the strings.
        this.count = br.ReadInt32();
        this.reefs = new List<SReef>();
        for (int i = 0; i < this.count; ++i)
        {
            SReef it = new SReef();
            it.Read(br);
            this.reefs.Add(it);
        }

        int cnt1 = br.ReadInt32();
        this.prefabNames = new List<string>();
        for (int i = 0; i < cnt1; ++i)
            this.prefabNames.Add(br.ReadString());
    }
}

public struct SMapOrnaments
{
    public int count;
    public List<SOrnament> ornaments;
    public List<string> prefabNames;

    public void Write(BinaryWriter bw)
    {
        int cnt = ornaments.Count;
        bw.Write(cnt);
        for (int i = 0; i < cnt; ++i)
        {
            ornaments[i].Write(bw);
        }

        int cnt1 = prefabNames.Count;
        bw.Write(cnt1);
        for (int i = 0; i < cnt1; ++i)
            bw.Write(prefabNames[i]);
    }
    public void Read(BinaryReader br)
    {
        // Reads the ornament count, that many 13-byte SOrnament records, then the prefab names.
        this.count = br.ReadInt32();
        this.ornaments = new List<SOrnament>();
        for (int i = 0; i < this.count; ++i)
        {
            SOrnament it = new SOrnament();
            it.Read(br);
            this.ornaments.Add(it);
        }

        int cnt1 = br.ReadInt32();
        this.prefabNames = new List<string>();
        for (int i = 0; i < cnt1; ++i)
            this.prefabNames.Add(br.ReadString());
    }
}

public struct SMapClouds
{
    public int count;
    public List<SCloud> clouds;
    public List<string> prefabNames;

    public void Write(BinaryWriter bw)
    {
        int cnt = clouds.Count;
        bw.Write(cnt);
        for (int i = 0; i < cnt; ++i)
            clouds[i].Write(bw);

        int cnt1 = prefabNames.Count;
        bw.Write(cnt1);
        for (int i = 0; i < cnt1; ++i)
            bw.Write(prefabNames[i]);
    }

    public void Read(BinaryReader br)
    {
        // Reads the cloud count, that many 13-byte SCloud records, then the prefab names.
        this.count = br.ReadInt32();
        this.clouds = new List<SCloud>();
        for (int i = 0; i < this.count; ++i)
        {
            SCloud it = new SCloud();
            it.Read(br);
            this.clouds.Add(it);
        }

        int cnt1 = br.ReadInt32();
        this.prefabNames = new List<string>();
        for (int i = 0; i < cnt1; ++i)
            this.prefabNames.Add(br.ReadString());
    }
}

/// <summary>
/// Unlike the other wrappers this one has no prefab names, so its data ends after the last 12-byte
/// ocean record.
/// </summary>
public struct SMapColorOceans
{
    public int count;
    public List<SColorOcean> oceans;
    public void Write(BinaryWriter bw)
    {

        int cnt = oceans.Count;
        bw.Write(cnt);
        for (int i = 0; i < cnt; ++i)
            oceans[i].Write(bw);
    }

    public void Read(BinaryReader br)
    {
        this.count = br.ReadInt32();
        this.oceans = new List<SColorOcean>();
        for (int i = 0; i < this.count; ++i)
        {
            SColorOcean it = new SColorOcean();
            it.Read(br);
            this.oceans.Add(it);
        }
    }
}

public struct SIslandSlot
{
    public short type;
    public byte dir;
    public float x;
    public float y;
    public float z;
    public float marchX0;
    public float marchY0;
    public float marchZ0;
    public float marchX;
    public float marchY;
    public float marchZ;
    public float showX;
    public float showY;
    public float showZ;
    public float portX;
    public float portY;
    public float portZ;
    public byte portType;
    public float petX;
    public float petY;
    public float petZ;
    public float flagX;
    public float flagY;
    public float flagZ;

    /// <summary>
    /// 88 bytes per slot: a 2-byte type, a 1-byte dir, fifteen floats, the 1-byte portType, then
    /// six more floats. portType sits between the port and pet coordinates in both Write and Read.
    /// </summary>
    public void Write(BinaryWriter bw)
    {
        bw.Write(this.type);
        bw.Write(this.dir);
        bw.Write(this.x);
        bw.Write(this.y);
        bw.Write(this.z);
        bw.Write(this.marchX0);
        bw.Write(this.marchY0);
        bw.Write(this.marchZ0);
        bw.Write(this.marchX);
        bw.Write(this.marchY);
        bw.Write(this.marchZ);
        bw.Write(this.showX);
        bw.Write(this.showY);
        bw.Write(this.showZ);
        bw.Write(this.portX);
        bw.Write(this.portY);
        bw.Write(this.portZ);
        bw.Write(this.portType);
        bw.Write(this.petX);
        bw.Write(this.petY);
        bw.Write(this.petZ);
        bw.Write(this.flagX);
        bw.Write(this.flagY);
        bw.Write(this.flagZ);
    }

    public void Read(BinaryReader br)
    {
        type = br.ReadInt16();
        dir = br.ReadByte();
        x = br.ReadSingle();
        y = br.ReadSingle();
        z = br.ReadSingle();
        marchX0 = br.ReadSingle();
        marchY0 = br.ReadSingle();
        marchZ0 = br.ReadSingle();
        marchX = br.ReadSingle();
        marchY = br.ReadSingle();
        marchZ = br.ReadSingle();
        showX = br.ReadSingle();
        showY = br.ReadSingle();
        showZ = br.ReadSingle();
        portX = br.ReadSingle();
        portY = br.ReadSingle();
        portZ = br.ReadSingle();
        portType = br.ReadByte();
        petX = br.ReadSingle();
        petY = br.ReadSingle();
        petZ = br.ReadSingle();
        flagX = br.ReadSingle();
        flagY = br.ReadSingle();
        flagZ = br.ReadSingle();
    }
}

public struct SIslandRect
{
    /// <summary>
    /// The fields are private and the struct has no constructor, so code outside it can set them
    /// only through Read. A default instance writes five zero shorts, 10 bytes.
    /// </summary>
    short id;
    short x;
    short y;
    short w;
    short h;

    public void Write(BinaryWriter bw)
    {
        bw.Write(id);
        bw.Write(x);
        bw.Write(y);
        bw.Write(w);
        bw.Write(h);
    }

    public void Read(BinaryReader br)
    {
        id = br.ReadInt16();
        x = br.ReadInt16();
        y = br.ReadInt16();
        w = br.ReadInt16();
        h = br.ReadInt16();

    }
}

public struct SIslandMark
{
    public int id;                      //岛屿id
    public SIslandSlot[] islandSlot;   //岛屿槽位

    public void Write(BinaryWriter bw)
    {
        bw.Write(id);

        // islandSlot must be non-null; its length is written before the slots.
        int cnt = islandSlot.Length;
        bw.Write(cnt);

        for (int i = 0; i < cnt; i++)
        {
            islandSlot[i].Write(bw);
        }

    }

    public void Read(BinaryReader br)
    {
        id = br.ReadInt32();

        int cnt = br.ReadInt32();
        islandSlot = new SIslandSlot[cnt];

        for (int i = 0; i < cnt; i++)
        {
            // Read can run in place here because indexing an array of structs gives the element
            // itself, not a copy. A stored count of zero gives an empty array.
            islandSlot[i].Read(br);
        }
    }
}

public struct SIslandWayPoint
{
    public int id;
    /// <summary>
    /// This is a jagged array, and each inner path is written with its own Int32 count, so paths
    /// may differ in length. For example, two paths of 3 and 5 points take 4 + 4 + (4 + 36) + (4 +
    /// 60) = 112 bytes.
    /// </summary>
    public Vector3[][] waypoints;

    public void Write(BinaryWriter bw)
    {
        bw.Write(id);

        int cntA = waypoints.Length;
        bw.Write(cntA);

        for (int i = 0; i < cntA; i++)
        {
            int cntB = waypoints[i].Length;
            bw.Write(cntB);
            for (int j = 0; j < cntB; j++)
            {
                bw.Write(waypoints[i][j].x);
                bw.Write(waypoints[i][j].y);
                bw.Write(waypoints[i][j].z);
            }
        }
    }

    public void Read(BinaryReader br)
    {
        id = br.ReadInt32();
        int cnt = br.ReadInt32();
        waypoints = new Vector3[cnt][];
        for (int i = 0; i < cnt; i++)
        {
            int cntB = br.ReadInt32();
            waypoints[i] = new Vector3[cntB];
            for (int j = 0; j < cntB; j++)
            {
                // Components can be set on the array element directly because array elements are
                // variables. Each point is three floats in x, y, z order.
                waypoints[i][j] = new Vector3();
                waypoints[i][j].x = br.ReadSingle();
                waypoints[i][j].y = br.ReadSingle();
                waypoints[i][j].z = br.ReadSingle();
            }
        }

    }
}

public struct SWorldMapSymble
{
    public byte type;    // 类型 0:普通布局 10:大地图布局 100:王城布局
    public byte towerType;    //神殿类型  0:小型 1:大型
    public int x;               //地表块x
    public int y;               //地表块y
    public int minX;               //最小包围盒
    public int minY;               //最小包围盒
    public int maxX;               //最大包围盒
    public int maxY;               //最大包围盒

    public void Write(BinaryWriter bw)
    {
        // 26 bytes per record: two bytes followed by six Int32 values, read back in the same
        // order.
        bw.Write(type);
        bw.Write(towerType);
        bw.Write(x);
        bw.Write(y);
        bw.Write(minX);
        bw.Write(minY);
        bw.Write(maxX);
        bw.Write(maxY);
    }

    public void Read(BinaryReader br)
    {
        type = br.ReadByte();
        towerType = br.ReadByte();
        x = br.ReadInt32();
        y = br.ReadInt32();
        minX = br.ReadInt32();
        minY = br.ReadInt32();
        maxX = br.ReadInt32();
        maxY = br.ReadInt32();
    }
}

//镜像网格数据
public class SMesh
{
    /// <summary>
    /// SMesh is a class, so Read replaces both arrays on the shared instance. Write needs both
    /// arrays non-null. Triangle indices stay full Int32 here, unlike the 16-bit indices STowerArea
    /// uses for areas and borders.
    /// </summary>
    public Vector3[] vertices;
    public int[] triangles;

    public void Write(System.IO.BinaryWriter bw)
    {
        int cntA = vertices.Length;
        bw.Write(cntA);
        for (int i = 0; i < cntA; i++)
        {
            bw.Write(vertices[i].x);
            bw.Write(vertices[i].y);
            bw.Write(vertices[i].z);
        }

        int cntB = triangles.Length;
        bw.Write(cntB);
        for (int i = 0; i < cntB; i++)
        {
            bw.Write(triangles[i]);
        }
    }

    public void Read(System.IO.BinaryReader br)
    {
        int cntA = br.ReadInt32();
        vertices = new Vector3[cntA];
        for (int i = 0; i < cntA; i++)
        {
            vertices[i] = Vector3.zero;
            vertices[i].x = br.ReadSingle();
            vertices[i].y = br.ReadSingle();
            vertices[i].z = br.ReadSingle();
        }

        int cntB = br.ReadInt32();
        triangles = new int[cntB];
        for (int i = 0; i < cntB; i++)
        {
            triangles[i] = br.ReadInt32();
        }
    }
}

//小地图布局数据
public struct STowerArea
{
    public List<Vector3> pointList;
    public Dictionary<int, int[]> area;
    public List<List<int>> border;
    public Dictionary<int, Dictionary<int, int>> shareEdge;     //BorderID_PointID  区域边界公共点二维dic   Key:区域内的边界id  Value:Key:区域内的边界点 Value:与此点相邻的区域公共点
    public Dictionary<int, SMesh> areaMesh;

    public void Write(BinaryWriter bw)
    {
        // Only x and z of each point are written. Read rebuilds each point with y = 0, so any
        // height set here is lost after a save and load.
        bw.Write(pointList.Count);
        foreach (var p in pointList)
        {
            bw.Write(p.x);
            bw.Write(p.z);
        }

        // Each area entry is its Int32 key, an Int32 length, and that many indices narrowed to 16
        // bits.
        bw.Write(area.Count);
        foreach (var v in area)
        {
            bw.Write(v.Key);
            bw.Write(v.Value.Length);
            for (int i = 0; i < v.Value.Length; ++i)
            {
                int idx = v.Value[i];
                // The index is passed to MapUtils.Assert against Int16.MaxValue before the cast.
                // For example, 300 round-trips unchanged, but 40000 is above 32767 and would not
                // fit in a short.
                MapUtils.Assert(idx <= Int16.MaxValue);
                bw.Write((short)idx);
            }
        }

        // A null border is written as a count of zero. Read always builds a list, so a null border
        // comes back as an empty list.
        int cntA = border == null ? 0 : border.Count;
        bw.Write(cntA);
        for (int i = 0; i < cntA; i++)
        {
            bw.Write(border[i].Count);
            for (int j = 0; j < border[i].Count; j++)
            {
                // Border indices are also stored as 16-bit values, and Read widens them back to
                // int.
                bw.Write((short)border[i][j]);
            }
        }

        // Each shareEdge entry is its Int32 key, the inner pair count, then Int32 key/value pairs.
        bw.Write(shareEdge.Count);
        foreach (var v in shareEdge)
        {
            bw.Write(v.Key);

            bw.Write(v.Value.Count);
            foreach (var v1 in v.Value)
            {
                bw.Write(v1.Key);
                bw.Write(v1.Value);
            }
        }

        // Each mesh is written as its Int32 key followed by SMesh.Write, so areaMesh and every
        // mesh in it must be non-null.
        bw.Write(areaMesh.Count);
        foreach (var v in areaMesh)
        {
            bw.Write(v.Key);
            v.Value.Write(bw);
        }
    }

    public void Read(BinaryReader br)
    {
        // Rebuilds every collection from scratch, in the same section order Write used: points,
        // areas, borders, shared edges, meshes. Dictionary.Add throws ArgumentException if any
        // section of the stream holds a duplicate key.
        pointList = new List<Vector3>();
        int cntA = br.ReadInt32();
        for (int i = 0; i < cntA; i++)
        {
            float x = br.ReadSingle();
            float z = br.ReadSingle();
            Vector3 v = new Vector3(x, 0, z);
            pointList.Add(v);
        }

        area = new Dictionary<int, int[]>();
        int cntB = br.ReadInt32();
        for (int i = 0; i < cntB; i++)
        {
            int key = br.ReadInt32();
            int cntC = br.ReadInt32();

            int[] pa = new int[cntC];
            for (int j = 0; j < cntC; j++)
            {
                pa[j] = (int)br.ReadInt16();
            }

            area.Add(key, pa);
        }

        border = new List<List<int>>();
        int cntD = br.ReadInt32();
        for (int i = 0; i < cntD; i++)
        {
            int cntE = br.ReadInt32();
            List<int> p = new List<int>();
            for (int j = 0; j < cntE; j++)
            {
                p.Add((int)br.ReadInt16());
            }
            border.Add(p);
        }

        shareEdge = new Dictionary<int, Dictionary<int, int>>();
        int cntF = br.ReadInt32();
        for (int i = 0; i < cntF; i++)
        {
            int aID = br.ReadInt32();
            int cntG = br.ReadInt32();
            Dictionary<int, int> dic = new Dictionary<int, int>();
            for (int j = 0; j < cntG; j++)
            {
                int a = br.ReadInt32();
                int b = br.ReadInt32();
                dic.Add(a, b);
            }
            shareEdge.Add(aID, dic);
        }

        areaMesh = new Dictionary<int, SMesh>();
        int cntH = br.ReadInt32();
        for (int i = 0; i < cntH; i++)
        {
            int key = br.ReadInt32();
            SMesh mesh = new SMesh();
            mesh.Read(br);
            areaMesh.Add(key, mesh);
        }
    }
}

//小地图上部队走的边界点数据
public struct STowerPortBPos
{
    public Dictionary<int, int> dirs;
    public Dictionary<int, List<Vector3>> bPosDic;

    public void Write(BinaryWriter bw)
    {
        // Writes dirs as Int32 key/value pairs, then each bPosDic list as key, point count and
        // three floats per point. Unlike STowerArea's points, y is kept here.
        bw.Write(dirs.Count);
        foreach (var v in dirs)
        {
            bw.Write(v.Key);
            bw.Write(v.Value);
        }

        bw.Write(bPosDic.Count);
        foreach (var v in bPosDic)
        {
            bw.Write(v.Key);
            bw.Write(v.Value.Count);
            foreach (var v1 in v.Value)
            {
                bw.Write(v1.x);
                bw.Write(v1.y);
                bw.Write(v1.z);
            }
        }
    }

    public void Read(BinaryReader br)
    {
        dirs = new Dictionary<int, int>();
        int cntA = br.ReadInt32();
        for (int i = 0; i < cntA; ++i)
        {
            int key = br.ReadInt32();
            int value = br.ReadInt32();
            dirs.Add(key, value);
        }

        bPosDic = new Dictionary<int, List<Vector3>>();
        int cntB = br.ReadInt32();
        for (int i = 0; i < cntB; ++i)
        {
            int key = br.ReadInt32();
            int cntC = br.ReadInt32();
            // An empty list is added under the key before its points are read, so a duplicate key
            // in the stream makes Add throw rather than merging the lists.
            bPosDic.Add(key, new List<Vector3>());

            for (int j = 0; j < cntC; ++j)
            {
                float x = br.ReadSingle();
                float y = br.ReadSingle();
                float z = br.ReadSingle();
                bPosDic[key].Add(new Vector3(x, y, z));
            }
        }
    }
}

//小地图上的单位(英雄和军队)的移动点数据
public struct STowerPortMPos
{
    public Dictionary<int, List<Vector3>> mPosDic;

    public void Write(BinaryWriter bw)
    {
        // Uses the same per-key layout as bPosDic in STowerPortBPos, without the dirs section in
        // front.
        bw.Write(mPosDic.Count);
        foreach (var v in mPosDic)
        {
            bw.Write(v.Key);
            bw.Write(v.Value.Count);
            foreach (var v1 in v.Value)
            {
                bw.Write(v1.x);
                bw.Write(v1.y);
                bw.Write(v1.z);
            }
        }
    }

    public void Read(BinaryReader br)
    {
        mPosDic = new Dictionary<int, List<Vector3>>();

        int cntB = br.ReadInt32();
        for (int i = 0; i < cntB; ++i)
        {
            int key = br.ReadInt32();
            int cntC = br.ReadInt32();

            mPosDic.Add(key, new List<Vector3>());
            for (int j = 0; j < cntC; ++j)
            {
                float x = br.ReadSingle();
                float y = br.ReadSingle();
                float z = br.ReadSingle();
                mPosDic[key].Add(new Vector3(x, y, z));
            }
        }
    }
}

public struct SMiniMap
{
    public string name;
    public string matName;
    public Vector3[] vertices;
    public Vector2[] uv;
    public int[] triangles;

    public void Write(BinaryWriter bw)
    {
        // Stream order is name, matName, vertices, triangles, then uv, which differs from
        // declaration order. Both strings and all three arrays must be non-null.
        bw.Write(name);
        bw.Write(matName);
        bw.Write(vertices.Length);
        for (int i = 0; i < vertices.Length; ++i)
        {
            bw.Write(vertices[i].x);
            bw.Write(vertices[i].y);
            bw.Write(vertices[i].z);
        }
        bw.Write(triangles.Length);
        for (int i = 0; i < triangles.Length; ++i)
        {
            bw.Write(triangles[i]);
        }
        bw.Write(uv.Length);
        for (int i = 0; i < uv.Length; ++i)
        {
            bw.Write(uv[i].x);
            bw.Write(uv[i].y);
        }
    }

    public void Read(BinaryReader br)
    {
        this.name = br.ReadString();
        this.matName = br.ReadString();

        int cntA = br.ReadInt32();
        vertices = new Vector3[cntA];
        for (int i = 0; i < vertices.Length; ++i)
        {
            // Components are assigned directly on the array elements, which start as zero Vector3
            // values when the array is created.
            vertices[i].x = br.ReadSingle();
            vertices[i].y = br.ReadSingle();
            vertices[i].z = br.ReadSingle();
        }

        int cntB = br.ReadInt32();
        triangles = new int[cntB];
        for (int i = 0; i < triangles.Length; ++i)
        {
            triangles[i] = br.ReadInt32();
        }

        int cntC = br.ReadInt32();
        uv = new Vector2[cntC];
        for (int i = 0; i < uv.Length; ++i)
        {
            uv[i].x = br.ReadSingle();
            uv[i].y = br.ReadSingle();
        }

    }
}

public struct SMapTowers
{
    public List<STower> towers;
    public List<string> prefabNames;

    public void Write(BinaryWriter bw)
    {
        // This wrapper has no count field. The tower count exists only in the stream and in the
        // list length, and Read keeps it in a local.
        int cntA = towers.Count;
        bw.Write(cntA);
        for (int i = 0; i < cntA; ++i)
        {
            towers[i].Write(bw);
        }
        int cntB = prefabNames.Count;
        bw.Write(cntB);
        for (int i = 0; i < cntB; ++i)
            bw.Write(prefabNames[i]);
    }

    public void Read(BinaryReader br)
    {
        int cntA = br.ReadInt32();
        towers = new List<STower>();
        for (int i = 0; i < cntA; ++i)
        {
            STower it = new STower();
            it.Read(br);
            towers.Add(it);
        }

        int cntB = br.ReadInt32();
        this.prefabNames = new List<string>();
        for (int i = 0; i < cntB; ++i)
            this.prefabNames.Add(br.ReadString());
    }
}

public struct SMapDarkSea
{
    public List<SDarkSea> darkSea;
    public List<string> prefabNames;

    /// <summary>
    /// Same shape as SMapTowers, but with 40-byte SDarkSea records before the prefab names.
    /// </summary>
    public void Write(BinaryWriter bw)
    {
        int cntA = darkSea.Count;
        bw.Write(cntA);
        for (int i = 0; i < cntA; ++i)
        {
            darkSea[i].Write(bw);
        }
        int cntB = prefabNames.Count;
        bw.Write(cntB);
        for (int i = 0; i < cntB; ++i)
            bw.Write(prefabNames[i]);
    }

    public void Read(BinaryReader br)
    {
        int cntA = br.ReadInt32();
        darkSea = new List<SDarkSea>();
        for (int i = 0; i < cntA; ++i)
        {
            SDarkSea it = new SDarkSea();
            it.Read(br);
            darkSea.Add(it);
        }

        int cntB = br.ReadInt32();
        this.prefabNames = new List<string>();
        for (int i = 0; i < cntB; ++i)
            this.prefabNames.Add(br.ReadString());
    }
}
