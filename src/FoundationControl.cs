/*
 * Drives one city foundation: its tower, show, close and attack animations, damage visuals and
 * click-to-focus camera. Showing runs closed, showing, animator isShow, OnFoundationShowEnd
 * (reached through FoundationControl3D), a one-shot UV show animation, showed; closing runs
 * showed, closeing, a UV close animation, isShow false, OnFoundationCloseEnd, closed. Requests
 * arriving mid-transition are kept in isNeedShowTower or isNeedCloseTower and replayed by Update
 * once the state settles. The 3D foundation must be loaded through GetBuildingRes before animator,
 * renderer or UV calls, since it supplies foundationAnimator, building_Res and cityTowerAnim.
 */
using UnityEngine;

public class FoundationControl : MonoBehaviour {
	/// <summary>
	/// Cleared by DisableCityTower; while false, HandleClick ignores clicks.
	/// </summary>
	private bool m_CanClickFoundation = true;
	public int m_Pos = 0;
	private CityTowerState cityTowerState = CityTowerState.closed;
	private bool m_HasCityTower = false;
	private long m_playerID = 0;
	private CityTowerInfo cityTowerInfo = null;
	private MapBattleBoatUVAnim cityTowerAnim = null;
	private Animator foundationAnimator = null;
	private GameObject building_Res = null;
	public int towerState = 0;
	public GameObject curNormalEfx = null;
	private GameObject buildingDamageEfx = null;
	private GameObject buildingDamage = null;
	private GameObject foundation3D = null;			// 地基上的3D表现
	public GameObject foundation2D = null;				// 加载3D表现前显示的2D图片
	public int curExterior = 0;
	private bool isNeedShowTower = false;
	private bool isNeedCloseTower = false;
	/// <summary>
	/// Whether a queued close keeps the tower info; it becomes false if any close queued during the
	/// current transition passed isSelf false.
	/// </summary>
	private bool deferredCloseIsSelf = true;
	/// <summary>
	/// UV frame reached at the end of the last show animation, restored after attacks and on
	/// instant re-enable.
	/// </summary>
	private int preShowUVIndex = 0;
	/// <summary>
	/// While false, ShowCityTower and CloseCityTower return early; EnableCityTower and
	/// DisableCityTower toggle it.
	/// </summary>
	private bool isEnbale = true;
	private bool isSetBattleInfo = false;
	private bool needPlayCityTowerShowAnim = false;
	public void SetPlayerID(long id){
		m_playerID = id;
	}
	public long GetPlayerID(){
		return m_playerID;
	}

	public GameObject GetBuildingRes(){
		// Loads the 3D foundation on first use; if its prefab is missing, building_Res stays null.
		if(!building_Res){
			LoadFoundation3D();
		}
		return building_Res;
	}

	void Update(){
		// 防止建筑没有创建完成时就隐藏，所以当创建完成时隐藏操作
		if(isNeedCloseTower && cityTowerState == CityTowerState.showed)
		{
			// At most one queued request runs per frame, and a queued close is checked first.
			isNeedCloseTower = false;
			CloseCityTower(deferredCloseIsSelf);
		}
		else if(isNeedShowTower && cityTowerState == CityTowerState.closed)
		{
			isNeedShowTower = false;
			ShowCityTower();
		}
	}

	void LoadFoundation3D(){
		GameObject f3d = TerrainManager.getInstance().GetCityRelatedPrefabByName("Foundation3D");
		if(f3d != null){
			// The instance hides the 2D placeholder, hands its animator, UV animator and building
			// object to this component, and is linked back here so its end-of-show and
			// end-of-close calls arrive.
			GameObject foundation = Instantiate(f3d) as GameObject;
			foundation.transform.SetParent(this.transform);
			GameUtils.TrySetAcitve(foundation2D, false);
			foundation3D = foundation;
			InitTrans(foundation.transform);
			FoundationControl3D fc3d = foundation.GetComponent<FoundationControl3D>();
			fc3d.SetFoundationControl(this);
			building_Res = fc3d.m_building_Res;
			cityTowerAnim = fc3d.m_cityTowerAnim;
			foundationAnimator = fc3d.m_foundationAnimator;
		}
	}

