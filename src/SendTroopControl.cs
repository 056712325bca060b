/*
 * Runs the troop-sending scene. It keeps one resident SendTroopGroup per soldier type as a
 * formation (matrixTroop), creates short-lived groups that animate into those formations, and
 * places up to two main ships at fixed positions. AddGroupSoldier and SetGroupSoldier create a
 * group, queue it in the per-type preparing list and give it a callback. When its entry animations
 * finish, OnSoldierPrepared or OnSetSoldierPrepared adds its count to the formation, reports asset
 * ID and count to Lua, and destroys it. RotDir turns the start points and the formations together.
 * Awake must run first because it fills matrixTroop.
 */
using UnityEngine;
using System.Collections.Generic;

public class SendTroopControl : MonoBehaviour {
	/// <summary>
	/// One list per soldier type of groups that are created but not yet merged into their
	/// formation; read it through m_preparingArray so it is built on first use.
	/// </summary>
	List<SendTroopGroup>[] preparingArray = null;
	public Transform soldierRoot;
    public Transform mainShipRoot;
    public Transform[] startPoint;	
	/// <summary>
	/// Indexed by GetAssetMainIndex of a numeric child name under soldierRoot; slots with no
	/// matching child stay null.
	/// </summary>
	SendTroopGroup[] matrixTroop = null;
    /// <summary>
    /// Two slots that line up with MainShipPos indices 0 and 1.
    /// </summary>
    GameObject[] mainShipObj = new GameObject[2];

	/// <summary>
	/// Unrotated local positions of the start points, captured on the first rotation so each later
	/// rotation starts from the original layout instead of compounding.
	/// </summary>
	SPosRotaScale[] prsStart=null;
    public GameObject[] MainShipPos;
    public GameObject[] LightAddObjs;
    SPosRotaScale prs;
	
	/// <summary>
	/// Staggers AddGroupSoldier entries: each call adds trigerDT and Update drains it, so three
	/// calls in one frame start after 0.15, 0.30 and 0.45 s.
	/// </summary>
	float triggerTime = 0f;
	
	public float trigerDT = 0.15f;
	/// <summary>
	/// Static and shared with every SendTroopGroup through GetIsInFTE; when set, formations show
	/// one model per unit instead of the square-root count.
	/// </summary>
	public static bool isInFTE;
	public LevelRecord m_levelRecord;
	
	public MapEditor.IslandSlotDir rotDir = MapEditor.IslandSlotDir.D180;
	public MapEditor.IslandSlotDir baseDir = MapEditor.IslandSlotDir.D180;
    public Transform supportResShip;//送兵支援船
	
	/// <summary>
	/// Lazy accessor, so methods that index the preparing lists work even if ReSetPreparingArray
	/// was never called.
	/// </summary>
	List<SendTroopGroup>[] m_preparingArray
	{
		get
		{
			if (preparingArray == null)
			{
				ReSetPreparingArray();
			}
			return preparingArray;
		}
	}
	
	void Awake()
	{
		// Sized from a Lua constant; a child name that maps to an index outside this size would
		// throw.
		matrixTroop = new SendTroopGroup[InvokeLua.Instance.GetLuaConst("SA_Asset.SoldierTypeCount")];
        m_levelRecord = new LevelRecord();
		foreach(Transform groupRoot in soldierRoot)
		{
			int index = 0;
			// Children whose names are not integers are skipped.
			bool res = int.TryParse(groupRoot.name, out index);
			
			if (res== true)
			{
				string newName = "ShipGroup" + groupRoot.name;
				GameObject matrixObj = (GameObject)Object.Instantiate(TerrainManager.getInstance().GetMapBattlePrefabByName(newName));
                matrixObj.name = "ShipGroup" + groupRoot.name;
				matrixObj.transform.parent = groupRoot;
				matrixObj.transform.localPosition = Vector3.zero;
				// Example: a child named "3" gives index 3 % 1000 - 1 = 2 and an asset ID of 3 *
				// 1000 + 1 = 3001.
				int arrayIndex = GetAssetMainIndex(index );
				matrixTroop[arrayIndex] = matrixObj.GetComponent<SendTroopGroup>();
				matrixTroop[arrayIndex].m_assetID = index * 1000 + 1;
			}
		}
	}

