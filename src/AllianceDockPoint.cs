/*
 * Shows an alliance dock point's build status with the same timer scheme as the depot point.
 * Setters supply state and end times, CheckUpdate starts the timer, and Update rebuilds the label
 * and effects each frame. It also plays a short mesh animation whenever supportCnt in its
 * CPointAllianceDock record changes. CheckUpdate compares that count with the last one seen; a
 * change after the first reading sets anim state 1 and restarts aniTime. Update returns the
 * animation to state 0 once aniTime passes m_aniTime seconds. SetData must come before
 * CheckUpdate. Awake assigns the depot map point type.
 */
using UnityEngine;

public class AllianceDockPoint : ForDemoFakeBase
{
    public AllianceBuildInfo m_infoBar;
    private bool canUpdateTime = false;
    public double endTime = 0;
    private double delTime = 0;
    /// <summary>
    /// Seconds elapsed since the last support animation started. OnDespawn sets it to 1, which
    /// stops counting while m_aniTime is at its default of 1.
    /// </summary>
    private double aniTime = 0;
    public CPointAllianceDock m_data;
    public GameObject m_buildEffect_prefab;



    private int state_building = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Building");
    private int state_done = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Done");
    private int state_removing = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Removing");

    private int state = InvokeLua.Instance.GetLuaConst("SA_UnionBuild.BuildState_Done");

    /// <summary>
    /// -1 means no count seen yet. The first CheckUpdate after spawn only records the count and
    /// plays nothing.
    /// </summary>
    private int m_supportCnt = -1;
    /// <summary>
    /// Length in seconds of the support animation before it returns to state 0.
    /// </summary>
    public float m_aniTime = 1.0f;

    public override GameObject buildEffect_prefab
    {
        get
        {
            return m_buildEffect_prefab;
        }
    }

    #region Component
    // BasePointAnim
    public BasePointAnim meshCom
    {
        get
        {
            // GetComponent runs on every access; mesh must not be null.
            return this.mesh.GetComponent<BasePointAnim>();
        }
    }
    #endregion

    void Awake()
    {
        init();

        m_type = WorldMapConfig.MapPointTypeAllianceDepot;
    }

    // Update is called once per frame
    void Update()
    {
        // Counts up with deltaTime and sends state 0 once, on the frame the total first passes
        // m_aniTime. Example: m_aniTime 1 with 0.4s frames gives 0.4, 0.8, 1.2; state 0 is sent on
        // the third frame, and later frames skip the block.
        if (aniTime < m_aniTime)
        {
            aniTime += UnityEngine.Time.deltaTime;
            if (aniTime > m_aniTime)
            {
                //播放静态
                SetAniState(0);
            }
        }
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
            if (m_building_am == null)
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
                // endTime 0 shows the undone text. A future endTime plays the particle and the
                // animation, and only the Mine owner sees the countdown.
                if (endTime == 0)
                {
                    isBuildEfShow = true;
                    ShowBuildEffect(false);
                    timeStr = InvokeLua.Instance.GetGameText("LC_COMMON_ALLIANCE_Build_State_Undone");
                }else if (curTime <= endTime)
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
            }
            else if (state == state_removing)
            {
                // The canceling text shows only while delTime is ahead; otherwise the text stays
                // empty and the timer stops.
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
            // These run every frame, so each visual follows its current condition.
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

    public void SetData(CPointAllianceDock data)
    {
        m_data = data;
    }

    public void CheckUpdate()
    {
        ShowNeedUpdate(true);
        double curTime = GameUtils.ServerTimeMSec;

        //显示状态
        if (this.state == state_building ||
            this.state == state_removing)
        {
            canUpdateTime = true;
        }

        // Example: counts seen as -1 → 3 record 3 silently; a later 3 → 4 plays anim state 1 and
        // resets aniTime to 0.
        if (m_data.supportCnt != m_supportCnt)
        {
            if (m_supportCnt != -1 )
            {
                aniTime = 0;
                SetAniState(1);
            }
            m_supportCnt = m_data.supportCnt;
        }
    }

    public override void OnSpawn()
    {
        // Cleared on spawn so the first data after reuse records the count and plays nothing.
        m_supportCnt = -1;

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

        m_supportCnt = -1;

        endTime = 0;
        delTime = 0;
        // Parks aniTime at 1 so Update stops counting while m_aniTime is 1.
        aniTime = 1;
        base.OnDespawn();
    }

    public void SetMeshPosOff()
    {
        if (this.mesh != null)
        {
            this.mesh.transform.localPosition += new Vector3(-0.5f, 0.0f, 0.5f);
        }
    }

    public override void InitBuildAnimation(string effectName = null)
    {
        // Always uses repair_alliance_building_02, whatever effectName is passed in.
        base.InitBuildAnimation("repair_alliance_building_02");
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

    public void SetAniState(int state = -1)
    {
        // Passes the state straight to the mesh anim. Update uses 0 for the idle state and
        // CheckUpdate uses 1 for the support animation.
        meshCom.UpdateAnimState(state);
    }
}
