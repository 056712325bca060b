/*
 * Per-type id generator and editor-wide settings: container names shared with ObjectManager, the
 * MapEditor folder under Application.dataPath, prefab group names and colours. NewUdid skips ids
 * registered with pushUdid.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

namespace MapEditor
{
    public class UdidManager
    {
        private static Dictionary<string, string> m_udids = new Dictionary<string, string>();
        private static Dictionary<string, int> m_typeID = new Dictionary<string, int>();
        private static Dictionary<string, Dictionary<string, string>> m_typeUdids = new Dictionary<string, Dictionary<string, string>>();
        private static int m_autoUdid = 0;
        /// <summary>
        /// A repeated udid (a map opened again in the same session) is kept once. The static table lives as long as the app domain.
        /// </summary>
        public static void pushUdid(string udid)
        {
            m_udids[udid] = udid;
        }

        /// <summary>
        /// The next free id of a type: "type_n", counting per type.
        /// </summary>
        public static string NewUdid(string type)
        {
            int n;
            // An unseen type starts at 0, since TryGetValue leaves n at its default, and the
            // counter then advances past pushed ids. With "tree_1" pushed, the first
            // NewUdid("tree") returns "tree_2" and stores 2.
            m_typeID.TryGetValue(type, out n);
            string udid;
            do
            {
                n++;
                udid = type + "_" + n;
            }
            while (m_udids.ContainsKey(udid));
            // The returned id is not added to m_udids, so new ids stay distinct only through the
            // stored counter.
            m_typeID[type] = n;
            return udid;
        }
    }

    public class MapGlobalConfig
    {
        public const float k_gateAreaLength = 5f;        // 方形建筑的门所占的长度
        public const float k_gatePosLength = 5f;        // 方形建筑的门拓扑到world示例层的长度：都是关卡坐标系

        public const int k_colTileGap = 3;           // 碰撞块离瓦块的偏移长度
        public const int k_colTileObjGap = 0;           // 碰撞块离瓦块的偏移长度

        #region old code

        public static bool k_assertIsland = true;

        public static SavingFormat k_saveFormat = SavingFormat.Bin;

        public static bool k_useCodeBuff = false;

        // config path

        public static string m_textFilePath = MapUtils.pathJoin(
                new string[] { "MapEditor", "EditorData", "text.xml" });

        #endregion

        /// <summary>
        /// ObjectManager finds or creates the container objects by these names.
        /// </summary>
        public static string m_containerReference = "ContainerReference";
        public static string m_containerExport = "ContainerExport";
        public static string m_containerUnExport = "ContainerUnExport";
        /// <summary>
        /// Computed once, when the class is first used.
        /// </summary>
        private static string m_mapEditorPath = MapUtils.pathJoin(
                        new string[] { Application.dataPath, "MapEditor" });
        public static string mapEditorPath 
        {
            get
            {
                return m_mapEditorPath;
            }
        }

        // template name
        public static string k_waypointPrefabName = "001"; //"启航点"
        public static string k_islandPrefabGroupName = "newisland";
        public static string k_tower3x3PrefabGroupName = "tower3x3";
        public static string k_tower4x4PrefabGroupName = "tower4x4";
        public static string k_towerCenterPrefabGroupName = "towercenter";
        public static string k_towerTPrefabGroupName = "TowerT";

        // physic color
        public static Color[] PhysicsColor = new Color[] {
            new Color(0f, 1f, 0f),
            new Color(0f, 0f, 1f),
            new Color(1f, 0f, 0f),
            new Color(0f, 1f, 1f),
            new Color(1f, 1f, 0f),
        };
    }
}
