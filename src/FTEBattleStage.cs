using UnityEngine;

// Declared again in XLuaDelegate.cs (with [CSharpCallLua], the copy DelegateBridge builds): not built.
#if REPEATED_TYPES
public delegate string LuaGetTroopMainShipIcon(int mainShipID);
#endif

public class FTEBattleStage : MonoBehaviour {

	#region data
	public Transform[] basePoses;
	public Transform mainScyllaPos;
	public Transform[] scyllaPoses;

	public Transform tower;

	//新手结束后的结构，不进行战斗
	public Transform[] nofightBasePoses;
	public Transform[] nofightScyllaPoses;

	public GameObject fteTower;
	public GameObject fteDarkSea;

	public GameObject leiyunEFX;
	public GameObject bossSkillEFX;

	public GameObject[] paodans;
	public float[] paoDelta;
	int paodanIndex;
	bool isInit;
	#endregion

	GameObject towerPoint;
	GameObject mainScyllaPoint;

	bool hasInitAtkData = false;
	bool hasInitDefData = false;
	bool isUpdate;
	float m_time;

	bool showPaodan;
	public float paodanCycleTime;

	GameObject[] otherCityPoints;
	GameObject[] scyllaPoints;

	GameObject[] nofightCityPoints;
	GameObject[] nofightScyllaPoints;

	GameObject[] jiguangs;

	public int[] aniPointsIndex;
	public float[] aniDeltaTimes;
	public int cur_aniIndex;

	public int selfMainShipID;
	public Transform focusBoom;

	public TutorialConfig.TutorialTroopData m_atkTroop1;
	public TutorialConfig.TutorialTroopData[] m_atkTroops;
	public TutorialConfig.TutorialTroopData[] m_defTroops;

	#region UpdatePaodan
	/// <summary>
	/// Shell volley loop: while isUpdate, each shell waits paoDelta[paodanIndex] seconds after the
	/// last one, then the next shell appears. After the last step it idles paodanCycleTime seconds
	/// and starts the volley again.
	/// </summary>
	void Update () {
		if(showPaodan){
			if(isUpdate){
				m_time += Time.deltaTime;
				// paodans must hold at least paoDelta.Length + 1 entries, because the index is
				// raised before it is used. With three delays, shells 1 to 3 show after shells 0
				// to 2.
				if(paodanIndex < paoDelta.Length){
					if(m_time > paoDelta[paodanIndex]){
						paodanIndex++;
						GameUtils.TrySetAcitve(paodans[paodanIndex],true);
						m_time = 0;
					}
				}else{
					isUpdate = false;
					m_time = 0;
				}
			}else{
				m_time += Time.deltaTime;
				if(m_time > paodanCycleTime){
					ShowPaodan(true);
				}
			}
		}
	}

	/// <summary>
	/// Hides every shell first, so a replay or a stop never leaves shells from the last volley
	/// showing. When shown, shell 0 appears at once and Update reveals the rest.
	/// </summary>
	public void ShowPaodan(bool isShow){
		for(int i=0; i<paodans.Length; i++){
			GameUtils.TrySetAcitve(paodans[i],false);
		}

		showPaodan = isShow;
		isUpdate = isShow;
		if(isShow){
			paodanIndex = 0;
			m_time = 0;
			isUpdate = true;
			GameUtils.TrySetAcitve(paodans[paodanIndex],true);
		}
	}

	#endregion

