/*
 * Shows an alliance depot point's build status on a pooled world-map object. The state code and
 * the build and removal end times are pushed in by SetState, SetEndTime and SetDelTime.
 * CheckUpdate starts the per-frame timer only in the building or removing state. Each Update then
 * picks the label text, the build particle, the lazily created building animation and the
 * animation play flag. The first frame that yields no text stops the timer. OnDespawn zeroes both
 * end times so a reused instance carries no stale countdown.
 */
using UnityEngine;

public class AllianceDepotPoint : ForDemoFakeBase
{
    public AllianceBuildInfo m_infoBar;
    private bool canUpdateTime = false;
    /// <summary>
    /// 0 means construction has not started yet, which shows the undone text. Any other value is a
    /// ServerTimeMSec deadline.
    /// </summary>
    public double endTime = 0;
    /// <summary>
    /// Removal deadline in the same clock as ServerTimeMSec. OnDespawn resets it to 0.
    /// </summary>
    private double delTime = 0;
    public GameObject m_buildEffect_prefab;



    private int state_building = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Building");
    private int state_done = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Done");
    private int state_removing = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Removing");

    /// <summary>
    /// Starts as Done, so CheckUpdate leaves the timer off until SetState supplies building or
    /// removing.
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

        m_type = WorldMapConfig.MapPointTypeAllianceDepot;
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTime();

        if (IsSpawned)
        {
        }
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
            // Created on first access through the overridden InitBuildAnimation, which ignores the
            // name passed here.
            if(m_building_am == null)
            {
                InitBuildAnimation("repair_alliance_building_01");
            }
            return m_building_am;
        }
    }

    private void UpdateTime()
    {
        if (canUpdateTime)
        {
            double curTime = GameUtils.ServerTimeMSec;
            string timeStr = string.Empty;
            double showEndTime = 0;
            bool isBuildEfShow = false;
            bool isPlayAnimation = false;

            if (state == state_building)
            {
                // With endTime 0, the undone text shows with the building animation on and the
                // particle off. With a future endTime, both the particle and the animation play.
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
                    // Only the Mine owner sees the countdown. Example: endTime 5000, curTime 4000
                    // gives owner Mine building text + GetLeftTime(5000); any other owner sees the
                    // plain text. Once the deadline passes, the text stays empty and the timer
                    // stops.
                    if (owner == InvokeLua.Instance.GetLuaConst("SA_WorldPointOwner.Mine"))
                    {
                        timeStr += GameUtils.GetLeftTime(endTime);
                    }
                }
            }
            else if (state == state_removing)
            {
                // Removal shows the canceling text only until delTime. With delTime still 0, the
                // text stays empty and the timer stops at once.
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
            // Applied every frame, so effects switch off on the same frame their condition lapses.
            ShowBuildingEffect(isBuildEfShow);
            SetBuildAnimPlay(isPlayAnimation);
            if (string.Empty == timeStr)
            {
                ShowBuildEffect(false);
                canUpdateTime = false;
                SetBuildStateName(string.Empty);
            }
            else
            {
                SetBuildStateName(timeStr);
            }
        }
    }

    public void SetState(int s)
    {
        state = s;
    }

    public void SetEndTime(double t)
    { 
        endTime = t;
    }

    public void SetDelTime(double t)
    { 
        delTime = t;
    }

    public void CheckUpdate()
    {
        // The refresh is flagged whatever the state; only the timer depends on building/removing.
        ShowNeedUpdate(true);
        double curTime = GameUtils.ServerTimeMSec;

        //显示状态
        if (this.state == state_building ||
            this.state == state_removing)
        {
            canUpdateTime = true;
        }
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

        base.OnDespawn();
    }

    public void SetMeshPosOff()
    { 
        if (this.mesh != null)
        {
            // Adds to the current offset, so each call shifts the mesh by another (-0.5,0,0.5).
            this.mesh.transform.localPosition += new Vector3(-0.5f, 0.0f, 0.5f);
        }
    }

    public override void InitBuildAnimation( string effectName = null )
    {
        // Always uses repair_alliance_building_01, whatever effectName is passed in.
        base.InitBuildAnimation("repair_alliance_building_01");
    }

    public void SetBuildInfoBar(Color color, string buildName, string unionIcon)
    {
        // InitBuildInfoBar must run first so buildInfoBar exists for the calls below.
        InitBuildInfoBar();
        SetBuildName(color, buildName, true);
        SetBuildStateColor(color);
        SetBuildStateName(string.Empty);
        SetBuildUnionIcon(unionIcon);
        buildInfoBar.SetPointType(m_type);
        buildInfoBar.InitBuildInfo();
    }

    public void ShowBuildEffect(bool show)
    {
        ShowBuildEffectBase(show, Vector3.zero);
    }

    public void ShowBuildingEffect(bool show)
    { 
        building_am.SetActive(show);
    }
}
