/*
 * Handles world-map events that arrive as string arrays or typed arguments. Each handler finds the
 * affected point through mapInfo, first by map or tile key and then by position, resolves its
 * GameObject with FindPointObject, and pushes the new state into components on that object.
 * Several handlers act only while Loading.IsMap is true and Loading.IsLoading is false.
 * Multi-player battles live in m_allMapBattle and PVE fields in m_allMapFVBattle. The start,
 * refresh, end and per-unit battle calls share m_mapBattleNow, so the most recent lookup decides
 * which battle RefreshMapBattle and EndRefreshMapBattle act on. Map UI overlays for mines, forts
 * and towers are cached in UIManager so that repeated updates reuse one object per key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class WorldMapMgr {
	/// <summary>
	/// Expects arg[0] as position, arg[1] as map key and arg[2] as the shield end time in double
	/// form. A missing map or position returns quietly. The time is written only while the map
	/// scene is shown and not loading.
	/// </summary>
	public void OnFortShieldEndTimeChanged(string[] arg)
	{
		int pos = int.Parse (arg [0]);
		int map = int.Parse (arg [1]);
		Dictionary<int, CPointBase> d;
		if(mapInfo.TryGetValue(map, out d))
		{
			CPointBase point;
			if(!d.TryGetValue(pos, out point))
			{
				return;
			}
			
			if(Loading.IsMap && !Loading.IsLoading)
			{
				string objName = point.gameObjectName;
				if (objName != string.Empty) {

					GameObject obj = FindPointObject (objName);
					if (obj != null) 
					{
						// Assumes the point object carries a FortPoint. UpdateSpecialState then
						// recomputes the fort's state from the new end time.
						FortPoint fort = obj.GetComponent<FortPoint>();
						fort.shieldEndTime = double.Parse (arg [2]);
						fort.UpdateSpecialState();
					}
				}
			}
		}
	}

	/// <summary>
	/// arg[2] is a JSON object whose keys are the city status codes read from Lua constants. Each
	/// of the four end times (burn, smoke, shield, anti-scout) is copied onto
	/// ForDemoFakeHeadQuaters. A status absent from the JSON resets its time to 0, so the object
	/// has to list every status that is still active.
	/// </summary>
	public void OnCityStatusChanged(string[] arg)
	{
		int pos = int.Parse (arg [0]);
		int map = int.Parse(arg[1]);
		LitJson.JsonData status = LitJson.JsonMapper.ToObject(arg[2].ToString());
		// The IDictionary view is used only for the Contains checks; the values themselves are
		// read through the JsonData indexer.
		IDictionary statusDict = status as IDictionary;
		// Prefixing string.Empty turns the Lua constant into its string form so it can act as a
		// JSON key; for example, a constant 3 becomes the key "3".
		string burnEndTime = string.Empty + InvokeLua.Instance.GetLuaConst("SA_Proto.CITY_STATUS_BURN");
		string smokeEndTime = string.Empty + InvokeLua.Instance.GetLuaConst("SA_Proto.CITY_STATUS_SMOKE");
		string shieldEndTime = string.Empty + InvokeLua.Instance.GetLuaConst("SA_Proto.CITY_STATUS_SHIELD");
		string antiScoutEndTime = string.Empty + InvokeLua.Instance.GetLuaConst("SA_Proto.CITY_STATUS_ANTISCOUT");
		
		Dictionary<int, CPointBase> d;
		if(mapInfo.TryGetValue(map, out d))
		{
			CPointBase point;
			if(!d.TryGetValue(pos, out point))
			{
				return;
			}
			
			if(Loading.IsMap && !Loading.IsLoading)
			{
				string objName = point.gameObjectName;
				if (objName != string.Empty) {

					GameObject obj = FindPointObject (objName);
					if (obj != null) 
					{
						ForDemoFakeHeadQuaters hq = obj.GetComponent<ForDemoFakeHeadQuaters>();
						if(statusDict.Contains(burnEndTime))
						{
							hq.burnEndTime = double.Parse(status[burnEndTime].ToString());
						}
						else
						{
							hq.burnEndTime = 0;
						}
						if(statusDict.Contains(smokeEndTime))
						{
							hq.smokeEndTime = double.Parse(status[smokeEndTime].ToString());
						}
						else
						{
							hq.smokeEndTime = 0;
						}
						if(statusDict.Contains(shieldEndTime))
						{
							hq.shieldEndTime = double.Parse(status[shieldEndTime].ToString());
						}
						else
						{
							hq.shieldEndTime = 0;
						}
						if(statusDict.Contains(antiScoutEndTime))
						{
							hq.antiScoutEndTime = double.Parse(status[antiScoutEndTime].ToString());
						}
						else
						{
							hq.antiScoutEndTime = 0;
						}
						hq.UpdateSpecialState();
					}
				}
			}
		}
	}

	public void UseCachedOceanPoints(int viewTileKey)
	{
	}
	
	/// <summary>
	/// For each of the three icon-war lists (friendly, enemy, third), the flag point is refreshed
	/// first and then projected through Camera.main into viewport space, where 0 to 1 spans the
	/// visible screen on each axis.
	/// </summary>
	public void UpdateIconWarPos()
	{
		string pointStr = string.Empty;
		for (int n = 0, max = m_allIconWarPointFriendly.Count; n < max; n++) 
		{
			ForDemoFakeBase forDemoFakeBase = m_allIconWarPointFriendly[n];
			// Packs the grid coordinate into one int as x*10000 + y, so (12, 345) gives 120345.
			// The packing stays unique only while y is below 10000.
			int pos = (int)forDemoFakeBase.c_pos.x*10000 + (int)forDemoFakeBase.c_pos.y;
			Vector2 center = WorldMapConfig.CoordinateToPos(forDemoFakeBase.c_pos);
			forDemoFakeBase.UpdateMapFlagPos();
			Vector3 screenPos = forDemoFakeBase.mapFlagPoint.position;
			Vector3 viewportPos = Camera.main.WorldToViewportPoint(screenPos);
			// Each entry is a (char)1 followed by pos, then x and y, each preceded by its own
			// (char)1. Invariant culture keeps the decimal separator a dot on every device locale.
			pointStr += (char)1 + pos.ToString() + (char)1 + viewportPos.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + (char)1 + viewportPos.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		for (int n = 0, max = m_allIconWarPointEnemy.Count; n < max; n++) 
		{
			ForDemoFakeBase forDemoFakeBase = m_allIconWarPointEnemy[n];
			int pos = (int)forDemoFakeBase.c_pos.x*10000 + (int)forDemoFakeBase.c_pos.y;
			Vector2 center = WorldMapConfig.CoordinateToPos(forDemoFakeBase.c_pos);
			forDemoFakeBase.UpdateMapFlagPos();
			Vector3 screenPos = forDemoFakeBase.mapFlagPoint.position;
			Vector3 viewportPos = Camera.main.WorldToViewportPoint(screenPos);
			pointStr += (char)1 + pos.ToString() + (char)1 + viewportPos.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + (char)1 + viewportPos.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
		for (int n = 0, max = m_allIconWarThird.Count; n < max; n++) 
		{
			ForDemoFakeBase forDemoFakeBase = m_allIconWarThird[n];
			int pos = (int)forDemoFakeBase.c_pos.x *10000 + (int)forDemoFakeBase.c_pos.y;
			Vector2 center = WorldMapConfig.CoordinateToPos(forDemoFakeBase.c_pos);
			forDemoFakeBase.UpdateMapFlagPos();
			Vector3 screenPos = forDemoFakeBase.mapFlagPoint.position;
			Vector3 viewportPos = Camera.main.WorldToViewportPoint(screenPos);
			pointStr += (char)1 + pos.ToString() + (char)1 + viewportPos.x.ToString(System.Globalization.CultureInfo.InvariantCulture) + (char)1 + viewportPos.y.ToString(System.Globalization.CultureInfo.InvariantCulture);
		}
	}
	
	/// <summary>
	/// Empties the three icon-war lists without touching the objects they reference.
	/// </summary>
	public void RemoveAllIconWar()
	{
		m_allIconWarPointFriendly.Clear ();
		m_allIconWarPointEnemy.Clear ();
		m_allIconWarThird.Clear ();
	}

	/// <summary>
	/// Each collection is null-checked before Clear, so this can run before any of them has been
	/// created. It clears references only and destroys no GameObjects.
	/// </summary>
	public void OnMapUnload() {
		//地图卸载时不会移除TerrainManager这个组件，使前一个区域的OceanAnima动画周期会混乱。需要在地图卸载时停止动画。 
		if (CreateOceanTile.Instance != null) {
			CreateOceanTile.Instance.StopAllCoroutines();
		}

		if (m_allBase != null) {
			m_allBase.Clear();
		}
		
		if (m_allMapCity != null) {
			m_allMapCity.Clear();
		}
		
		if (fordemo != null) {
			fordemo.Clear();
		}
		
		if (m_allFlagPoint != null) {
			m_allFlagPoint.Clear();
		}
		
		if (m_allIconWarPointFriendly != null) {
			m_allIconWarPointFriendly.Clear ();
		}
		
		if (m_allIconWarPointEnemy != null) {
			m_allIconWarPointEnemy.Clear ();
		}
		
		if (m_allIconWarThird != null) {
			m_allIconWarThird.Clear ();
		}
		
		if (m_allCitys != null) {
			m_allCitys.Clear();
		}
		
		if (m_allTurret != null) {
			m_allTurret.Clear();
		}
	}
	
	/// <summary>
	/// Linear scan of fordemo that compares c_pos using Unity's Vector2 ==, which tolerates tiny
	/// floating-point differences. The first match wins, and null means no point sits at that
	/// coordinate.
	/// </summary>
	public GameObject FindObjByPos(Vector2 pos)
	{
		for(int i = 0, icount = fordemo.Count; i < icount; i++)		
		{
			if(pos == fordemo[i].c_pos)
			{
				return fordemo[i].gameObject;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Sets cityRefresh to the MapCityBuilding on the Base child for the first city owned by
	/// playerid, or to null when none matches. The index found in m_allCitys is used to index
	/// fordemo, so the two lists must stay in the same order.
	/// </summary>
	public void SetMapCity(long playerid)
	{
		for(int i = 0, icount = m_allCitys.Count; i < icount; i++)
		{
			if(m_allCitys[i].playerID == playerid)
			{
				cityRefresh = fordemo[i].transform.Find("Base").GetComponent<MapCityBuilding>();
				return;
			}
		}
		cityRefresh = null;
	}

	/// <summary>
	/// Forwards the camera zoom factor t to every troop in allTroops2 so that all troop markers
	/// rescale together.
	/// </summary>
	public void UpdateZoomPointByCameraTrans( float t )
	{
		foreach(WorldMapTroopInfo info in allTroops2.Values)
		{
			info.troop.ZoomPointByCameraTrans(t);
		}
	}
	
	public void UpdateZoomMarchByCameraTrans( float t )
	{
		foreach(WorldMapTroopInfo info in allTroops2.Values)
		{
			info.troop.ZoomPointByCameraTrans( t );
		}
	}

	/// <summary>
	/// Does nothing while the camera debug flag is on. Otherwise it sets m_readyToTransIn on the
	/// BattleObjCreator under the point at pos; a missing point is ignored.
	/// </summary>
	public void SetBattlePos( Vector2 pos )
	{
		if (CameraUtils.Instance.debug == true)
			return;
		GameObject obj = GameObject.Find("CameraGroup");
		GameObject worldPoint = FindObjByPos (pos);
		if (worldPoint != null)
		{
			worldPoint.GetComponentInChildren<BattleObjCreator>().m_readyToTransIn = true;
		}
	}
	
	/// <summary>
	/// 在府邸点触发
	/// </summary>
	/// <param name="pos">Position.</param>
	public void SetCityPos( Vector2 pos )
	{
		// Only a headquarters point owned by the current role moves the camera to the player's
		// city. Every other point type falls through with no effect.
		GameObject obj = FindObjByPos (pos);
		if (obj != null) 
		{
			ForDemoFakeBase cityPoint = obj.GetComponent<ForDemoFakeBase> ();
			ForDemoFakeHeadQuaters headPoint = obj.GetComponent<ForDemoFakeHeadQuaters> ();
			MonsterPoint monster = obj.GetComponent<MonsterPoint> ();
			ForDemoFakeResources resourcePoint = obj.GetComponent<ForDemoFakeResources>();
			long playerid = cityPoint.playerID;
			if(headPoint != null)
			{
				if(playerid == RoleMgr.CurrentRole.playerID)//如果是自己的主城才打开拖动
				{
					CameraUtils.Instance.MapMoveAndZoomToMyCity();
				}
			}
			else if(monster == null && resourcePoint != null)
			{
			}
		}
	}
	
	public void SetCameraTrans()
	{
	}
	
	public void CheckZoomInCity()
	{
	}
	
	public bool IsCameraNearCity() 
	{
		// True only while the main camera's level of detail is in the City state.
		return MainCameraController.Instance.curLodInfo.lodState == ELodState.City;
	}
	
	/// <summary>
	/// 将多人会战加入到管理中
	/// </summary>
	/// <param name="bocM"></param>
	public void AddToMapBattle(BattleObjCreatorMap bocM)
	{
		// The duplicate guard keeps each battle in the list at most once, so RemoveFromMapBattle's
		// single Remove is enough to take it out.
		if(!IsMapBattleInList(bocM))
			m_allMapBattle.Add(bocM);
	}
	
	/// <summary>
	/// 将多人会战移出管理
	/// </summary>
	/// <param name="bocM"></param>
	public void RemoveFromMapBattle(BattleObjCreatorMap bocM)
	{
		m_allMapBattle.Remove(bocM);
	}
	
	/// <summary>
	/// 查找某一战斗是否在战场管理里面
	/// </summary>
	public bool IsMapBattleInList(BattleObjCreatorMap bocM)
	{
		for(int i = 0; i < m_allMapBattle.Count; i++)
		{
			if(m_allMapBattle[i] == bocM)
				return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// 通过战场的 ID 找到对应的战场实例
	/// </summary>
	public BattleObjCreatorMap FindeMapBattleByBattleID(long battleID)
	{
		for(int i = 0; i < m_allMapBattle.Count; i++)
		{
			// The bool test on the element skips entries whose Unity object has been destroyed
			// before GetBattleID is called on them.
			if(m_allMapBattle[i] && m_allMapBattle[i].GetBattleID() == battleID)
			{
				return m_allMapBattle[i];
			}
					
		}
		return null;
	}
	/// <summary>
	/// //PVE战斗管理
	/// </summary>
	/// <param name="bocM"></param>
	public void AddToMapFVBattle(FVMapBattleField bocM)
	{
		// Applies the same duplicate guard as the multi-player list, here to the PVE battle fields
		// in m_allMapFVBattle.
		if ( !IsMapFVBattleInList(bocM) )
			m_allMapFVBattle.Add(bocM);
	}
	
	public void RemoveFromMapFVBattle(FVMapBattleField bocM)
	{
		m_allMapFVBattle.Remove(bocM);
	}
	
	public bool IsMapFVBattleInList(FVMapBattleField bocM)
	{
		for(int i = 0; i < m_allMapFVBattle.Count; i++)
		{
			if(m_allMapFVBattle[i] == bocM)
				return true;
		}
		
		return false;
	}
	
	public FVMapBattleField FindeMapFVBattleByBattleID(long battleID)
	{
		for(int i = 0; i < m_allMapFVBattle.Count; i++)
		{
			// As with multi-player battles, destroyed entries are skipped and the first ID match
			// is returned.
			if(m_allMapFVBattle[i] && m_allMapFVBattle[i].GetBattleID() == battleID)
			{
				return m_allMapFVBattle[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Does nothing before the game has been entered. Otherwise it makes the battle with battleID
	/// current in m_mapBattleNow, sets up attacker and defender info before starting the refresh,
	/// and then sets the direction from battlePos. Later RefreshMapBattle calls go to this battle.
	/// </summary>
	public void StartRefreshMapBattle(long battleID, int battlePos)
	{
		if (! getInstance().hasEnterGame) {
			return;
		}
		m_mapBattleNow = FindeMapBattleByBattleID(battleID);
		if(m_mapBattleNow == null)
		{
			Debug.LogWarning("Try To Start Refresh None exist BattleID Battle");
			return;
		}
		
		m_mapBattleNow.TryToInitAtkDefInfo();
		m_mapBattleNow.StartMapBattleRefresh();
		
		m_mapBattleNow.SetMapBattleDir(battlePos);
	}
	
	/// <summary>
	/// 某一副本战场结束战场刷新
	/// </summary>
	public void EndRefreshMapBattle(long battleID)
	{
		if (! getInstance().hasEnterGame) {
			return;
		}
		// With no current battle there is nothing to end.
		if(m_mapBattleNow == null)
		{
			Debug.LogWarning("Try To End Refresh None exist BattleID Battle");
			return;
		}
		
		// Only the current battle can be ended. A different battleID is logged as an error and
		// ignored; it is never looked up.
		if(battleID != m_mapBattleNow.GetBattleID())	
		{
			Debug.LogError("End Refresh Map Battle ID is not correct");
			return;
		}
		
		m_mapBattleNow.EndMapBattleRefresh();
		m_mapBattleNow.TryToRefreshBattleHudInfo();
	}
	
	 //原冲锋号伤害
	public void RefreshMapBattle(long troopid, int soldiertype, int pos, long hp, long maxhp, int isattacker, int ismonster, bool isStart, string troopname, int unionicon, string playerHead, long playerid, long unionid, int troopnum, 
		int primaryIndex, int isCritical, long heroID,int maxLevel, int primaryLevel, int rallyIndex, int specialFx)
	{
		// Acts on whichever battle m_mapBattleNow holds, with no battle ID check. It passes false
		// for the flag that NewBoatMapBattle sets to true, and forwards isStart unchanged.
		if (m_mapBattleNow == null || ! getInstance().hasEnterGame) {
			return;
		}
			
		
		m_mapBattleNow.MapBattleCreateBoat(troopid, soldiertype, pos, hp, maxhp, isattacker, ismonster, false, isStart, troopname, unionicon, playerHead, playerid, unionid, troopnum,
			primaryIndex,isCritical, heroID, maxLevel, primaryLevel, rallyIndex, specialFx);
	}
	
	/// <summary>
	/// 战场上某一孔内退出情况
	/// </summary>
	public void DeleteMapBattleBoat(long battleID, long troopID)
	{
		// Replaces m_mapBattleNow with the looked-up battle, or with null when it is not found.
		// Later RefreshMapBattle calls therefore go to this battle as well.
		m_mapBattleNow = FindeMapBattleByBattleID(battleID);
		if(m_mapBattleNow == null)
		{
			return;
		}
		
		m_mapBattleNow.RemoveMapBattleBoat(troopID);
	}
	
	/// <summary>
	/// 副本伤害 伤害计算 
	/// </summary>
	public void MapBattleCastSkill(long battleID, int isattacker, int pos, int targetPos, int skillId, long damage)
	{
		// Like DeleteMapBattleBoat, this replaces the current battle before casting. An unknown
		// battleID leaves m_mapBattleNow null and drops the cast.
		m_mapBattleNow = FindeMapBattleByBattleID(battleID);
		if(m_mapBattleNow == null)
		{
			return;
		}
		
		m_mapBattleNow.CastSkill(isattacker, pos, targetPos, skillId, damage);
	}
	

	/// <summary>
	/// 军队撤退
	/// </summary>
	public void RetreatMapBattleBoat(long battleID, long troopID)
	{
		// Marks the troop as retreating in the looked-up battle, which also becomes the current
		// battle.
		m_mapBattleNow = FindeMapBattleByBattleID(battleID);
		if(m_mapBattleNow == null)
		{
			return;
		}
		
		m_mapBattleNow.SetTroopRetreat(troopID);
	}
	
	/// <summary>
	/// 战场上单位无弹痕 冲锋号伤害
	/// </summary>
	public void NewBoatMapBattle(long battleID,int soldiertype, long troopid, int pos, long hp, long maxhp, int isattacker, int ismonster, string troopname, int unionicon, string playerHead, 
		long playerid, long unionid, int troopnum, int primaryIndex, int isCritical, long heroID ,int maxLevel = 1, int primaryLevel = 1, int rallyIndex = 0, int specialFx = 0)
	{
		// Creates the unit with the flag set to true and isStart set to false, the reverse of
		// RefreshMapBattle, and makes this battle current. The optional parameters default to
		// level 1, rally index 0 and no special effect.
		m_mapBattleNow = FindeMapBattleByBattleID(battleID);
		if(m_mapBattleNow == null)
		{
			return;
		}
		
		m_mapBattleNow.MapBattleCreateBoat(troopid, soldiertype, pos, hp, maxhp, isattacker, ismonster, true, false, 
			troopname, unionicon, playerHead, playerid, unionid, troopnum , primaryIndex ,isCritical, heroID, maxLevel, primaryLevel, rallyIndex, specialFx);
	}
	
	///<summary>
	///世界地图任务点根据tip要求图标
	///</summary>
	public void OnWorldMissionTipChanged(string[] args)
	{
		// Arguments are map, pos, the in-mission flag (1 means in mission), tip type, tip args and
		// tip time as a double. The point's data fields are written only if it already holds an
		// isInMission entry, but the TipPos component is updated either way.
		int map = int.Parse(args[0]);
		int pos = int.Parse(args[1]);
		int isInMission = int.Parse(args[2]);
		string tipType=args[3];
		string tipArgs=args[4];
		double tipTime=double.Parse(args[5]);		
		
		Dictionary<int, CPointBase> d;
		if(!mapInfo.TryGetValue(map, out d))                 
		{
			return;
		}
		CPointBase point;
		if(!d.TryGetValue(pos, out point))                 
		{
			return;
		}
		if(point == null)
			return;
		
		int isInMissionNow;
		if(point.TryGet("isInMission", out isInMissionNow))
		{
			point.TrySet("isInMission",isInMission);
			point.TrySet("TipType",tipType);
			point.TrySet("TipArgs",tipArgs);
			point.TrySet("TipTime",tipTime);
		}
		
		string objName = point.gameObjectName;
		if (objName != string.Empty) {
			GameObject obj = FindPointObject (objName);
			if (obj != null) {
				TipPos tip=obj.GetComponent<TipPos>();
                // Adds TipPos on first use so that later calls reuse the same component.
                if (!tip) tip = obj.AddComponent<TipPos>();
                tip.Init(isInMission == 1, tipType, point.pos.ToString(), tipArgs, 0, tipTime,
                    0,null,0,false,false);
			}
		}
		
	}
	
    ///<summary>
    ///世界地图npc状态改变
    ///</summary>
    public void OnWorldNPCEffectChanged(string[] args)
    {
        // Arguments are map, pos and an integer effect state, which is handed to the NPCEffect on
        // the point's mesh. Points whose mesh has no NPCEffect are skipped.
        int map = int.Parse(args[0]);
        int pos = int.Parse(args[1]);
        int state = int.Parse(args[2]);

        Dictionary<int, CPointBase> d;
        if (!mapInfo.TryGetValue(map, out d))
        {
            return;
        }
        CPointBase point;
        if (!d.TryGetValue(pos, out point))
        {
            return;
        }
        if (point == null)
            return;

        string objName = point.gameObjectName;
        if (objName != string.Empty)
        {
            GameObject obj = FindPointObject(objName);
            if (obj != null)
            {
                GameObject mesh = obj.GetComponent<ForDemoFakeBase>().mesh;
                NPCEffect effect = mesh.GetComponent<NPCEffect>();
                if (effect)
                {
                    effect.SetEffect(state);
                }
            }
        }
    }
	
	///<summary>
	///点击地图上宝箱领取奖励后播放动画
	///</summary>
	public void OnMapGetReward(string[] arg)
	{
		string type = arg [0];
		int map = int.Parse(arg[1]);
		int point = int.Parse(arg[2]);
		
		Dictionary<int, CPointBase> d;
		CPointBase p;
		if(mapInfo.TryGetValue(map, out d) && 
			d.TryGetValue(point, out p))
		{			
			string objName = p.gameObjectName;
			// Runs only on a shown, non-loading map. It looks for mesh/baoxiang under the point's
			// mesh object and leaves the chest untouched if either child is missing.
			if (objName != string.Empty && Loading.IsMap && !Loading.IsLoading) 
			{
				GameObject obj = FindPointObject (objName);
				if (obj != null) 
				{
					GameObject mesh = obj.GetComponent<ForDemoFakeBase>().mesh;
					Transform meshtf = mesh.transform.Find("mesh");
					if(null == meshtf)
						return;
					Transform BaoxiangTransform = meshtf.Find("baoxiang");
					if(BaoxiangTransform)
					{
						GameObject BaoxiangGameObject = BaoxiangTransform.gameObject;
						Animation animation = BaoxiangGameObject.GetComponent<Animation>();
						// Iterating an Animation yields its AnimationState entries. The break
						// ensures only the first clip whose name contains "_open" is played.
						foreach(AnimationState state in animation)
						{
							if(state.name.Contains("_open"))
							{
								animation.Play(state.name);
								break;
							}
						}
					}					
				}
			}
		}
	}
	
	/// <summary>
	/// Builds an NPC point object from NPCMgr's prefab via InstantiatePoint, parents it under
	/// resourcePointRoot when that root exists, and renames it to objName.
	/// </summary>
	public GameObject GetNewNPCObject(string prefabName, string objName, string pointType)
	{

		GameObject prefab = NPCMgr.getInstance().GetNPCPrefab( prefabName );
		GameObject obj = InstantiatePoint( pointType , objName,prefab );
		if(resourcePointRoot != null)
			obj.transform.parent = resourcePointRoot.transform;
		obj.name = objName;
		return obj;
	}
	
	/// <summary>
	/// Keeps one moving object per playerID and objID in m_movingObjs. The inner dictionary and the
	/// GameObject are created the first time an ID is seen and reused afterwards. Every call
	/// re-initialises ObjectMoving with the new start and end times and the source and destination
	/// positions. Calls made while the map is hidden or still loading are dropped.
	/// </summary>
	public void UpdateMovingObjs(long playerID, int objID, string prefabName, double startTime, double endTime, int srcPos, int destPos )
	{
		if(!Loading.IsMap || Loading.IsLoading)
		{
			return;
		}
		
		// The object name joins prefab and ID; prefab "boat" with objID 5 gives "boat_5".
		string embattleName = prefabName+"_"+objID;
		if(!m_movingObjs.ContainsKey(playerID))
		{
			m_movingObjs.Add( playerID, new Dictionary<int,GameObject>() );
		}
		Dictionary<int,GameObject> eMap = m_movingObjs[playerID];
		
		GameObject obj;	
		GameObject prefab;
		if(!eMap.ContainsKey(objID))
		{
			prefab = NPCMgr.getInstance().GetNPCPrefab( prefabName );
			obj = InstantiatePoint( "NPCMovingPoint" , embattleName,prefab );
			if(resourcePointRoot != null)
				obj.transform.parent = resourcePointRoot.transform;
			obj.name = embattleName;
			eMap.Add(objID, obj );
		}
		else
		{
			obj=eMap[objID];
		}
		ObjectMoving moving = obj.GetComponent<ObjectMoving>();
		if (!moving) {
			moving = obj.AddComponent<ObjectMoving>();
		}
		moving.Init( playerID, objID, startTime, endTime, srcPos, destPos);
	}
	
	public void CheckOpenBuildMenuInMap()
	{
		// Opens the building menu at once when already in the city view. From the map view or any
		// other menu state, it first moves the camera to the player's city and passes
		// OpenBuildingMenu as the callback of that move.
		if (MainCameraController.Instance.curMenuState == EMenuState.City) {
			OpenBuildingMenu();
		} else if (MainCameraController.Instance.curMenuState == EMenuState.Map) {
            CameraUtils.Instance.MapMoveAndZoomToMyCity(OpenBuildingMenu);
        }else{
			CameraUtils.Instance.MiniMapMoveAndZoomToMyCity( OpenBuildingMenu );	
		}
	}
	
	private void OpenBuildingMenu()
	{
		LuaMessageMgr.SendMessage("OpenBuildingMenu", string.Empty);
	}

    public void EnterMyCityMap(bool isNeedPlaySound = false)
    {
        // Outside the city view, the camera moves to the player's city with a null callback, the
        // value 3 and the sound flag. Inside the city view, the camera is stopped before the city
        // building focus is restored.
        if (CameraUtils.Instance.CameraCtr.curMenuState != EMenuState.City)
        {
            CameraUtils.Instance.MapMoveAndZoomToMyCity(null, 3, isNeedPlaySound);
        }
        else
        {
            CameraUtils.Instance.StopCamera();
            CameraUtils.Instance.FocusMyCityBuildingRecover();
        }
    }

    public void EnterCityMap(Vector2 pos)
    {
		// Map positions are 2D on the ground plane, so y becomes world z and the height is 0.
		Vector3 v = new Vector3(pos.x,0,pos.y);
				
		CameraUtils.Instance.MapMoveAndZoomToPos(v, 18.671f, false);
    }
	
	/// <summary>
	/// 返回当前视野中心的分块ID
	/// </summary>
	/// <returns>The current view tile key.</returns>
	public int GetCurViewTileKey() {
		return m_viewTileKey;
	}
	
	public void TryToZoomOutCity(float zoomSpeed = 1f)
	{

		CameraUtils.Instance.StopCamera();
		//拉开至75的高度
		CameraUtils.Instance.ZoomToDis(75, null, 0.5f, 0.5f, zoomSpeed);
	}
	
	/// <summary>
	/// 根据BUILDING_MAP格式添加主城建筑
	/// </summary>
	/// <param name="info"></param>
	public void AddMapBuilding(Dictionary<string, object> info, MapCityBuilding mapCity)
	{
		// The dictionary must hold tileKey and pos as boxed int and playerID as boxed long,
		// because the casts unbox exactly those types. The cached city from CityData is preferred;
		// only a cache miss builds one from simpleBuildingInfo, split on (char)2 at map detail
		// level.
		int tileKey = (int)info["tileKey"];
		int pos = (int)info["pos"];
		long playerID = (long)info["playerID"];
		
		CacheCity city = CityData.Instance.GetCity (tileKey, pos, playerID);
		if (city == null) {
			string simpleInfo = (string)info["simpleBuildingInfo"];
			city = CacheCity.CreateCacheCity (simpleInfo, (char)2, ECityDetailLevel.Map);
		}
		
		mapCity.OnBuildingChanged (city);
	}

	public void AddMapBuilding(CPointBase info, MapCityBuilding mapCity)
	{
		// Same flow as the dictionary overload, but the keys are read from the CPointBase fields
		// and simpleBuildingInfo comes through TryGet.
		int tileKey = info.tileKey;
		int pos = info.pos;
		long playerID = info.playerID;

		CacheCity city = CityData.Instance.GetCity (tileKey, pos, playerID);
		if (city == null) 
		{
			string simpleInfo;
			info.TryGet<string>("simpleBuildingInfo", out simpleInfo);
			city = CacheCity.CreateCacheCity (simpleInfo, (char)2, ECityDetailLevel.Map);
		}
		
		mapCity.OnBuildingChanged (city);
		
	}
	
	public void AddMapTowerBuilding(int holeNpcID, MapCityBuilding mapCity)
	{
		// Only holes that have tower data from SetTowerBuildingInfo receive buildings; any other
		// ID is ignored.
		if (m_TowerBuildingInfo.ContainsKey (holeNpcID))
		{
			List<SMapBuildingInfo> lb = m_TowerBuildingInfo[holeNpcID];

			mapCity.AddTowerBuilding(lb);
		}
		
	}
	
	/// <summary>
	/// 废弃！！！
	/// </summary>
	/// <param name="tileKey"></param>
	/// <param name="posKey"></param>
	/// <returns></returns>
	public GameObject GetMapObject(int tileKey, int posKey)
	{
		Dictionary<int, CPointBase> d;
		CPointBase point;
		if(mapInfo.TryGetValue(tileKey, out d))
		{
			if(d.TryGetValue(posKey, out point))
			{
				// Returns the object found by the point's stored name, or null when the tile or
				// position is unknown.
				return FindPointObject(point.gameObjectName);
			}
		}
		return null;
	}
	
	public void LoadMyMapCityEnd()
	{
		// Prepares the dark sea and area decoration and warms up shaders, then enables the camera
		// and clouds and tells Lua the city has loaded. A shader warm-up exception is logged and
		// does not stop the remaining steps. The move to the player's city is skipped during the
		// area-selection phase.
		TerrainManager.getInstance().InitDarkSea();
        TerrainManager.getInstance().InitRectAreaDecoration();

        try {
            Shader.WarmupAllShaders();
        } catch (Exception e) {
            DebugUtils.LogError(e.Message);
        }
		CameraUtils.Instance.SetCameraEnable (true);
		CameraCloud.Instance.isOn = true;
		LuaMessageMgr.SendMessage ("OnLoadMyMapCityEnd", string.Empty);

        if (!bIsInSelectAreaPhaseFlag)
        {
            CameraUtils.Instance.OnEnterGameMoveToMyCity();
        }
	}

	public void SetTowerBuildingInfo(string info)
	{
		// Rebuilds m_TowerBuildingInfo from scratch. Records are separated by (char)2 and fields
		// by (char)1, and field 0 holds the hole NPC ID. Each step of four from index i reads id,
		// tx and ty from i+1 to i+3. For a record 7,1,5,6 the loop reads id 1, tx 5, ty 6 and
		// stops at i = 4. A repeated hole ID makes Dictionary.Add throw.
		m_TowerBuildingInfo.Clear();

		string[] StrArray = info.Split ((char)2);
		for(int idx=0;idx<StrArray.Length;idx++)
		{
			List<SMapBuildingInfo> lb = new List<SMapBuildingInfo>();
			string[] datas = StrArray[idx].Split((char)1);
			int holeNpcId = int.Parse(datas[0]);
			
			for(int i=0; i<datas.Length; i+=4)
			{
				SMapBuildingInfo bInfo;
				bInfo.id = int.Parse(datas[i+1]);
				bInfo.tx = int.Parse(datas[i+2]);
				bInfo.ty = int.Parse(datas[i+3]);
				lb.Add(bInfo);
			}
			
			m_TowerBuildingInfo.Add(holeNpcId, lb);
		}
	}
	
	/// <summary>
	/// 金矿UI
	/// </summary>
	/// <param name="args"></param>
	public void UpdateSuperMineUI(string[] args)
	{
        // Fewer than four arguments means the super mine UI should go away, and its object is
        // destroyed if one exists. Otherwise the args are seed, pos and map, and the whole array
        // is passed to UIMap.
        if (args.Length < 4)
        {
            if (UIManager.GetInstance().superMineUITrans != null)
            {
                UnityEngine.Object.Destroy(UIManager.GetInstance().superMineUITrans.gameObject);
            }
            return;
        }
				
		int seed = int.Parse (args [0]);
		int pos = int.Parse (args [1]);
		int map = int.Parse (args [2]);
		
		if (mapInfo.ContainsKey (map)) 
		{
			// Only one super mine UI exists. It is created and placed once, at the position plus
			// the terrain offset for the seed and raised 1.8 above the ground; later calls only
			// refresh its content.
			if(UIManager.GetInstance().superMineUITrans == null)
			{
				GameObject obj = UIManager.GetInstance().GetMapUIObj();
				Vector2 ofst = TerrainManager.getInstance().GetSuperMineShowOffPos (seed, 1);
					
				Vector2 p = WorldMapConfig.CoordinateToPos (pos) + ofst;
				obj.transform.position = new Vector3 (p.x, 0, p.y)+new Vector3(0, 1.8f, 0);
				UIManager.GetInstance().superMineUITrans = obj.transform;
				UIMap ui = UIManager.GetInstance().superMineUITrans.GetComponent <UIMap>();
				ui.uiType = UIType.superMine;
				ui.ShowSuperMineMapUI (args);
				
				LodUIMap lodUIMap = obj.GetComponent<LodUIMap> ();
				if (lodUIMap != null) {
					// Flags LodUIMap for a single update after the content has changed.
					lodUIMap.isNeedUpdateOnce = true;
				}
			}
			else
			{
				
				UIManager.GetInstance().superMineUITrans.GetComponent <UIMap>().ShowSuperMineMapUI (args);
			
				
				LodUIMap lodUIMap = UIManager.GetInstance().superMineUITrans.GetComponent<LodUIMap> ();
				if (lodUIMap != null) {
					lodUIMap.isNeedUpdateOnce = true;
				}
				
			}
		}
	}
	
	public void DestroyFortUI (int pos) 
	{
		Dictionary<int, Transform> fortUITrans = UIManager.GetInstance ().FortUITrans;
		// The entry is removed from FortUITrans before its object is destroyed, so the dictionary
		// holds no transform for a destroyed fort UI. Unknown positions are ignored.
		if (fortUITrans.ContainsKey (pos)) {
			Transform uiTran = fortUITrans [pos];
			fortUITrans.Remove (pos);
			UnityEngine.Object.Destroy (uiTran.gameObject);
		}
	}
	
	/// <summary>
	/// 要塞UI
	/// </summary>
	/// <param name="args"></param>
	public void UpdateFortUI(string[] args)
	{
		
		// Fort UIs are keyed by pos in FortUITrans. An existing one is refreshed with the whole
		// args array. A new one is taken from GetMapUIObj, placed at the position plus the terrain
		// offset for seed and level at height 0.5, and registered before its content is shown.
		int seed = int.Parse (args [0]);
        int level = int.Parse(args[1]);
		int pos = int.Parse (args [2]);
		int map = int.Parse(args[3]);
		
		Dictionary<int, Transform> fortUITrans = UIManager.GetInstance ().FortUITrans;
		if (fortUITrans.ContainsKey (pos)) 
		{
			Transform fortUITran = fortUITrans [pos];
			fortUITran.GetComponent<UIMap> ().ShowFortMapUI (args);

			LodUIMap lodUIMap = fortUITran.GetComponent<LodUIMap> ();
			if (lodUIMap != null) {
				lodUIMap.isNeedUpdateOnce = true;
			}
		} 
		else
		{
			GameObject obj = UIManager.GetInstance().GetMapUIObj();
			Transform fortUITran = obj.transform;
			Vector2 ofst = TerrainManager.getInstance().GetShowOffPos (seed, level);

			Vector2 p = WorldMapConfig.CoordinateToPos (pos) + ofst;
			obj.transform.position = new Vector3 (p.x, 0.5f, p.y);
			fortUITrans.Add (pos, fortUITran);
			
			UIMap fortUI = fortUITran.GetComponent <UIMap>();
			fortUI.uiType = UIType.fort;
			fortUI.ShowFortMapUI(args);
			
			LodUIMap lodUIMap = fortUITran.GetComponent<LodUIMap> ();
			if (lodUIMap != null) {
				lodUIMap.isNeedUpdateOnce = true;
			}
		}
		
	}
	
	/// <summary>
	/// 毒气塔UI
	/// </summary>
	/// <param name="args"></param>
	public void UpdateBTowerUI(string[] args)
	{
		// Tower UIs are keyed by seed rather than pos and are placed from the seed's coordinate.
		// Level -1 removes an existing UI and otherwise does nothing. An existing UI is refreshed
		// only when pos is 1. Any other case creates a new UI at the seed position plus the tower
		// offset, raised 1.2, and adds it to BTowerUITrans. Nothing happens when map is not in
		// mapInfo.
		int seed = int.Parse (args [0]);
		int map = int.Parse(args[1]);
		int level = int.Parse(args[2]);
		int pos = int.Parse(args[3]);
		
		if (mapInfo.ContainsKey (map)) 
		{
			
			if(UIManager.GetInstance().BTowerUITrans == null)
			{
				// The dictionary is created lazily on the first tower update.
				UIManager.GetInstance().BTowerUITrans = new Dictionary<int, Transform>();
			}
			
			if(UIManager.GetInstance().BTowerUITrans.ContainsKey(seed))
			{
				if(level == -1)
				{
					Transform tfm =  UIManager.GetInstance().BTowerUITrans [seed];
					if(tfm != null)
					{
						UnityEngine.Object.Destroy(tfm.gameObject );
					}
					UIManager.GetInstance().BTowerUITrans.Remove(seed);
				}
				else if (pos == 1) {
					Transform tfm =  UIManager.GetInstance().BTowerUITrans [seed];
					if(tfm != null)
					{
						UIMap ui = tfm.GetComponent<UIMap>();
						if(ui != null)
						{
							ui.ShowBTowerMapUI (level);
						}
					}
				}

			}
			else
			{
				if ( level == -1) {
					return ;
				}
				GameObject btower= UIManager.GetInstance().GetMapUIObj();
				if(btower != null)
				{
					Vector2 ofst = TerrainManager.getInstance().getTowerBPosShowOffset(seed);
					Vector2 p = WorldMapConfig.CoordinateToPos (seed) + ofst;
					btower.transform.position = new Vector3 (p.x, 0, p.y)+new Vector3(0, 1.2f, 0);
					
					UIMap fortUI = btower.GetComponent <UIMap>();
					if(fortUI != null)
					{
						fortUI.uiType = UIType.bTower;
						fortUI.ShowBTowerMapUI (level);
					}
					
					UIManager.GetInstance().BTowerUITrans.Add(seed, btower.transform);
				}
			}
		}
	}
}