	/// <summary>
	/// Runs once; isInit blocks a second build until the object is destroyed. InitBattleInfo must
	/// run before the points are built, because the city names come from TutorialConfig.m_atkNames.
	/// </summary>
	public void CreateFTEBattleScene(){
		if (isInit) {
			return;
		}

		for (int i = 0; i < paodans.Length; i++) {
			GameUtils.TrySetAcitve(paodans [i], false);
		}
		jiguangs = new GameObject[aniPointsIndex.Length + 1];

		isUpdate = false;
		showPaodan = false;
		paodanIndex = 0;
		m_time = 0;
		GameUtils.TrySetAcitve(leiyunEFX, false);
		GameUtils.TrySetAcitve(bossSkillEFX, false);

		InitBattleInfo();

		//建立所有基地信息
		int battlePointNum = basePoses.Length + nofightBasePoses.Length;
		// These TutorialMgr arrays are sized for fight and no-fight bases together, but only fight
		// scyllas (index 0 and up) write into them.
		TutorialMgr.getInstance().m_battlePoints = new GameObject[battlePointNum];
		TutorialMgr.getInstance().m_shipCreators = new FVMapBattleField[battlePointNum];
		TutorialMgr.getInstance().m_battleMaps = new TutorialMonsterBattle[battlePointNum];
		otherCityPoints = new GameObject[basePoses.Length];
		for (int i=0; i<basePoses.Length; i++){
			// The same cityInfo object is reused for every city, so GetOceanPointByInfo has to
			// read it during the call. Later loop passes overwrite its fields.
			CPointCity info = TutorialMgr.getInstance().cityInfo;
			Vector2 pp = WorldMapConfig.PosToCoordinate(basePoses[i].position.x, basePoses[i].position.z);
			info.pos = WorldMapConfig.GetMapKey((int)pp.x, (int)pp.y);
			info.gameObjectName = string.Empty;
			info.name = TutorialConfig.m_atkNames[i%TutorialConfig.m_atkNames.Length];
			info.playerID = i;
			// Levels cycle from 1 to 10 by index; for example index 12 gives level 3.
			info.cityLev = (i % 10) + 1;
			otherCityPoints[i] = WorldMapMgr.getInstance().GetOceanPointByInfo(info, false, true);
		}

		nofightCityPoints = new GameObject[nofightBasePoses.Length];
		for (int i=0; i<nofightBasePoses.Length; i++){
			CPointCity info = TutorialMgr.getInstance().cityInfo;
			Vector2 pp = WorldMapConfig.PosToCoordinate(nofightBasePoses[i].position.x, nofightBasePoses[i].position.z);
			info.pos = WorldMapConfig.GetMapKey((int)pp.x, (int)pp.y);
			info.gameObjectName = string.Empty;
			info.name = TutorialConfig.m_atkNames[i%TutorialConfig.m_atkNames.Length];
			info.playerID = i;
			info.cityLev = (i % 10) + 1;
			nofightCityPoints[i] = WorldMapMgr.getInstance().GetOceanPointByInfo(info, false, true);
		}

		scyllaPoints = new GameObject[scyllaPoses.Length];
		for (int i=0; i<scyllaPoses.Length; i++){
			scyllaPoints[i] = CreateFakeScylla(scyllaPoses[i], i, true);
		}

		nofightScyllaPoints = new GameObject[nofightScyllaPoses.Length];
		for (int i=0; i<nofightScyllaPoses.Length; i++){
			nofightScyllaPoints[i] = CreateFakeScylla(nofightScyllaPoses[i], i, false);
		}

		// Index -1 marks the player's own battle point and gives it level 1.
		mainScyllaPoint = CreateFakeScylla (mainScyllaPos, -1, true);

		CreateMTower();

		isInit = true;
	}
	/// <summary>
	/// Builds a map monster point at t. When isBattle is set, it also fits the point's Base child
	/// with a TutorialMonsterBattle: index -1 fills the TutorialMgr self slots and any other index
	/// fills slot [index]. The point must have a child named "Base" that carries an
	/// FVMapBattleField.
	/// </summary>
	GameObject CreateFakeScylla(Transform t, int index, bool isBattle){
        CPointMonster monsterInfo = CPointMonster.New();
        monsterInfo.pointType = "Monster";
        Vector2 coord = WorldMapConfig.PosToCoordinate(t.position.x, t.position.z);
        monsterInfo.pos = WorldMapConfig.GetMapKey((int)coord.x, (int)coord.y);
        // The tile key is the grid cell that holds the coordinate. For example, coord.x 25 with a
        // GridWidth of 10 gives tile column 2.
        int x = (int)Mathf.Floor(coord.x / WorldMapConfig.GridWidth);
        int y = (int)Mathf.Floor(coord.y / WorldMapConfig.GridHeight);
        monsterInfo.tileKey = WorldMapConfig.GetMapKey(x, y);
        monsterInfo.name = "scylla";
        monsterInfo.unionID = 0;
        monsterInfo.unionFlag = string.Empty;
        monsterInfo.owner = 1;
        monsterInfo.battleID = 0;
        // Levels go (index+2)%10+1, so index 0 gives 3 and index 8 gives 1.
        monsterInfo.level = ((index+2) % 10) + 1;
	    if(index == -1){
	        monsterInfo.level = 1;
	    }
        monsterInfo.strategySide = 4;
        monsterInfo.isElite = 0;
        monsterInfo.isInMission = 0;
        monsterInfo.TipType = "Mission";
        monsterInfo.TipArgs = "New";
        monsterInfo.TipTime = 0.0;
        monsterInfo.displayArray = new int[5];
        monsterInfo.displayArray[0] = 100;
        monsterInfo.displayArray[1] = 100;
        monsterInfo.displayArray[2] = 100;
        monsterInfo.displayArray[3] = 100;
        monsterInfo.displayArray[4] = 61150006;
        monsterInfo.scoutState = 0;
        monsterInfo.gameObjectName = string.Empty;
        monsterInfo.playerID = 0;
        GameObject point = WorldMapMgr.getInstance().GetOceanPointByInfo(monsterInfo, false, true);
		if(isBattle){
			if(index < 0){
				TutorialMgr.getInstance().m_selfBattlePoint = point;
				TutorialMgr.getInstance().m_selfShipCreator = point.transform.FindChild("Base").gameObject.GetComponent<FVMapBattleField>();
				TutorialMgr.getInstance().m_selfBattleMap = TutorialMgr.getInstance().m_selfShipCreator.gameObject.AddComponent<TutorialMonsterBattle>();
				TutorialMgr.getInstance().m_selfBattleMap.m_shipCreator = TutorialMgr.getInstance().m_selfShipCreator;
				TutorialMgr.getInstance().m_selfBattleMap.isSelf = true;
				TutorialMgr.getInstance().m_selfBattleMap.m_battleStage = this;
			}else{
				TutorialMgr.getInstance().m_battlePoints[index] = point;
				TutorialMgr.getInstance().m_shipCreators[index] = point.transform.FindChild("Base").gameObject.GetComponent<FVMapBattleField>();
				TutorialMgr.getInstance().m_battleMaps[index] = TutorialMgr.getInstance().m_shipCreators[index].gameObject.AddComponent<TutorialMonsterBattle>();
				TutorialMgr.getInstance().m_battleMaps[index].m_shipCreator = TutorialMgr.getInstance().m_shipCreators[index];
				TutorialMgr.getInstance().m_battleMaps[index].isSelf = false;
				TutorialMgr.getInstance().m_battleMaps[index].index = index;
				TutorialMgr.getInstance().m_battleMaps[index].m_battleStage = this;
			}
		}
		return point;
	}

