/*
 * Tracks moving world-map NPC objects by path ID and NPC ID, along with one shared route per path
 * and a cache of loaded prefabs. AddNPC reuses or creates the object through WorldMapMgr, builds
 * the path's route from the navmesh once, and starts the object's NPCMoving component. OnAddNPCEnd
 * then clears every path that no AddNPC call named since the previous round. NPCMoving calls
 * Remove when its object is destroyed or despawned, and ResetMovingNPC and UpdateMovingNPC re-time
 * movers already registered. Other members send tile routes and clicks to Lua, place tip icons and
 * the map UI, load prefabs, and drive one tutorial point.
 */
using UnityEngine;
using System.Collections.Generic;

public class NPCMgr
{
	/// <summary>
	/// Height passed to CameraUtils to get the map UI scale in OnWorldAttachNPCChanged.
	/// </summary>
	private const float k_CityBuildingOneHeight = 24f;

	/// <summary>
	/// One route per path ID, built by the first AddNPC call for that path and reused for every
	/// later NPC on it.
	/// </summary>
	private Dictionary<int, NPCMovePath> m_allMovePath;
    // 为了保证同一个path上，相同的NPCID，保证唯一。
	private Dictionary<int, Dictionary<int, GameObject>> m_allMoveNPC;
    /// <summary>
    /// Path IDs named by AddNPC since the last OnAddNPCEnd; the same ID is added once per NPC, so
    /// it can appear more than once.
    /// </summary>
    private List<int> m_tmpAddNPC;
	/// <summary>
	/// Prefabs found under Resources, keyed by name; only GetObject adds entries.
	/// </summary>
	private Dictionary<string, GameObject> m_allNPCPrefabs;
    // FTE引导
    private GameObject m_ftePoint = null;

	/// <summary>
	/// Created by the first OnWorldAttachNPCChanged call, then rescaled and moved by later calls.
	/// </summary>
	private Transform ui_MapUI;

	private static NPCMgr m_instance;

	private bool m_needShowMovingNPC = true;

	private NPCMgr() 
	{
		m_allMovePath = new Dictionary<int, NPCMovePath>();
		m_allMoveNPC = new Dictionary<int, Dictionary<int, GameObject>>();
        m_tmpAddNPC = new List<int>();
		m_allNPCPrefabs = new Dictionary<string, GameObject>();
	}

    //单例函数
    public static NPCMgr getInstance()
	{
        // The single instance is created on the first call.
        if (m_instance == null)
		{
            m_instance = new NPCMgr();
		}
        return m_instance;
	}

    public bool NeedShowMovingNPC()
    {
        return this.m_needShowMovingNPC;
    }

	public void SetMovingNPCState(bool isActive)
	{
        this.m_needShowMovingNPC = isActive;
	}

	/// <summary>
	/// NPC自己移除掉，pathID的NPC 1、销毁了  2、超出缓存视野范围了
	/// </summary>
	/// <param name="pathID">Path ID.</param>
	/// <param name="npcID">Npc I.</param>
	public void Remove(int pathID, int npcID, GameObject obj)
	{
		// The entry is removed only while it still holds this exact object, so a call that carries
		// a different object for the same IDs leaves the current entry in place.
		if (m_allMoveNPC.ContainsKey(pathID))
		{
			if (m_allMoveNPC[pathID].ContainsKey(npcID))
			{
				if (m_allMoveNPC[pathID][npcID] == obj)
				{
					m_allMoveNPC[pathID].Remove(npcID);
				}
			}
		}
	}

    /// <summary>
    /// 清理全部
    /// </summary>
    public void ClearAll()
    {
        foreach (int pathID in m_allMoveNPC.Keys)
        {
            ClearPath(pathID);
        }
    }

