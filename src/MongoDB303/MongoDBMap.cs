using System.Collections.Generic;

using LitJson;

namespace MongoDB303
{
	public class ResTile{
		public int resType;
		public int pos;
		public int level;

		/// <summary>
		/// Each key must be present and hold an int, or the cast throws.
		/// </summary>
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
			// Level comes from the config keyed "groupID_monsterID", e.g. group 3 with monster 12
			// looks up "3_12"; a missing key throws KeyNotFoundException.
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
		Dictionary<int,ServerMapData> serverMapDatas;
			
		public MongoDBMap(string ip){
			this.ip = ip;
		}

		/// <summary>
		/// Returns null when the map ID has not been loaded.
		/// </summary>
		public ServerMapData GetMapData(int mapID){
			if(serverMapDatas.ContainsKey(mapID)){
				return serverMapDatas[mapID];
			}else {
				return null;
			}
		}

		public void Connect(){
		}

		public void ReadDataMap(string rawContent){

		}

		public void ReadDataConfig(string rawContent){
		}

	}

}