    /// <summary>
    /// SetMainShipByPos uses SendMainShip.assestID on the position object as the record of what is
    /// shown. An ID of 0 clears the slot and shows its light column. A nonzero ID hides the column
    /// and creates a ship only if the slot is empty or holds a different asset. A repeated ID
    /// returns early, so new equData is not applied.
    /// </summary>
    public void SetMainShipByPos(int pos, int assestID,MainShipEquData equData, bool isMaxStar = false)
    {
        // Only positions 0 and 1 exist in mainShipObj and the ship position arrays.
        if (pos >= 2 || pos < 0)
            return;

        Transform tf = MainShipPos[pos].transform;
        SendMainShip ssm = tf.GetComponent<SendMainShip>();
        GameObject obj = LightAddObjs[pos];
        if (assestID == 0)
        {
            if (ssm.assestID != 0)
            {
                DespawnObj(pos);
                ShowLightColumn(obj, true);
                ssm.assestID = 0;
            }
        }
        else
        {
            ShowLightColumn(obj , false);
            if (ssm.assestID == 0)
            {
                GameObject mainShip = CreateMainShipByAssestID(assestID, tf, ssm.scale, equData,isMaxStar);
                ssm.assestID = assestID;
                mainShipObj[pos] = mainShip;
            }
            else
            {
                if (ssm.assestID == assestID)
                    return;
                else
                {
                    DespawnObj(pos);
                    ssm.assestID = assestID;
                    GameObject mainShip = CreateMainShipByAssestID(assestID, tf, ssm.scale, equData, isMaxStar);
                    mainShipObj[pos] = mainShip;                                        
                }
            }
        }
    }

    /// <summary>
    /// Resets the recorded IDs too, so the next SetMainShipByPos call builds a new ship even for
    /// the same asset.
    /// </summary>
    public void ClearMainShip()
    {
        DespawnObj(0);
        DespawnObj(1);
        foreach (GameObject item in MainShipPos)
        {
            SendMainShip ssm = item.GetComponent<SendMainShip>();
            ssm.assestID = 0;
        }
    }

    /// <summary>
    /// Turns LOD off and moves the whole hierarchy to the SendTroop layer; DespawnObj undoes both
    /// before the object returns to the pool, so the two steps must stay paired.
    /// </summary>
    GameObject CreateMainShipByAssestID(int assestID, Transform parent, Vector3 scale, MainShipEquData equData, bool isMaxStar = false)
    {
        GameObject retObj = FVBattleConfig.getMarchMainShip(assestID, false, false, isMaxStar, true);
        //替换动画目前没装备是因为自己没有人主船所以就把动画都去掉了 真正装备的船身替换是由船的资源决定的
        LodControlBase lod = retObj.GetComponent<LodControlBase>();
        lod.enabled = false;

        MainShipMarchWeaponPos weapon = retObj.GetComponent<MainShipMarchWeaponPos>();
        if (weapon != null)
        {
            weapon.CreatWeapon(equData, false);
        }

        retObj.transform.parent = parent;
        retObj.transform.localScale = scale;
        retObj.transform.localPosition = Vector3.zero;
        int idx = LayerMask.NameToLayer("SendTroop");
        Common.TraverseSetLayer(retObj, idx);
        return retObj;
    }

    void DespawnObj(int index)
    {
        GameObject tmpObj = mainShipObj[index];
        if(tmpObj != null)
        {
            int idx = LayerMask.NameToLayer("Default");
            Common.TraverseSetLayer(tmpObj, idx);
            LodControlBase lod = tmpObj.GetComponent<LodControlBase>();
            lod.enabled = true;
            PoolManager.Despawn(tmpObj);
            mainShipObj[index] = null;
        }
    }
    /// <summary>
    /// Simulate(1) advances the particle system by one second before Play, so the column appears
    /// already formed instead of starting from nothing.
    /// </summary>
    void ShowLightColumn(GameObject obj , bool isShow)
    {
        obj.SetActive(isShow);
        if (isShow)
        {
            obj.particleSystem.Simulate(1);
            obj.particleSystem.Play();
        }
        else
            obj.particleSystem.Stop();
    }

