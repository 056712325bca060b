/*
 * Holds the logged-in player's role data in the shared CurrentRole instance. UpdateRoleInfo fills
 * every field from a string array in fixed order. When the map type changes, it flags
 * BundleConfigManager. Outside the offline tutorial, it realigns the fake headquarters and city
 * building positions with the new data.
 */
using UnityEngine;

public class RoleMgr
{
	public static RoleMgr CurrentRole = new RoleMgr();

	//PlayerData
	public long playerID; //玩家ID
	public string name = string.Empty; //玩家名
	public int pos = 2560512; //玩家坐标
	//WorldLogonAck
	public int mapID;//mapId  用于区分玩家注册在哪个地图服上  单机类型为0
	public int mapType = -1; // 地图类型 0 单机 ；1 联服；-1未初始化
	public long unionID; //行会ID
	public int mapIslandID; //联服地图ID(服务器ID)
	public int islandType; //联服类型  0单机；1联服
	public int slotId;  // 第一个艘船标志为 1最后一艘为0 中途的为2    1 - ltoken.getSlotId()  反过来是 目前的最后1个为1

	public int serverID { get { return mapID; } }

	/// <summary>
	/// The last four decimal digits of mapIslandID. For example, 1230045 gives 45.
	/// </summary>
	public int islandID
	{
		get
		{
			return mapIslandID % 10000;
		}
        
	}

	/// <summary>
	/// args needs at least nine entries in the order below. A missing entry or a failed Parse
	/// throws partway through, leaving the fields before it already overwritten.
	/// </summary>
	public void UpdateRoleInfo(string[] args)
	{
		playerID = long.Parse(args[0]);
		name = args[1];
		pos = int.Parse(args[2]);
		mapID = int.Parse(args[3]);
		int newMapType = int.Parse(args[4]);
		unionID = long.Parse(args[5]);
		mapIslandID = int.Parse(args[6]);
		islandType = int.Parse(args[7]);
		slotId = int.Parse(args[8]);

		// mapType starts at -1, so the first update with a real type always sets isRoleDone.
		if (mapType != newMapType)
		{
			mapType = newMapType;
			BundleConfigManager.Instance.isRoleDone = true;
		}

        // In the offline tutorial, the headquarters and building positions are left untouched.
        if (TutorialMgr.getInstance().IsTutorialOffLine())
        {
            return;
        }

        if (WorldMapMgr.getInstance().utilsMyCity != null)
        {
            ForDemoFakeHeadQuaters fakeData = WorldMapMgr.getInstance().utilsMyCity.headQuater;
            if (fakeData != null)
            {
                fakeData.FixDataByCurRoleInfo();
                CityBuildingMgr.getInstance().FixCityBuildingsPos(fakeData);
            }
        }
	}
}