	/// <summary>
	/// Removes the troops first, then the points and pooled objects. Each slot is set to null so a
	/// second call skips what is already gone.
	/// </summary>
	public void DestroySelf(){
		WorldMapMgr.getInstance().JudgeRemoveTroopByID(TutorialConfig.selfBackTroopID);
		WorldMapMgr.getInstance().RemoveAllTroops();

		if(otherCityPoints != null){
			for(int i=0; i<otherCityPoints.Length; i++){
				if(otherCityPoints[i] != null){
					WorldMapMgr.getInstance().DestroyPoint(otherCityPoints[i]);
					otherCityPoints[i] = null;
				}
			}
		}

		if(nofightCityPoints != null){
			for(int i=0; i<nofightCityPoints.Length; i++){
				if(nofightCityPoints[i] != null){
					// A no-fight point that is named "City" is left in place; only its reference
					// here is cleared.
					if(nofightCityPoints[i].name != "City"){
						WorldMapMgr.getInstance().DestroyPoint(nofightCityPoints[i]);
					}
					nofightCityPoints[i] = null;
				}
			}
		}

		if(scyllaPoints != null){
			for(int i=0; i<scyllaPoints.Length; i++){
				if(scyllaPoints[i] != null){
					WorldMapMgr.getInstance().DestroyPoint(scyllaPoints[i]);
					scyllaPoints[i] = null;
				}
			}
		}

		if(nofightScyllaPoints != null){
			for(int i=0; i<nofightScyllaPoints.Length; i++){
				if(nofightScyllaPoints[i] != null){
					WorldMapMgr.getInstance().DestroyPoint(nofightScyllaPoints[i]);
					nofightScyllaPoints[i] = null;
				}
			}
		}
		
		if (towerPoint != null) {
			PoolManager.Despawn(towerPoint);
			towerPoint = null;
		}


		if (fteTower != null) {
			PoolManager.Despawn(fteTower);
			fteTower = null;
		}


		if (mainScyllaPoint != null) {
			WorldMapMgr.getInstance().DestroyPoint (mainScyllaPoint);
		}

		if (fteDarkSea != null) {
			PoolManager.Despawn(fteDarkSea);
			fteDarkSea = null;
		}

		if (jiguangs != null) {
			for(int i=0; i<jiguangs.Length; i++){
				if(jiguangs[i] != null){
					GameObject.Destroy(jiguangs[i]);
					jiguangs[i] = null;
				}
			}
		}
	}