    public void InitLoghtColumn()
    { 
        foreach (GameObject tmpObj in LightAddObjs)
        {
            ShowLightColumn(tmpObj, true);
        }
    }

    public void SetBaseDir(MapEditor.IslandSlotDir dir)
    {
        baseDir = dir;
    }
	/// <summary>
	/// Does nothing if the direction is unchanged. Each start point is rotated about the local
	/// origin by GetSoldierAngle, and then every matrixTroop entry is rotated, so every slot must
	/// have been filled by Awake.
	/// </summary>
	public void RotDir(MapEditor.IslandSlotDir dir)
	{
        if (rotDir == dir)
            return;

        rotDir = dir;
        if (prsStart == null)
        {
            prsStart = new SPosRotaScale[startPoint.Length];
            for (int i = 0; i < startPoint.Length; i++)
            {
                prsStart[i] = new SPosRotaScale(startPoint[i]);
            }
			prs = new SPosRotaScale(transform);
        }
		
		 for(int i=0; i<startPoint.Length; i++)
    	{
			Vector3 center = GameUtils.RotatePointAroundPivot(prsStart[i].localPosition , Vector3.zero, GetSoldierAngle(rotDir));				
			startPoint[i].localPosition = center;		
    	}			
		
		foreach(SendTroopGroup troop in matrixTroop)
		{
			troop.RotDir(rotDir);
		}
	}
	
	/// <summary>
	/// Replaces the lists with empty ones; groups held in the old lists are not destroyed here.
	/// </summary>
	public void ReSetPreparingArray()
	{
		preparingArray = new List<SendTroopGroup>[InvokeLua.Instance.GetLuaConst("SA_Asset.SoldierTypeCount")];
		for(int i=0; i<preparingArray.Length; i++)
		{
			preparingArray[i] = new List<SendTroopGroup>();
		}
	}
	
	/// <summary>
	/// Takes the prefab from the main asset ID. The group starts at soldierRoot's origin and takes
	/// the current rotDir so its ships face the same way as the formation.
	/// </summary>
	public GameObject CreateGroupSoldier(int assetID)
	{
		int asset_id = GameUtils.GetAssetMain(assetID);
		string name = "ShipGroup" + asset_id;
	    GameObject obj =(GameObject)Object.Instantiate(TerrainManager.getInstance().GetMapBattlePrefabByName(name));
		obj.transform.parent = soldierRoot;
		obj.transform.localPosition = Vector3.zero;
		obj.GetComponent<SendTroopGroup>().RotDir(rotDir);
		return obj;
	}
	
	/// <summary>
	/// Same formula as GetAssetMainIndex after reducing to the main asset ID; e.g., a main value of
	/// 1002 gives 1002 % 1000 - 1 = 1.
	/// </summary>
	public int GetAssetIndex(int assetID)
	{
		return GameUtils.GetAssetMain(assetID)%1000 -1 ;
	}
	public int GetAssetMainIndex(int assetIDMain)
	{
		return assetIDMain%1000 -1 ;
	}
	
