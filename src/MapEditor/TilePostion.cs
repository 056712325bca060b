/*
 * Converts between tile coordinates and world coordinates for a map rotated 45 degrees. Tile (tx,
 * ty) maps to world x = ((W - tx) + (H - ty)) / 2 and y = ((W - tx) - (H - ty)) / 2, where W =
 * nRows / 2 and H = nCols / 2 of CMap, and WPostoTPos inverts this after rounding. The Off
 * variants use the origin instead of the map centre. The enumerators yield tiles or points lazily,
 * so their asserts run only when enumeration starts.
 */
using System.Collections.Generic;
using UnityEngine;
using MapEditor;

namespace MapEditor
{
    public class TilePostion
    {
        static int coordWidth
        {
            get
            {
                MapUtils.Assert(CMap.Instance.isInit || (CMap.Instance.nRows != 0));
                return CMap.Instance.nRows / 2;
            }
        }

        static int coordHeight
        {
            get
            {
                MapUtils.Assert(CMap.Instance.isInit || (CMap.Instance.nCols != 0));
                return CMap.Instance.nCols / 2;
            }
        }

        /// <summary>
        /// The key is decoded as STilePos does it, so 520050 is tile (52, 50).
        /// </summary>
        public static Vector2 TPostoWPos(int tPos)
        {
            // 源码：TILE_POS_TO_POS
            int x = tPos / 10000;       // 不可以使用（xx << 16) + yy 这种方式来获得坐标，具体参考STilePos源码
            int y = tPos % 10000;
            return TPostoWPos(new Vector2((float)x, (float)y));
        }

        // 根据模型中心点得到瓦块四个顶点
        public static Vector2[] GetRectPoints(STilePos tilePos)
        {
            // Corners are axis-aligned around the tile's world centre, in the order (-,-), (-,+),
            // (+,+), (+,-) of half the tile width and height.
            Vector2 wPos = TilePostion.TPostoWPos(tilePos.ToInt());
            Vector2[] v = new Vector2[4];
            v[0] = new Vector2(wPos.x - 0.5f * CMap.Instance.tileWidth, wPos.y - 0.5f * CMap.Instance.tileHeight);
            v[1] = new Vector2(wPos.x - 0.5f * CMap.Instance.tileWidth, wPos.y + 0.5f * CMap.Instance.tileHeight);
            v[2] = new Vector2(wPos.x + 0.5f * CMap.Instance.tileWidth, wPos.y + 0.5f * CMap.Instance.tileHeight);
            v[3] = new Vector2(wPos.x + 0.5f * CMap.Instance.tileWidth, wPos.y - 0.5f * CMap.Instance.tileHeight);

            return v;
        }

        public static Vector2 TPostoWPos(Vector2 wPos)
        {
            // With W = H = 50, tile (50, 50) maps to (0, 0) and tile (52, 50) maps to (-1, -1).
            float x = ((coordWidth - wPos.x) + (coordHeight - wPos.y)) / 2;
            float y = ((coordWidth - wPos.x) - (coordHeight - wPos.y)) / 2;
            return new Vector2(x, y);
        }

        public static Vector2 WPostoTPos(Vector2 tPos)
        {
            int w = coordWidth;
            int h = coordHeight;
            int firstTileX;
            int firstTileY;
            // Each world coordinate is rounded to the nearest integer, with halves going toward
            // zero: 1.5 gives 1, 1.6 gives 2 and -2.7 gives -3.
            if (Mathf.Abs(tPos.x) <= 0.5f)
            {
                firstTileX = 0;
            }
            else if (tPos.x > 0f)
            {
                firstTileX = Mathf.CeilToInt(tPos.x - 0.5f);
            }
            else
            {
                firstTileX = Mathf.FloorToInt(tPos.x + 0.5f);
            }
            if (Mathf.Abs(tPos.y) <= 0.5f)
            {
                firstTileY = 0;
            }
            else if (tPos.y > 0f)
            {
                firstTileY = Mathf.CeilToInt(tPos.y - 0.5f);
            }
            else
            {
                firstTileY = Mathf.FloorToInt(tPos.y + 0.5f);
            }
            // Inverse of TPostoWPos: tx = W - x - y and ty = H - x + y, so world (-1, -1) with W =
            // H = 50 gives tile (52, 50).
            w = w - firstTileX;
            h = h - firstTileX;
            w = w - firstTileY;
            h = h + firstTileY;
            return new Vector2((float)w, (float)h);
        }

        public static STilePos OffWPostoTPos(Vector2 wPos)
        {
            int w = 0;
            int h = 0;

            int firstTileX;
            int firstTileY;
            if (Mathf.Abs(wPos.x) <= 0.5f)
            {
                firstTileX = 0;
            }
            else if (wPos.x > 0f)
            {
                firstTileX = Mathf.CeilToInt(wPos.x - 0.5f);
            }
            else
            {
                firstTileX = Mathf.FloorToInt(wPos.x + 0.5f);
            }
            if (Mathf.Abs(wPos.y) <= 0.5f)
            {
                firstTileY = 0;
            }
            else if (wPos.y > 0f)
            {
                firstTileY = Mathf.CeilToInt(wPos.y - 0.5f);
            }
            else
            {
                firstTileY = Mathf.FloorToInt(wPos.y + 0.5f);
            }
            // Same as WPostoTPos with W = H = 0: world (1, 0) gives tile (-1, -1), which
            // OffTPostoWPos maps back to (1, 0).
            w = 0 - firstTileX;
            h = 0 - firstTileX;
            w = w - firstTileY;
            h = h + firstTileY;

            return new STilePos(w, h);
        }