	#region MTower

	void CreateMTower()
	{
		fteTower = PoolManager.Spawn("tower_4");
		fteTower.transform.position = tower.position;


		fteDarkSea = PoolManager.Spawn ("DarkSea001");
		// Starts at zero scale, so the dark sea stays invisible until something scales it up.
		fteDarkSea.transform.localScale = Vector3.zero;
		fteDarkSea.transform.position = tower.position;
		Common.TraverseSetLayer(fteDarkSea,LayerMask.NameToLayer("Distort"));
		// Sea depth is refreshed after the distort layer is set, so the new dark sea is counted.
		CustomResManager.UpdateSeaDepth ();

		GameObject point = PoolManager.Spawn ("MTowerPoint");
        ForDemoFakeBase forDemo = point.GetComponent<ForDemoFakeBase>();
		if(forDemo != null){
            forDemo.m_canBattle = true;
			forDemo.OnSpawn();
		}
		ForDemoFakeMTower movedForDemo = point.GetComponent<ForDemoFakeMTower>();
		if(movedForDemo != null){
			TxtBtn textComponent = movedForDemo.txt.GetComponent<TxtBtn>();
			textComponent.m_name = InvokeLua.Instance.GetGameText("LC_MAP_Tower_No_Ally_Name");
			textComponent.m_unionName = string.Empty;
			textComponent.SetText(textComponent.m_unionName, textComponent.m_name, false); 

				Color color = movedForDemo.enemyColor;
				textComponent.SetColor(color);

			
			
			movedForDemo.ShowText();
			
			movedForDemo.SetIcon(0);
			movedForDemo.m_infoBar.transform.localPosition = new Vector3(0, 4, 0);
			GameUtils.TrySetAcitve(movedForDemo.txt, true);
			GameUtils.TrySetAcitve(movedForDemo.icon.gameObject, true);
		}
		point.transform.position = tower.position;
		
		towerPoint = point;
	}

	#endregion

