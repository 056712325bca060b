/*
 * Shows a flag building point's status label. The label takes the first matching case among
 * burning, under construction, inactive, being removed, repairing and damaged. Setters push in the
 * state, fire and active flags, the label color, the end, delete and recovery times, and a
 * completion fraction. CheckUpdate then decides whether the per-frame timer runs. While it runs,
 * UpdateTime writes the status into the info bar's name line in curColor and toggles the build,
 * building and fire effects and the circle animation. On the first frame with empty text it stops
 * and returns the info bar to the pool. OnDespawn zeroes the times and fraction before the object
 * is reused.
 */
using UnityEngine;

public class AllianceFlagPoint : ForDemoFakeBase
{
    public int level;
    public Texture2D friendlyFlag;
    public GameObject txt;
    public int strategySide;

    public UnionIcon icon;
    public TextMesh timeTex;

    public Color friendColor;
    public Color enemyColor;

    private bool canUpdateTime = false;
    /// <summary>
    /// 0 means construction has not started yet, which shows the undone text.
    /// </summary>
    public double endTime = 0;
	public GameObject m_buildEffect_prefab;

    public AllianceBuildInfo m_infoBar;

    private double delTime = 0;
    /// <summary>
    /// A future value means repairing is in progress. 0 together with percentPro below 1 means the
    /// building is damaged.
    /// </summary>
    private double recoveryTime = 0;
    /// <summary>
    /// Compared against 1; anything lower counts as damaged when recoveryTime is 0.
    /// </summary>
    private double percentPro = 0;

    private bool isBurn = false;
    private bool isActive = false;

    private string endTextEx = "";
    private string delTextEx = "";
    private string recoveryTextEx = "";

    /// <summary>
    /// Color for the status text written through SetBuildName in UpdateTime.
    /// </summary>
    private Color curColor;

    private int state_building = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Building");
    private int state_done = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Done");
    private int state_removing = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Removing");

    /// <summary>
    /// Starts as Done, so only the burn, active, recovery and fraction inputs can start the timer
    /// before SetState.
    /// </summary>
    private int state = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Done");

    public override GameObject buildEffect_prefab
    {
        get
        {
            return m_buildEffect_prefab;
        }
    }

    void Awake()
    {
        init();

        m_type = WorldMapConfig.MapPointTypeAllianceFlag;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTime();
    }

    public AllianceBuildInfo buildInfoBar
    {
        get
        {
            return m_buildInfoBar;
        }
        set
        {
            m_buildInfoBar = value;
        }
    }

    public GameObject building_am
    {
        get
        {
            if (m_building_am == null)
            {
                InitBuildAnimation( "repair_alliance_building_01" );
            }
            return m_building_am;
        }
    }

    public GameObject burning_am_big
    {
        get
        {
            // Created on first read. The setter lets ShowBigBurningEffect null the field after
            // despawning it, so the next read creates a fresh one.
            if (m_burning_am_big == null)
            {
                InitBigBurnAnimation();
            }
            return m_burning_am_big;
        }
        set
        { 
            m_burning_am_big = value;
        }
    }

    public GameObject burning_am_small
    {
        get
        {
            if (m_burning_am_small == null)
            {
                // Lazy like burning_am_big, and reset to null the same way by
                // ShowSmallBurningEffect.
                InitSmallBurnAnimation();
            }
            return m_burning_am_small;
        }
        set
        {
            m_burning_am_small = value;
        }
    }