        public static Vector2 OffTPostoWPos(Vector2 wPos)
        {
            float x = ((0 - wPos.x) + (0 - wPos.y)) / 2;
            float y = ((0 - wPos.x) - (0 - wPos.y)) / 2;
            return new Vector2(x, y);
        }

        /// <summary>
        /// Only the rounding step of WPostoTPos, so (1.5, -2.7) gives (1, -3).
        /// </summary>
        public static Vector2 CalcTileCenterPoint(float x, float y)
        {
            int firstTileX;
            int firstTileY;
            if (Mathf.Abs(x) <= 0.5f)
            {
                firstTileX = 0;
            }
            else if (x > 0f)
            {
                firstTileX = Mathf.CeilToInt(x - 0.5f);
            }
            else
            {
                firstTileX = Mathf.FloorToInt(x + 0.5f);
            }

            if (Mathf.Abs(y) <= 0.5f)
            {
                firstTileY = 0;
            }
            else if (y > 0f)
            {
                firstTileY = Mathf.CeilToInt(y - 0.5f);
            }
            else
            {
                firstTileY = Mathf.FloorToInt(y + 0.5f);
            }
            return new Vector2((float)firstTileX, (float)firstTileY);
        }

        /// <summary>
        /// Uses the half-open ranges tx..tx+nw-1 and ty..ty+nh-1. Only cells where x + y is even
        /// are tile centres; an odd negative sum gives -1 from %, so it is skipped as well.
        /// </summary>
        public static IEnumerable<Vector2> GetWorldPos(int tx, int ty, int nw, int nh)
        {
            MapUtils.Assert(CMap.Instance.isInit);
            MapUtils.Assert(CMap.Instance.nRows != 0);
            for (int y = ty; y < ty + nh; ++y)
            {
                for (int x = tx; x < tx + nw; ++x)
                {
                    if ((x + y) % 2 == 0)
                    {
                        yield return TPostoWPos(new Vector2(x, y));
                    }
                }
            }
        }

        /// <summary>
        /// Every integer point of the rectangle plus a one-unit margin; wx = 0.2 and ww = 1.5 give
        /// x from -1 to 3.
        /// </summary>
        public static IEnumerable<Vector2> GetWorldIntPos2(float wx, float wy, float ww, float wh)
        {
            int ix = Mathf.FloorToInt(wx);
            int iy = Mathf.FloorToInt(wy);
            int iw = Mathf.CeilToInt(ww);
            int ih = Mathf.CeilToInt(wh);
            for (int y = iy - 1; y <= iy + ih + 1; ++y)
            {
                for (int x = ix - 1; x <= ix + iw + 1; ++x)
                {
                    yield return new Vector2(x, y);
                }
            }
        }

        /// <summary>
        /// Same cells as GetWorldPos, returned as tiles and without the CMap asserts.
        /// </summary>
        public static IEnumerable<STilePos> GetTilePos(int tx, int ty, int nw, int nh)
        {
            for (int y = ty; y < ty + nh; ++y)
            {
                for (int x = tx; x < tx + nw; ++x)
                {
                    if ((x + y) % 2 == 0)
                    {
                        yield return new STilePos(x, y);
                    }
                }
            }
        }

        public static Vector2 RelativeTilePosToRelativeWorldPos45(int tx, int ty, float tw, float th)
        {
            MapUtils.Assert(tw == th);
            float x = 0f;
            float y = 0f;
            // (ty - tx) / 2 and (-tx - ty) / 2 are integer divisions truncated before scaling, and
            // x gets a fixed +1 offset: tx = 2, ty = 0, tw = 1 gives (0, -1).
            y = ((ty - tx) / 2) * tw;
            x = (-tx - ty) / 2 * tw + 1.0f;
            return new Vector2(x, y);
        }

        public static STilePos RelativeWorldPosToRelativeTilePos45(float x, float y, float tw, float th)
        {
            MapUtils.Assert(tw == th);
            // The casts truncate toward zero: x = -1, y = 1, tw = 1 gives tile (0, 2).
            int tx = (int)((-x - y) / tw);
            int ty = (int)((y - x) / tw);
            return new STilePos(tx, ty);
        }

        public static IEnumerable<STilePos> GetPolyTiles(Vector2[] points)
        {
            MapUtils.Assert(CMap.Instance.isInit);
            
            float minX = float.MaxValue;
            float maxX = float.MinValue;
            float minY = float.MaxValue;
            float maxY = float.MinValue;
            foreach (Vector2 v2 in points)
            {
                if (minX > v2.x)
                {
                    minX = v2.x;
                }
                if (maxX < v2.x)
                {
                    maxX = v2.x;
                }
                if (minY > v2.y)
                {
                    minY = v2.y;
                }
                if (maxY < v2.y)
                {
                    maxY = v2.y;
                }
            }
            // The box grows by one world unit on each side before sampling.
            minX--;
            maxX++;
            minY--;
            maxY++;

            // The widened box is sampled at tile width and height steps and each sample is
            // converted, so the same tile can be yielded more than once. An empty array yields
            // nothing, because the bounds never come into range.
            for (float x = minX; x <= maxX; x += CMap.Instance.tileWidth)
            {
                for (float y = minY; y <= maxY; y += CMap.Instance.tileHeight)
                {
                    Vector2 tpos = WPostoTPos(new Vector2(x, y));
                    yield return new STilePos(tpos);
                }
            }
        }

    }
}
