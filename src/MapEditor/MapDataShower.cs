using System.Xml.Serialization;
using UnityEngine;
using MongoDB303;
namespace MapEditor
{
    /// <summary>
    /// Lazily created singleton. FetchMapData reads the map of mapID from the map server at the IP;
    /// ShowInScene places it in the open map.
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

        private MongoDB303.ServerMapData serverMapData;
        private MongoDBMap mongoDBMap;

        public void FetchMapData()
        {
            mongoDBMap = new MongoDBMap(ip);
            mongoDBMap.Connect();
            serverMapData = mongoDBMap.GetMapData(mapID);
        }
        private GameObject container;
        /// <summary>
        /// Rebuilds the container: an object at each res, city and monster tile, its text what
        /// showType names (empty where the tile has no such value). None, or no map, shows nothing.
        /// </summary>
        public void ShowInScene()
        {
            if (container != null)
            {
                Object.DestroyImmediate(container);
            }
            container = new GameObject("MapDataShower");
            if (serverMapData == null || showType == EShowType.None)
            {
                return;
            }
            foreach (ResTile tile in serverMapData.resTiles)
            {
                AddTile("ResTile", tile.pos, showType == EShowType.ResLevel ? tile.level.ToString() : showType == EShowType.ResType ? tile.resType.ToString() : "");
            }
            foreach (CityTile tile in serverMapData.cityTiles)
            {
                AddTile("CityTile", tile.pos, "");
            }
            foreach (MonsterTile tile in serverMapData.monsterTiles)
            {
                AddTile("MonsterTile", tile.pos, showType == EShowType.EnemyLevel ? tile.level.ToString() : "");
            }
        }

        private void AddTile(string name, int pos, string text)
        {
            GameObject obj = new GameObject(name);
            obj.transform.parent = container.transform;
            Vector2 w = TilePostion.TPostoWPos(pos);
            obj.transform.position = new Vector3(w.x, 0f, w.y);
            obj.AddComponent<TextMesh>().text = text;
        }
    }
}