	#region Move and Jiguang
	/// <summary>
	/// With isBack false, the self troop marches from this stage to the main scylla. With isBack
	/// true, it removes the self fake battle and marches back the other way, using the back troop
	/// ID. The offset is added to whichever end is this stage.
	/// </summary>
	public void CreateSelfTroopLine(bool isBack = false){
		MarchForm atkMarchForm = new MarchForm();
		WorldMapMgr.WayPointAddition presetPath = new WorldMapMgr.WayPointAddition(null, null);
		Vector2 krakePos;
		Vector2 dstCityPos;
		Vector2 krakeWorldPos;
		Vector2 dstCityWorldPos;

		long atkTroopId;

		if (!isBack) {
			//myself ->main tower
			atkTroopId = TutorialConfig.selfAttackTroopID;
			krakePos = WorldMapConfig.PosToCoordinate(gameObject.transform.position.x, gameObject.transform.position.z);
			dstCityPos = WorldMapConfig.PosToCoordinate(mainScyllaPos.position.x, mainScyllaPos.position.z);
			krakeWorldPos = WorldMapConfig.CoordinateToPos(krakePos);
			dstCityWorldPos = WorldMapConfig.CoordinateToPos(dstCityPos);
			krakeWorldPos += TerrainManager.getInstance().GetMarchOffPos(TerrainType.Sea, 7);
		} else {
			TutorialMgr.getInstance().DestroySelfFakeBattle();

			atkTroopId = TutorialConfig.selfBackTroopID;
			//main tower -> other city
			dstCityPos = WorldMapConfig.PosToCoordinate(gameObject.transform.position.x, gameObject.transform.position.z);
			krakePos = WorldMapConfig.PosToCoordinate(mainScyllaPos.position.x, mainScyllaPos.position.z);
			dstCityWorldPos = WorldMapConfig.CoordinateToPos(dstCityPos);
			krakeWorldPos = WorldMapConfig.CoordinateToPos(krakePos);
			dstCityWorldPos += TerrainManager.getInstance().GetMarchOffPos(TerrainType.Sea, 7);


		}
		int unionID = 0;
		int state = InvokeLua.Instance.GetLuaConst("SA_PositionState.Monster");
		TroopMoveInfo krakeToAreanMoveInfo = new TroopMoveInfo(krakeWorldPos,
			dstCityWorldPos, krakePos, dstCityPos, unionID, state);
		
		atkMarchForm.MainCost[1] = 3;
		// Uses the first main ship's icon, so m_atkTroop1.m_mainShipID must not be empty.
		atkMarchForm.MainShips = new int[m_atkTroop1.m_mainShipID.Length];
		MainShipEquData mainShipEquData = new MainShipEquData(-1, -1, -1, -1, -1, -1, false);
		atkMarchForm.equDatas = new MainShipEquData[3]{mainShipEquData, mainShipEquData, mainShipEquData };
		for(int i=0; i<m_atkTroop1.m_mainShipID.Length; i++){
			atkMarchForm.MainShips[i] = m_atkTroop1.m_mainShipID[i];
		}
		LuaGetTroopMainShipIcon getTroopMainShipIcon = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetTroopMainShipIcon>(LuaMessageID.GetTroopMainShipIcon);
		string firstMainShipIcon = getTroopMainShipIcon(m_atkTroop1.m_mainShipID[0]);
		
		int backDelta = 10000;
		
		WorldMapMgr.getInstance().AddNewTroop(atkTroopId, 
		                     1111, krakeToAreanMoveInfo, backDelta, 0, 
		                     2, 
		                     8, 0.7f, 7,
		                     null,
		                     presetPath, 
		                     atkMarchForm, 1, string.Empty,
		                     string.Concat(firstMainShipIcon, "\u0002", "0"), (long)GameUtils.ServerTimeMSec + backDelta,(long)GameUtils.ServerTimeMSec);
	}

	/// <summary>
	/// One march per fight base toward the scylla at the same index. Each march starts 1000 ms
	/// later than the one before it, on top of twice allyTroopTime. scyllaPoses must be at least as
	/// long as basePoses.
	/// </summary>
	public void CreateAllianceTroopLine(){
		int deltaT = 0;
		int delta = TutorialConfig.allyTroopTime * 2;

		for(int i=0; i<basePoses.Length; i++){
			if(scyllaPoses[i] != null){
				MarchForm atkMarchForm = new MarchForm();
				WorldMapMgr.WayPointAddition presetPath = new WorldMapMgr.WayPointAddition(null, null);
				Vector2 beginPos = WorldMapConfig.PosToCoordinate(basePoses[i].position.x, basePoses[i].position.z);
				Vector2 dstCityPos = WorldMapConfig.PosToCoordinate(scyllaPoses[i].position.x, scyllaPoses[i].position.z);

                // Packs the start cell as x*10000+y. For example, (12, 34) gives 120034, which
                // holds only while y stays below 10000.
                TutorialMgr.getInstance().m_AttackSrcPoses[i] = (int)beginPos.x * 10000 + (int)beginPos.y;

				Vector2 krakeWorldPos = WorldMapConfig.CoordinateToPos(beginPos);
				Vector2 dstCityWorldPos = WorldMapConfig.CoordinateToPos(dstCityPos);
				int unionID = 0;
				int state = InvokeLua.Instance.GetLuaConst("SA_PositionState.Monster");
				TroopMoveInfo krakeToAreanMoveInfo = new TroopMoveInfo(krakeWorldPos,
				                                                       dstCityWorldPos, beginPos, dstCityPos, unionID, state);

				int b = i % TutorialConfig.allyBoatType.Length;
				int t = i % m_atkTroops.Length;
				atkMarchForm.MainCost[TutorialConfig.allyBoatType[b]] = 20;
				atkMarchForm.MainShips = new int[m_atkTroops[t].m_mainShipID.Length];
				for(int j=0; j<m_atkTroops[t].m_mainShipID.Length; j++){
					atkMarchForm.MainShips[j] = m_atkTroops[t].m_mainShipID[j];
				}
				MainShipEquData mainShipEquData = new MainShipEquData(-1, -1, -1, -1, -1, -1, false);
				atkMarchForm.equDatas = new MainShipEquData[3]{mainShipEquData, mainShipEquData, mainShipEquData };

				LuaGetTroopMainShipIcon getTroopMainShipIcon = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetTroopMainShipIcon>(LuaMessageID.GetTroopMainShipIcon);
				string firstMainShipIcon = getTroopMainShipIcon(m_atkTroops[t].m_mainShipID[0]);


				WorldMapMgr.getInstance().AddNewTroop(TutorialConfig.allyAttackTroopIDs[i], TutorialConfig.allyAttackTroopIDs[i]+1,
				                     krakeToAreanMoveInfo, delta + deltaT, 
				                     0, 0, 8, 0.7f, 7,
				                                      null,
				                     presetPath, atkMarchForm, 1, string.Empty,
				                     string.Concat(firstMainShipIcon, "\u0002", "0"), (long)GameUtils.ServerTimeMSec + delta + deltaT, (long)GameUtils.ServerTimeMSec);
				//先create，后面update
				WorldMapMgr.getInstance().FindTroopByMarchId(TutorialConfig.allyAttackTroopIDs[i]).DoUpdate();
				deltaT+= 1000;
			}
		}
	}