	// 只作为内存保存的数据
	public void SetBuildingInfo(CityTowerInfo towerInfo)
	{
		cityTowerInfo = towerInfo;
	}

	CityTowerInfo GetTowerInfo()
	{
		// Reuses a cached or existing component and adds one only when the GameObject has none.
		if (!cityTowerInfo) {
			cityTowerInfo = this.gameObject.GetComponent<CityTowerInfo>();
			if (!cityTowerInfo) {
				cityTowerInfo = this.gameObject.AddComponent<CityTowerInfo>();
			}
		}

		return cityTowerInfo;
	}

	// 创建战场上，玩家自己的城防
	public bool SetBattleTowerInfo(int assetID, int allDurable)
	{
		// Repeat calls return true without doing anything until CloseCityTower(false) clears
		// isSetBattleInfo.
		if(isSetBattleInfo)
		{
			return true;
		}
		isSetBattleInfo = true;
		// Integer division picks the level prefab: assetID 3005 gives lv 3 and the name
		// Building3_new.
		int lv = assetID / 1000;
		GameObject buildingPrefab = TerrainManager.getInstance().GetCityRelatedPrefabByName("Building" + lv.ToString() + "_new");
		if(buildingPrefab == null){
			return false;
		}

		cityTowerInfo = GetTowerInfo();
		cityTowerInfo.m_assetID = assetID;
		cityTowerInfo.m_allDurable = allDurable;
		cityTowerInfo.m_isBattleTower = true;

		if(cityTowerInfo.m_buildingNormalEfx != null){
			// The old effect instance is destroyed before CopyComponentData creates a new one.
			Object.Destroy(cityTowerInfo.m_buildingNormalEfx);
		}
		cityTowerInfo.CopyComponentData(buildingPrefab);

		// GetBuildingRes must precede Reset, which needs foundationAnimator, and the parenting
		// below, which needs building_Res.
		GetBuildingRes();
		Reset();

		if(cityTowerInfo.m_buildingNormalEfx != null){
			cityTowerInfo.m_buildingNormalEfx.transform.SetParent(building_Res.transform);
			InitTrans(cityTowerInfo.m_buildingNormalEfx.transform);
		}
		
		CityBuildingMgr.getInstance().SetCityTowerAnim(cityTowerInfo);
		return true;
	}

	// 战场上，查看其他玩家的城防
	public void SetNormalTowerInfo(int assetID, long dbID, bool isSwitchTower)
	{
		// The indexer throws if dbID is not in m_buildingList; building_Res must already be loaded
		// for the parenting below.
		GameObject goBuilding = CityBuildingMgr.getInstance().m_buildingList[dbID];
		cityTowerInfo = goBuilding.GetComponent<CityTowerInfo>();

		// Only a switch reloads materials and the effect from the level prefab; otherwise the
		// current effect is just re-parented and reset.
		if(isSwitchTower)
		{
			int lv = assetID / 1000;
			GameObject buildingPrefab = TerrainManager.getInstance().GetCityRelatedPrefabByName("Building" + lv.ToString() + "_new");

			if(buildingPrefab != null){
				if(cityTowerInfo.m_buildingNormalEfx != null){
					Object.Destroy(cityTowerInfo.m_buildingNormalEfx);
				}
				cityTowerInfo.CopyComponentData(buildingPrefab);

				if(cityTowerInfo.m_buildingNormalEfx != null){
					cityTowerInfo.m_buildingNormalEfx.transform.SetParent(building_Res.transform, false);
					InitTrans(cityTowerInfo.m_buildingNormalEfx.transform);
				}
			}
		}
		else
		{
			if(cityTowerInfo.m_buildingNormalEfx != null){
				cityTowerInfo.m_buildingNormalEfx.transform.SetParent(building_Res.transform);
				InitTrans(cityTowerInfo.m_buildingNormalEfx.transform);
			}
		}
		
		cityTowerInfo.m_assetID = assetID;
		cityTowerInfo.m_isBattleTower = false;
		cityTowerInfo.m_dbID = dbID;
		CityBuildingMgr.getInstance().SetCityTowerAnim(cityTowerInfo);
	}