    /// <summary>
	/// 清理pathID的全部NPC
	/// </summary>
	/// <param name="pathID">Path ID.</param>
	public void ClearPath(int pathID)
	{
        // pathID must already be registered, or the indexer throws. The objects are copied out
        // first so the dictionary is not being enumerated while they are destroyed, because
        // NPCMoving's OnDestroy and OnDespawn call Remove on this dictionary.
        List<GameObject> tmpRemoveNPC = new List<GameObject>();
        foreach (KeyValuePair<int, GameObject> kvp in m_allMoveNPC[pathID])
        {
            tmpRemoveNPC.Add(kvp.Value);
        }

        foreach (GameObject obj in tmpRemoveNPC)
		{
            WorldMapMgr.getInstance().DestroyPoint(obj);
		}
	}

    private NPCMovePath CalcPath(int pathID, int srcPos, int destPos)
	{
		// distance starts at zero here; each NPCMoving calls CalcDistance on its own copy of the
		// route.
		NPCMovePath ret = new NPCMovePath();
		ret.pathID = pathID;
		ret.path = new List<NPCMovePort>();
		ret.distance = 0f;

        // 是从 srcPos -> destPos, srcPos要始终比destPos小
		if (srcPos > destPos)
		{
			// Example: srcPos 500 and destPos 200 are swapped, so the route runs from 200 to 500
			// for either direction. NPCMoving reverses it when destPos is smaller.
			int tmp = srcPos;
			srcPos = destPos;
			destPos = tmp;
		}

		NavMeshPath navMeshPath = new NavMeshPath();

		// Map coordinates become world X/Z positions at height 0 for the navmesh query.
		Vector2 srcTile = WorldMapConfig.CoordinateToPos(srcPos);
		Vector2 destTile = WorldMapConfig.CoordinateToPos(destPos);
		NavMesh.CalculatePath(new Vector3(srcTile.x, 0, srcTile.y), new Vector3(destTile.x, 0, destTile.y), NavMesh.GetNavMeshLayerFromName ("Everything"), navMeshPath);
        // Each navmesh corner becomes a port; when the query gives no corners, the route falls
        // back to a straight two-port line between the tiles.
        if (navMeshPath.corners.Length > 0)
		{
            foreach (Vector3 pos in navMeshPath.corners)
			{
				NPCMovePort onePort = new NPCMovePort ();
				onePort.pos = pos;
				ret.path.Add(onePort);
			}
		}
		else
		{
			NPCMovePort port1 = new NPCMovePort ();
			NPCMovePort port2 = new NPCMovePort ();

			port1.pos = new Vector3(srcTile.x, 0, srcTile.y);
			port2.pos = new Vector3(destTile.x, 0, destTile.y);

			ret.path.Add(port1);
			ret.path.Add(port2);
		}

		return ret;
	}

	public void AddNPC(int pathID, int npcID, int srcPos, int destPos, double startTime, string prefabName, double travelTime)
	{
        // Marks this path as present in the current round, which OnAddNPCEnd checks.
        m_tmpAddNPC.Add(pathID);
		if (!m_allMoveNPC.ContainsKey(pathID))
		{
			m_allMoveNPC.Add(pathID, new Dictionary<int, GameObject>());
		}

		Dictionary<int, GameObject> allNPCObj = m_allMoveNPC[pathID];
		GameObject outObj;
		// An object already held for this path and NPC ID is reused and set up again; a new one is
		// named after both IDs.
		if (!allNPCObj.ContainsKey(npcID))
		{
            outObj = WorldMapMgr.getInstance().GetNewNPCObject(prefabName, "NPC_M_" + pathID + "_" + npcID, "NPCMovingPoint");
			allNPCObj.Add(npcID, outObj);
		}
		else
		{
			outObj = allNPCObj[npcID];
		}

        // 如果同一个pathID之前已经存在了，可以直接使用(或是UI Pannel消失了后)
        NPCMovePath path;
        // Only the first NPC of a path sets its route. Later srcPos and destPos values do not
        // change the stored route, though they still choose the direction in NPCMoving.Init.
        if(!m_allMovePath.ContainsKey(pathID))
        {
            path = CalcPath(pathID, srcPos, destPos);
            m_allMovePath.Add(pathID, path);
        }

		NPCMoving NPCMove = outObj.GetComponent<NPCMoving>();
		// The mover component is added on demand to objects that lack it.
		if (MiscUtils.IsNullComponent(NPCMove))
		{
			NPCMove = outObj.AddComponent<NPCMoving>();
		}

		NPCMove.Init(MoveMode.Travel, npcID, srcPos, destPos, startTime, m_allMovePath[pathID], travelTime);

        // This turns off the mesh's BoxCollider while the NPC moves.
        NPCMove.OnMovingNPCSpawn();
	}



