/*
 * Builds and maintains pooled territory outlines on the world map, plus alliance turret tiles, the
 * repair titan beside the player's city, relic base elements and a few Lua-backed map queries.
 * Territory refreshes go through ShowMapServerTerritory or ShowMapTerritory. Each converts packed
 * point coordinates to local vectors, creates or reuses one object per territory key, and records
 * which union/key pairs it saw. For the alliance show type, anything in m_mapTerritoryInfo not
 * seen in that refresh is then despawned. Turret helpers scan the shared m_allTurret list, and the
 * repair titan helpers all locate their objects through utilsMyCity.myCity.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using UnityEngine;
using XLuaStruct;

public partial class WorldMapMgr
{
    /// <summary>
    /// Parses a single way point from text or builds it from values.
    /// </summary>
    public class WayPointInfo
    {
        public int iType = 0;
        public int slotID = -1;
        public bool isBack = false;

        /// <summary>
        /// Expects at least three comma-separated integers "type,slot,back". For example "3,5,1"
        /// gives iType 3, slotID 5 and isBack true, and any back value other than 1 gives false.
        /// Fewer fields throw IndexOutOfRangeException, and non-numeric fields throw
        /// FormatException.
        /// </summary>
        public WayPointInfo(string wpInfo)
        {
            string[] arrayInfo = wpInfo.Split(',');
            iType = int.Parse(arrayInfo[0]);
            slotID = int.Parse(arrayInfo[1]);
            isBack = int.Parse(arrayInfo[2]) == 1 ? true : false;
        }

        public WayPointInfo(int iType, int slotID, bool isBack)
        {
            this.iType = iType;
            this.slotID = slotID;
            this.isBack = isBack;
        }
    }

    /// <summary>
    /// Pairs two point lists; the constructor stores the given list references as they are.
    /// </summary>
    public class WayPointAddition
    {
        public List<Vector3> start;
        public List<Vector3> end;

        public WayPointAddition(List<Vector3> start, List<Vector3> end)
        {
            this.start = start;
            this.end = end;
        }
    }

    /// <summary>
    /// Finds the union's key map in m_mapTerritoryInfo[territorySType], adding an empty one if
    /// absent, then reuses the territory stored under terrKey or spawns a new one from the pool.
    /// The prefab depends on the show type: the alliance type always uses one prefab, and other
    /// types pick by info.isBuildDone. A fresh object is reset, parented under the matching
    /// territory container and registered under terrKey before any data is applied. An existing
    /// entry keeps whichever prefab it was spawned with.
    /// </summary>
    public void CreateSingleMapServerTerritoryObject(int territorySType, MapTerritoryData info, int[] pointIndex, int[] pointIndex_noAccess, List<Vector3> pointList, List<Vector3> pointList_noAccess, int terrKey, int centerPos)
    {
        long unionID = info.unionID;
        Dictionary<int, MapAllianceTerritory> mapTerritoryAlliance;
      	m_mapTerritoryInfo[territorySType].TryGetValue(unionID, out mapTerritoryAlliance);
        GameObject alliance;
        if (mapTerritoryAlliance == null)
        {
        	mapTerritoryAlliance = new Dictionary<int, MapAllianceTerritory>();
          	m_mapTerritoryInfo[territorySType].Add(unionID, mapTerritoryAlliance);
        }
        MapAllianceTerritory territoryScript;
        mapTerritoryAlliance.TryGetValue(terrKey, out territoryScript);
        if (territoryScript == null)
        {
        	if (territorySType == (int)TerritoryShowType.MapAllianceTerritory)
        	{
          		alliance = PoolManager.Spawn("MapAllianceTerritory", false);
        	}
        	else
        	{
	          alliance = PoolManager.Spawn(((info.isBuildDone == true) ? "MiniMapAllianceTerritory" : "MiniMapAllianceTerritoryNoBuildDone"), false);
        	}
          territoryScript = alliance.GetComponent<MapAllianceTerritory>();
          territoryScript.ResetData();
          alliance.transform.parent = ContainerMgr.Instance.Territory[territorySType];
          mapTerritoryAlliance.Add(terrKey, territoryScript);
        }
        else
        {
          alliance = territoryScript.transform.gameObject;
        }
        // Positions the object at the world position of centerPos; point lists are expected
        // relative to that same center, as IntToVector3List produces. SetMesh receives the access
        // and no-access geometry together.
        if (alliance != null && territoryScript != null)
        {
          Vector2 centerPoint = WorldMapConfig.CoordinateToPos(centerPos);
          alliance.transform.position = new Vector3(centerPoint.x, 0, centerPoint.y);
          territoryScript.SetTerritoryData(info);
          territoryScript.SetMesh(territorySType, pointList, pointIndex, pointList_noAccess, pointIndex_noAccess, true);
          territoryScript.SetOriginColorAndHi(GameUtils.HexToColor(info.color, 1f), 1);
          territoryScript.SetPlayAnim(info.isSelect);
          territoryScript.SetMaterial();
          alliance.SetActive(true);
        }
        else
        {
          Debug.LogError("MapAllianceTerritory is null territorySType = " + territorySType + " ID = " + terrKey);
        }
    }

    // 由于建筑建造完成前会被覆盖，因此特殊处理
    public int GetTerritoryKeyByInfo(MapTerritoryData info)
    {
      // Built territories share two fixed keys, 0 when active and 1 when inactive, so a union has
      // at most one of each per show type. Unbuilt ones are keyed by their centerPos, so each
      // keeps a separate entry.
      int terrKey;
      if (info.isBuildDone == true) 
      {
      	terrKey = (info.isActive == true) ? 0 : 1;
      }
      else 
      {
        terrKey = info.centerPos;
      }
      return terrKey;
    }
    /// <summary>
    /// Returns centerPos when terrKey is 4 and terrKey unchanged otherwise.
    /// </summary>
    public int GetTerritoryKeyByInfo(int terrKey, int centerPos)
    {
      return (terrKey == 4) ? centerPos : terrKey;
    }
    /// <summary>
    /// Only containers 1 and 2 are toggled, and the one matching territorySType stays visible. Any
    /// other value hides both.
    /// </summary>
    public void ShowMapTerritoryRoot(int territorySType)
    {
      ContainerMgr.Instance.Territory[1].gameObject.SetActive(territorySType == 1);
      ContainerMgr.Instance.Territory[2].gameObject.SetActive(territorySType == 2);
    }
    /// <summary>
    /// Keys are copied into lists first because entries are removed while looping. Every territory
    /// object of every union is returned to the pool, then the union entry is dropped, leaving this
    /// show type's map empty of non-null entries.
    /// </summary>
    public void ClearMapTerritory(int territorySType)
    {
      List<long> allianceKey = m_mapTerritoryInfo[territorySType].Keys.ToList();
      for (int i = 0; i < allianceKey.Count; i++)
      {
        Dictionary<int, MapAllianceTerritory> mapTerritoryAlliance = m_mapTerritoryInfo[territorySType][allianceKey[i]];
        if (mapTerritoryAlliance != null)
        {
          List<int> territoryKeys = mapTerritoryAlliance.Keys.ToList();
          for (int j = 0; j < territoryKeys.Count; j++)
          {
            PoolManager.Despawn(mapTerritoryAlliance[territoryKeys[j]].gameObject);
          }
          m_mapTerritoryInfo[territorySType].Remove(allianceKey[i]);
        }
      }
    }
    /// <summary>
    /// Each packed value is split by integer division and remainder by 10000 into map coordinates,
    /// then converted to a world position relative to the center. For example 1234567 becomes
    /// coordinate (123, 4567). Output is on the XZ plane with y fixed at 0, in the same order as
    /// the input list.
    /// </summary>
    public List<Vector3> IntToVector3List(int centerPos, List<int> array)
    {
      Vector2 centerPoint = WorldMapConfig.CoordinateToPos(centerPos);
      List<Vector3> localPoints = new List<Vector3>();
      int count = array.Count;
      for (int i = 0; i < count; i++)
      {
        Vector2 point = WorldMapConfig.CoordinateToPos(new Vector2(Mathf.Floor((float)(array[i] / 10000)), Mathf.Floor((float)(array[i] % 10000))));
        Vector2 localPoint = point - centerPoint;
        localPoints.Add(new Vector3(localPoint.x, 0, localPoint.y));
      }
      return localPoints;
    }


    /// <summary>
    /// Only the two active territory types keep the alliance colour; every other key is drawn white
    /// ("FFFFFF"). The Lua constants are fetched on each call.
    /// </summary>
    public string GetTerritoryColor(int terrKey, string color)
    {
      return (terrKey == InvokeLua.Instance.GetLuaConst("SA_TerritoryType.BUILD_DONE_ACTIVE") || 
          terrKey == InvokeLua.Instance.GetLuaConst("SA_TerritoryType.BUILD_NOT_DONE_ACTIVE")) ? color : "FFFFFF";
    }


    /// <summary>
    /// True for either built type, active or inactive; any other key counts as not built.
    /// </summary>
    public bool CheckIsBuildDone(int terrKey)
    {
      return (terrKey == InvokeLua.Instance.GetLuaConst("SA_TerritoryType.BUILD_DONE_UNACTIVE") || 
          terrKey == InvokeLua.Instance.GetLuaConst("SA_TerritoryType.BUILD_DONE_ACTIVE"));
    }
    // 世界地图的SA
    public void ShowMapServerTerritory(int territorySType, MapTerritoryData sendInfo, MapTerritoryPointData[] pointData, int[] terrKeyDatas)
    {
		// Records the union IDs and territory keys created in this call, and is used afterwards to
		// find stale objects.
		Dictionary<long, Dictionary<int, int>> checkAlliance = new Dictionary<long, Dictionary<int, int>>();
    	if (pointData.Length > 0)
    	{
        	for (int i = 0; i < pointData.Length; i++)
        	{
	          MapTerritoryPointData onePointInfo = pointData[i];
	          MapTerritoryData info = sendInfo;
	          // terrKeyDatas is read in step with pointData, so it must have at least as many
	          // entries.
	          int terrKey = terrKeyDatas[i];
	          bool isBuildDone = CheckIsBuildDone(terrKey);
	          info.isBuildDone = isBuildDone;
	          info.isSelect = false;
	          info.color = GetTerritoryColor(terrKey, sendInfo.color);

	          // Built territories are stored under the server key and unbuilt ones under their own
	          // centerPos. This is the same split as GetTerritoryKeyByInfo but with
	          // server-supplied keys for the built case.
	          terrKey = (isBuildDone == false) ? onePointInfo.centerPos : terrKey;
	          
	          List<Vector3> pointList = IntToVector3List(onePointInfo.centerPos, onePointInfo.pointList);
	          List<Vector3> pointList_noAccess = IntToVector3List(onePointInfo.centerPos, onePointInfo.pointList_noAccess);
	          CreateSingleMapServerTerritoryObject(territorySType, info, onePointInfo.pointIndex, onePointInfo.pointIndex_noAccess, pointList, pointList_noAccess, terrKey, onePointInfo.centerPos);

	          Dictionary<int, int> territoryKeyList;
	          if (!checkAlliance.TryGetValue(info.unionID, out territoryKeyList))
	          {
	            territoryKeyList = new Dictionary<int, int>();
	            checkAlliance.Add(info.unionID, territoryKeyList);
	          }
	          if (territoryKeyList.ContainsKey(terrKey) == false)
	          {
	            territoryKeyList.Add(terrKey, 1);
	          }
	        }
    	}

        // Stale cleanup runs only for the alliance show type. Other types only add or update, and
        // ClearMapTerritory handles their removal.
        if (territorySType != (int)TerritoryShowType.MapAllianceTerritory)
        {
        	return;
        }

        // 检查地图上不存在的数据并负责删除
        List<long> allianceKey = m_mapTerritoryInfo[territorySType].Keys.ToList();
        for (int i = 0; i < allianceKey.Count; i++)
        {
          if (!checkAlliance.ContainsKey(allianceKey[i]))
          {
            Dictionary<int, MapAllianceTerritory> mapTerritoryAlliance = m_mapTerritoryInfo[territorySType][allianceKey[i]];
            if (mapTerritoryAlliance != null)
            {
              List<int> territoryKeys = mapTerritoryAlliance.Keys.ToList();
              for (int j = 0; j < territoryKeys.Count; j++)
              {
                PoolManager.Despawn(mapTerritoryAlliance[territoryKeys[j]].gameObject);
              }
              m_mapTerritoryInfo[territorySType].Remove(allianceKey[i]);
            }
          }
          else
          {
            Dictionary<int, MapAllianceTerritory> mapTerritoryAlliance = m_mapTerritoryInfo[territorySType][allianceKey[i]];
            if (mapTerritoryAlliance != null)
            {
              List<int> territoryKeys = mapTerritoryAlliance.Keys.ToList();
              for (int j = 0; j < territoryKeys.Count; j++)
              {
                if (!checkAlliance[allianceKey[i]].ContainsKey(territoryKeys[j]))
                {
                  PoolManager.Despawn(mapTerritoryAlliance[territoryKeys[j]].gameObject);
                  mapTerritoryAlliance.Remove(territoryKeys[j]);
                }
              }
            }
          }
        }
    }


    // 世界地图的宁静矩阵/联盟战争区域
    public void ShowMapTerritory(int territorySType, MapTerritoryData[] sendInfo, MapTerritoryPointData[] pointData = null)
    {
		// Collects every union and key handled in this call so the cleanup below can tell which
		// stored objects were not refreshed.
		Dictionary<long, Dictionary<int, int>> checkAlliance = new Dictionary<long, Dictionary<int, int>>();

    	if (sendInfo.Length > 0)
    	{
        	for (int i = 0; i < sendInfo.Length; i++)
        	{
          		MapTerritoryData info = sendInfo[i];
          		// Without point data a different creation path is used per entry. With point data,
          		// pointData[i] must line up with sendInfo[i] and is converted relative to
          		// info.centerPos.
          		if (pointData == null)
          		{
            		CreateSingleMapTerritory(territorySType, info);
          		}
          		else
          		{
	            	List<Vector3> pointList = IntToVector3List(info.centerPos, pointData[i].pointList);
	            	List<Vector3> pointList_noAccess = IntToVector3List(info.centerPos, pointData[i].pointList_noAccess);
	            	CreateSingleMapTerritoryObject(territorySType, info, pointData[i].pointIndex, pointData[i].pointIndex_noAccess, pointList, pointList_noAccess);
          		}
          		// The key recorded for cleanup comes from GetTerritoryKeyByInfo, so stored entries
          		// survive only if they sit under that same key.
          		int terrKey = GetTerritoryKeyByInfo(info);

	          	Dictionary<int, int> territoryKeyList;
	          	if (!checkAlliance.TryGetValue(info.unionID, out territoryKeyList))
	          	{
	              	territoryKeyList = new Dictionary<int, int>();
	              	checkAlliance.Add(info.unionID, territoryKeyList);
	          	}
	          	if (territoryKeyList.ContainsKey(terrKey) == false)
	          	{
	            	territoryKeyList.Add(terrKey, 1);
	          	}
        	}
    	}

        // As in ShowMapServerTerritory, removal of stale territories applies only to the alliance
        // show type.
        if (territorySType != (int)TerritoryShowType.MapAllianceTerritory)
        {
        	return;
        }
        // 检查地图上不存在的数据并负责删除
        List<long> allianceKey = m_mapTerritoryInfo[territorySType].Keys.ToList();
        for (int i = 0; i < allianceKey.Count; i++)
        {
          if (!checkAlliance.ContainsKey(allianceKey[i]))
          {
            Dictionary<int, MapAllianceTerritory> mapTerritoryAlliance = m_mapTerritoryInfo[territorySType][allianceKey[i]];
            if (mapTerritoryAlliance != null)
            {
              List<int> territoryKeys = mapTerritoryAlliance.Keys.ToList();
              for (int j = 0; j < territoryKeys.Count; j++)
              {
                PoolManager.Despawn(mapTerritoryAlliance[territoryKeys[j]].gameObject);
              }
              m_mapTerritoryInfo[territorySType].Remove(allianceKey[i]);
            }
          }
          else
          {
            Dictionary<int, MapAllianceTerritory> mapTerritoryAlliance = m_mapTerritoryInfo[territorySType][allianceKey[i]];
            if (mapTerritoryAlliance != null)
            {
              List<int> territoryKeys = mapTerritoryAlliance.Keys.ToList();
              for (int j = 0; j < territoryKeys.Count; j++)
              {
                if (!checkAlliance[allianceKey[i]].ContainsKey(territoryKeys[j]))
                {
                  PoolManager.Despawn(mapTerritoryAlliance[territoryKeys[j]].gameObject);
                  mapTerritoryAlliance.Remove(territoryKeys[j]);
                }
              }
            }
          }
        }
    }



    public partial struct VectorSet
    {
        /// <summary>
        /// Holds up to two points with a direction code each; Count says how many of a/b are
        /// filled.
        /// </summary>
        public Vector3 a;
        public int a_type;
        public Vector3 b;
        public int b_type;
        public int Count;

        /// <summary>
        /// Maps direction strings to codes: "x+" is 0, "y+" is 1, "x-" is 2 and "y-" is 3. Anything
        /// else yields -1.
        /// </summary>
        public int GetType(string curType)
        {
            int type = -1;
            if (curType.Equals("x+"))
                type = 0;
            else if (curType.Equals("x-"))
                type = 2;
            else if (curType.Equals("y+"))
                type = 1;
            else if (curType.Equals("y-"))
                type = 3;

            return type;
        }

        /// <summary>
        /// The first call fills a, the second fills b, and any later call returns false without
        /// changing anything.
        /// </summary>
        public bool Add(Vector3 p, string curType)
        {
            if (Count >= 2)
            {
                return false;
            }

            if (Count == 0)
            {
                a_type = GetType(curType);
                a = p;
            }
            else if (Count == 1)
            {
                b_type = GetType(curType);
                b = p;
            }

            Count++;
            return true;
        }
    }

    /// <summary>
    /// Removes the given turret from m_allTurret, which every turret query below scans.
    /// </summary>
    public void RemoveFromAllianceTurret(AllianceTurretPoint bocM)
    {
        m_allTurret.Remove(bocM);
    }

    /// <summary>
    /// Shows tiles only for turrets whose owner equals the Lua Friendly constant.
    /// </summary>
    public void ShowMyAllianceTurretTiles()
    {
        for (int i = 0; i < m_allTurret.Count; ++i)
        {
            if (m_allTurret[i].owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly"))
            {
                m_allTurret[i].SetTileShow();
            }
        }
    }

    /// <summary>
    /// Hides tiles only for Friendly-owned turrets, leaving the camera's turret-tile flag
    /// untouched.
    /// </summary>
    public void CloseMyAllianceTurretTiles()
    {
        for (int i = 0; i < m_allTurret.Count; ++i)
        {
            if (m_allTurret[i].owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly"))
            {
                m_allTurret[i].CloseTileShow();
            }
        }
    }

    /// <summary>
    /// Hides tiles on every turret regardless of owner and also turns off the camera's turret tile
    /// display.
    /// </summary>
    public void CloseAllTurretTiles()
    {
        for (int i = 0; i < m_allTurret.Count; ++i)
        {
            m_allTurret[i].CloseTileShow();
        }
        CameraUtils.Instance.SetShowTurretTile(false);
    }

    /// <summary>
    /// Only turrets owned by the Mine constant are checked. A turret counts as near when the
    /// Manhattan distance |dx| + |dy| is below 24 in map coordinates. For example, a turret at
    /// (100,100) and a query at (110,105) give 10 + 5 = 15, which is near. The loop stops at the
    /// first match.
    /// </summary>
    public bool IsNearOtherTurret(int x, int y)
    {
        bool isNear = false;
        for (int i = 0; i < m_allTurret.Count; ++i)
        {
            if (m_allTurret[i].owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
            {
                GameObject tileOb = m_allTurret[i].gameObject;
                Vector2 tilePos = WorldMapConfig.PosToCoordinate(tileOb.transform.position.x, tileOb.transform.position.z);

                int absx = Mathf.Abs((int)tilePos.x - x);
                int absy = Mathf.Abs((int)tilePos.y - y);

                if (absy < 24 - absx)
                {
                    isNear = true;
                    break;
                }
            }
        }

        return isNear;
    }
    //向联盟炮塔列表中添加进攻队列
    public void AddTurretAtkInfo(int utPos, long marchID, double atkTime, double endTime)
    {
        // Positions with no turret are ignored silently.
        AllianceTurretPoint unPoint = GetTurretByPos(utPos);
        if (unPoint != null)
        {
            unPoint.AddTurretAtkInfo(marchID, atkTime, endTime);
        }
    }
    //获取指定位置联盟炮塔
    public AllianceTurretPoint GetTurretByPos(int pos)
    {
        // Linear scan that returns the first turret whose tilePos matches, or null.
        for (int i = 0; i < m_allTurret.Count; ++i)
        {
            if (m_allTurret[i].tilePos == pos)
            {
                return m_allTurret[i];
            }
        }
        return null;
    }
    //更改炮塔拥有者
    public void UpadateAllianceTurretOwner(int pos, int onwer)
    {
        // After setting the owner, the tile is marked valid only when the new owner is Mine or
        // Friendly; an unknown position does nothing.
        AllianceTurretPoint unPoint = GetTurretByPos(pos);
        if (unPoint != null)
        {
            unPoint.owner = onwer;
            unPoint.SetTileValid(unPoint.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine") || unPoint.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Friendly"));
        }
    }

    //是否有都城的母舰停靠在都城上
    public bool IsMyStayShipOK()
    {
        // Returns the HQ base's stayShip flag as is.
        ForDemoFakeHeadQuaters forDemoFakeHQ = GetMyHQBase();

        if (forDemoFakeHQ.stayShip)
        {
            return true;
        }
        return false;
    }

    public void StartFTEPatrolMove(int mainShipID)
    {
        // The stay ship is set before the patrol animation is shown on the fake base.
        FTESetStayShip(mainShipID);
        ForDemoFakeHeadQuaters fake = GetFakeBase();
        if (fake != null)
        {
            fake.ShowSetPatrolAni();
        }
    }

    public static void GetLineEndPosByPointType(ref Vector2 srcPos, ref Vector2 dstPos, bool srcPosNeed, bool desPosNeed, int srcPosType, int dstPosType)
    {
        // Both offsets are computed from the original srcPos and dstPos, and results are written
        // back only at the end. The source offset therefore uses the unshifted destination, not
        // the shifted one. Each end is shifted only when its flag is set.
        Vector2 tempStartPos = srcPos;
        Vector2 tempEndPos = dstPos;
        if (desPosNeed)
            tempEndPos += TerrainManager.getInstance().GetLineEndOffPosByPointType(dstPos, srcPos, dstPosType);
        if(srcPosNeed)
            tempStartPos += TerrainManager.getInstance().GetLineEndOffPosByPointType(srcPos, dstPos, srcPosType);
        srcPos = tempStartPos;
        dstPos = tempEndPos;
    }

    public static void GetMarchStopPosByPointType(ref Vector2 srcPos, ref Vector2 dstPos, bool srcPosNeed, bool desPosNeed, int srcPosType, int dstPosType)
    {
        // Same pattern as GetLineEndPosByPointType but using march stop offsets; neither position
        // is updated until both offsets are computed.
        Vector2 tempStartPos = srcPos;
        Vector2 tempEndPos = dstPos;
        if (desPosNeed)
            tempEndPos += TerrainManager.getInstance().GetMarchStopOffPosByPointType(dstPos, srcPos, dstPosType);
        if(srcPosNeed)
            tempStartPos += TerrainManager.getInstance().GetMarchStopOffPosByPointType(srcPos, dstPos, srcPosType);
        srcPos = tempStartPos;
        dstPos = tempEndPos;
    }

    /// <summary>
    /// Reuses any existing "RepairTitan" child of the city, spawning and naming one only when
    /// absent; fake.repairTitanObj is set only on that spawn. On every call the titan is placed at
    /// the city position offset by (1.16, 0, 0.81).
    /// </summary>
    public static void CreateRepairTitanNearHarbor(int mainShipID)
    {
        if (WorldMapMgr.getInstance().utilsMyCity != null)
        {
            GameObject myCity = WorldMapMgr.getInstance().utilsMyCity.myCity;
            if (myCity == null)
                return;

            ForDemoFakeHeadQuaters fake = myCity.GetComponent<ForDemoFakeHeadQuaters>();
            Transform cityTrans = myCity.transform;
            Transform titanTrans = cityTrans.FindChild("RepairTitan");
            if (titanTrans == null)
            {
                titanTrans = PoolManager.Spawn("RepairTitan").transform;
                titanTrans.parent = cityTrans;
                titanTrans.name = "RepairTitan";
                fake.repairTitanObj = titanTrans.gameObject;
            }

            RepairTitan titan = titanTrans.GetComponent<RepairTitan>();
            float offX = 1.16f;
            float offZ = 0.81f;

            titanTrans.position = new Vector3(fake.cityPos.x + offX, 0, fake.cityPos.z + offZ);
            // The titan model and ornament are each created only if no child of that name exists
            // under Base/Mesh, so repeated calls add nothing twice.
            Transform child = titanTrans.FindChild("Base").FindChild("Mesh");

            if (child.FindChild("Titan") == null)
            {
                GameObject go = FVBattleConfig.getMarchMainShip(mainShipID, false, false, false, true);
                go.transform.forward = Vector3.forward;

                go.name = "Titan";
                // LOD updating and the ship shadow are turned off for this display copy.
                LodMotherShip lodms = go.GetComponent<LodMotherShip>();
                if (lodms != null)
                {
                    lodms.isUpdate = false;
                }
                FVMotherShipHandle fVHMS = go.GetComponent<FVMotherShipHandle>();
                if (fVHMS != null && fVHMS.m_shadowPos != null)
                {
                    fVHMS.m_isPassiveUpdate = true;
                    fVHMS.m_shadowPos.SetShadowVisible(false);
                }

                go.SetActive(true);
                go.transform.parent = child;
                go.transform.localScale = new Vector3(1, 1, 1);
                offX = 0;
                offZ = 0;
                go.transform.localPosition = new Vector3(offX, -0.15f, offZ);
                titan.titanTrans = go.transform;
            }

            if (child.FindChild("Ornament") == null)
            {
                // The ornament's uniform scale is taken from WorldMapMgr.mapPopMenuShowMinTime.
                // Its repair animation starts stopped, and child animation positions are set after
                // it is attached.
                GameObject ornament = GameObject.Instantiate(BundleManager.Instance.GetObject("WorldMapRes", "repair_alliance_building_01")) as GameObject;
                Transform ornamentTrans = ornament.transform;
                ornamentTrans.parent = child;
                ornamentTrans.name = "Ornament";
                offX = 0;
                offZ = 0;
                ornamentTrans.localPosition = new Vector3(offX, 0, offZ);
                float scale = WorldMapMgr.mapPopMenuShowMinTime;
                ornamentTrans.localScale = new Vector3(scale, scale, scale);

                titan.ornamentTrans = ornamentTrans;

                titan.SetRepairAnimPlay(false);
                titan.SetRepairChildAnimPos();
            }
        }
    }

    /// <summary>
    /// Despawns the city's "RepairTitan" child when present; nothing happens if the city or child
    /// is missing.
    /// </summary>
    public static void RemoveRepairTitanNearHarbor()
    {
        if (WorldMapMgr.getInstance().utilsMyCity != null)
        {
            GameObject myCity = WorldMapMgr.getInstance().utilsMyCity.myCity;
            if (myCity == null)
                return;

            Transform cityTrans = myCity.transform;
            Transform titanTrans = cityTrans.FindChild("RepairTitan");
            if (titanTrans != null)
            {
                PoolManager.Despawn(titanTrans.gameObject);
            }
        }
    }

    /// <summary>
    /// Acts only when fake.repairTitanObj is set, which happens when CreateRepairTitanNearHarbor
    /// spawns the titan.
    /// </summary>
    public static void SetTitanRepairAnimPlay(bool play)
    {
        if (WorldMapMgr.getInstance().utilsMyCity != null)
        {
            GameObject myCity = WorldMapMgr.getInstance().utilsMyCity.myCity;
            if (myCity == null)
                return;

            ForDemoFakeHeadQuaters fake = myCity.GetComponent<ForDemoFakeHeadQuaters>();
            if (fake.repairTitanObj != null)
            {
                RepairTitan titan = fake.repairTitanObj.GetComponent<RepairTitan>();
                titan.SetRepairAnimPlay(play);
            }
        }
    }

    /// <summary>
    /// Forwards a click to the titan as if it were tapped; it does nothing when no titan object is
    /// recorded.
    /// </summary>
    public static void OpenRepairTitanUI()
    {
        if (WorldMapMgr.getInstance().utilsMyCity != null)
        {
            GameObject myCity = WorldMapMgr.getInstance().utilsMyCity.myCity;
            if (myCity == null)
                return;

            ForDemoFakeHeadQuaters fake = myCity.GetComponent<ForDemoFakeHeadQuaters>();
            if (fake.repairTitanObj != null)
            {
                RepairTitan titan = fake.repairTitanObj.GetComponent<RepairTitan>();
                titan.HandleClickTitan();
            }
        }
    }

    /// <summary>
    /// arg holds six fields separated by the \x0001 character: an int type, a visibility flag where
    /// only 1 means visible, description, star, reward name and a double begin time. Missing fields
    /// throw IndexOutOfRangeException, and unparsable numbers throw FormatException. The extra
    /// parameter is passed as null.
    /// </summary>
    public static void SetShowRepairTitanMissionTip(string arg)
    {
        if (WorldMapMgr.getInstance().utilsMyCity != null)
        {
            GameObject myCity = WorldMapMgr.getInstance().utilsMyCity.myCity;
            if (myCity == null)
                return;

            ForDemoFakeHeadQuaters fake = myCity.GetComponent<ForDemoFakeHeadQuaters>();
            if (fake.repairTitanObj != null)
            {
                RepairTitan titan = fake.repairTitanObj.GetComponent<RepairTitan>();
                string[] info = arg.Split('\x0001');
                int type = int.Parse(info[0]);
                bool visible = int.Parse(info[1]) == 1;
                string desc = info[2];
                string star = info[3];
                string abRewardName = info[4];
                double beginTime = double.Parse(info[5]);
                titan.SetShowMissionTip(type, visible, desc, star, abRewardName, beginTime, null);
            }
        }
    }

    /// <summary>
    /// Same layout as SetShowRepairTitanMissionTip plus a seventh string field passed as the extra
    /// parameter, so at least seven fields are required.
    /// </summary>
    public static void SetShowRepairTitanProgress(string arg)
    {
        if (WorldMapMgr.getInstance().utilsMyCity != null)
        {
            GameObject myCity = WorldMapMgr.getInstance().utilsMyCity.myCity;
            if (myCity == null)
                return;

            ForDemoFakeHeadQuaters fake = myCity.GetComponent<ForDemoFakeHeadQuaters>();
            if (fake.repairTitanObj != null)
            {
                RepairTitan titan = fake.repairTitanObj.GetComponent<RepairTitan>();
                string[] info = arg.Split('\x0001');
                int type = int.Parse(info[0]);
                bool visible = int.Parse(info[1]) == 1;
                string desc = info[2];
                string star = info[3];
                string abRewardName = info[4];
                double beginTime = double.Parse(info[5]);
                string extraParam = info[6];
                titan.SetShowMissionTip(type, visible, desc, star, abRewardName, beginTime, extraParam);
            }
        }
    }

    // 设置母舰停靠
    public void FTESetStayShip(int mainShipID)
    {
        // Uses all -1 equipment values, the current role's player ID and the HQ's world X/Z as the
        // stay position.
        ForDemoFakeHeadQuaters fake = GetFakeBase();
        if (fake != null)
        {
            GameObject hqGO = fake.gameObject;
            MainShipEquData eqdata = new MainShipEquData(-1, -1, -1, -1, -1, -1);
            SetStayShip(hqGO, fake, new Vector2(hqGO.transform.position.x, hqGO.transform.position.z), mainShipID, eqdata, RoleMgr.CurrentRole.playerID, false);
        }
    }

    /// <summary>
    /// Keeps one element per centerPos. The first request spawns it, decodes centerPos into map
    /// x/y, places it under resourcePointRoot, resets it and caches it. Every call then records a
    /// position on it, where curPos 0 means the center itself.
    /// </summary>
    public RelicBaseElement GetRelicBaseElement(int centerPos, int curPos = 0)
    {
        RelicBaseElement ret = null;
        if (m_relicBaseElement.ContainsKey(centerPos) == false)
        {
            GameObject pElement = PoolManager.Spawn("RelicBaseElement");
            int x = 0;
            int y = 0;
            WorldMapConfig.DecMapKey(centerPos, out x, out y);
            Vector2 Pos = WorldMapConfig.CoordinateToPos(x, y);
            pElement.transform.parent = resourcePointRoot.transform;
            pElement.transform.localPosition = new Vector3(Pos.x, 0, Pos.y);
            ret  = pElement.GetComponent<RelicBaseElement>();
            ret.Reset();
            m_relicBaseElement.Add(centerPos, ret);
        }
        else
        {
            ret = m_relicBaseElement[centerPos];
        }

        ret.SetExistPos((curPos == 0) ? centerPos : curPos);

        return ret;
    }

    /// <summary>
    /// Registers curPos on the element for centerPos (creating it if needed) and sets the state of
    /// one slot.
    /// </summary>
    public void UpdateRelicBaseElement(int curPos, int centerPos, int curPosIndex, int relicState)
    {
        RelicBaseElement ret = GetRelicBaseElement(centerPos, curPos);
        if (ret != null)
        {
            ret.SetBState(curPosIndex, relicState);
        }
    }

    /// <summary>
    /// Registers the center position and applies the whole state array at once.
    /// </summary>
    public void UpdateRelicBaseElement(int centerPos, int[] relicBStates)
    {
        RelicBaseElement ret = GetRelicBaseElement(centerPos);
        if (ret != null)
        {
            ret.SetBStates(relicBStates);
        }
    }

    /// <summary>
    /// Calls SetExistPos with true for curPos. The element is despawned and dropped from the cache
    /// only when CheckExistPos then returns false. Unknown centers are ignored.
    /// </summary>
    public void DeleteRelicBaseElementPos(int centerPos, int curPos)
    {
        if (m_relicBaseElement.ContainsKey(centerPos) == true)
        {
            RelicBaseElement ret = m_relicBaseElement[centerPos];
            ret.SetExistPos(curPos, true);
            if (ret.CheckExistPos() == false)
            {
                PoolManager.Despawn(ret.gameObject);
                m_relicBaseElement.Remove(centerPos);
            }
        }
    }

    /// <summary>
    /// True for either the protect or the lock relic state.
    /// </summary>
    public static bool CheckIsLock(int relicState)
    {
        return (relicState == InvokeLua.Instance.GetLuaConst("SA_RelicMPosState.RELIC_MPOS_PROTECT") 
                || relicState == InvokeLua.Instance.GetLuaConst("SA_RelicMPosState.RELIC_MPOS_LOCK"));
    }

    /// <summary>
    /// Returns false when the Lua function is not registered.
    /// </summary>
    public bool CheckIsAllianceCSWarMap()
    {
        bool ret = false;
        LuaCheckIsAllianceCSWarMap act = LuaMessageWrapper.Instance.GetLuaFunction<LuaCheckIsAllianceCSWarMap>(LuaMessageID.CheckIsAllianceCSWarMap);
        if (act != null)
        {
            ret = act();
        }
        return ret;
    }

    /// <summary>
    /// Returns false when the Lua function is not registered.
    /// </summary>
    public bool IsAllianceCSWarMap(int mapID)
    {
        bool ret = false;
        LuaIsAllianceCSWarMap act = LuaMessageWrapper.Instance.GetLuaFunction<LuaIsAllianceCSWarMap>(LuaMessageID.IsAllianceCSWarMap);
        if (act != null)
        {
            ret = act(mapID);
        }
        return ret;
    }

    /// <summary>
    /// Returns 0 when the Lua function is not registered.
    /// </summary>
    public int GetAllianceCSWarMapID()
    {
        int ret = 0;
        LuaGetAllianceCSWarMapID act = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetAllianceCSWarMapID>(LuaMessageID.GetAllianceCSWarMapID);
        if (act != null)
        {
            ret = act();
        }
        return ret;
    }

    /// <summary>
    /// Returns 0 when the Lua function is not registered.
    /// </summary>
    public int GetTerrainID(int mapID)
    {
        int ret = 0;
        LuaGetTerrainID act = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetTerrainID>(LuaMessageID.GetTerrainID);
        if (act != null)
        {
            ret = act(mapID);
        }
        return ret;
    }

    /// <summary>
    /// Owners at or past the colour array's length are logged and get the first colour.
    /// </summary>
    public static Color GetAllianceCSWarPointColor(int owner)
    {
      if (owner < MiniMapMgr.Instance.allianceCSWarColor.Length)
            return MiniMapMgr.Instance.allianceCSWarColor[owner];
      else
      {
            Debug.LogError("owner out of range allianceCSWarColor " + owner);
            return MiniMapMgr.Instance.allianceCSWarColor[0];
      }
    }

	/// <summary>
	/// The buff prefab is instantiated once and its component cached in m_MapFVBattleBuffs. Later
	/// calls return the buff at buffID, or null when the index is too large or that slot is empty.
	/// </summary>
	public GameObject GetMapFVBattleBuffs(int buffID)
	{
		if(m_MapFVBattleBuffs == null)
		{
            GameObject go = GameObject.Instantiate(BundleManager.Instance.GetObject("FVMapBattleBuffs")) as GameObject;
            m_MapFVBattleBuffs = go.GetComponent<FVMapBattleBuffs>();
		}
		
		if(m_MapFVBattleBuffs != null && buffID < m_MapFVBattleBuffs.buffs.Length && m_MapFVBattleBuffs.buffs[buffID] != null)
            return m_MapFVBattleBuffs.buffs[buffID];
		
		return null;
	}

    /// <summary>
    /// Runs once, guarded by m_worldBossStage. It creates the stage at (2500, 0, 0) with a stage
    /// point child at local (1.3, 0, -1.3), hides the control's parent and caches the control.
    /// </summary>
    public void InitWorldBossStage()
    {
        if (m_worldBossStage == null)
        {
            GameObject go = GameObject.Instantiate(BundleManager.Instance.GetObject("WorldMapRes", "WorldBossShowStage")) as GameObject;
            go.name = "WorldBossShowStage";
            go.transform.position = new Vector3(2500, 0, 0);

            GameObject StagePoint = GameObject.Instantiate(TerrainManager.getInstance().GetMapBattlePrefabByName("WorldBossStagePoint")) as GameObject;
            StagePoint.name = "WorldBossStagePoint";
            StagePoint.transform.parent = go.transform;
            StagePoint.transform.localPosition = new Vector3(1.3f, 0, -1.3f);

            WorldBossShowStage wbss = go.GetComponent<WorldBossShowStage>();
            wbss.control = StagePoint.GetComponent<WorldBossStageControl>();
            wbss.control.SetParentActive(false);
            m_worldBossStage = wbss.control;
        }
    }

    /// <summary>
    /// Does nothing for a null target or a non-positive icon value. The logo key is decoded in two
    /// steps, and the by-ref locals start at 1 before being passed to the decoders. The first step
    /// yields index, icon and background keys, which the second expands into icon index and colour
    /// keys.
    /// </summary>
    public static void SetUnionIcon(UnionIcon uib, int unionIcon)
    {
        if (uib != null && unionIcon > 0)
        {
            int keyIndex = 1;
            int iconKey = 1;
            int bgKey = 1;
            GlobalSetting.DecLogoKey(unionIcon, ref keyIndex, ref iconKey, ref bgKey);
            int iconIndex = 1;
            int bigKey = 1;
            int smltKey = 1;
            int theKey = 1;
            GlobalSetting.DecLogoKeyEX(keyIndex, iconKey, ref iconIndex, ref bigKey, ref smltKey, ref theKey);
            uib.SetIcon(iconIndex, bigKey);
            uib.SetColor(GetUnionLogoColor(smltKey), GetUnionLogoBGColor(theKey));
        }
    }
}