	/// <summary>
	/// Shortens the marches that are already created. The self troop gets 5000 ms in total, with
	/// 4000 ms counted as already spent. Each ally troop i gets allyTroopTime + 1000*i and is
	/// likewise treated as 4000 ms in.
	/// </summary>
	public void UpdateAllTroopTime(){
		WorldMapMgr.getInstance().FindTroopByMarchId(TutorialConfig.selfAttackTroopID).UpdateTimeSpend(
			5000, (long)GameUtils.ServerTimeMSec, 1, 
			(long)(GameUtils.ServerTimeMSec - 4000), 
			(long)(GameUtils.ServerTimeMSec + 1000), null);

		int deltaT = 0;
		int delta = TutorialConfig.allyTroopTime;
		for(int i=0; i<basePoses.Length; i++){
			if(scyllaPoses[i] != null){
				WorldMapMgr.getInstance().FindTroopByMarchId(TutorialConfig.allyAttackTroopIDs[i]).UpdateTimeSpend(
					delta + deltaT, (long)GameUtils.ServerTimeMSec, 1, 
					(long)(GameUtils.ServerTimeMSec - 4000), 
					(long)(GameUtils.ServerTimeMSec + (delta + deltaT - 4000)), null);
				deltaT += 1000;
			}
		}
	}

	/// <summary>
	/// The no-fight marches take troop IDs after the fight bases and get a very long duration. They
	/// are paused at once, so they only show as standing lines.
	/// </summary>
	public void CreatePauseAllianceTroopLine(){
		int deltaT = 0;
		int delta = 3000000;
		for(int i=0; i<nofightBasePoses.Length; i++){
			if(nofightScyllaPoses[i] != null){
				MarchForm atkMarchForm = new MarchForm();
				WorldMapMgr.WayPointAddition presetPath = new WorldMapMgr.WayPointAddition(null, null);
				Vector2 krakePos = WorldMapConfig.PosToCoordinate(nofightBasePoses[i].position.x, nofightBasePoses[i].position.z);
				Vector2 dstCityPos = WorldMapConfig.PosToCoordinate(nofightScyllaPoses[i].position.x, nofightScyllaPoses[i].position.z);
				Vector2 krakeWorldPos = WorldMapConfig.CoordinateToPos(krakePos);
				Vector2 dstCityWorldPos = WorldMapConfig.CoordinateToPos(dstCityPos);
				int unionID = 0;
				int state = InvokeLua.Instance.GetLuaConst("SA_PositionState.Monster");
				TroopMoveInfo krakeToAreanMoveInfo = new TroopMoveInfo(krakeWorldPos,
					dstCityWorldPos, krakePos, dstCityPos, unionID, state);

				int b = i % TutorialConfig.allyBoatType.Length;
				int t = i % m_atkTroops.Length;
				atkMarchForm.MainCost[TutorialConfig.allyBoatType[b]] = 20;
				MainShipEquData mainShipEquData = new MainShipEquData(-1, -1, -1, -1, -1, -1, false);
				atkMarchForm.equDatas = new MainShipEquData[3]{mainShipEquData, mainShipEquData, mainShipEquData };

				WorldMapMgr.getInstance().AddNewTroop(TutorialConfig.allyAttackTroopIDs[i+basePoses.Length], TutorialConfig.allyAttackTroopIDs[i+basePoses.Length]+1,
					krakeToAreanMoveInfo, delta + deltaT, 
					0, 0, 8, 0.7f, 7,
					null,
					presetPath, atkMarchForm, 1, string.Empty,
					string.Concat("4002001", "\u0002", "0"), (long)GameUtils.ServerTimeMSec + delta + deltaT, (long)GameUtils.ServerTimeMSec);
				//先create，后面update
				WorldMapMgr.getInstance().FindTroopByMarchId(TutorialConfig.allyAttackTroopIDs[i+basePoses.Length]).DoUpdate();
				WorldMapMgr.getInstance().FindTroopByMarchId(TutorialConfig.allyAttackTroopIDs[i+basePoses.Length]).SetPause(true);
				deltaT+= 100;
			}
		}
	}

