/*
 * Holds the data for an island port and for a path between two islands, each with a numeric key.
 */
namespace MapEditor
{
    using System.Collections.Generic;
    using UnityEngine;

    public class IslandNPCPort
    {
        public int iID;
        public STilePos islandTilePos;
        public STilePos portTilePos;
        public Vector3 portWorldPos;
        private const int k_range = 100;

        public int tileKey
        {
            get
            {
                return (this.islandTilePos / 100).ToInt();
            }
        }
    }

    public class IslandPortPath
    {
        public int iID1;
        public int iID2;
        public const int k_idOff = 0x186a0;
        public STilePos tPos1;
        public STilePos tPos2;
        public List<Vector3> path;

        public long pathKey
        {
            get
            {
                // 0x186a0 is 100000, so ids 3 and 7 give key 300007; the L suffix makes the
                // product a long.
                return ((this.iID1 * 0x186a0L) + this.iID2);
            }
        }
    }
}
