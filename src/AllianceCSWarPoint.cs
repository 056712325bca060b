/*
 * Drives a world-map war point's status label, particles, material and shield from a
 * CPointAllianceCSWar record given through SetData. CheckUpdate runs after new data arrives. It
 * forces a particle refresh, turns on the per-frame label timer, re-checks the occupy effect and
 * material, and redraws the shield. While the timer is on, each Update rebuilds the status text
 * from m_data.state and the end times held in the record's extraArgs. SetData must come before
 * CheckUpdate, SetShowShield, InitBuildInfoBar or any time property, since all of them read
 * m_data.
 */
using UnityEngine;

public class AllianceCSWarPoint : ForDemoFakeBase
{
    /// <summary>
    /// Gate for UpdateTime. CheckUpdate sets it, and UpdateTime clears it when the text it builds
    /// comes out empty.
    /// </summary>
    private bool canUpdateTime = false;
    /// <summary>
    /// Last value passed to ShowBuildEffect. Particles are only rebuilt when the requested value
    /// differs from this, unless needUpdate forces a rebuild.
    /// </summary>
    private bool m_curEffectShow = false;

    /// <summary>
    /// Set by CheckUpdate so the next ShowBuildEffect rebuilds particles even if show is unchanged.
    /// ShowBuildEffect clears it, but only when a mesh exists.
    /// </summary>
    private bool needUpdate = false;
    public AllianceBuildInfo m_infoBar;
    private CPointAllianceCSWar m_data;

    /// <summary>
    /// State codes are fetched from Lua when the instance is built. They are compared only against
    /// m_data.state.
    /// </summary>
    private int state_protect = InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarPosState.CS_BUILD_PROTECT");
    private int state_fight = InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarPosState.CS_BUILD_FIGHT");
    private int state_occupy = InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarPosState.CS_BUILD_OCCUPY");

    /////////////////////////////////////////
    //有关作战状态的参数
    public double occEndTime
    {
        // Slot 1 of extraArgs holds the occupation/fight end time. UpdateTime compares it directly
        // with GameUtils.ServerTimeMSec.
        get
        {
            return m_data.extraArgs[1];
        }
    }

    public double protectEndTime
    {
        // Slot 0 of extraArgs holds the protection end time.
        get
        {
            return m_data.extraArgs[0];
        }
    }
    //////////////////////////////////////////

    private int state
    {
        get
        {
            return m_data.state;
        }
    }

    #region Component
    public AllianceCSWarPointAnim meshCom
    {
        get
        {
            // GetComponent runs on every access, so the result always follows the current mesh;
            // mesh must not be null.
            return this.mesh.GetComponent<AllianceCSWarPointAnim>();
        }
    }
    #endregion