	public void DestroyAllPauseTroop(){
		for(int i=0; i<nofightBasePoses.Length; i++){
			if(nofightScyllaPoses[i] != null){
				WorldMapMgr.getInstance().JudgeRemoveTroopByID(TutorialConfig.allyAttackTroopIDs[i+basePoses.Length]);
			}
		}
	}

	/// <summary>
	/// Unpauses the self troop and every fight ally troop; all of them must already exist from the
	/// create calls.
	/// </summary>
	public void BeginTroopMove(){
		WorldMapMgr.getInstance().FindTroopByMarchId(TutorialConfig.selfAttackTroopID).SetPause(false);

		for(int i=0; i<basePoses.Length; i++){
			if(scyllaPoses[i] != null){
				WorldMapMgr.getInstance().FindTroopByMarchId(TutorialConfig.allyAttackTroopIDs[i]).SetPause(false);
			}
		}
	}
	#endregion

	/// <summary>
	/// Troop data is built once per component. The IDs are rebuilt on every call: 100000, 100010
	/// and onward, one per fight or no-fight base.
	/// </summary>
	void InitBattleInfo(){
		if (!hasInitAtkData) {
			hasInitAtkData = true;
			//troop info
			TutorialConfig.m_atkNames = new string[4];
			for(int i=0; i<TutorialConfig.m_atkNames.Length; i++){
				TutorialConfig.m_atkNames[i] = InvokeLua.Instance.GetGameText("LC_FTE_NAME_allies_" + (i+1));
			}
			
			//self and boss
			m_atkTroop1 = new TutorialConfig.TutorialTroopData(TutorialConfig.selfAttackTroopID, new int[]{4002001}, 4, 1, 0, 
			                                                   false, true, RoleMgr.CurrentRole.name, 0, 
			                                                   "13", 11, 0, 
			                                                   new int[]{2500}, 4, new int[]{1},
			                                                   new int[]{TutorialConfig.selfAttackMainShip}, new int[]{4});
			
			m_atkTroops = new TutorialConfig.TutorialTroopData[TutorialConfig.m_atkNames.Length];
			m_atkTroops[0] = new TutorialConfig.TutorialTroopData(2, 
			                                                      new int[]{4001001, 4002003, 4003005, 4004007}, 
			                                                      0, 1, 0, 
			                                                      false, true, TutorialConfig.m_atkNames[0], 0, "15", 12, 0,
			                                                      new int[]{2500, 2500, 2500, 2500}, 4, new int[]{1, 3, 5, 7},
			                                                      new int[]{61030001}, new int[]{4});
			
			m_atkTroops[1] = new TutorialConfig.TutorialTroopData(3, 
			                                                      new int[]{4001001, 4002003, 4003005, 4004007}, 
			                                                      0, 1, 0, 
			                                                      false, true, TutorialConfig.m_atkNames[1], 0, "16", 13, 0,
			                                                      new int[]{2500, 2500, 2500, 2500}, 4, new int[]{1, 3, 5, 7},
			                                                      new int[]{61020002, 61030003}, new int[]{4, 5});
			
			m_atkTroops[2] = new TutorialConfig.TutorialTroopData(1, 
			                                                      new int[]{4001001, 4002003, 4003005, 4004007}, 
			                                                      0, 1, 0, 
			                                                      false, true, TutorialConfig.m_atkNames[2], 0, "18", 11, 0,
			                                                      new int[]{2500, 2500, 2500, 2500}, 4, new int[]{1, 3, 5, 7},
			                                                      new int[]{61030002, 61020002}, new int[]{4, 5});
			
			m_atkTroops[3] = new TutorialConfig.TutorialTroopData(4, 
			                                                      new int[]{4001001, 4002003, 4003005, 4004007}, 
			                                                      0, 1, 0, 
			                                                      false, true, TutorialConfig.m_atkNames[3], 0, "12", 14, 0,
			                                                      new int[]{2500, 2500, 2500, 2500}, 4, new int[]{1, 3, 5, 7},
			                                                      new int[]{61030004}, new int[]{4});
		
		}

		if (!hasInitDefData) {
			hasInitDefData = true;

			m_defTroops = new TutorialConfig.TutorialTroopData[1];
			m_defTroops[0] = new TutorialConfig.TutorialTroopData(11, 
			                                                      new int[]{4001001, 4002003, 4003005, 4004007}, 
			                                                      0, 0, 1, 
			                                                      false, true, RoleMgr.CurrentRole.name, 0, "9", 22, 0,
			                                                      new int[]{2500, 2500, 2500, 2500}, 4, new int[]{1, 3, 5, 7},
			                                                      new int[0], new int[1]);
		}


		//线路 ID依次递增10
		TutorialConfig.allyAttackTroopIDs = new long[basePoses.Length + nofightBasePoses.Length];
		for(int i=0; i<TutorialConfig.allyAttackTroopIDs.Length; i++){
			TutorialConfig.allyAttackTroopIDs[i] = 100000 + i*10;
		}
	}

