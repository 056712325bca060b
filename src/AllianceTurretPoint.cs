/*
 * Drives an alliance turret map point. It keeps a build state and countdown end times, and each
 * frame turns them into a status line, a build effect and a hammer animation. It also replays
 * firing animations toward troops recorded as attacking it. The setters (SetState, SetEndTime,
 * SetDelTime) feed CheckUpdate, which arms the per-frame countdown only for the building and
 * removing states, and UpdateTime disarms it once no status text remains. Attack records live in
 * atkInfo keyed by march ID and are pruned through removeKey after their end time. Spawn and
 * despawn reset the billboards, the tile highlight and the timers for pooled reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllianceTurretPoint : ForDemoFakeBase
{ // 联盟炮台
    public		int					level;
    public		Texture2D			friendlyFlag;			//友军标志
    public 		GameObject			txt;
    public 		int 				strategySide;			//视角方的立场 1 我方 2 敌方 3 第三方
    public		UnionIcon			icon;
    public		int					tilePos;
    public 		AllianceBuildInfo	m_infoBar;				// 信息Bar
    public 		CameraFacingBillboard	txtFace;				// txt Face
    public 		CameraFacingBillboard	iconFace;				// icon Face

    public		TextMesh		timeTex;			// 倒计时

    public		Color			friendColor;		// 河蟹 以为这两个参数还在用，给的是空引用，保不齐哪些界面用的没屏蔽，先恢复这两个接口 
    public		Color			enemyColor;

    public		GameObject 					tileSelect;					// 联盟炮台阵营格子
    public		AllianceTurretTileSelected	tileSelectComponent;		// 联盟炮台阵营格子Conponent

    /// <summary>
    /// Set by CheckUpdate for the building and removing states and cleared by UpdateTime when no
    /// status text is produced, so the countdown block runs only while there is something to show.
    /// </summary>
    private		bool		canUpdateTime = false;		// 控制可以更新时间
    public		double		endTime;					// 倒计时结束时间
    private 	double		delTime;					// 拆除倒计时结束时间
    private		double		recoveryTime;				// 恢复时间

    private 	string		endTextEx = string.Empty;	// 倒计时tex
    private 	string		delTextEx = string.Empty;	// 拆除倒计时结束时间tex
    private 	string		recoveryTextEx = string.Empty;	// 恢复时间tex

    /// <summary>
    /// The three state codes and the starting state are read from Lua constants when the instance
    /// is constructed, so state begins as the done code until SetState changes it.
    /// </summary>
    private		int			state_building =	InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Building");
    private		int			state_done =		InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Done");
    private 	int			state_removing =	InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Removing");

    private 	int 		state				=	InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Done");				// 炮台状态

    private 	Material	m_mat;				// 材质球（颜色会发生变化）
	private 	Material	m_matCopy;			// 材质球备份
    
    /// <summary>
    /// Each entry maps a march ID to a two-element list: index 0 is the last attack time and index
    /// 1 is the end time, both in server milliseconds. AddTurretAtkInfo creates or overwrites
    /// entries, and UpdateTime reads and prunes them.
    /// </summary>
    public Dictionary<long, List<double>> atkInfo = new Dictionary<long, List<double>>();	// 攻击军队信息
    public List<long> removeKey = new List<long>();											// 已经动态保存了

    public GameObject 			m_buildEffect_prefab;	// 建造中显示特效预制体
    public override GameObject buildEffect_prefab
	{
		get
		{
            return m_buildEffect_prefab;
		}
    }

    void Awake()
    {
        // Both collections are emptied before use. tileSelect must be assigned, because its
        // component is fetched and initialised here and CloseTileShow then relies on that
        // component.
        init();
        removeKey.Clear();
        atkInfo.Clear();
        tileSelectComponent = tileSelect.GetComponent<AllianceTurretTileSelected>();
        tileSelectComponent.Init();
        m_type = WorldMapConfig.MapPointTypeAllianceTurret;
        CloseTileShow();
    }

    // Update is called once per frame
    void Update()
    {
        // UpdateTime runs every frame whatever the spawn state, and handles both the build
        // countdown and the attack animations.
        UpdateTime();
        if (IsSpawned)
        {
        }
    }

    public AllianceBuildInfo buildInfoBar
    {
        get { return this.m_buildInfoBar; }
        set { this.m_buildInfoBar = value; }
    }

    /// <summary>
    /// Created lazily on first access. The InitBuildAnimation override below ignores the name
    /// passed here.
    /// </summary>
    public GameObject building_am
    {
        get
        {
            if (m_building_am == null)
            {
                InitBuildAnimation("repair_alliance_building_01");
            }
            return m_building_am;
        }
    }

    
	void UpdateMonsterFlag()
	{
		#region 战斗表现参量 resume标志
		// Mirrors the manager's needResume flag into this point; when it switches on, IsFlagShow
		// is also set false, and when it switches off only the local copy is cleared.
		if (WorldMapMgr.getInstance().needResume == true && this.needResume == false)
		{
			this.needResume = true;
			this.IsFlagShow = false;
		}
		else
			if (WorldMapMgr.getInstance().needResume == false && this.needResume == true)
				this.needResume = false;

		#endregion

		#region	摄像机状态决定现实
		BattleObjCreator.CameraState nCameraState = BattleObjCreator.CameraState.Normal;
		if(WorldMapMgr.getInstance().headquater != null)
			nCameraState = WorldMapMgr.getInstance().headquater.m_cameraState;
		// While the manager hides objects for battle or the headquarters camera is in
		// NearToNormal, all war icons are hidden and the side-based selection below is skipped.
		if(WorldMapMgr.getInstance().hideObjectForBattle == true || nCameraState == BattleObjCreator.CameraState.NearToNormal)		//Nop
		{
			HideAllIconWar();
			return;
		}
		#endregion

		// The attacker side shows the enemy icon and the third side shows the third-party icon.
		// Any other side hides the war icon, but only if IsFlagShow is true.
		bool needEnemyIcon = false;
		bool needThirdIcon = false;
		if(this.strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_ATTACKER"))
		{
			needEnemyIcon = true;
		}
		else
		{
			if(this.strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_THRID"))
			{
				needThirdIcon = true;
			}
		}
		if(needEnemyIcon == true)
		{
			ShowIconWarEnemy("Monster");
		}
		else
		{
			if(needThirdIcon == true)
			{
				ShowIconWarThird();
			}
			else
			{
				if(this.IsFlagShow == true)
					HideIconWar();
			}
		}
    }
    // 发送消息到flash
    public override void SendMessageToFlash()
    {
    }
    // 隐藏文本信息
    public override void HideText()
    {
        if (txt != null)
        {
            txt.SetActive(false);
        }
    }
    // 显示文本信息
    public override void ShowText()
    {
        if (txt != null)
        {
            txt.SetActive(true);
        }
    }

    public void SetIcon(int logoIndex)
	{
		// A positive logo index activates the icon and sets it through the manager. Zero or a
		// negative index leaves its active state unchanged, sets index -1 with the second argument
		// 16, and makes both colours red.
		if (logoIndex > 0)
		{
			icon.gameObject.SetActive(true);
			WorldMapMgr.SetUnionIcon(icon, logoIndex);
		}
		else
		{
			icon.SetIcon(-1, 16);
			icon.SetColor(Color.red, Color.red);
		}
    }

    public void SetIconTextPos()
    {
        // Fixed local offsets place the text billboard's parent and the icon relative to the
        // turret.
        txtFace.transform.parent.localPosition = new Vector3(1.08f, 0.0f, -1.54f);
        iconFace.transform.localPosition = new Vector3(1.65f, 0.12f, -1.64f);
    }

    void UpdateTime()
    {
        if (canUpdateTime)
        {
            double curTime = GameUtils.ServerTimeMSec;
            string strTime = string.Empty;
            // This local hides the delTime field of the same name, so the removing branch reads
            // the field explicitly through this.delTime.
            double delTime = 0;
            bool showTime = false;
            bool showHammer = false;
            // Building with endTime 0 shows the not-built text with no hammer. Building with the
            // current time at or before endTime shows the building text, hammer and effect.
            // Removing with the current time at or before delTime shows the cancelling text. Every
            // other case leaves strTime empty.
            if (state == state_building)
            {
                if (endTime == 0)
                {
                    showTime = true;
                    ShowBuildEffect(false);
                    strTime = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_State_Undone");      // 未建造
                }
                else if (curTime <= endTime)
                {
                    showTime = true;
                    showHammer = true;
                    ShowBuildEffect(true);
                    delTime = endTime;
                    strTime = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_Building");       // 建造中
                    // The remaining time is appended only when owner equals the Lua Mine constant;
                    // other viewers see just the state text.
                    if (this.owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
                    {
						strTime += GameUtils.GetLeftTime(endTime);
                    }
                }
            }
            else if (state == state_removing)
            {
                if (curTime <= this.delTime)
                {
                    showTime = true;
                    showHammer = true;
                    ShowBuildEffect(true);
                    delTime = this.delTime;
                    strTime = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_Canceling");		// 取消中
                }
            }
            
            ShowBuildingEffect(showTime);

            SetBuildAnimPlay(showHammer);
            // Empty text means no countdown applies. The effect, timer label and state name are
            // cleared, and canUpdateTime stays off until the next CheckUpdate.
            if (string.Empty == strTime)
            {
                ShowBuildEffect(false);
                canUpdateTime = false;
                timeTex.gameObject.SetActive(false);
                SetBuildStateName(string.Empty);
            }
            else
            {
                SetBuildStateName(strTime);
            }
        }

        if (atkInfo.Count > 0)
        {
            double time = GameUtils.ServerTimeMSec;
            foreach (var data in atkInfo)
            {
                // For each march: once past its end time it is queued for removal. Within 20 ms
                // after the recorded attack time the fire animation plays. After more than 2000 ms
                // the attack time is reset to now and it fires again. Example with attack 10000
                // and end 15000: at 10005 it fires; at 12001 it fires and the attack time becomes
                // 12001; at 15001 it is removed. An attack time still in the future matches no
                // branch.
                if (time > data.Value[1])		// 军队行军完毕
                {
                    removeKey.Add(data.Key);
                }
                else if (time - data.Value[0] >= 0 && time - data.Value[0] < 20)	// 军队第一次攻击
                {
                    SetPlayAtkAnim(data.Key);
                }
                else if (time - data.Value[0] > 2000)	// 军队攻击间隔大于2s
                {
                    data.Value[0] = time;
                    SetPlayAtkAnim(data.Key);
                }
            }
        }

        // Removal waits until after the loop because changing the dictionary during foreach would
        // throw InvalidOperationException. Clearing the list keeps keys from being removed again
        // next frame.
        if (removeKey.Count > 0)
        {
            for (int i = 0; i < removeKey.Count; i++)
            {
                atkInfo.Remove(removeKey[i]);
            }
            removeKey.Clear();
        }
    }

    public void SetState(int s)
    {
        state = s;
    }
    public void SetEndTime(double t)
    {
        this.endTime = t;
    }
    public void SetDelTime(double t)
    {
        this.delTime = t;
    }
    public void SetRecoveryTime(double t)
    {
        this.recoveryTime = t;
    }

    /// <summary>
    /// Only arms the countdown, and only for building or removing; disarming is left to UpdateTime.
    /// It reads state, so SetState should come first.
    /// </summary>
    public void CheckUpdate()
    {
        ShowNeedUpdate(true);
        double curTime = GameUtils.ServerTimeMSec;
        if (state == state_building || state == state_removing)
        {
            canUpdateTime = true;
            timeTex.gameObject.SetActive(true);
        }
    }

    public override void OnSpawn()
    {
        // Billboards resume facing the camera, and the build effect and tile highlight are reset
        // with the tile marked valid, before the base spawn logic runs.
        txtFace.m_needUpdate = true;
        iconFace.m_needUpdate = true;
        ShowBuildEffect(false);
        SetTileValid(true);
        CloseTileShow();
        if (mesh != null)
        {
            mesh.SetActive(true);
        }

        base.OnSpawn();
    }

    /// <summary>
    /// 资源点释放
    /// </summary>
    override public void OnDespawn()
    {
		// Unregisters from the manager first, then stops billboard updates and zeroes all three
		// times so a reused instance does not inherit an old countdown. buildInfoBar must be set,
		// because it is dereferenced without a check.
		WorldMapMgr.getInstance().RemoveFromAllianceTurret(this);

        txtFace.m_needUpdate = false;
        iconFace.m_needUpdate = false;
        ShowBuildEffect(false);
        this.endTime = 0;
        this.delTime = 0;
        this.recoveryTime = 0;
        CloseTileShow();
        buildInfoBar.GetComponent<AllianceBuildInfo>().isTurret = false;
        base.OnDespawn();
    }

    public void ShowBuildEffect(bool show)
    {
        // Uses the same (-0.5, 0, 0.5) offset that SetMeshPosOff applies to the mesh.
        Vector3 posOff = new Vector3(-0.5f, 0.0f, 0.5f);
        ShowBuildEffectBase(show, posOff);
    }

    public void SetMeshPosOff()
    {
        if (mesh != null)
        {
            // Only when a mesh exists is it offset, and only then is the info bar given this point
            // type and initialised.
            mesh.transform.localPosition = new Vector3(-0.5f, 0.0f, 0.5f);
            buildInfoBar.SetPointType(m_type);
            buildInfoBar.InitBuildInfo();
        }
    }

    public void SetTileShow()
    {
        if (tileSelect != null)
        {
            tileSelect.SetActive(true);
            // Shows the tile at a fixed 0.9 material value without blinking. SetTileShowAndBlink
            // blinks instead and also notifies CameraUtils.
            tileSelectComponent.SetMat(0.9f);
        }
    }
    public void SetTileShowAndBlink()
    {
        if (tileSelect != null)
        {
            tileSelect.SetActive(true);
            tileSelectComponent.StartAllianceTurretBlink();
        }

        CameraUtils.Instance.SetShowTurretTile(true);
    }
    public void CloseTileShow()
    {
        if (tileSelect != null)
        {
            // Stops blinking before hiding. tileSelectComponent must already be set, which Awake
            // ensures.
            tileSelectComponent.StopAllianceTurretBlink();
            tileSelect.SetActive(false);
        }
    }

    public void AddTurretAtkInfo(long marchID, double atkTime, double endTime)
    {
        // A new march ID gets a fresh [atkTime, endTime] list, and a known one has both values
        // overwritten in place, so repeated reports never create duplicate entries.
        if (!atkInfo.ContainsKey(marchID))
        {
            List<double> timeInfo = new List<double>();
            timeInfo.Add(atkTime);
            timeInfo.Add(endTime);
            atkInfo.Add(marchID, timeInfo);
        }
        else
        {
            atkInfo[marchID][0] = atkTime;
            atkInfo[marchID][1] = endTime;
        }
    }

    public void SetPlayAtkAnim(long marchID)
    {
        // mesh must be non-null because its transform is read before any check. Firing happens
        // only when the troop and its ship exist, and the ship's X/Z offset from the turret picks
        // the area passed to the AllianceTurret component.
        Troop troop = WorldMapMgr.getInstance().FindTroopByMarchId(marchID);
        Transform turretTrans = mesh.transform;
        
        int openFireID;
        if (troop != null && turretTrans != null && troop.m_ship != null)
        {
            float offX = troop.m_ship.transform.position.x - turretTrans.position.x;
            float offZ = troop.m_ship.transform.position.z - turretTrans.position.z;
            openFireID = GetOpenFireAreaID(offX, offZ);
            turretTrans.GetComponent<AllianceTurret>().SetPlayOpenFire(openFireID);
        }
    }

    public int GetOpenFireAreaID(float offX, float offZ)
    {
        // bLeft holds below the line z = x and bTop holds where x > -z, so the two diagonals cut
        // the plane into four wedges: 0 is +X, 1 is -Z, 2 is -X and 3 is +Z. Example: offX 3 and
        // offZ 1 make both true, giving 0. offX 0 and offZ 0 make both false, giving 2.
        int _openFireID = 0;
        bool bLeft = offZ < offX;
        bool bTop = -offZ < offX;
        if (bLeft && bTop)
        {
            _openFireID = 0;
        }
        else if (bLeft && !bTop)
        {
            _openFireID = 1;
        }
        else if (!bLeft && !bTop)
        {
            _openFireID = 2;
        }
        else if(!bLeft && bTop)
        {
            _openFireID = 3;
        }
        return _openFireID;
    }

    /// <summary>
    ///  设置点有效性
    /// </summary>
    /// <param name="isValid"></param>
    public void SetTileValid(bool isValid)
    {
        tileSelectComponent.SetTileValid(isValid);
    }

    // 设置建造中显示的特效预制体
    public override void InitBuildAnimation(string effectName = null)
    {
        // The effectName argument is ignored; every call loads repair_alliance_building_02.
        base.InitBuildAnimation("repair_alliance_building_02"); 
    }

    public override void InitBuildInfoBar()
    {
        base.InitBuildInfoBar();
    }

    /// <summary>
    /// These wrappers forward to the base versions; SetBuildName also passes true as the third
    /// argument.
    /// </summary>
    public virtual void SetBuildName(Color color, string buildName)
    {
        base.SetBuildName(color, buildName, true);
    }

    public virtual void SetBuildStateColor(Color color)
    {
        base.SetBuildStateColor(color);
    }

    public virtual void SetBuildStateName(string name)
    {
        base.SetBuildStateName(name);
    }

    public virtual void SetBuildUnionIcon(string unionIcon)
    {
        base.SetBuildUnionIcon(unionIcon);
    }

    public void ShowBuildingEffect(bool show)
    {
        // Reading building_am triggers its lazy creation before the active state is toggled.
        building_am.SetActive(show);
    }
}