    void Awake()
    {
        init();

        m_type = WorldMapConfig.MapPointTypeAllianceCSWar;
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

    public override void SendMessageToFlash()
    {
    }

    private void UpdateTime()
    {
        if (canUpdateTime)
        {
            double curTime = GameUtils.ServerTimeMSec;

            double endTime = 0;
            string timeStr = string.Empty;
            bool isBuildEfShow = false;
            bool isPlayAnimation = false;
            // In protect state the protected text always shows. The countdown is appended only
            // until protectEndTime is reached.
            if (state == state_protect)
            {
                endTime = protectEndTime;
                timeStr = InvokeLua.Instance.GetGameText("LC_EVENT_building_status_protected");
                if (curTime <= endTime)
                {
                    timeStr += GameUtils.GetLeftTime(endTime);
                }
            }
            else if (state == state_fight)
            {
                // In fight state the idle text is the fallback. While occEndTime is still ahead it
                // is replaced by the fight text plus a countdown. Example: occEndTime 10000 and
                // curTime 9000 gives fight text + GetLeftTime(10000); curTime 11000 gives the idle
                // text.
                timeStr = InvokeLua.Instance.GetGameText("LC_EVENT_building_status_in_idle");
                if (curTime <= occEndTime)
                {
                    timeStr = InvokeLua.Instance.GetGameText("LC_EVENT_building_status_in_fight");
                    endTime = occEndTime;
                    timeStr += GameUtils.GetLeftTime(endTime);
                }
            }
            else 
            {
                // Every other state, occupy included, shows an occupation countdown until
                // occEndTime and then the occupied text.
                if (curTime <= occEndTime)
                {
                    endTime = occEndTime;
                    timeStr = InvokeLua.Instance.GetGameText("LC_EVENT_building_status_occupation") + GameUtils.GetLeftTime(endTime);
                }
                else
                {
                    timeStr = InvokeLua.Instance.GetGameText("LC_EVENT_building_status_occupied");
                }
            }
            // Writing the label every frame is what makes the countdown tick. An empty result
            // switches the timer off and blanks the label.
            if (string.Empty == timeStr)
            {
                canUpdateTime = false;
                SetBuildStateName(string.Empty);
            }
            else
            {
                SetBuildStateName(timeStr);
            }
        }
    }

    public void CheckUpdate()
    {
        // Forces ShowBuildEffect, called just below, to rebuild particles even if the occupy flag
        // has not changed.
        needUpdate = true;
        double curTime = GameUtils.ServerTimeMSec;

        //显示状态
        canUpdateTime = true;

        //状态相关特效
        CheckStateShowEffect();

        SetShowShield();
    }

    public void SetShowShield()
    { 
        // Shield radius is 3 by default and 5 for the ANPC_ATLANTIS_RELIC npc type. The shield is
        // on only in protect state and sits at local zero.
        float radius = 3.0f;
        Vector3 pos = Vector3.zero;
        if (m_data.npcType == InvokeLua.Instance.GetLuaConst("SA_ActNpcType.ANPC_ATLANTIS_RELIC"))
        {
            radius = 5.0f;
        }
        SetShield(state == state_protect, radius);
        SetShieldPos(pos);
    }

    public void SetData(CPointAllianceCSWar data)
    {
        m_data = data;
    }

    //显示状态相关特效
    public void CheckStateShowEffect()
    {
        // The particle effect is shown only in occupy state. The material is swapped only when the
        // anim component reports needModifyMaterial.
        ShowBuildEffect(state == state_occupy);

        if (this.meshCom.needModifyMaterial)
        {
            ChangeMaterial();
        }
    }

    public void ChangeMaterial()
    { 
        meshCom.ChangeMaterial(m_data.owner);
    }

    public void SetState()
    {
        // Passes the raw server state code straight to the anim component.
        meshCom.UpdateAnimState(m_data.state);
    }

    public void ShowBuildEffect(bool show)
    {
        if (this.mesh != null)
        {
            // On a change or a forced refresh, all particles are closed first. Showing then
            // enables the object from GetParticles(owner, true), falling back to
            // GetParticles(owner, false) when that returns null. Hiding just leaves everything
            // closed.
            if (m_curEffectShow != show || needUpdate)
            { 
                this.meshCom.CloseAllParticles();

                GameObject activeObj = this.meshCom.GetParticles(m_data.owner, true);
                if (show)
                {
                    if (activeObj == null)
                    {
                        activeObj = this.meshCom.GetParticles(m_data.owner, false);
                    }
                    activeObj.SetActive(true);
                }
            }

            // These are recorded only when a mesh exists. Without a mesh, a forced refresh stays
            // pending.
            needUpdate = false;
            m_curEffectShow = show;
        }
    }

    public override void OnSpawn()
    {
        // Resets particles on pool reuse before the mesh is reactivated.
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

        if (this.mesh != null)
        {
        }
        base.OnDespawn();
    }

    public override void InitBuildInfoBar()
    {
        bool bResult = true;
        base.InitBuildInfoBar( bResult );
        if( bResult )
        {
            SetBuildInfoBar();
        }
    }

    public Vector3 GetBuildInfoBarPos()
    {
        // Info bar offset is (-1.6,0,1.6), or (-3.3,0,3.3) for the relic npc type, which matches
        // its larger shield.
        Vector3 pos = new Vector3(-1.6f, 0.0f, 1.6f);
        if (m_data.npcType == InvokeLua.Instance.GetLuaConst("SA_ActNpcType.ANPC_ATLANTIS_RELIC"))
        {
            pos = new Vector3(-3.3f, 0.0f, 3.3f);
        }
        return pos;
    }

    public void SetBuildInfoBar()
    { 
        Color color = WorldMapMgr.GetAllianceCSWarPointColor(m_data.owner);
        // The union name is bracketed before the point name when it is non-empty. Example:
        // unionName "ABC", name "Tower" gives "[ABC]Tower"; an empty unionName gives "Tower".
        string buildName = (m_data.unionName != string.Empty ? "[" + m_data.unionName + "]" : "") + m_data.name;
        SetBuildName(color, buildName, true);
        SetBuildStateColor(color);
        // The state line starts blank; UpdateTime fills it once CheckUpdate starts the timer.
        SetBuildStateName(string.Empty);
        SetBuildUnionIcon(m_data.unionIcon);
        Vector3 pos = GetBuildInfoBarPos();
        // buildInfoBar must already exist at this point; InitBuildInfoBar sets it up before
        // calling this method.
        buildInfoBar.SetPosOff(pos);
        buildInfoBar.SetPointType(m_type);
        buildInfoBar.InitBuildInfo();
    }
}
