/*
 * Rectangle in tile coordinates, and a block's list of tiles. GetEachTiles walks the inclusive
 * ranges x..x+w and y..y+h, keeps only cells where x+y is even, and shifts them by (tx, ty); x=0,
 * y=0, w=2, h=1 gives (0,0), (2,0) and (1,1).
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using MapEditor;

namespace MapEditor
{
    public class STileRect
    {
        public int x;
        public int y;
        public int w;
        public int h;

        public STileRect() { }

        public IEnumerable<STilePos> GetEachTiles(int tx, int ty)
        {
            MapUtils.Assert((x + y) % 2 == 0);
            for (int y0 = y; y0 <= y + h; ++y0)
            {
                for (int x0 = x; x0 <= x + w; ++x0)
                {
                    if ((x0 + y0) % 2 == 0)
                    {
                        yield return new STilePos(tx + x0, ty + y0);
                    }
                }
            }
        }
    }

    public class SBlockTile
    {
        public int id;
        public List<STilePos> tPoses;
    }
}