	public void SetMatrix(int assetID, int count)
	{ 
		int index = GetAssetIndex(assetID);
		matrixTroop[index].SetCount(count);
	}
	public SendTroopGroup[] GetMatrixTroop()
	{
		return matrixTroop;
	}
	//驻扎或其它，总之让重设朝向
	public void SetRotDir(Vector2 src, Vector2 des)
	{
		// Takes the heading from the first segment of a found path (map x,y become world x,z),
		// falling back to the straight line from src to des when the path has fewer than two
		// points. The heading is then mapped to a direction by a table keyed on baseDir.
		List<Vector3> lstP = TerrainManager.getInstance().FindPath(new Vector3(src.x, 0, src.y)
			, new Vector3(des.x, 0, des.y), null, false);		
		float angle = 0;
		if(lstP.Count >=2)
		{			
			Vector3 srcP = lstP[1];
			angle = Mathf.Atan2(srcP.z - lstP[0].z, lstP[1].x-lstP[0].x);
		}
		else
			angle = Mathf.Atan2(des.y - src.y, des.x-src.x);
		
		// Atan2 returns -180..180 degrees; adding 360 and taking the remainder maps it to 0..360,
		// e.g. -90 becomes 270.
		float dgree =  (Mathf.Rad2Deg * angle + 360) % 360;
		
		MapEditor.IslandSlotDir dir = MapEditor.IslandSlotDir.D180;
		
		// Bounds shared by two ranges, such as 135 under D90, go to the earlier branch because of
		// test order. Example with baseDir D180: a heading of 45 gives D180, 200 gives D270 and
		// 300 gives D360. A baseDir outside the four cases leaves D180.
		switch (baseDir)
		{
		case MapEditor.IslandSlotDir.D90:
			if (dgree >= 45 && dgree <= 135)
			{
				dir = MapEditor.IslandSlotDir.D180;
			}
			else if (dgree >= 135 && dgree <= 270)
			{
				dir = MapEditor.IslandSlotDir.D270;
			}
			else
			{
				dir = MapEditor.IslandSlotDir.D90;
			}
			break;
		case MapEditor.IslandSlotDir.D180:
			if (dgree >= 0 && dgree <= 135)
			{
				dir = MapEditor.IslandSlotDir.D180;
			}
			else if (dgree >= 180 && dgree <= 225)
			{
				dir = MapEditor.IslandSlotDir.D270;
			}
			else
			{
				dir = MapEditor.IslandSlotDir.D360;
			}
			break;
		case MapEditor.IslandSlotDir.D270:
			if (dgree >= 90 && dgree <= 225)
			{
				dir = MapEditor.IslandSlotDir.D270;
			}
			else if (dgree >= 225 && dgree <= 315)
			{
				dir = MapEditor.IslandSlotDir.D360;
			}
			else
			{
				dir = MapEditor.IslandSlotDir.D90;
			}
			break;
		case MapEditor.IslandSlotDir.D360:
			if (dgree >= 45 && dgree <= 180)
			{
				dir = MapEditor.IslandSlotDir.D180;
			}
			else if (dgree >= 180 && dgree <= 315)
			{
				dir = MapEditor.IslandSlotDir.D360;
			}
			else
			{
				dir = MapEditor.IslandSlotDir.D90;
			}
			break;
		}
		RotDir(dir);
	}
	
	/// <summary>
	/// Set-mode entry. It waits a fixed trigerDT instead of the staggered triggerTime and reports
	/// to OnSetSoldierPrepared.
	/// </summary>
	public void SetGroupSoldier(int assetID, int count)
	{
		GameObject obj = CreateGroupSoldier(assetID);
		int index = GetAssetIndex(assetID);		
		SendTroopGroup troop = obj.GetComponent<SendTroopGroup>();
        troop.m_assetID = assetID;
		troop.SetCount(count);
		troop.SetEnter(matrixTroop[index], EEnterMode.Set, OnSetSoldierPrepared);
		troop.enterTime = trigerDT;
		m_preparingArray[index].Add(troop);
	}
	
	public void AddGroupSoldier(int assetID, int count, int inFTE)
	{
        // When more groups of this type are queued than the Lua limit, the count goes straight
        // onto the formation with no entry animation. The test is strictly greater, so one group
        // beyond the limit is still animated.
        if (m_preparingArray[GetAssetIndex(assetID)].Count > InvokeLua.Instance.GetLuaConst("SA_ShipYard.ShipMaxSend")) //大于一个部队时，如正在入港的ship数大于一定数量，
        {
            matrixTroop[GetAssetIndex(assetID)].SetCount(matrixTroop[GetAssetIndex(assetID)].m_logicCount + count);
            return;
        }

		// Clamped before adding, so idle frames that drove triggerTime below zero don't shorten
		// the next delay.
		if (triggerTime < 0)
		{
			triggerTime = 0;
		}
		
		triggerTime += trigerDT;
		
		GameObject obj = CreateGroupSoldier(assetID);
		int index = GetAssetIndex(assetID);		
		SendTroopGroup troop = obj.GetComponent<SendTroopGroup>();
		// Writes the static flag, so this call changes how every group sizes and places its ships.
		isInFTE = inFTE > 0 ? true : false ;
        troop.m_assetID = assetID;
		troop.SetCount(count);
		
		troop.SetEnter(matrixTroop[index], EEnterMode.Add, OnSoldierPrepared);
		troop.enterTime= triggerTime ;
		m_preparingArray[index].Add(troop);
	}
	/// <summary>
	/// Changes the formation's asset and count at once, with no entry animation.
	/// </summary>
	public void AddGroupSoldier2(int assetID,int assetIDMatrixTroop, int count, int inFTE)
	{
        int index = GetAssetIndex(assetID);
        matrixTroop[index].m_assetID = assetIDMatrixTroop;
        matrixTroop[index].SetCount(matrixTroop[index].m_logicCount + count);
	}
	