	/// <summary>
	/// 清理跟Server不一致的NPC
	/// </summary>
	public void OnAddNPCEnd()
	{
        // Any path that holds objects but was not named in this round is cleared; the list is then
        // emptied for the next round.
        foreach (int pathID in m_allMoveNPC.Keys)
		{
            if (!m_tmpAddNPC.Contains(pathID))
			{
				ClearPath(pathID);
			}
		}

        m_tmpAddNPC.Clear();
	}
    
   
    /// <summary>
    /// 重置Path
    /// </summary>
    /// <param name="pathID"></param>
    /// <param name="npcID"></param>
    /// <param name="startTime"></param>
    public void ResetMovingNPC(int pathID, int npcID, double startTime)
    {
        // Both IDs must be registered, or the indexers throw. Only the start time changes; the
        // mode and the route stay as they were.
        GameObject obj = m_allMoveNPC[pathID][npcID];
        NPCMoving NPCMove = obj.GetComponent<NPCMoving>();
        NPCMove.Init(startTime);
    }


	/// <summary>
	/// 更新Straight特殊状态下的NPC
	/// </summary>
	/// <param name="pathID"></param>
	/// <param name="npcID"></param>
	/// <param name="startTime"></param>
	/// <param name="endTime"></param>
	/// <param name="destPos"></param>
	public int UpdateMovingNPC(int pathID, int npcID, double startTime, double endTime, int destPos)
	{
		// The NPC switches to Straight mode from the spot its travel route puts it at startTime,
		// and the returned key is the map tile of that spot.
		GameObject obj = m_allMoveNPC[pathID][npcID];
		NPCMoving NPCMove = obj.GetComponent<NPCMoving>();
		Vector3 pos = NPCMove.Init(MoveMode.Straight, startTime, endTime, destPos);

		Vector2 tilePos = WorldMapConfig.PosToCoordinate(new Vector2(pos.x, pos.z));
		int mapKey;
		WorldMapConfig.GenMapKey((int)tilePos.x, (int)tilePos.y, out mapKey);

		return mapKey;
	}

    /// <summary>
    /// 怪物攻城的路径集合
    /// </summary>
    /// <param name="pathID"></param>
    /// <param name="srcPos"></param>
    /// <param name="destPos"></param>
	public void GetMovingTileList(int pathID, int srcPos, int destPos)
	{
        Vector2 srcTile = WorldMapConfig.CoordinateToPos(srcPos);
        Vector2 destTile = WorldMapConfig.CoordinateToPos(destPos);
        Vector3 src = new Vector3(srcTile.x, 0, srcTile.y);
        Vector3 dest = new Vector3(destTile.x, 0, destTile.y);

        // TerrainManager's path search runs first, and FindDirectPath is used only when the search
        // returns no points.
        List<Vector3> path = TerrainManager.getInstance().FindPath(src, dest, null, false);

        // An empty path search falls back to a direct path; both end at the destination.
        if (path.Count == 0)
        {
            path = TerrainManager.getInstance().FindDirectPath(src, dest, null);
        }
        
        List<Vector2> tilePos = new List<Vector2>();
        string retString=string.Empty;
        foreach (Vector3 pos in path)
        {
            tilePos.Add(WorldMapConfig.PosToCoordinate(new Vector2(pos.x, pos.z)));
        }
        
        retString+=tilePos[0].x * 10000f + tilePos[0].y;
        for (int i = 1; i < tilePos.Count; i++)
        {
            retString+='\u0002';
            retString+=tilePos[i].x * 10000f + tilePos[i].y;
        }
        // The Lua callback is looked up on each call; when none is registered, the result is
        // dropped.
        LuaSetMovingTileList SetMovingTileList = LuaMessageWrapper.Instance.GetLuaFunction<LuaSetMovingTileList>(LuaMessageID.SetMovingTileList);
        if (SetMovingTileList != null)
        {
            SetMovingTileList.Invoke(pathID, retString);
        }
	}