	int GetBattleTowerState(int allDurable)
	{
		// Battle towers have two states: any durability above zero is full, zero or less is
		// discarded.
		if(allDurable > 0){
			return InvokeLua.Instance.GetLuaConst("SA_CityTowerState.FullDurable");
		}
		return InvokeLua.Instance.GetLuaConst("SA_CityTowerState.Discard");
	}

	public void CheckTowerState()
	{
		if(cityTowerInfo.m_isBattleTower)
		{
			towerState = GetBattleTowerState(cityTowerInfo.m_allDurable);
		}
		else
		{
			LuaGetCityTowerState delegateLuaGetCityTowerState = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetCityTowerState>(LuaMessageID.GetCityTowerState);
			// Without the Lua function, towerState keeps its previous value.
			if(delegateLuaGetCityTowerState != null){
				towerState = delegateLuaGetCityTowerState(cityTowerInfo.m_dbID);
			}
		}

		// 城防状态检测
		if(towerState == InvokeLua.Instance.GetLuaConst("SA_CityTowerState.NeedRepair"))
		{
			// NeedRepair shows the repair tip without damage visuals, Discard adds the damage
			// model, effect and material, and every other state hides both.
			this.CloseDiscardEfx();
			this.HandUIRepairPopTip(true);
		}
		else if(towerState == InvokeLua.Instance.GetLuaConst("SA_CityTowerState.Discard"))
		{
			this.ShowDiscardEfx();
			this.ChangeTowerDamageMaterial();
			this.HandUIRepairPopTip(true);
		}
		else
		{
			this.CloseDiscardEfx();
			this.HandUIRepairPopTip(false);
		}
	}

	void ShowDiscardEfx()
	{
		// The damage model and effect are instantiated once under building_Res and afterwards only
		// toggled.
		if(buildingDamage == null)
		{
			GameObject prefab1 = TerrainManager.getInstance().GetCityRelatedPrefabByName("CityTowerDamage");
			buildingDamage = Instantiate(prefab1) as GameObject;
			buildingDamage.transform.SetParent(building_Res.transform, false);
			InitTrans(buildingDamage.transform);
		}

		if(buildingDamageEfx == null)
		{
			GameObject prefab2 = TerrainManager.getInstance().GetCityRelatedPrefabByName("CityTowerDamageEfx");
			buildingDamageEfx = Instantiate(prefab2) as GameObject;
			buildingDamageEfx.transform.SetParent(building_Res.transform, false);
			InitTrans(buildingDamageEfx.transform);
		}

		GameUtils.TrySetAcitve(buildingDamage, true);
		GameUtils.TrySetAcitve(buildingDamageEfx, true);
	}
	void CloseDiscardEfx()
	{
		if(buildingDamage)
		{
			GameUtils.TrySetAcitve(buildingDamage, false);
		}
		if(buildingDamageEfx)
		{
			GameUtils.TrySetAcitve(buildingDamageEfx, false);
		}
	}


	void InitTrans(Transform trans)
	{
		trans.localPosition = Vector3.zero;
		trans.localRotation = Quaternion.identity;
		trans.localScale = Vector3.one;
	}

	void HandUIRepairPopTip(bool isable)
	{
		// The tip is attached to the tower's entry in m_buildingList, keyed by m_dbID; with no
		// entry, no tip is shown.
		if(!CityBuildingMgr.getInstance().m_buildingList.ContainsKey(cityTowerInfo.m_dbID)) {
			return;
		}

		GameObject go = CityBuildingMgr.getInstance().m_buildingList[cityTowerInfo.m_dbID];
		if (go != null){
			TipPos tipPos = go.GetComponent<TipPos>();
			if(!tipPos){
				tipPos = go.AddComponent<TipPos>();
			}

			tipPos.Init(isable, "Mission",
						"Building", 
						"Repair", cityTowerInfo.m_dbID);
		}
	}


/// --------------- 地基动态表现   start ----------------

	enum CityTowerState
	{
		showing,
		showed,
		closeing,
		closed,
		attacking
	}

	public void Reset()
	{
		// Forces the closed state and drops queued requests without playing any animation.
		cityTowerState = CityTowerState.closed;
		isNeedShowTower = false;
		isNeedCloseTower = false;
		foundationAnimator.SetBool("isShow", false);
	}