	public void FocusSelfTroop(){
		WorldMapMgr.getInstance().StartFollowingTroop(TutorialConfig.selfAttackTroopID);
	}

	public void ShowBossSkill(){
		GameUtils.TrySetAcitve(bossSkillEFX, true);
	}
	//当前定义了最后一个爆炸是自己。可扩充
	public void ShowBoomAni(){
		cur_aniIndex = 0;
		CreateFTEJiguang();
	}
	
	/// <summary>
	/// The self hit ends the chain by reporting the step as done; any other hit moves on to the
	/// next laser.
	/// </summary>
	public void ShowNextBoom(bool isSelf){
		if(isSelf){
			LuaMessageMgr.SendMessage("CSFTESetStepOK", "");
		}else{
			cur_aniIndex ++;
			CreateFTEJiguang();
		}
	}
	
	/// <summary>
	/// Plays one laser for the current step. Steps inside aniPointsIndex hit the city at
	/// aniPointsIndex-1, using 1-based indices; the step just past the end hits this stage itself.
	/// This is why jiguangs is one slot longer than aniPointsIndex.
	/// </summary>
	public void CreateFTEJiguang(){
		jiguangs[cur_aniIndex] = GameObject.Instantiate(BundleManager.Instance.GetObject("WorldMapFTE", "FTE_jiguang", true)) as GameObject;
		bool isSelf = (cur_aniIndex >= aniPointsIndex.Length);
		if(isSelf){
			jiguangs[cur_aniIndex].transform.position = gameObject.transform.position;
		}else{
			jiguangs[cur_aniIndex].transform.position = otherCityPoints[aniPointsIndex[cur_aniIndex]-1].transform.position;
		}
		FTE_jiguang forScript = jiguangs[cur_aniIndex].GetComponent<FTE_jiguang>();
		if(forScript != null){
			forScript.isUpdate = true;
			GameUtils.TrySetAcitve(forScript.jiguang, true);
			forScript.refreshTime = aniDeltaTimes[cur_aniIndex];
			if(!isSelf){
				forScript.pointIndex = aniPointsIndex[cur_aniIndex];
			}
			forScript.isSelf = isSelf;
			forScript.m_battleStage = this;
		}
	}

	/// <summary>
	/// index is 1-based, the same as in aniPointsIndex.
	/// </summary>
	public void DestroyBoomCity(int index){
		if(otherCityPoints[index - 1] != null){
			WorldMapMgr.getInstance().DestroyPoint(otherCityPoints[index - 1]);
			otherCityPoints[index - 1] = null;
			CustomResManager.UpdateSeaDepth();
		}
	}
}
