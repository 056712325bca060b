/*
 * Lazily created singleton that places pooled ship models at named scene points. The constructor
 * maps Lua-provided soldier asset ids to prefab names and sizes the static slot table.
 * CreateBuildShip despawns everything, then for each id finds a free slot in that id's group,
 * spawns the prefab, parents it under the matching Point object and records the id in the slot.
 */
using System.Collections;
using System.Collections.Generic;
public class CitybuildShipMgr {
	/// <summary>
	/// One entry per soldier slot: -1 marks a free slot, any other value is the asset id placed
	/// there. Entries hold 0 until DeSpawnAll resets them.
	/// </summary>
	static int[] m_slot = null;
    private Dictionary<int, string> soldierList = new Dictionary<int, string>();
	private CitybuildShipMgr(){
		m_slot =new int[InvokeLua.Instance.GetLuaConst("SA_Asset.AllSoldierCount")];
        // Dictionary.Add throws if two of these Lua constants resolve to the same id.
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.GunboatT1"), "T1_Gunboat");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.SubmarineT1"), "T1_Submarine");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.DestroyerT1"), "T1_Destroyer");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.HovercraftT1"), "T1_Hovercraft");

        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.GunboatT2"), "T2_Gunboat");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.SubmarineT2"), "T2_Submarine");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.DestroyerT2"), "T2_Destroyer");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.HovercraftT2"), "T2_Hovercraft");

        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.GunboatT3"), "T3_Gunboat");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.SubmarineT3"), "T3_Submarine");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.DestroyerT3"), "T3_Destroyer");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.HovercraftT3"), "T3_Hovercraft");

        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.GunboatT4"), "T4_Gunboat");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.SubmarineT4"), "T4_Submarine");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.DestroyerT4"), "T4_Destroyer");
        soldierList.Add(InvokeLua.Instance.GetLuaConst("SA_Asset.HovercraftT4"), "T4_Hovercraft");
    }
	static CitybuildShipMgr _instance = null;
	static ArrayList m_shipGos = new ArrayList();

	public void Init()
	{
	}
	void DeSpawnAll(){
		foreach (UnityEngine.GameObject go in m_shipGos)
		{
			PoolManager.Despawn(go);
		}
		m_shipGos.Clear();
		for(int i=0;i<m_slot.Length;i++)
		{
			m_slot[i]=-1;
		}
	}
	public static CitybuildShipMgr getInstance(){
		if (_instance == null) {
			_instance = new CitybuildShipMgr();
		}
		return _instance;
	}
	int GetEmptySlot(int assetID)
	{
		int id = Common.GetSubID (assetID);
		// Scans the id's group, starting at (subID - 1) * SoldierTypeCount and spanning
		// SoldierLevel entries. The result is 1-based, so a free index 4 is returned as slot 5; -1
		// means the group is full.
		for(int i=(id-1)*InvokeLua.Instance.GetLuaConst("SA_Asset.SoldierTypeCount");i <(id-1)*InvokeLua.Instance.GetLuaConst("SA_Asset.SoldierTypeCount")+ InvokeLua.Instance.GetLuaConst("SA_Asset.SoldierLevel");i ++)
		{
			if(m_slot[i]==-1)
			{
				return i+1;

			}
		}
		return -1;
		
	}
	public void CreateBuildShip(string  assetIDs)
	{
        if (UnityEngine.Application.isLoadingLevel == true) return;
        // Input is a '|'-separated id list; int.Parse throws on a non-numeric part and the
        // soldierList indexer throws for an unmapped id.
        string[] ids = assetIDs.Split('|');
		DeSpawnAll ();
        foreach (string assetID in ids)
        {
            int key = int.Parse(assetID);
			int  slot=GetEmptySlot (key);
			if(slot==-1)
			{
				continue;
			}
            string prefabname = soldierList[key];
			UnityEngine.GameObject gp= PoolManager.Spawn(prefabname, false);
			if(gp == null)
			{
				continue;
			}
			m_shipGos.Add(gp);
			string  pointname = slot.ToString();
			// Point names are two digits: slot 7 looks up Point07, slot 12 looks up Point12.
			if(slot<=9)
			{
				pointname="0"+slot.ToString();
			}
			UnityEngine.GameObject spawnPos=UnityEngine.GameObject.Find("Point"+pointname);
			if(spawnPos == null)
			{
				UnityEngine.Debug.Log("can't find  GameObject "+"Point"+pointname);
				// A missing point ends the whole call, so later ids in the list are not placed.
				return ;
			}
			// Marking the slot taken makes the next id from the same group land in the following
			// slot.
			m_slot[slot-1]=key;
			gp.transform.parent = spawnPos.transform;
			gp.transform.localPosition = UnityEngine.Vector3.zero;
			gp.transform.localEulerAngles = UnityEngine.Vector3.zero;
			gp.SetActive(true);
			slot++;
		}
		return ;
	}
}