	public void Enable()
	{
		// Instant restore: sets the immediate-show flags, swaps materials, jumps straight to
		// showed and puts the UV animation back on preShowUVIndex, skipping the show animation.
		if(!WorldMapMgr.getInstance().isFirstInMap && cityTowerInfo != null && isEnbale)
		{
			m_CanClickFoundation = true;
			foundationAnimator.SetBool("isShow", true);
			foundationAnimator.SetBool("isShowImmediately", true);
			foundationAnimator.SetBool("isCloseImmediately", false);
			ChangeBuilding();
			OnCityTowerShowAnimEnd();
			cityTowerAnim.SetAnimByIndex(preShowUVIndex, false, false);
		}
	}

	public void ShowCityTower(bool isImmediately=false)
	{
		// Set even when disabled or failing, so HandleClick stops treating the foundation as
		// empty.
		m_HasCityTower = true;

		if(!isEnbale){
			return ;
		}

		// Immediate mode only sets the animator flag; state and materials are left as they are.
		if (isImmediately) {
			foundationAnimator.SetBool("isShowImmediately", true);
			return;
		}

		if (cityTowerState == CityTowerState.showing || 
			cityTowerState == CityTowerState.showed ||
			cityTowerState == CityTowerState.attacking) {
			DebugUtils.LogInfo("Error! Foundation is showing or open");
			return ;
		}

		isNeedCloseTower = false;
		// A show during closing is queued, and Update runs it once the state reaches closed.
		if(cityTowerState == CityTowerState.closeing) {
			isNeedShowTower = true;
			return;
		}

		cityTowerState = CityTowerState.showing;
		bool isChanged = ChangeBuilding();
		// Without tower info there is nothing to show, so the state falls back to closed.
		if (!isChanged) {
			Reset();
			return ;
		}

		// Armed here and consumed by playCityTowerShowAnim, so the UV show animation plays once
		// per show request.
		needPlayCityTowerShowAnim = true;
		// 设置动画
		SetAnimShow(true);
	}

	public void EnableCityTower()
	{
		m_CanClickFoundation = true;
		// Only a tower disabled while closed is snapped back to showed; m_CanClickFoundation is
		// restored in every case.
		if(!WorldMapMgr.getInstance().isFirstInMap
			&& cityTowerInfo != null
			&& !isEnbale
			&& cityTowerState == CityTowerState.closed)
		{
			foundationAnimator.SetBool("isShow", true);
			foundationAnimator.SetBool("isShowImmediately", true);
			foundationAnimator.SetBool("isCloseImmediately", false);
			ChangeBuilding();
			OnCityTowerShowAnimEnd();
			cityTowerAnim.SetAnimByIndex(preShowUVIndex, false, false);
			isEnbale = true;
		}
	}

	public void DisableCityTower()
	{
		m_CanClickFoundation = false;
		// A shown tower is hidden at once: effect off, immediate close flags set and state forced
		// to closed without the close animation. A closed tower is only marked disabled.
		if(!WorldMapMgr.getInstance().isFirstInMap
			&& cityTowerInfo != null
			&& isEnbale
			&& cityTowerState == CityTowerState.showed)
		{
			GameUtils.TrySetAcitve(curNormalEfx, false);
			// 设置动画
			foundationAnimator.SetBool("isShow", false);
			foundationAnimator.SetBool("isShowImmediately", false);
			foundationAnimator.SetBool("isCloseImmediately", true);
			OnFoundationCloseEnd();
			isEnbale = false;
		}
		else if(cityTowerInfo != null && cityTowerState == CityTowerState.closed)
		{
			isEnbale = false;
		}
	}

