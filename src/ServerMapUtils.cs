/*
 * Converts between block IDs, grid coordinates, server IDs and world positions for a map laid out
 * in square rings around an origin block. Block 0 sits at (0,0), and the ring at Chebyshev radius
 * r holds 8r blocks numbered clockwise from (0, r), so IDs 1..8 fill radius 1 and IDs 9..24 fill
 * radius 2. GetCircleAndIndexOfBlock and GetCoordinateOfBlockInCircle turn an ID into coordinates,
 * and GetBlockIDByCoordinate walks the same path back; a server ID packs a block ID with an area
 * 1..7.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using XLua;

[LuaCallCSharp(GenFlag.No)]
public class ServerMapUtils
{
    /// <summary>
    /// 每个板块分配的服务器数量
    /// </summary>
    public const int ServerCountPerBlock = 7;

    public static Vector2 blockSize = new Vector2(0.5633803f, 1f); 

    /// <summary>
    /// Step directions are right, down, left, up, right: walking a ring from its top-middle block
    /// and turning whenever the next step would leave the ring traces it clockwise back to the
    /// start.
    /// </summary>
    static Vector2_Int[] sIndexOp = { 
                                        new Vector2_Int(1, 0), 
                                        new Vector2_Int(0, -1), 
                                        new Vector2_Int(-1, 0),
                                        new Vector2_Int(0, 1),
                                        new Vector2_Int(1, 0) 
                                    };

    static Dictionary<Vector2_Int, int> offset_group = new Dictionary<Vector2_Int, int>
                                                {
                                                    {new Vector2_Int(-1, 1), 8},
                                                    {new Vector2_Int(0, 1), 1},
                                                    {new Vector2_Int(1, 1), 2},
                                                    {new Vector2_Int(-1, 0), 7},
                                                    {new Vector2_Int(0, 0), 0},
                                                    {new Vector2_Int(1, 0), 3},
                                                    {new Vector2_Int(-1, -1), 6},
                                                    {new Vector2_Int(0, -1), 5},
                                                    {new Vector2_Int(1, -1), 4},
                                                };

    /// <summary>
    /// Group numbers for the block itself (0) and its eight neighbors, clockwise from 1 straight
    /// above to 8 at the upper left; offset_group holds the same pairs inverted.
    /// </summary>
    static Dictionary<int, Vector2_Int> group_offset = new Dictionary<int, Vector2_Int>
                                                {
                                                    {8, new Vector2_Int(-1, 1)},
                                                    {1, new Vector2_Int(0, 1)},
                                                    {2, new Vector2_Int(1, 1)},
                                                    {7, new Vector2_Int(-1, 0)},
                                                    {0, new Vector2_Int(0, 0)},
                                                    {3, new Vector2_Int(1, 0)},
                                                    {6, new Vector2_Int(-1, -1)},
                                                    {5, new Vector2_Int(0, -1)},
                                                    {4, new Vector2_Int(1, -1)}
                                                };

    /// <summary>
    /// Maps each group to the group on the opposite side, for example 1 (above) to 5 (below); 0
    /// maps to itself.
    /// </summary>
    public static Dictionary<int, int> reverse_group = new Dictionary<int, int>
                                                {
                                                    {8, 4},
                                                    {1, 5},
                                                    {2, 6},
                                                    {7, 3},
                                                    {0, 0},
                                                    {3, 7},
                                                    {6, 2},
                                                    {5, 1},
                                                    {4, 8}
                                                };

    /// <summary>
    /// Buffer shared by every GetNeighborsOfBlock call; it is reused while viewSize stays the same,
    /// so each returned array is overwritten by the next call.
    /// </summary>
    static int[] neighborsTmp = null;

    public static Vector3 GetBlockPos(int blockID)
    {
        Vector2_Int co = GetCoordinateOfBlock(blockID);
        Vector3 pt = new Vector3(co.x * blockSize.x, co.y * blockSize.y, 0);
        return pt;
    }

    public static Vector3 GetServerPos(int serverID)
    {
        // Example: server 8 gives block (8 - 1) / 7 = 1 and area (8 - 1) % 7 + 1 = 1, so its
        // position is block 1's grid position plus area 1's center.
        int blockID = GetBlockOfServer(serverID);
        int areaID = GetBlockAreaOfServer(serverID);

        Vector3 pBlock = GetBlockPos(blockID);
        Vector3 pArea = GetBlockAreaOffset(blockID, areaID);

        Vector3 pos = pBlock + pArea;

        return pos;
    }

    public static Vector3 GetBlockAreaOffset(int blockID, int areaID)
    {
        Vector3 center = Vector3.zero;

        int blockStyle = GetBlockStyle(blockID);

        // Group 0 is the block's own slot in group_offset; if the style's data has no such area,
        // the offset stays zero.
        int serverArea = SMArea.Combine(0, areaID);

        SMArea data = Singleton<ServerMapDataMgr>.Instance.GetAreaData(blockStyle, serverArea);
        if (data == null)
            return center;
            
        center = data.center;

        return center;
    }

    public static Vector2_Int GetCoordinateOfBlock(int blockID)
    {
        int circle, index;
        GetCircleAndIndexOfBlock(blockID, out circle, out index);

        Vector2_Int co = GetCoordinateOfBlockInCircle(circle, index);

        return co;
    }

    public static int GetNeighborBlockID(int blockID, int groupID)
    {
        Vector2_Int offset = group_offset[groupID];

        Vector2_Int co = GetCoordinateOfBlock(blockID) + offset;

        int nID = GetBlockIDByCoordinate(co.x, co.y);

        return nID;
    }

    // 根据八方地图的坐标获取板块标记，以0圈开始计算
    public static int GetBlockIDByCoordinate(int cx, int cy)
    {
        // The Chebyshev distance picks the ring, and blockCircle counts from 1 for the origin to
        // match GetBlockCountInCircle.
        int c = Mathf.Max(Mathf.Abs(cx), Mathf.Abs(cy));

        // 从第次圈开始便利，算上板块原点
        int blockCircle = c + 1;
        int blockIndex = 0;
        int startIndex = blockCircle - 1;

        int length = sIndexOp.Length;
        int opIndex = 0;
        int blockMax = GetBlockCountInCircle(blockCircle);
        int blockCount = 0;
        int x = blockIndex;
        int y = startIndex;

        bool found = x == cx && y == cy;
        // Walks the ring from (0, c) exactly as GetCoordinateOfBlockInCircle does, counting steps
        // until it lands on (cx, cy); blockMax limits the walk to one lap.
        while (!found && blockCount < blockMax && opIndex < length)
        {
            Vector2_Int p = sIndexOp[opIndex];

            int nx = x + p.x;
            int ny = y + p.y;

            // 在范围内
            if (nx > -blockCircle && nx < blockCircle && ny > -blockCircle && ny < blockCircle)
            {
                x = nx;
                y = ny;

                ++blockCount;

                if (nx == cx && ny == cy)
                {
                    found = true;
                }
            }
            else
            {
                ++opIndex;
            }
        }

        // blockID
        int blockID = GetBlockCountOfRange(blockCircle - 1) + blockCount;

        return blockID;
    }

    public static void GetCircleAndIndexOfBlock(int blockID, out int circle, out int index)
    {
        // 从第0圈开始便利，排除板块原点板块1
        circle = 1;
        int prevCount = 0;

        // Subtracts whole rings until blockID falls inside one; for example, 9 skips circle 1 (1
        // block) and circle 2 (8 blocks) and lands in circle 3 at index 0.
        while (true)
        {
            int count = GetBlockCountInCircle(circle);

            if (blockID < prevCount + count)
                break;
            else
            {
                ++circle;
                prevCount += count;
            }
        }

        index = blockID - prevCount;
    }

    /// <summary>
    /// 返回的circle和index均从1开始，第0圈为原点，返回的index为每圈的板块排列号
    /// </summary>
    public static Vector2_Int GetCoordinateOfBlockInCircle(int circle, int index)
    {
        int circleIndex = 0;

        // 从第0圈开始便利，算上板块原点
        int startIndex = circle - 1;

        int length = sIndexOp.Length;
        int opIndex = 0;
        int blockCount = 0;
        int x = circleIndex;
        int y = startIndex;

        // Steps index times along the ring, and each step that would leave the ring advances
        // opIndex instead of moving. Example: circle 2, index 4 moves to (1,1), (1,0) and (1,-1),
        // finds (1,-2) out of range, turns left and reaches (0,-1).
        while (blockCount < index && opIndex < length)
        {
            Vector2_Int p = sIndexOp[opIndex];

            int nx = x + p.x;
            int ny = y + p.y;

            // 在范围内
            if (nx > -circle && nx < circle && ny > -circle && ny < circle)
            {
                x = nx;
                y = ny;
                ++blockCount;
            }
            else
            {
                ++opIndex;
            }
        }

        Vector2_Int co = new Vector2_Int(x, y);

        return co;
    }

    public static int GetBlockStyle(int blockID)
    {
        int style = ServerBlock.GetBlockStyle(blockID);

        return style;
    }

    /// <summary>
    /// 计算1~rangeNum的像素对应的板块数量
    /// </summary>
    public static int GetBlockCountOfRange(int rangeNum)
    {
        if (rangeNum < 1)
            return 0;

        // The blocks in circles 1..rangeNum form a square of side 2 * rangeNum - 1, so the counts
        // are 1, 9 and 25 for rangeNum 1, 2 and 3.
        int count = (2 * rangeNum - 1) * (2 * rangeNum - 1);

        return count;
    }

    /// <summary>
    /// 计算当前圈数中的块数量
    /// </summary>
    public static int GetBlockCountInCircle(int circle)
    {
        if (circle < 1)
            return 0;

        if (circle == 1)
            return 1;

        int count = (circle - 1) << 3;

        return count;
    }

    public static int GetServerID(int blockID, int areaID)
    {
        // This is the inverse of GetBlockOfServer and GetBlockAreaOfServer only for areaID 1..7:
        // block 0 uses server IDs 1..7, and block 1 uses 8..14.
        int serverID = blockID * ServerCountPerBlock + areaID;

        return serverID;
    }

    public static int GetServerID(int blockID, int groupID, int areaID)
    {
        int nBlockID = GetNeighborBlockID(blockID, groupID);
        int serverID = GetServerID(nBlockID, areaID);

        return serverID;
    }

    public static int GetBlockOfServer(int serverID)
    {
        int blockID = (serverID - 1) / ServerCountPerBlock;

        return blockID;
    }

    public static int GetBlockAreaOfServer(int serverID)
    {
        int areaID = (serverID - 1) % ServerCountPerBlock + 1;

        return areaID;
    }

    public static bool IsBlockInMapScope(int blockID, int mapSize)
    {
        if (blockID < 0)
        {
            return false;
        }

        int scopeMax = GetBlockCountOfRange(mapSize);
        return blockID < scopeMax;
    }

    public static Vector4 CalculateCameraLimit(float mapSize, float borderWidth, float orthographicSize)
    {
        // Screen aspect ratio; multiplied by the orthographic size, it gives the camera's half
        // width in world units.
        float horzExtent = (float)Screen.width / (float)Screen.height;
        float vertExtent = orthographicSize;

        float cameraWidth = vertExtent * horzExtent;

        // Half extent of the map from the origin to the outer edge of its last ring, since the
        // outermost block centers lie mapSize - 1 blocks out.
        Vector2 mapScope = blockSize * (mapSize - 0.5f);

        // 超过border的区域，移动是anchor的停滞会造成穿帮，这时应该锁定相机
        float xDist = Mathf.Max(mapScope.x - cameraWidth + borderWidth, 0);
        // Example: mapSize 3, border 0 and orthographic size 1 on a 16:9 screen give mapScope
        // (1.41, 2.5), xDist max(1.41 - 1.78, 0) = 0 and yDist 1.5. The limit is then (0, 0, -1.5,
        // 1.5), read as min x, max x, min y, max y.
        float yDist = Mathf.Max(mapScope.y - vertExtent + borderWidth, 0);

        Vector4 limit = new Vector4(-xDist, xDist, -yDist, yDist);

        return limit;
    }

    public static Vector4 CalculateCameraLimit(Vector4 bound, float borderWidth, float orthographicSize)
    {
        float horzExtent = (float)Screen.width / (float)Screen.height;
        float vertExtent = orthographicSize;

        float cameraWidth = vertExtent * horzExtent;

        // bound is read as center x, center y, width and height; the limits are built around zero
        // and then shifted by the center.
        Vector2 halfBound = new Vector2(bound.z * 0.5f, bound.w * 0.5f);

        // 超过border的区域，移动是anchor的停滞会造成穿帮，这时应该锁定相机
        float xDist = Mathf.Max(halfBound.x - cameraWidth + borderWidth, 0);
        float yDist = Mathf.Max(halfBound.y - vertExtent + borderWidth, 0);

        Vector4 limit = new Vector4(-xDist + bound.x, xDist + bound.x, -yDist + bound.y, yDist + bound.y);

        return limit;
    }

    public static int[] GetNeighborsOfBlock(int blockID, int viewSize)
    {
        int arrayCount = GetBlockCountOfRange(viewSize);
        // Holds every block in the (2 * viewSize - 1) square except the center, for example 8 for
        // viewSize 2; viewSize must be at least 1, or the length goes negative.
        if (neighborsTmp == null || neighborsTmp.Length != arrayCount - 1)
        {
            neighborsTmp = new int[arrayCount - 1];
        }

        Vector2_Int centerCoordinate = GetCoordinateOfBlock(blockID);

        int count = 0;

        for (int x = -viewSize + 1; x < viewSize; ++x)
        {
            for (int y = -viewSize + 1; y < viewSize; ++y)
            {
                if (x == 0 && y == 0)
                    continue;

                int cx = centerCoordinate.x + x;
                int cy = centerCoordinate.y + y;

                // IDs are filled column by column from the lower left, x outer and y inner, and
                // they can lie outside the map scope.
                int nbID = GetBlockIDByCoordinate(cx, cy);
                neighborsTmp[count] = nbID;
                ++count;
            }
        }

        return neighborsTmp;
    }

    /// <summary>
    /// 输出指定大区边际的分区信息。<para />
    /// Vector2_Int.x为分区（包含area）的标号，Vector.y为大区块(blockArea)的标号
    /// </summary>
    public static IEnumerable<Vector2_Int> GetBlockAreaDebris(int blockID, int area)
    {
        int blockStyle = GetBlockStyle(blockID);
        Vector2_Int co = GetCoordinateOfBlock(blockID);

        // The method is lazily evaluated: nothing runs until the result is enumerated, and results
        // follow group_offset's enumeration order.
        var iter = group_offset.GetEnumerator();

        while (iter.MoveNext())
        {
            // For each direction the area is looked up under the opposite group, and a hit is
            // reported against the neighbor block lying in the original direction.
            int group = reverse_group[iter.Current.Key];
            Vector2_Int offset = iter.Current.Value;

            int id = SMArea.Combine(group, area);

            SMArea areaData = Singleton<ServerMapDataMgr>.Instance.GetAreaData(blockStyle, id);

            if (areaData != null)
            {
                int nID = GetBlockIDByCoordinate(co.x + offset.x, co.y + offset.y);

                yield return new Vector2_Int(nID, id);
            }
        }
    }
}