	public bool ClickMovingNPC(GameObject obj)
	{
        bool ret = false;
        NPCMoving NPCMove = obj.GetComponent<NPCMoving>();
        if (!MiscUtils.IsNullComponent(NPCMove) && NPCMove.enabled)
        {
            int pathID = 0;
            int npcID = 0;
            NPCMove.GetNPCInfo(out pathID, out npcID);
            if (0 < pathID && 0 < npcID)
            {
                LuaMessageMgr.SendMessage("SetClickMovingNPC", pathID.ToString() + '\u0001' + npcID.ToString());
                ret = true;
            }
        }
        return ret;
	}


    /// <summary>
    /// 是世界地图就反回Object
    /// </summary>
    /// <returns></returns>
    public GameObject GetNPCObject(int pathID, int npcID)
    {
        // Returns null when either ID is unknown.
        if (m_allMoveNPC.ContainsKey(pathID))
        {
            if (m_allMoveNPC[pathID].ContainsKey(npcID))
            {
                return m_allMoveNPC[pathID][npcID];
            }
        }

        return null;
    }


    //刷新世界地图NPC的ICON
    public void OnWorldNPCTipChanged(int pathID,int npcID,int isAble, string tipType, string tipArgs, double tipTime)
    {
        GameObject npcObj = GetNPCObject(pathID, npcID);
        if (npcObj == null)
        {
            return;
        }

        TipPos tp = npcObj.GetComponent<TipPos>();
        if (tp == null)
        {
            tp = npcObj.AddComponent<TipPos>();
        }
        // Example: pathID 12 and npcID 7 give 100000000 + 120000 + 7 = 100120007.
        int key = 100000000 + pathID * 10000 + npcID;
        // Only isAble == 1 enables the tip; any other value disables it.
        tp.Init(1 == isAble, tipType, key.ToString(), tipArgs, 0, tipTime, 0);
    }

    //刷新大地图上的附着点信息
    public void OnWorldAttachNPCChanged(int tileKey, int posKey, string tipType, string tipArgs, double tipTime)
    {
        Vector2 tilePos = WorldMapConfig.CoordinateToPos(posKey);

        int mapLod = 0;
        if (Loading.IsMap)
        {
            if (MainCameraController.Instance != null)
            {
                mapLod = MainCameraController.Instance.GetScaleValue();
            }
        }

        Vector3 pos = new Vector3(tilePos.x, 0, tilePos.y);
        // The UI goes on the map object for this tile when one exists, or else on the tile's
        // centre at height 0.
        GameObject go = WorldMapMgr.getInstance().GetMapObject(tileKey, posKey);
        if (go)
        {
            pos = go.transform.position;
        }

        Vector3 end = Camera.main.WorldToViewportPoint(pos);

        MissionTipData data = new MissionTipData();
        data.isAble = true;
        data.m_key1 = tipType;
        data.m_args = tipArgs;
        data.m_endTime = tipTime;

        // The first call creates the map UI under the canvas root and shows this call's tip data
        // on it; later calls only rescale and move the existing UI.
        if (ui_MapUI != null)
        {
            // Example: if the camera scale for height 24 is 9, ratio becomes 2 and the UI sits 1.6
            // units above pos.
            float ratio = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
            ratio /= 4.5f;
            ui_MapUI.localScale = new Vector3(ratio, ratio, ratio);
            ui_MapUI.position = pos + new Vector3(0.0f, 0.8f, 0.0f) * ratio;//max height
        }
        else
        {
            GameObject ui_Map = GameObject.Instantiate(SeaMapConfig.GetInstance().uiMap) as GameObject;
            ui_MapUI = ui_Map.transform;
            ui_MapUI.parent = UIManager.GetInstance().GetCanvasRoot().transform;
            ui_MapUI.GetComponent<UIMap>().ShowMapUI(data, 1);
        }
    }