	public void CloseCityTower(bool isSelf = true)
	{
		isNeedShowTower = false;
		if(!isEnbale)
		{
			return;
		}

		if (cityTowerState == CityTowerState.closed || cityTowerState == CityTowerState.closeing) {
			DebugUtils.LogInfo("Error! Foundation is closeing or closed");
			return;
		}

		// During showing or attacking the close is queued. Example: Close(false) then Close(true)
		// leaves deferredCloseIsSelf false, so the queued close still drops the tower info; a
		// single Close(true) leaves it true.
		if (cityTowerState == CityTowerState.showing || cityTowerState == CityTowerState.attacking) {
			deferredCloseIsSelf = isSelf && (!isNeedCloseTower || deferredCloseIsSelf);
			isNeedCloseTower = true;
			return ;
		}
		cityTowerState = CityTowerState.closeing;

		GameUtils.TrySetAcitve(curNormalEfx, false);
		//设置动画
		PlayCityTowerCloseAnim();

		// A close with isSelf false drops the tower info and lets SetBattleTowerInfo run again.
		if(!isSelf)
		{
			cityTowerInfo = null;
			isSetBattleInfo = false;
		}
	}

	// 播放切换城防动画
	public void SwitchCityTower()
	{
		// From showed, the close moves to closeing, so the show is queued and Update plays it
		// after the close finishes.
		CloseCityTower();
		ShowCityTower();
	}

	// 播放攻击动画
	public void PlayAttackAnim()
	{
		if (cityTowerState != CityTowerState.showed) {
			return ;
		}

		if(cityTowerAnim){
			// Keeps the resting UV frame so OnCityTowerAttackAnimEnd can return to it; while
			// attacking, shows are refused and closes are queued.
			preShowUVIndex = cityTowerAnim.m_uvAnimEnd;
			cityTowerAnim.RefreshMaterial(null);
			cityTowerState = CityTowerState.attacking;
			cityTowerAnim.SetPlayUVAnimOnce(GetCurAttackUVAnimConfig(), OnCityTowerAttackAnimEnd, false);
		}
	}

	void ChangeTowerDamageMaterial()
	{
		Material targetMat = null;
		targetMat = cityTowerInfo.m_TowerDamage;
		// buildingDamage has to exist; CheckTowerState calls ShowDiscardEfx first to create it.
		changeMaterial(buildingDamage.GetComponent<Renderer>(), targetMat);
	}

	void OnCityTowerAttackAnimEnd()
	{
		cityTowerAnim.SetAnimByIndex(preShowUVIndex, false, false);
		cityTowerState = CityTowerState.showed;
	}

	// 显示普通状态的特效
	void ShowNormalEfx()
	{
		if(cityTowerInfo != null)
		{
			int assetID = cityTowerInfo.m_assetID;
			int level = assetID / 1000;

			if(cityTowerInfo.m_buildingNormalEfx != null){
				// curExterior indexes the effect's children, so it has to be below their count.
				curNormalEfx = cityTowerInfo.m_buildingNormalEfxs[curExterior];
				GameUtils.TrySetAcitve(curNormalEfx, true);
			}
		}
	}

	// 切换塔的模型
	bool ChangeBuilding()
	{
		if(cityTowerInfo != null)
		{
			// 获取外形id
			LuaGetCityTowerExterior delegateLuaGetCityTowerExterior = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetCityTowerExterior>(LuaMessageID.GetCityTowerExterior);
			curExterior = 0;	// 默认第一个
			if(delegateLuaGetCityTowerExterior != null){
				// Lua gives a 1-based exterior id: 2 becomes index 1 into the material arrays and
				// effect children.
				curExterior = (delegateLuaGetCityTowerExterior(cityTowerInfo.m_assetID) - 1);
			}

			Material targetMat = null;
			targetMat = GetTargetMaterial();

			changeMaterial(building_Res.GetComponent<Renderer>(), targetMat);
			return true;
		}

		return false;
	}

	// 按当前外形获取建筑表现的材质指针
	public Material GetTargetMaterial(bool isSelect = false)
	{
		Material targetMat = null;
		if(cityTowerInfo == null){
			return targetMat;
		}
		if(isSelect){
			targetMat = cityTowerInfo.m_TowerSelectEffects[curExterior];
		}else{
			targetMat = cityTowerInfo.m_TowerNoZTests[curExterior];
		}

		return targetMat;
	}

	// 替换材质
	void changeMaterial(Renderer ren, Material targetMat)
	{
		if(ren == null || targetMat == null){
			return ;
		}

		// sharedMaterials returns a copy, so every slot is overwritten and the array assigned
		// back; a null renderer or material changes nothing.
		Material[] rendererMats = ren.sharedMaterials;
		int len = rendererMats.Length;
		for (int j = 0; j < len; j++)
		{
			Material bMat = rendererMats[j];
			rendererMats[j] = targetMat;
		}

		ren.sharedMaterials = rendererMats;
	}