	/// <summary>
	/// Removes units from the newest queued groups first, destroying whole groups or shrinking the
	/// last one, and takes any remainder from the formation, never below 0. Example: queued [300,
	/// 200] and count 350: the 200 group is destroyed, then the 300 group drops to 150. With count
	/// 600 both are destroyed and the formation loses 100.
	/// </summary>
	public void DelGroupSoldier(int assetID, int count)
	{
		int newCount = count;
		int index = GetAssetIndex(assetID);
		int i = m_preparingArray[index].Count - 1;
		
		while (newCount > 0 && i >= 0)
		{
			SendTroopGroup troop = m_preparingArray[index][i];
            int logicCount = troop.m_logicCount;
			
			if (newCount >= logicCount)
			{
				newCount -= logicCount;
				RemoveTroopGroup(index, troop);
			}
			else
			{
				troop.SetCount(logicCount - newCount);
				newCount = 0;
			}
			// Reads the end of the list again because RemoveTroopGroup shrinks it.
			i = m_preparingArray[index].Count - 1;
		}
		if (newCount > 0)
		{
			int logicCount = matrixTroop[index].m_logicCount;
			int newShowCount = logicCount - newCount;
			if (newShowCount < 0)
			{
				newShowCount = 0;
			}
			matrixTroop[index].SetCount(newShowCount);
		}
	}
	
	/// <summary>
	/// Hides the object first because Destroy only takes effect at the end of the frame.
	/// </summary>
	private void RemoveTroopGroup(int index, SendTroopGroup sendTroopGroup)
	{
		m_preparingArray[index].Remove(sendTroopGroup);
		GameUtils.SetVisible(sendTroopGroup.gameObject, false);
        Destroy(sendTroopGroup.gameObject);
	}
	
	/// <summary>
	/// Callback at the end of a Set-mode entry. The formation's asset becomes the level record's
	/// asset for the highest level of the incoming ID. The count is merged and Lua receives the
	/// asset ID and count joined by character code 1. The group is then destroyed, so it must not
	/// be used after this call.
	/// </summary>
	public void OnSetSoldierPrepared(Object sendTroopGroup)
	{
		SendTroopGroup st = (SendTroopGroup)(object)sendTroopGroup;
        int assetIDTroopGroup = st.m_assetID;
        int logicCountTroopGroup = st.m_logicCount;
		int index = GetAssetIndex(assetIDTroopGroup);
		int totalLogicCount = matrixTroop[index].m_logicCount;
        matrixTroop[index].m_assetID = m_levelRecord.GetAssetID(index,m_levelRecord.GetMaxLevelByAssetID(assetIDTroopGroup));
		matrixTroop[index].SetCount(logicCountTroopGroup + totalLogicCount);
        string assetIDCount = assetIDTroopGroup.ToString() + (char)1 +logicCountTroopGroup.ToString();
        LuaMessageMgr.SendMessage("OnPrepareInSendTroop", assetIDCount);

		RemoveTroopGroup(index, st);
	}
	/// <summary>
	/// Same merge as OnSetSoldierPrepared. If the formation was empty before the merge, all shown
	/// ships shake; otherwise only the last one shakes.
	/// </summary>
	public void OnSoldierPrepared(Object sendTroopGroup)
	{
		SendTroopGroup st = (SendTroopGroup)(object)sendTroopGroup;
        int assetIDTroopGroup = st.m_assetID;
        int logicCountTroopGroup = st.m_logicCount;

		int index = GetAssetIndex(assetIDTroopGroup);
		int logicCount = matrixTroop[index].m_logicCount;
		matrixTroop[index].m_assetID = m_levelRecord.GetAssetID(index, m_levelRecord.GetMaxLevelByAssetID(assetIDTroopGroup));
		matrixTroop[index].SetCount(logicCountTroopGroup + logicCount);
		if (logicCount == 0)
		{
			matrixTroop[index].Shake(EShake.All);
		}
		else 
		{
			matrixTroop[index].Shake(EShake.Tail);
		}
        string assetIDCount = assetIDTroopGroup.ToString() + (char)1 + logicCountTroopGroup.ToString();
        LuaMessageMgr.SendMessage("OnPrepareInSendTroop", assetIDCount);

		RemoveTroopGroup(index, st);
	}
	
