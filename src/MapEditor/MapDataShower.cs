using System.Xml.Serialization;
using UnityEngine;
using MongoDB303;
namespace MapEditor
{
    /// <summary>
    /// Lazily created singleton. The IP must be set before FetchMapData, which opens a MongoDB
    /// connection to it.
    /// </summary>
    public class MapDataShower
    {
        private static MapDataShower m_intance;
        public static MapDataShower Instance
        {
            get 
            {
                if (m_intance == null)
                {
                    m_intance = new MapDataShower();
                }
                return m_intance;
            }
        }
        public enum EShowType
        {
            None,
            ResLevel,
            ResType,
            EnemyLevel,
        }
        public EShowType showType = EShowType.ResLevel;
        // The map server: a setting, this machine unless SetIP says otherwise.
        private string ip = "127.0.0.1";
        public void SetIP(string ip)
        {
            this.ip = ip;
        }

        private int mapID;
        public void SetMapID(int mapID)
        {
            this.mapID = mapID;
        }
        private int mapType;
        public void SetMapType(int mapType)
        {
            this.mapType = mapType;
        }

        private ServerMapData serverMapData;
        private MongoDBMap mongoDBMap;

        public void FetchMapData()
        {
            mongoDBMap = new MongoDBMap(ip);
            mongoDBMap.Connect();
        }
        private GameObject container;
        public void ShowInScene()
        {
        }
    }
}