	// ------------  block begin --------------
	public void OnFoundationShowEnd()
	{
		// Runs when FoundationControl3D reports the foundation shown: starts the UV show animation
		// and clears both immediate flags.
		playCityTowerShowAnim();
		foundationAnimator.SetBool("isShowImmediately", false);
		foundationAnimator.SetBool("isCloseImmediately", false);
	}

	public void OnFoundationCloseEnd()
	{
		cityTowerState = CityTowerState.closed;
	}

	public void playCityTowerShowAnim()
	{
		// Plays only while showing and only once per request, as needPlayCityTowerShowAnim guards
		// it.
		if (cityTowerState == CityTowerState.showing && cityTowerAnim && needPlayCityTowerShowAnim) {
			needPlayCityTowerShowAnim = false;
			cityTowerAnim.RefreshMaterial(null);
			cityTowerAnim.SetPlayUVAnimOnce(GetCurUVAnimConfig(), OnCityTowerShowAnimEnd, false);
		}
	}

	void PlayCityTowerCloseAnim()
	{
		if (cityTowerState == CityTowerState.closeing && cityTowerAnim) {
			cityTowerAnim.RefreshMaterial(null);
			// Closing reuses the show UV settings.
			cityTowerAnim.SetPlayUVAnimOnce(GetCurUVAnimConfig(), OnCityTowerCloseAnimEnd, true);
		}
	}

	UVAnimStruct GetCurUVAnimConfig()
	{
		// These defaults apply only without tower info; otherwise the tower's own settings are
		// used.
		UVAnimStruct uvAnim = UVAnimConfig.Building_CityTowerEnergy;
		if(cityTowerInfo != null)
		{
			uvAnim = cityTowerInfo.m_towerShow;
		}
		return uvAnim;
	}

	UVAnimStruct GetCurAttackUVAnimConfig()
	{
		UVAnimStruct uvAnim = UVAnimConfig.Building_CityTowerAttackEnergy;
		if(cityTowerInfo != null)
		{
			uvAnim = cityTowerInfo.m_towerAttack;
		}
		return uvAnim;
	}

	void SetAnimShow(bool isshow)
	{
		foundationAnimator.SetBool("isShow", isshow);
	}

	void OnCityTowerCloseAnimEnd()
	{
		// Does nothing if the close was overtaken; otherwise turns off the animator's show flags.
		if (cityTowerState == CityTowerState.closeing) {
			SetAnimShow(false);
			foundationAnimator.SetBool("isShowImmediately", false);
			foundationAnimator.SetBool("isCloseImmediately", false);
		}
	}

	void OnCityTowerShowAnimEnd()
	{
		if(cityTowerAnim){
			// Shared by the show animation and the instant paths in Enable and EnableCityTower.
			preShowUVIndex = cityTowerAnim.m_uvAnimEnd;
		}
		cityTowerState = CityTowerState.showed;
		ShowNormalEfx();
		foundationAnimator.SetBool("isShow", true);
	}
	// ------------ block end ---------------
/// --------------- 地基动态表现   end  ----------------	


	public void HandleClick()
	{
		// Only an empty, clickable foundation reacts.
		if(m_HasCityTower || !m_CanClickFoundation) 
			return;
		GotoFoundation (transform.position);
	}

	public void OnClickFoundation()
	{
		LuaMessageMgr.SendMessage("OnClickFoundationControl", m_Pos.ToString());
	}

	public void GotoFoundation(Vector3 pos)
	{
		// A zero position counts as no target; otherwise the camera pans, zooms to 18.61 and then
		// calls OnClickFoundation, which sends m_Pos to Lua.
		if(pos != Vector3.zero)
		{
			CameraUtils.Instance.StopCamera();
			CameraUtils.Instance.MoveToPositionCity(new Vector2(pos.x, pos.z), false, 0.2f, null);
			CameraUtils.Instance.ZoomToDis(18.61f, OnClickFoundation, 0.5f, 0.5f, 2f);
		}
	}
}