	/// <summary>
	/// Destroys every formation's ship models and every queued group, and resets triggerTime so the
	/// next burst starts with no carried-over delay.
	/// </summary>
	public void Clear()
	{
		foreach(SendTroopGroup troop in matrixTroop)
		{
			troop.RemoveShipModel();
		}

        for (int kind = 0; kind < InvokeLua.Instance.GetLuaConst("SA_Asset.SoldierTypeCount"); kind++)
        {
            foreach (SendTroopGroup troop in m_preparingArray[kind])
            {
                Destroy(troop.gameObject);
            }
            m_preparingArray[kind].Clear();
        }

		triggerTime = 0;
	}
	
	
	public void SetSendTroop(string arg)
	{
	}
	
	/// <summary>
	/// D180 is the unrotated layout at 0 degrees, D360 turns by 180, D90 by 90 and D270 by 270
	/// around Y; any other value is treated as 0.
	/// </summary>
	public static Vector3 GetSoldierAngle(MapEditor.IslandSlotDir dir)
	{
		switch (dir)
		{
		case MapEditor.IslandSlotDir.D90:
			return new Vector3(0, 90, 0);
		case MapEditor.IslandSlotDir.D180:
			return new Vector3(0, 0, 0);
		case MapEditor.IslandSlotDir.D270:
			return new Vector3(0, 270, 0);
		case MapEditor.IslandSlotDir.D360:
			return new Vector3(0, 180, 0);
			
		}
		return new Vector3(0, 0, 0);
	}
	
	public void SetIsInFTE(bool inFTE)
	{
		isInFTE = inFTE;
	}
	public static bool GetIsInFTE()
	{
		return isInFTE;
	}
	
	/// <summary>
	/// Can go below zero while idle; AddGroupSoldier clamps it before use.
	/// </summary>
	void Update()
	{
		triggerTime -= Time.deltaTime;
	}

    public void StartTransportRes()
    {
        if (supportResShip != null)
        {
            supportResShip.gameObject.SetActive(true);
        }
    }

    public void EndTransportRes()
    {
        RestCameraCull();
        if (supportResShip != null)
        {
            supportResShip.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Restores camera culling, hides the parent object, returns the main ships to the pool, then
    /// hides the main ship root.
    /// </summary>
    public void EndSendTroop()
    {
        RestCameraCull();
        SetParentActive(false);
        ClearMainShip();
		mainShipRoot.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores the culling state saved before sending troops. If that saved state was SendTroop
    /// itself, Default is used instead so the scene does not stay in send-troop culling.
    /// </summary>
    public void RestCameraCull()
    {
        ECameraCullState cullState = CameraUtils.Instance.lastStateBeforeSendTroop;
        if (cullState == ECameraCullState.SendTroop)
            cullState = ECameraCullState.Default;
        CameraUtils.Instance.SetCameraCull(cullState);
    }

    /// <summary>
    /// Toggles the parent object, which also hides or shows this component's own object; it needs a
    /// parent transform.
    /// </summary>
    public void SetParentActive(bool show)
    {
        transform.parent.gameObject.SetActive(show);
    }
}
