/*
 * Loads map placement data from a MongoDB server's HTTP interface and keeps it by map ID. Connect
 * first downloads the config collection, which ReadDataConfig turns into a table of monster levels
 * keyed "groupID_monsterID". It then downloads the map collection, which ReadDataMap parses into
 * ServerMapData objects. Each map's Read fills its resource, city and monster tile lists, and
 * monster tiles take their level from the config table, so the config must be read before the
 * maps.
 */
using System.Collections.Generic;

using LitJson;

namespace MongoDB303
{
	public class ResTile{
		public int resType;
		public int pos;
		public int level;

		public void Read(JsonData data){
			this.resType = (int)data["resType"];
			this.pos = (int)data["pos"];
			this.level = (int)data["level"];
		}

	}

	public class CityTile{
		public int pos;
		public int level;
		
		public void Read(JsonData data){
			this.pos = (int)data["pos"];
			this.level = (int)data["level"];
		}
	}

	public class MonsterTile{
		public int pos;
		public int level;
		public int mosterID;
		public int groupID;

		public void Read(JsonData data, Dictionary<string,int> monsterConfig){
			this.pos = (int)data["pos"];
			this.mosterID = (int)data["monsterID"];
			this.groupID = (int)data["groupID"];
			// The level comes from the config table, not the map document. For example, groupID 3
			// and monsterID 15 look up "3_15", and a pair missing from the table throws.
			this.level = monsterConfig[string.Empty + this.groupID + "_" + this.mosterID];
		}
	}

	public class ServerMapData
	{
		public int mapID;
		public int mapType;
		public string name;

		public List<ResTile> resTiles;
		public List<CityTile> cityTiles;
		public List<MonsterTile> monsterTiles;


		public void Read(JsonData data,Dictionary<string,int> monsterConfig){
			this.mapID = (int)data["mapID"];
			this.mapType = (int)data["mapType"];
			this.name = (string)data["name"];

			this.resTiles = new List<ResTile>();
			JsonData res = data["resTiles"];
			for(int i = 0; i < res.Count; i++){
				ResTile tile = new ResTile();
				tile.Read(res[i]);
				this.resTiles.Add(tile);
			}

			this.cityTiles = new List<CityTile>();
			JsonData city = data["cityTiles"];
			for(int i = 0; i < city.Count; i++){
				CityTile tile = new CityTile();
				tile.Read(city[i]);
				this.cityTiles.Add(tile);
			}

			this.monsterTiles = new List<MonsterTile>();
			JsonData monster = data["monsterTiles"];
			for(int i = 0; i < monster.Count; i++){
				MonsterTile tile = new MonsterTile();
				tile.Read(monster[i], monsterConfig);
				this.monsterTiles.Add(tile);
			}
		}

	}

	public class MongoDBMap
	{
		const bool k_bakeData = false;
		Dictionary<string,int> monsterLevel;
		
		string ip;


		JsonData jsonDataConfig;

		/*
		 * Key : mapID
		 * Value : server map data
		 * */
		Dictionary<int,ServerMapData> serverMapDatas = new Dictionary<int,ServerMapData>();
			
		public MongoDBMap(string ip){
			this.ip = ip;
		}

		/// <summary>
		/// Returns null for any ID that was not loaded, including before Connect runs or after a
		/// failed request.
		/// </summary>
		public ServerMapData GetMapData(int mapID){
			if(serverMapDatas.ContainsKey(mapID)){
				return serverMapDatas[mapID];
			}else {
				return null;
			}
		}

		/// <summary>
		/// Reads the monster config, then the maps, from the server's HTTP interface
		/// (port 28017, one collection per URL, documents under "rows").
		/// </summary>
		public void Connect(){
			string url = "http://" + ip + ":" + k_httpPort + "/" + k_dbName + "/";
			UnityEngine.WWW config = new UnityEngine.WWW(url + "config/");
			// Spins until isDone, so Connect returns only after the response has arrived and
			// blocks the calling thread while it waits.
			while(!config.isDone){}
			// If the config request fails, the maps are not requested and the earlier map data
			// stays as it was.
			if(config.error != null){
				UnityEngine.Debug.LogError("MongoDBMap: " + config.error);
				return;
			}
			ReadDataConfig(config.text);
			UnityEngine.WWW map = new UnityEngine.WWW(url + "map/");
			while(!map.isDone){}
			if(map.error != null){
				UnityEngine.Debug.LogError("MongoDBMap: " + map.error);
				return;
			}
			ReadDataMap(map.text);
		}

		const int k_httpPort = 28017;
		const string k_dbName = "map303";

		static JsonData Rows(JsonData data){
			// Accepts either the REST reply object, whose documents sit under "rows", or a bare
			// array, and returns the array in both cases.
			return data.IsObject && data.ContainsKey("rows") ? data["rows"] : data;
		}

		/// <summary>
		/// A list of map documents; needs the monster config read first for the levels.
		/// </summary>
		public void ReadDataMap(string rawContent){
			// Replaces the whole table, so maps missing from this reply disappear. A repeated
			// mapID keeps the last document.
			serverMapDatas = new Dictionary<int, ServerMapData>();
			JsonData rows = Rows(JsonMapper.ToObject(rawContent));
			for(int i = 0; i < rows.Count; i++){
				ServerMapData map = new ServerMapData();
				map.Read(rows[i], monsterLevel);
				serverMapDatas[map.mapID] = map;
			}
		}

		/// <summary>
		/// A list of {groupID, monsterID, level}: the level of each "groupID_monsterID".
		/// </summary>
		public void ReadDataConfig(string rawContent){
			jsonDataConfig = JsonMapper.ToObject(rawContent);
			monsterLevel = new Dictionary<string, int>();
			JsonData rows = Rows(jsonDataConfig);
			for(int i = 0; i < rows.Count; i++){
				JsonData row = rows[i];
				// Builds the key the same way MonsterTile.Read looks it up, so groupID 3 and
				// monsterID 15 give "3_15". A later row with the same pair overwrites the level.
				monsterLevel[string.Empty + (int)row["groupID"] + "_" + (int)row["monsterID"]] = (int)row["level"];
			}
		}

	}

}
