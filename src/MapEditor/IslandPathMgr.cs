/*
 * Works out and stores ship paths between the NPC ports of islands on the current map. On first
 * use of Instance it loads saved paths from a binary file beside the map and collects each
 * island's port from the map objects. It wipes the saved data if the saved island ids no longer
 * match the ports. RandomPairIslandPort groups nearby ports in twos or threes, CalAllPath asks the
 * NavMesh for a path between each pair in a group, and Save writes the paths and ids back.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections.Generic;
namespace MapEditor
{
    public class IslandPathMgr
    {
        #region 成员数据
        private static IslandPathMgr m_instance;

        /// <summary>
        /// One entry per port pair, keyed by IslandPortPath.pathKey; AddPath overwrites an entry
        /// with the same key.
        /// </summary>
        private Dictionary<long, IslandPortPath> islandPath;

        /// <summary>
        /// Port data per island prefab instance id, rebuilt from the map objects on every start.
        /// </summary>
        private Dictionary<int, IslandNPCPort> npcPort;

        /// <summary>
        /// Island ids that were current when ports were last paired; saved with the paths and
        /// compared with npcPort to spot new or changed islands. Key and value are both the id.
        /// </summary>
        private Dictionary<int, int> islandIDs;

        //用这个做辅助减少遍历的次数
        private Dictionary<int, Dictionary<long, long>> islandsPath;

        /// <summary>
        /// Group number to the island ids paired together; null until RandomPairIslandPort or
        /// CleanOldPath sets it, and not written by Save.
        /// </summary>
        private Dictionary<int, List<int>> pairIDIslands;

        /// <summary>
        /// Next group number; restarts at 1 whenever groups are rebuilt or cleared.
        /// </summary>
        private int nextPairID = 1;

        /// <summary>
        /// Allowed group sizes; each group draws one of them at random.
        /// </summary>
        private readonly int[] k_LineType = new int[]{2,3};
        #endregion
        /// <summary>
        /// 静态实例名, 用于别的类调用相关方法
        /// </summary>
        public static IslandPathMgr Instance
        {
			get
			{
                if (m_instance == null)
                {
                    m_instance = new IslandPathMgr();
                    m_instance.Init();
                }
                return m_instance;
			}
        }

        public Dictionary<long, IslandPortPath> islandBakePath
        {
            get { return islandPath; }
        }

        public Dictionary<int, IslandNPCPort> islandNpcPort
        {
            get { return npcPort; }
        }

        /// <summary>
        /// Requires an initialised map; a map named Sea, for example, uses SeaPath.bin under the
        /// map root folder.
        /// </summary>
        private string savingFilePath
        {
            get
            {
                MapUtils.Assert(CMap.Instance.isInit);
                string name = CMap.Instance.name;
                return MapUtils.pathJoin(CMap.mapFileRootPath, name + "Path.bin");
            }
        }

        /// <summary>
        /// Order matters: Load must fill islandIDs and LoadIslandPort must fill npcPort before
        /// CheckNeedNewPath compares them.
        /// </summary>
        private void Init()
        {
            Load();
            LoadIslandPort();
            CheckNeedNewPath();
        }

        //检查是否需要重新输出路径文件
        private void CheckNeedNewPath()
        {
            // Data counts as stale when no file was read (islandIDs null), when the counts differ,
            // or when a current port id is missing from the saved ids; saved {3, 7} against
            // current {3, 9} is stale. Stale data is wiped and saved empty, not rebuilt.
            var haveNewIsland = false;
            if (islandIDs == null)
            {
                haveNewIsland = true;
            }

            if (!haveNewIsland && npcPort.Count != islandIDs.Count)
            {
                haveNewIsland = true;
            }

            if (!haveNewIsland)
            {
                foreach (var r in npcPort)
                {
                    if (!islandIDs.ContainsKey(r.Key))
                    {
                        haveNewIsland = true;
                    }
                }
            }


            if (haveNewIsland)
            {
                MapUtils.LogInfo("You island path is too old. Please create new one.");
                CleanOldPath();
            }
        }

        /// <summary>
        /// Writes the empty state to disk at once, so the old file is replaced.
        /// </summary>
        private void CleanOldPath()
        {
            nextPairID = 1;
            islandPath = new Dictionary<long, IslandPortPath>();
            islandIDs = new Dictionary<int, int>();
            pairIDIslands = new Dictionary<int, List<int>>();
            islandsPath = new Dictionary<int, Dictionary<long, long>>();
            Save();
        }

        //下载岛的传输点
        private void LoadIslandPort()
        {
            // Only objects with template NewIsland that have mark info and an NPCPort slot produce
            // a port, and the first such slot is used. The port tile is the slot's tile offset
            // plus the island's tile. The port world position adds the slot offset to the island's
            // x and z, with y set to 0. A repeated prefab instance id throws from Add.
            MapUtils.Assert(CMap.Instance.isInit);
            npcPort = new Dictionary<int, IslandNPCPort>();
            SerializableDictionary<string, CGameObject> serializableDictionary = CMap.Instance.objects;
            foreach (var r in serializableDictionary)
            {
                if (r.Value.objTemplate != "NewIsland")
                {
                    continue;
                }
                Transform node = r.Value.gameObject.transform;
                Vector3 pos = node.gameObject.transform.position;
                // The Vector2 holds world x and z, which TilePostion converts to tile coordinates.
                Vector2 pos2 = new Vector2(pos.x, node.gameObject.transform.position.z);
                Vector2 ppos = TilePostion.WPostoTPos(pos2);
                STilePos tmpCor = new STilePos(ppos);
                CSerialize data = node.gameObject.GetComponent<TemplateObject>().info;
                SMarkObject markInfo = IslandMarkMgr.Instance.GetMarkInfoByObject(data);
                int prefabID = (int)data.GetResult("GetPrefabInsID");
                if (markInfo == null)
                {
                    continue;
                }

                IslandNPCPort port = new IslandNPCPort();
                // -1 marks that no NPC port slot was found, and the island is then skipped.
                port.iID = -1;
                foreach (var sp in markInfo.slotInfo)
                {
                    if (sp.type == IslandSlotType.NPCPort)
                    {
                        port.iID = prefabID;
                        port.islandTilePos = tmpCor;
                        port.portWorldPos = new Vector3(sp.vpos.x + pos2.x, 0, sp.vpos.z + pos2.y);
                        port.portTilePos = new STilePos(sp.pos) + tmpCor;
                        break;
                    }
                }

                if (port.iID == -1)
                {
                    continue;
                }
                npcPort.Add(port.iID, port);
            }
        }

        //将岛端口配对
        public void RandomPairIslandPort()
        {
            // Buckets ports by tile key, then repeatedly takes the first port of the first bucket
            // and adds its nearest remaining neighbours until the drawn group size is reached.
            // Taken ports leave their buckets, so the outer loop ends once every port is used.
            islandIDs = new Dictionary<int, int>();
            pairIDIslands = new Dictionary<int, List<int>>();
            nextPairID = 1;
            //dimID - ID
            Dictionary<int, Dictionary<int, IslandNPCPort>> dimPort = new Dictionary<int, Dictionary<int, IslandNPCPort>>();
            foreach (var r in npcPort)
            {
                int key = r.Value.tileKey;
                if (!dimPort.ContainsKey(key))
                {
                    dimPort[key] = new Dictionary<int, IslandNPCPort>();
                }
                
                dimPort[key].Add(r.Value.iID, r.Value);
                // Records every current port id, so CheckNeedNewPath treats this set as up to date
                // once it is saved.
                islandIDs.Add(r.Value.iID, r.Value.iID);
            }


            while (dimPort.Count > 0)
            {
                //临时用来存储最终配对岛的group
                List<IslandNPCPort> tmpPort = new List<IslandNPCPort>();
                //此次配对的相邻组
                int minDim = 0;
                IslandNPCPort firstPort = null;

                //随机配对岛的数量
                int lineTypeNumber = UnityEngine.Random.Range(0, k_LineType.Length);
                // A random index of 0 or 1 becomes a group size of 2 or 3.
                lineTypeNumber = k_LineType[lineTypeNumber];
                // Dictionary order decides which port leads; RemoveSortPort drops empty buckets,
                // so the first bucket always yields a port.
                foreach (KeyValuePair<int, Dictionary<int, IslandNPCPort>> r in dimPort)
                {
                    bool haveHead = false;
                    minDim = r.Key;
                    foreach (var innerP in r.Value)
                    {
                        firstPort = innerP.Value;
                        tmpPort.Add(firstPort);
                        haveHead = true;
                        break;
                    }
                    if (haveHead)
                    {
                        break;
                    }
                }
                // The head is removed before the search so that GetNearestPort cannot pick it
                // again.
                RemoveSortPort(dimPort, firstPort);

                int n = 1;
                while (n < lineTypeNumber)
                {
                    var p = GetNearestPort(dimPort, firstPort);
                    if (p != null)
                    {
                        RemoveSortPort(dimPort, p);
                        tmpPort.Add(p);
                        n++;
                    }
                    else
                    {
                        break;
                    }
                }

                // A group that cannot reach its size is dropped, and its ports, already removed,
                // stay unpaired; with size 3 and only one neighbour found, both ports are left
                // out.
                if (n == lineTypeNumber)
                {
                    List<int> newGroup = new List<int>();
                    foreach (var p in tmpPort)
                    { 
                        newGroup.Add(p.iID);
                    }
                    pairIDIslands.Add(nextPairID, newGroup);   
                    nextPairID++;
                }
                
            }
        }

        /// <summary>
        /// Orders the two ports by packed tile position, so a pair gets the same iID1 and iID2
        /// whichever way round it is passed, then stores the NavMesh corners from one port's world
        /// position to the other's.
        /// </summary>
        private IslandPortPath CalPath(IslandNPCPort src, IslandNPCPort des)
        {
            IslandPortPath path = new IslandPortPath();
            //小的放到前面
            if (src.portTilePos.ToInt() > des.portTilePos.ToInt())
            {
                IslandNPCPort tmp = src;
                src = des;
                des = tmp;
            }

            path.iID1 = src.iID;
            path.iID2 = des.iID;
            path.tPos1 = src.portTilePos;
            path.tPos2 = des.portTilePos;
            path.path = new List<Vector3>();
            var p = new NavMeshPath();
            NavMesh.CalculatePath(src.portWorldPos, des.portWorldPos, NavMesh.GetNavMeshLayerFromName("Everything"), p);

            foreach (var c in p.corners)
            {
                path.path.Add(c);
            }
            return path;
        }

        /// <summary>
        /// Replaces all stored paths and computes one per unordered pair inside each group: a group
        /// of 3 gives 3 paths, a group of 2 gives one. Groups are drawn first if none exist.
        /// </summary>
        public void CalAllPath()
        {
            islandPath = new Dictionary<long, IslandPortPath>();
            if (pairIDIslands == null)
            {
                RandomPairIslandPort();
            }
            foreach (var r in pairIDIslands)
            {
                for (int i = 0 ; i < r.Value.Count; i ++ )
                {
                    for (int j = i + 1; j < r.Value.Count; j++)
                    {
                        IslandNPCPort npc1 = npcPort[r.Value[i]];
                        IslandNPCPort npc2 = npcPort[r.Value[j]];
                        IslandPortPath newPath = CalPath(npc1, npc2);
                        AddPath(newPath);
                    }
                }
            }
        }

        /// <summary>
        /// Connects any two ports, even across groups; both ids must be in npcPort or the indexer
        /// throws. When there is no path table, the path is computed but not kept.
        /// </summary>
        public void TryConnectPath(int iID1, int iID2)
        {
            IslandNPCPort npc1 = npcPort[iID1];
            IslandNPCPort npc2 = npcPort[iID2];
            IslandPortPath newPath = CalPath(npc1, npc2);
            if (islandPath != null)
            {
                AddPath(newPath);
            }
        }

        /// <summary>
        /// Records the path under its key and under both island ids, so DelPathByIID can find it
        /// from either end; re-adding the same key replaces the path.
        /// </summary>
        private void AddPath(IslandPortPath portPath)
        {
            islandPath[portPath.pathKey] = portPath;
            if (islandsPath == null) islandsPath = new Dictionary<int, Dictionary<long, long>>();
            if (!islandsPath.ContainsKey(portPath.iID1))
            {
                islandsPath.Add(portPath.iID1, new Dictionary<long, long>());
            }
            islandsPath[portPath.iID1][portPath.pathKey] = portPath.pathKey;

            if (!islandsPath.ContainsKey(portPath.iID2))
            {
                islandsPath.Add(portPath.iID2, new Dictionary<long, long>());
            }
            islandsPath[portPath.iID2][portPath.pathKey] = portPath.pathKey;
        }

        /// <summary>
        /// Removes every path touching the island from the path table and clears that island's
        /// index; the other island's index keeps the key, and removing it later just returns false.
        /// </summary>
        public void DelPathByIID(int iID)
        {
            if (islandsPath.ContainsKey(iID))
            {
                foreach (var r in islandsPath[iID])
                {
                    islandPath.Remove(r.Key);
                }
                islandsPath[iID].Clear();
            }
        }


        /// <summary>
        /// Drops the port from its tile bucket, and drops the bucket once it is empty, which keeps
        /// every bucket in dimPort non-empty.
        /// </summary>
        private void RemoveSortPort(Dictionary<int, Dictionary<int, IslandNPCPort>> dimPort, IslandNPCPort p)
        {
            dimPort[p.tileKey].Remove(p.iID);
            if (dimPort[p.tileKey].Count == 0)
            {
                dimPort.Remove(p.tileKey);
            }
        }

        /// <summary>
        /// Returns the nearest port by world distance among those left in p's own tile key and the
        /// eight tiles around p's island tile. Ports further away are never considered, so null
        /// means none remain nearby.
        /// </summary>
        private IslandNPCPort GetNearestPort(Dictionary<int, Dictionary<int, IslandNPCPort>> dimPort, IslandNPCPort p)
        {
            IslandNPCPort result = null;
            float min = float.MaxValue;
            //自身格子里面找最近
           
            if(dimPort.ContainsKey(p.tileKey))
            {
                foreach (var r in dimPort[p.tileKey])
                {
                    float dis = Vector3.Distance(p.portWorldPos, r.Value.portWorldPos);
                    if (dis < min)
                    {
                        min = dis;
                        result = r.Value;
                    }
                }
            }
            
            //周边格子里面找最近
            List<STilePos> near8 = new List<STilePos>(p.islandTilePos.GetNear8Tiles());
            foreach (var r in near8)
            {
                int tKey = r.ToInt();
                if (dimPort.ContainsKey(tKey))
                {
                    foreach (var p2 in dimPort[tKey])
                    {
                        float dis = Vector3.Distance(p.portWorldPos, p2.Value.portWorldPos);
                        if (dis < min)
                        {
                            min = dis;
                            result = p2.Value;
                        }
                    }
                }
            }
            return result;
        }

        #region 存储与读写

        /// <summary>
        /// File layout: the path count; then for each path its key (long), two island ids, two
        /// packed tile positions, a point count and x, y, z floats; then nextPairID, an id count
        /// and id pairs. It must mirror Save exactly. With no file, islandIDs is left unchanged.
        /// </summary>
        public void Load()
        {
            islandPath = new Dictionary<long, IslandPortPath>();
            string savingPath = savingFilePath;
            if (File.Exists(savingPath))
            {
                FileStream file = new FileStream(savingPath, FileMode.Open);
                BinaryReader reader = new BinaryReader(file);
                int pSize = reader.ReadInt32();
                for (int i = 0; i < pSize; i++)
                {
                    long pathKey = reader.ReadInt64();
                    int i1 = reader.ReadInt32();
                    int i2 = reader.ReadInt32();
                    int t1 = reader.ReadInt32();
                    int t2 = reader.ReadInt32();

                    //read path
                    int pointySize = reader.ReadInt32();
                    List<Vector3> wPoints = new List<Vector3>();

                    for (int j = 0; j < pointySize; j++)
                    {
                        Vector3 p = Vector3.zero;
                        p.x = reader.ReadSingle();
                        p.y = reader.ReadSingle();
                        p.z = reader.ReadSingle();
                        wPoints.Add(p);	
                    }
                    IslandPortPath npcPath = new IslandPortPath();
                    npcPath.iID1 = i1;
                    npcPath.iID2 = i2;
                    npcPath.tPos1 = new STilePos(t1);
                    npcPath.tPos2 = new STilePos(t2);
                    npcPath.path = wPoints;
                    // The stored key is read only to keep the stream aligned; AddPath uses the
                    // path's own key and rebuilds the per-island index, which the file does not
                    // hold.
                    AddPath(npcPath);
                }


                nextPairID = reader.ReadInt32();
                pSize = reader.ReadInt32();
                islandIDs = new Dictionary<int, int>();
                for (int i = 0; i < pSize; i++)
                {
                    int i1 = reader.ReadInt32();
                    int i2 = reader.ReadInt32();
                    islandIDs.Add(i1, i2);
                }
                reader.Close();
            }
        }

        /// <summary>
        /// FileMode.Create overwrites any earlier file; fields are written in the order Load reads
        /// them, and islandIDs must be set because its count is written unconditionally.
        /// </summary>
        public void Save()
        {
            string savingPath = savingFilePath;
            FileStream file = new FileStream(savingPath, FileMode.Create);
            BinaryWriter writer = new BinaryWriter(file);
            writer.Write(islandPath.Count);
            foreach (var r in islandPath)
            {
                writer.Write(r.Key);
                writer.Write(r.Value.iID1);
                writer.Write(r.Value.iID2);
                writer.Write(r.Value.tPos1.ToInt());
                writer.Write(r.Value.tPos2.ToInt());
                //write path
                writer.Write(r.Value.path.Count);
                foreach (Vector3 cell in r.Value.path)
                {
                    writer.Write(cell.x);
                    writer.Write(cell.y);
                    writer.Write(cell.z);
                }
            }

            writer.Write(nextPairID);
            writer.Write(islandIDs.Count);
            foreach (var r in islandIDs)
            {
                writer.Write(r.Key);
                writer.Write(r.Value);
            }
            file.Close();
        }
        #endregion
    }
}
