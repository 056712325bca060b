/*
 * Reads and writes the world map's binary save format with BinaryReader and BinaryWriter. Each
 * struct's Read and Write handle its fields in one fixed order, calling a child's Read or Write at
 * the matching point, so SWorldMapData.Write emits the sections in the exact order
 * SWorldMapData.Read consumes them. Variable-length parts are stored as an Int32 count followed by
 * the elements, and strings use BinaryWriter's length prefix. MapData.ReadData and
 * SWorldMapData.Read(TextAsset) wrap a TextAsset's bytes in a MemoryStream and read one whole
 * SWorldMapData. A change to any field's type or position must be made in both Read and Write, or
 * every later section is misread.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

/// <summary>
/// 逆序列化された地図のセーブファイル内の構造体
/// </summary>
public struct SIslandWaterMask
{
    public int offX;        // リゾートオフセットX
    public int offY;        // リゾートオフセットY
    public int width;       // マスク情報のアウトサイズ（オーバーラップも含める）X
    public int height;      // マスク情報のアウトサイズ（オーバーラップも含める）Y
    public int[,] mask;     // マスク情報

    /// <summary>
    /// SIslandWaterMask構造体のシリアライズのためのBinaryWriter
    /// </summary>
    /// <param name="bw">BinaryWriter</param>
    public void Write(BinaryWriter bw)
    {
        bw.Write(offX);
        bw.Write(offY);
        bw.Write(width);
        bw.Write(height);

        // The mask is indexed [y, x], so dimension 1 is the column count sx and dimension 0 the
        // row count sy. sx is written before sy, and Read allocates with the same order. For
        // example, a 3-row, 5-column mask writes 5, then 3, then 15 values row by row.
        int sx = mask.GetLength(1);
        int sy = mask.GetLength(0);

        bw.Write(sx);
        bw.Write(sy);

        for (int y = 0; y < sy; y++)
        {
            for (int x = 0; x < sx; x++)
            {
                bw.Write(mask[y, x]);
            }
        }
    }

    /// <summary>
    /// SIslandWaterMask構造体のデシリアライズのためのBinaryReader
    /// </summary>
    /// <param name="br">BinaryReader</param>
    public void Read(BinaryReader br)
    {
        offX = br.ReadInt32();
        offY = br.ReadInt32();
        width = br.ReadInt32();
        height = br.ReadInt32();

        int sx = br.ReadInt32();
        int sy = br.ReadInt32();

        mask = new int[sy, sx];

        for (int y = 0; y < sy; y++)
        {
            for (int x = 0; x < sx; x++)
            {
                mask[y, x] = br.ReadInt32();
            }
        }
    }
}


/// <summary>
/// ゲートの情報
/// </summary>
public struct SGate
{
    public int id;            // ゲートの識別ID
    public float x;           // ゲート位置X
    public float y;           // ゲート位置Y
    public int[] areaIDs;           // 接続エリアのワールドマップIDリストとするが、本質的にモンスターエリアIDと等価である
    public Vector2[] wayPoints;     // 各エリアに飛ぶ際の着地点座標
    public Vector2[] showPoints;       // 外海からゲート所属海域に近づいてきたときの表示に用いる座標リスト
    public Dictionary<int, int> battlePointsDirs;       // 外海からゲート所属海域に近づいてきたときに戦闘印を出す座標リスト

    /// <summary>
    /// SGate構造体のデシリアライズのためのBinaryReader
    /// </summary>
    /// <param name="br">BinaryReader</param>
    public void Read(BinaryReader br)
    {
        // The gate header is an Int32 id followed by the position as two floats.
        id = br.ReadInt32();
        x = br.ReadSingle();
        y = br.ReadSingle();

        // areaIDs and wayPoints share one count and are stored interleaved as id, x, y per entry,
        // so after Read both arrays have the same length.
        int count = br.ReadInt32();
        areaIDs = new int[count];
        wayPoints = new Vector2[count];
        // エリアの数だけ着地点を取得
        for (int i = 0; i < count; ++i)
        {
            areaIDs[i] = br.ReadInt32();
            float px = br.ReadSingle();
            float py = br.ReadSingle();
            wayPoints[i] = new Vector2(px, py);
        }

        int count2 = br.ReadInt32();
        showPoints = new Vector2[count2];
        // 外海から戦闘印を出す用の座標リストを取得
        for (int i = 0; i < count2; ++i)
        {
            float px = br.ReadSingle();
            float py = br.ReadSingle();
            showPoints[i] = new Vector2(px, py);
        }

        int count3 = br.ReadInt32();
        // Dictionary.Add throws on a repeated key, so a stream that holds a duplicate key stops
        // the read partway through.
        battlePointsDirs = new Dictionary<int, int>();
        // 外海戦闘印座標と方向ビットフラグ
        for (int i=0; i<count3; ++i)
        {
            int key = br.ReadInt32();
            int value = br.ReadInt32();
            battlePointsDirs.Add(key, value);
        }
    }

    /// <summary>
    /// SGate構造体のシリアライズのためのBinaryWriter
    /// </summary>
    /// <param name="bw">BinaryWriter</param>
    public void Write(BinaryWriter bw)
    {
        bw.Write(id);
        bw.Write(x);
        bw.Write(y);

        // Only areaIDs.Length is written, so wayPoints needs at least that many entries or the
        // loop throws.
        int count = areaIDs.Length;
        bw.Write(count);
        for (int i = 0; i < count; ++i)
        {
            bw.Write(areaIDs[i]);
            bw.Write(wayPoints[i].x);
            bw.Write(wayPoints[i].y);
        }

        int count2 = showPoints.Length;
        bw.Write(count2);
        for (int i = 0; i < count2; ++i)
        {
            bw.Write(showPoints[i].x);
            bw.Write(showPoints[i].y);
        }

        // Pairs go out in the dictionary's enumeration order, and Read rebuilds the same key-value
        // pairs from them.
        bw.Write(battlePointsDirs.Count);
        foreach (var bd in battlePointsDirs)
        {
            bw.Write(bd.Key);
            bw.Write(bd.Value);
        }
    }
}

public struct SBorderLines
{
    public string[] prefabNames;
    public SBorderPoint[] borderPoints;

    /// <summary>
    /// IMapDataのReader
    /// </summary>
    /// <param name="br">BinaryReader</param>
    public void Read(BinaryReader br)
    {
        // The layout is an Int32 name count, the names, an Int32 point count, then each point as 9
        // bytes: one byte and two floats.
        int borderNameCount = br.ReadInt32();
        prefabNames = new string[borderNameCount];
        for (int i = 0; i < borderNameCount; ++i)
        {
            prefabNames[i] = br.ReadString();
        }

        int borderCount = br.ReadInt32();
        borderPoints = new SBorderPoint[borderCount];
        for (int i = 0; i < borderCount; ++i)
        {
            // The elements are structs held in the array, so Read is called on the array slot
            // itself and fills it in place.
            borderPoints[i].Read(br);
        }
    }

    /// <summary>
    /// のWriter
    /// </summary>
    /// <param name="bw">BinaryWriter</param>
    public void Write(BinaryWriter bw)
    {
        bw.Write(prefabNames.Length);
        for (int i = 0; i < prefabNames.Length; ++i)
        {
            bw.Write(prefabNames[i]);
        }
        bw.Write(borderPoints.Length);
        for (int i = 0; i < borderPoints.Length; ++i)
        {
            borderPoints[i].Write(bw);
        }
    }
}
/// <summary>
/// Same layout as SBorderLines, but with 33-byte decorate records (one byte and eight floats)
/// instead of 9-byte points.
/// </summary>
public struct SRectAreaDecorateLines
{
    public string[] prefabNames;
    public SRectAreaDecorate[] decorates;

    /// <summary>
    /// のReader
    /// </summary>
    /// <param name="br">BinaryReader</param>
    public void Read(BinaryReader br)
    {
        int borderNameCount = br.ReadInt32();
        prefabNames = new string[borderNameCount];
        for (int i = 0; i < borderNameCount; ++i)
        {
            prefabNames[i] = br.ReadString();
        }

        int borderCount = br.ReadInt32();
        decorates = new SRectAreaDecorate[borderCount];
        for (int i = 0; i < borderCount; ++i)
        {
            decorates[i].Read(br);
        }
    }

    /// <summary>
    /// のWriter
    /// </summary>
    /// <param name="bw">BinaryWriter</param>
    public void Write(BinaryWriter bw)
    {
        bw.Write(prefabNames.Length);
        for (int i = 0; i < prefabNames.Length; ++i)
        {
            bw.Write(prefabNames[i]);
        }
        bw.Write(decorates.Length);
        for (int i = 0; i < decorates.Length; ++i)
        {
            decorates[i].Write(bw);
        }
    }
}


public struct SBorderPoint
{
    public byte prefabIndex;       // プレハブの参照ID
    public float x;        // 位置
    public float y;        // 位置

    public void Read(BinaryReader br)
    {
        prefabIndex = br.ReadByte();
        x = br.ReadSingle();
        y = br.ReadSingle();
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(prefabIndex);
        bw.Write(x);
        bw.Write(y);
    }
}
public struct SRectAreaDecorate
{
    public byte prefabIndex;       // プレハブの参照ID
    public float x;        // 位置
    public float y;        // 位置
    
    /// <summary>
    /// Three rotation components and then three scale components follow the position, in the order
    /// both Read and Write use.
    /// </summary>
    public float rx;
    public float ry;
    public float rz;

    public float sx;
    public float sy;
    public float sz;
    public void Read(BinaryReader br)
    {
        prefabIndex = br.ReadByte();
        x = br.ReadSingle();
        y = br.ReadSingle();
        rx = br.ReadSingle();
        ry = br.ReadSingle();
        rz = br.ReadSingle();
        sx = br.ReadSingle();
        sy = br.ReadSingle();
        sz = br.ReadSingle();
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(prefabIndex);
        bw.Write(x);
        bw.Write(y);
        bw.Write(rx);
        bw.Write(ry);
        bw.Write(rz);
        bw.Write(sx);
        bw.Write(sy);
        bw.Write(sz);
    }
}
public struct STradeIsland
{
    /// <summary>
    /// Only Read sets this field; Write takes the count from tradeIslands.Count and never reads it.
    /// </summary>
    public int count;
    public System.Collections.Generic.List<STradeIslandPoint> tradeIslands;
    public System.Collections.Generic.List<string> prefabNames;
    /// <summary>
    /// のWriter
    /// </summary>
    /// <param name="bw">BinaryWriter</param>
    public void Write(BinaryWriter bw)
    {
        // Islands come before prefab names here, the reverse of SBorderLines and
        // SRectAreaDecorateLines.
        bw.Write(tradeIslands.Count);
        for(int i=0; i<tradeIslands.Count;++i)
        {
            tradeIslands[i].Write(bw);
        }
        var nameCount = prefabNames.Count;
        bw.Write(nameCount);
        for (int i = 0; i < nameCount; ++i)
        {
            bw.Write(prefabNames[i]);
        }
    }

    /// <summary>
    /// のReader
    /// </summary>
    /// <param name="br">BinaryReader</param>
    public void Read(BinaryReader br)
    {
        count = br.ReadInt32();
        tradeIslands = new System.Collections.Generic.List<STradeIslandPoint>();
        for (int i=0;i<count;++i)
        {
            // A fresh local is read and then added, because a struct taken from a List's indexer
            // is a copy and can't be filled in place.
            var point = new STradeIslandPoint();
            point.Read(br);
            tradeIslands.Add(point);
        }

        int nameCount = br.ReadInt32();
        prefabNames = new System.Collections.Generic.List<string>();
        for (int i = 0; i < nameCount; ++i)
        {
            prefabNames.Add(br.ReadString());
        }
    }
}
public struct STradeIslandPoint
{
    /// <summary>
    /// Each record is 13 bytes: one byte followed by three Int32 coordinates.
    /// </summary>
    public byte i;
    public int x;
    public int y;
    public int z;
    /// <summary>
    /// のReader
    /// </summary>
    /// <param name="br">BinaryReader</param>
    public void Read(BinaryReader br)
    {
        i = br.ReadByte();
        x = br.ReadInt32();
        y = br.ReadInt32();
        z = br.ReadInt32();
    }

    /// <summary>
    /// のWriter
    /// </summary>
    /// <param name="bw">BinaryWriter</param>
    public void Write(BinaryWriter bw)
    {
        bw.Write(i);
        bw.Write(x);
        bw.Write(y);
        bw.Write(z);
    }
}
/// <summary>
/// 世界地図の動的生成情報
/// </summary>
public struct SWorldMapData
{
    public SMetaData metaData;                      // セーブファイルのメタデータ
    public byte[][] flags;                          // 世界地図上のセルフラグ
    public SIslandMark[] islandMarks;               // 島リスト（Resourceオブジェクト上のスプライト）
    public SIslandWayPoint[] islandWaypoints;       // w島Resource上の移動目標地点リスト
    public SWorldMapSymble[] wonder;
    public SWorldMapSymble[] tower;
    public SMapIslands mapIslands;                  // 島
    public SMapReefs mapReefs;                      // 岩礁
    public SMapOrnaments mapOrnaments;              // マップオーナメント（貝殻、テクスチャ）
    public SMapClouds mapClouds;                    // 雲
    public SMapColorOceans mapColorOceans;
    public SMapTowers mapTower;                // タワーの隕石
    public SMapDarkSea mapDarkSea;                  // 暗黒海域
    public SRectAreaDecorateLines areaDecorateLines;                   // 境界装飾

    public STowerArea mapTowerArea;

    public STowerPortBPos towerBPos;                    //港の船場所
    public STowerPortMPos towerMPos;                    //灯台の船
    public STradeIsland tradeIsLand;
    // ミニマップが参照するメッシュ（mesh）
    public SMiniMap[] miniMapMesh;
    public SIslandWaterMask islandWaterMask;

    // ゲート
    public SGate[] gates;

    //昔境界として使われていた配置データ
    public SBorderLines borderLines;

    /// <summary>
    /// SWorldMapData構造体のデフォルトのデシリアライズコード
    /// </summary>
    /// <param name="br">BinaryReader</param>
    public void Read(BinaryReader br)
    {
        // メタ情報
        metaData.Read(br);
        
        // #繰り返し
        int wMax = br.ReadInt32();                                      // 世界地図の横サイズ
        int hMax = br.ReadInt32();                                      // 世界地図の縦サイズ
        // Rows are indexed by height first, as flags[h][w] with h < hMax and w < wMax, even though
        // width comes first in the stream.
        flags = new byte[hMax][];
        for (int h = 0; h < hMax; ++h)
        {
            flags[h] = new byte[wMax];
            for (int w = 0; w < wMax; ++ w)
            {
                flags[h][w] = br.ReadByte();
            }
        }

        // 島・岩全体
        int islandMaxCount = br.ReadInt32();
        islandMarks = new SIslandMark[islandMaxCount];
        for (int i = 0; i < islandMaxCount; ++i)
        {
            islandMarks[i].Read(br);
        }

        // ポイント配置
        int islandWaypointCount = br.ReadInt32();
        islandWaypoints = new SIslandWayPoint[islandWaypointCount];
        for (int i = 0; i < islandWaypointCount; ++i)
        {
            islandWaypoints[i].Read(br);
        }

        // Wonder and tower entries share the SWorldMapSymble record format, each preceded by its
        // own count.
        int wonderCount = br.ReadInt32();
        wonder = new SWorldMapSymble[wonderCount];
        for (int i = 0; i < wonderCount; ++i)
        {
            wonder[i].Read(br);
        }

        // タワーのブロック
        int towerCount = br.ReadInt32();
        tower = new SWorldMapSymble[towerCount];
        for (int i = 0; i < towerCount; ++i)
        {
            tower[i].Read(br);
        }

        // 島
        mapIslands.Read(br);                                  
        // 岩
        mapReefs.Read(br);

        // マップオーナメント
        mapOrnaments.Read(br);

        // 雲
        mapClouds.Read(br);

        // 海（でかいの）
        mapColorOceans.Read(br);

        // 暗黒海域
        mapDarkSea.Read(br);

        //タワーの配置
        mapTower.Read(br);

        // The format is set by the order here, not by the order of field declarations: the dark
        // sea comes before the tower placement even though mapTower is declared first.
        mapTowerArea.Read(br);

        towerBPos.Read(br);
        towerMPos.Read(br);

        // 交易
        tradeIsLand.Read(br);

        // ミニマップに使われるメッシュ（mesh）
        int miniMapMeshCnt = br.ReadInt32();
        miniMapMesh = new SMiniMap[miniMapMeshCnt];
        for (int i = 0; i < miniMapMeshCnt; ++i)
        {
            miniMapMesh[i].Read(br);
        }

        // 潜水マスクデータ
        islandWaterMask.Read(br);

        // ゲートデータ
        int gateCnt = br.ReadInt32();
        // Each gate record has a variable size, so gates can only be read one after another, never
        // skipped by offset.
        gates = new SGate[gateCnt];
        for (int i=0; i<gateCnt; ++i)
        {
            gates[i].Read(br);
        }

        //境界装飾
        borderLines.Read(br);
        // Border lines come before area decorations, and Write ends with the same pair in the same
        // order.
        areaDecorateLines.Read(br);
    }

    /// <summary>
    /// SWorldMapData構造体のデフォルトのシリアライズコード
    /// </summary>
    /// <param name="bw">BinaryWriter</param>
    public void Write(BinaryWriter bw)
    {
        metaData.Write(bw);

        // Width is taken from row 0 alone, so Write needs at least one row and every row at least
        // wMax long. Shorter rows throw, and entries past wMax in longer rows are not written.
        int hMax = flags.Length;
        int wMax = flags[0].Length;

        bw.Write(wMax);
        bw.Write(hMax);

        for (int h = 0; h < hMax; ++h)
        {
            for (int w = 0; w < wMax; ++w )
            {
                bw.Write(flags[h][w]);
            }
        }

        int islandMaxCount = islandMarks.Length;
        bw.Write(islandMaxCount);
        for (int i = 0; i < islandMaxCount; ++i)
        {
            islandMarks[i].Write(bw);
        }


        int islandWaypointCount = islandWaypoints.Length;
        bw.Write(islandWaypointCount);
        for (int i = 0; i < islandWaypointCount; ++i)
        {
            islandWaypoints[i].Write(bw);
        }
        int wonderCount = wonder.Length;
        bw.Write(wonderCount);
        for (int i = 0; i < wonderCount; ++i)
        {
            wonder[i].Write(bw);
        }
        int towerCount = tower.Length;
        bw.Write(towerCount);
        for (int i = 0; i < towerCount; ++i)
        {
            tower[i].Write(bw);
        }


        // 島
        mapIslands.Write(bw);

        // 岩
        mapReefs.Write(bw);

        // マップオーナメント
        mapOrnaments.Write(bw);

        // 雲
        mapClouds.Write(bw);

        // 大海
        mapColorOceans.Write(bw);

        // 暗黒海域
        mapDarkSea.Write(bw);

        //タワーの配置
        mapTower.Write(bw);

        mapTowerArea.Write(bw);

        //港の船の
        towerBPos.Write(bw);
        towerMPos.Write(bw);

        // 交易
        tradeIsLand.Write(bw);

        // ミニマップに使われるメッシュ（mesh）
        int miniMapMeshCnt = miniMapMesh.Length;
        bw.Write(miniMapMeshCnt);
        for (int i = 0; i < miniMapMeshCnt; ++i)
        {
            miniMapMesh[i].Write(bw);
        }

        // 潜水マスクデータ
        islandWaterMask.Write(bw);

        // ゲートデータ
        int gateCnt = gates.Length;
        bw.Write(gateCnt);
        for (int i = 0; i < gateCnt; ++i)
        {
            gates[i].Write(bw);
        }

        borderLines.Write(bw);
        areaDecorateLines.Write(bw);
    }

    /// <summary>
    /// テキストアセットからSWorldMapData構造体のデシリアライズを行う
    /// </summary>
    /// <param name="ta">テキストアセット</param>
    public void Read(TextAsset ta)
    {
        // Fills the fields of the struct it is called on, reading the asset's bytes from the
        // start.
        Stream stream = new MemoryStream(ta.bytes);
        BinaryReader br = new BinaryReader(stream);
        Read(br);
    }
}

/// <summary>
/// マップ上の各要素のマップクラス
/// </summary>
public class MapData
{
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MapData()
    {
    }

    /// <summary>
    /// BinaryReaderを利用してリソースファイルからSWorldMapData構造体を取得する
    /// </summary>
    /// <param name="ta">TextAsset</param>
    /// <returns>Resourcesから取得したSWorldMapData情報</returns>
    public SWorldMapData ReadData(TextAsset ta)
    {
        // Returns a new struct filled from the asset; BinaryReader throws EndOfStreamException if
        // the bytes end before the last section.
        Stream stream = new MemoryStream(ta.bytes);
        BinaryReader br = new BinaryReader(stream);

        SWorldMapData worldMapData = new SWorldMapData();
        worldMapData.Read(br);
        return worldMapData;
    }
}