    private void UpdateMonsterFlag()
    {
        if (WorldMapMgr.getInstance().needResume && !needResume)
        {
            needResume = true;
            //显示信息
            IsFlagShow = false;
        }
        else if (!WorldMapMgr.getInstance().needResume && needResume)
        {
            needResume = false;
        }

        BattleObjCreator.CameraState state = BattleObjCreator.CameraState.Normal;
        if (WorldMapMgr.getInstance().headquater != null)
        {
            state = WorldMapMgr.getInstance().headquater.m_cameraState;
        }

        // Icons are hidden during battle hiding or the NearToNormal camera. Otherwise the attacker
        // side gets the enemy icon, the third side the third icon, and any other side hides a
        // shown icon.
        if (WorldMapMgr.getInstance().hideObjectForBattle || state == BattleObjCreator.CameraState.NearToNormal)
        {
            HideAllIconWar();
        }
        else
        {
            bool showEnemyIcon = false;
            bool showThirdIcon = false;
            if (strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_ATTACKER"))
            {
                showEnemyIcon = true;
            }
            else if (strategySide == InvokeLua.Instance.GetLuaConst("SA_Proto.STRATEGY_SIDE_THRID"))
            {
                showThirdIcon = true;
            }
            if (showEnemyIcon)
            {
                ShowIconWarEnemy("Monster");
            }
            else if (showThirdIcon)
            {
                ShowIconWarThird();
            }
            else
            {
                if (IsFlagShow)
                {
                    HideIconWar();
                }
            }
        }
    }



    public override void SendMessageToFlash()
    {
    }

    public override void HideText()
    {
        if (this.txt != null)
        {
            txt.SetActive(false);
        }
    }

    public override void ShowText()
    {
        if (this.txt != null)
        {
            txt.SetActive(true);
        }
    }

    private void UpdateTime()
    {
        if (canUpdateTime)
        {
            double curTime = GameUtils.ServerTimeMSec;
            double showEndTime = 0;
            string timeStr = string.Empty;
            bool isBuildEfShow = false;
            bool isPlayAnimation = false;
            bool showBurning = false;
            // The circle animation plays unless construction or the inactive case turns it off
            // below.
            bool showTime = true;

            // Branch order sets precedence. Fire beats construction, and construction beats the
            // inactive case, which beats removal, repair and damage. Example: burning while
            // building shows only the fire text with the building effects off.
            if (this.isBurn)
            {
                showBurning = true;
                timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_State_OnFire");
            }
            else if (state == state_building)
            {
                // endTime 0 shows the undone text. A future endTime plays the particle and the
                // animation, and only the Mine owner gets a countdown.
                if (endTime == 0)
                {
                    isBuildEfShow = true;
                    ShowBuildEffect(false);
                    timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_State_Undone");
                }
                else if (curTime <= endTime)
                {
                    isBuildEfShow = true;
                    isPlayAnimation = true;
                    ShowBuildEffect(true);
                    showEndTime = this.endTime;
                    timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_Building");
                    if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
                    {
                        timeStr += GameUtils.GetLeftTime(endTime);
                    }
                }
                // Once endTime has passed, the text stays empty and the timer stops.
                showTime = false;
            }
            else if ( !isActive )
            {
                // An inactive flag shows the no-work text indefinitely, since nothing in this
                // branch can empty it.
                timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_State_NoWork");
                showTime = false;
            }
            else if (state == state_removing)
            {
                // The canceling text shows only while delTime is ahead.
                showEndTime = delTime;
                if (curTime <= showEndTime)
                {
                    isBuildEfShow = true;
                    isPlayAnimation = true;
                    ShowBuildEffect(true);
                    showEndTime = this.delTime;
                    timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_Canceling");
                }
            }
            else if (curTime <= recoveryTime)
            {
                // Repair shows the build particle, but the building animation and the play flag
                // stay off.
                showEndTime = recoveryTime;
                timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_State_Repairing");
                ShowBuildEffect(true);
            }
            else if (this.recoveryTime == 0 && this.percentPro < 1)
            {
                // Example: recoveryTime 0 with percentPro 0.6 gives the damaged text; percentPro 1
                // gives no text, and the timer stops.
                timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_Damaged");
                ShowBuildEffect(false);
            }
            ShowBuildingEffect(isBuildEfShow);
            // Turning fire off despawns both effects to the pool rather than just hiding them.
            ShowBigBurningEffect(showBurning);
            ShowSmallBurningEffect(showBurning);
            SetBuildAnimPlay(isPlayAnimation);
            SetCircleAnim(showTime);
            // An empty text ends the timer and sends the info bar's object back to the pool.
            if (string.Empty == timeStr)
            {
                ShowBuildEffect(false);
                canUpdateTime = false;
                SetBuildStateName(string.Empty);
                GameUtils.TrySetAcitve(buildInfoBar.gameObject, false);
                PoolManager.Despawn(buildInfoBar.gameObject);
            }
            else
            {
                // Status goes on the name line in curColor, not the state line, and the union icon
                // and level are re-laid out after it.
                buildInfoBar.gameObject.SetActive(true);
                SetBuildName(this.curColor, timeStr);
                buildInfoBar.SetUnionIconAndLevelPos();
            }
        }
    }

    public void CheckUpdate()
    {
        ShowNeedUpdate(true);
        double curTime = GameUtils.ServerTimeMSec;

        //显示状态
        if ( this.isBurn 
            || !isActive 
            || state == state_building 
            || state == state_removing 
            || this.recoveryTime > curTime 
            || (this.recoveryTime == 0 && this.percentPro < 1))
        {
            canUpdateTime = true;
            timeTex.gameObject.SetActive(true);
        }
        else
        {
            // With nothing pending on an active flag, only the info bar is hidden.
            if (isActive)
            { 
                buildInfoBar.gameObject.SetActive(false);
            }
        }
    }

    public void SetState(int s)
    {
        state = s;
    }

    public void SetIsBurn(bool isB)
    {
        isBurn = isB;
    }

    //-------------
    public void SetColor(Color c)
    {
        curColor = c;
    }

    public void SetIsActive(bool isA)
    {
        isActive = isA;
    }

    public void SetEndTime(double t)
    {
        endTime = t;
    }

    public void SetDelTime(double t)
    {
        delTime = t;
    }

    public void SetRecoveryTime(double t)
    {
        recoveryTime = t;
    }

    public void SetPercentPro(double t)
    {
        percentPro = t;
    }

    public void ShowBuildingEffect(bool show)
    {
        building_am.SetActive(show);
    }

    public void ShowBigBurningEffect(bool show)
    {
        // Showing goes through the lazy getter and activates the effect. Hiding despawns it to the
        // pool and nulls the field so a later show creates a new one.
        if (show)
        {
            burning_am_big.SetActive(show);
        }
        else
        {
            if (burning_am_big != null)
            {
                PoolManager.Despawn(burning_am_big);
                burning_am_big = null;
            }
        }
    }

    public void ShowSmallBurningEffect(bool show)
    {
        // Same show/despawn pattern as ShowBigBurningEffect, applied to the small fire effect.
        if (show)
        {
            burning_am_small.SetActive(show);
        }
        else
        {
            if (burning_am_small != null)
            {
                PoolManager.Despawn(burning_am_small);
                burning_am_small = null;
            }
        }
    }

    public void SetCircleAnim(bool isPlay)
    {
        base.SetCircleAnim(isPlay);
    }

    public virtual void SetBuildName(Color color, string buildName)
    {
        // Always passes true as the third argument to the base SetBuildName.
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
        // Routes the union icon to the base flag icon setter rather than a build icon setter.
        base.SetFlagUnionIcon(unionIcon);
    }

    public void ShowBuildEffect(bool show)
	{
		// The build effect is raised 1 unit above the point.
		Vector3 burningPos = new Vector3 (0, 1.0f, 0);
		ShowBuildEffectBase (show, burningPos);
    }

    public override void OnSpawn()
    {
        ShowBuildEffect(false);

        if (this.mesh != null)
        {
            this.mesh.SetActive(true);
        }

        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        ShowBuildEffect(false);

        endTime = 0;
        delTime = 0;
        recoveryTime = 0;
        // A reused instance now has percentPro 0. Without SetPercentPro, CheckUpdate will treat it
        // as damaged while recoveryTime is 0.
        percentPro = 0;

        if (this.mesh != null)
        {
        }
        base.OnDespawn();
    }

    public override void InitBuildAnimation(string effectName = null)
    {
        // Always uses repair_alliance_building_02, whatever effectName is passed in.
        base.InitBuildAnimation( "repair_alliance_building_02" );
    }

    public override void InitBigBurnAnimation()
    {
        base.InitBigBurnAnimation();
    }

    public override void InitSmallBurnAnimation()
    {
        base.InitSmallBurnAnimation();
    }

    public override void InitBuildInfoBar()
    {
        base.InitBuildInfoBar();
    }
}