    /// <summary>
    /// The lookup runs in order: the cache, then Resources under bundle/WorldMapPool/, then
    /// BundleManager. Objects from a bundle are not added to the cache here.
    /// </summary>
    public GameObject GetNPCPrefab(string prefabName)
    {
        // 已经加载，返回已加载的
        if (m_allNPCPrefabs.ContainsKey(prefabName))
        {
            return m_allNPCPrefabs[prefabName];
        }

        // 龙巢和野蛮人的NPC，策划是建在客户端的WorldMapPool/下
        GameObject retObj = GetObject(prefabName);
        // 还是NULL.然后就会去找bundle ，这样子就和ugc的会冲突
        if (null == retObj)
        {
            retObj = BundleManager.Instance.GetObject(prefabName) as GameObject;
        }

        return retObj;
    }

    public GameObject GetObject(string prefabName)
    {
        if (m_allNPCPrefabs.ContainsKey(prefabName))
        {
            return m_allNPCPrefabs[prefabName];
        }

        string bundlePath = "bundle/WorldMapPool/" + prefabName;
        GameObject obj = Resources.Load(bundlePath) as GameObject;
        if (obj != null)
        {
            // Only loads that succeed are cached, so a missing name is looked up again on each
            // call.
            m_allNPCPrefabs.Add(prefabName, obj);
        }
        return obj;
    }

    #region FTE Missions Wraper Functions

    public void FTECreatePoint(int pos, string prefabName, string pointType)
    {
        // Only one tutorial point exists at a time, and it is created only on the map when no
        // loading is in progress.
        if (Loading.IsMap && !Loading.IsLoading && null == m_ftePoint)
        {
            int tileKey = -1;
            int posKey = -1;
            // pos is a packed map key, split here into tile and position before conversion to
            // world X/Z.
            WorldMapConfig.DecMapKey(pos, out tileKey, out posKey);
            Vector2 parentPos = WorldMapConfig.CoordinateToPos(tileKey, posKey);
            m_ftePoint = WorldMapMgr.getInstance().GetNewNPCObject(prefabName, "NPC_FTEPoint", pointType);
            m_ftePoint.transform.position = new Vector3(parentPos.x, 0, parentPos.y);
        }
    }

    public void FTEPlayDisappearAnim()
    {
        if (null != m_ftePoint)
        {
            GameObject childOne = m_ftePoint.GetComponent<ForDemoFakeBase>().mesh;
            if (!MiscUtils.IsNullComponent(childOne))
            {
                // The first child of the mesh holds the effect that plays the disappear animation.
                Transform effectMain = childOne.transform.GetChild(0);
                if (!MiscUtils.IsNullComponent(effectMain))
                {
                    NPCEvent npcEvent = effectMain.GetComponent<NPCEvent>();
                    if (!MiscUtils.IsNullComponent(npcEvent))
                    {
                        // NPCEvent receives the point and the effect's current scale before any
                        // animation starts.
                        npcEvent.SetDefaultData(m_ftePoint, effectMain.localScale);
                    }
                    Animator anim = effectMain.GetComponent<Animator>();
                    Animation legacyAnim = effectMain.GetComponent<Animation>();
                    if (!MiscUtils.IsNullComponent(anim))
                    {
                        anim.enabled = true;
                        anim.Play("disappear");
                    }
                    if (!MiscUtils.IsNullComponent(legacyAnim))
                    {
                        // With legacy Animation, the default clip plays and the renderer on the
                        // mesh's second child is hidden.
                        legacyAnim.enabled = true;
                        legacyAnim.Play();
                        Transform selectedEffect = childOne.transform.GetChild(1);
                        if (!MiscUtils.IsNullComponent(selectedEffect))
                        {
                            MeshRenderer renderOne = selectedEffect.GetComponent<MeshRenderer>();
                            renderOne.enabled = false;
                        }
                    }
                    // The reference is released only when the effect child was found, so the next
                    // FTECreatePoint can create a new point.
                    m_ftePoint = null;
                }
            }
        }
    }

    #endregion
}
