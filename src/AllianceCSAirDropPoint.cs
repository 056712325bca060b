/*
 * Runs an air-drop point of the alliance CS war on the world map. SetData stores the server
 * record; its state, owner, name and icon later feed SetState, ChangeMaterial, the flag and the
 * info bar. The mesh's AllianceCSWarPointAnim plays the state animation and swaps the material.
 * Each frame, UpdateFlag rebuilds the flag only when the inherited owner differs from curOwner. In
 * the Sinking state, OnEnable or the animation callback removes the whole point through
 * WorldMapMgr.
 */
using UnityEngine;

public class AllianceCSAirDropPoint : ForDemoFakeBase
{
    public string HeadStr = string.Empty;
    public AllianceBuildInfo m_infoBar = null;

    private CPointAllianceCSAirDrop m_data = null;
    private int m_state = -1;
    public int curOwner = -1;

    /// <summary>
    /// These values are read through InvokeLua during field initialization, before Awake runs.
    /// </summary>
    private int state_protect = InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarPosState.CS_BUILD_PROTECT");
    private int state_fight = InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarPosState.CS_BUILD_FIGHT");
    private int state_occupy = InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarPosState.CS_BUILD_OCCUPY");

    #region components
    /// <summary>
    /// Calls GetComponent on every access and returns null while mesh is unset.
    /// </summary>
    public AllianceCSWarPointAnim meshCom
    {
        get
        {
            if (null != mesh)
            {
                return mesh.GetComponent<AllianceCSWarPointAnim>();
            }
            return null;
        }
    }
    #endregion
    void Awake()
    {
        init();
        m_type = WorldMapConfig.MapPointTypeAllianceCSAirDrop;
    }

    void Update()
    {
        UpdateFlag();
    }

    public AllianceBuildInfo buildInfoBar
    {
        get { return m_buildInfoBar; }
        set { m_buildInfoBar = value; }
    }

    public void CheckUpdate()
    {
        ShowNeedUpdate(true);
        double serverTime = GameUtils.ServerTimeMSec;
        CheckStateShowEffect();
    }

    public void SetData(CPointAllianceCSAirDrop data)
    {
        m_data = data;
        HeadStr = m_data.playerIcon;   
    }
    
    public void CheckStateShowEffect()
    {
        // Requires that mesh carries an AllianceCSWarPointAnim and that SetData has run, since
        // meshCom and m_data are used here without checks.
        if (meshCom.needModifyMaterial)
        {
            ChangeMaterial();
        }
    }

    public void ChangeMaterial()
    {
        meshCom.ChangeMaterial(m_data.owner);//owner 跟From 对应
    }

    public void SetState(int state = -1)
    {
        // The default -1 takes the state from the last SetData record; any other value overrides
        // it.
        m_state = state == -1 ? m_data.state : state;
        meshCom.UpdateAnimState(m_state);
    }

    public void UpdateState()
    {
        // m_state is -1 until SetState runs and again after OnDespawn, so in that case no
        // animation state is applied.
        if (null != mesh && null != meshCom && m_state != -1)
        {
            meshCom.UpdateAnimState(m_state);
        }
    }

    public void CheckDestroyPoint()
    {
        //是否需要播放动画
        if (null != mesh && null != meshCom)
        {            
            if (m_state == InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarAirDropPosState.Sinking"))
            {
                // The point's root is three parents above mesh, and that root is what DestroyPoint
                // receives.
                GameObject curObj = mesh.transform.parent.parent.parent.gameObject;
                WorldMapMgr.getInstance().DestroyPoint(curObj, false);
            }
        }
    }

    //消失动画播放完成释放
    public void AnimCallBack()
    {
        CheckDestroyPoint();
    }

    void OnEnable()
    {
        // A point re-enabled while Sinking is first handed to DestroyPoint, and only then is its
        // stored animation state reapplied.
        CheckDestroyPoint();
        UpdateState();
    }

    public override void OnSpawn()
    {
        if (null != mesh)
        {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        m_state = -1;
        curOwner = -1;
        base.OnDespawn();
    }

    public override void InitBuildInfoBar()
    {
        bool tempIsInit = true;
        base.InitBuildInfoBar(tempIsInit);
        if (tempIsInit)
        {
            SetBuildInfoBar();
        }
    }

    public void SetBuildInfoBar()
    {
        string stateName = string.Empty;
        // Only Open and Close have a status text; every other state leaves stateName empty.
        if (m_state == InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarAirDropPosState.Open"))
        {
            stateName = InvokeLua.Instance.GetGameText("LC_EVENT_building_status_occupied");
        }
        else if (m_state == InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarAirDropPosState.Close"))
        {
            stateName = InvokeLua.Instance.GetGameText("LC_EVENT_building_status_in_idle");
        }
        Color nameColor = WorldMapMgr.GetAllianceCSWarPointColor(m_data.owner);

        string structName = m_data.name;

        SetBuildName(nameColor, structName, false);
        SetBuildStateColor(nameColor);
        SetBuildStateName(stateName);
        SetBuildUnionIcon("-1");

        buildInfoBar.SetPointType(m_type);
        buildInfoBar.InitBuildInfo();
    }

    private void UpdateFlag()
    {
        // Runs every frame. curOwner is -1 at start and after OnDespawn, so the first frame with a
        // different owner rebuilds the flag.
        if (owner != curOwner)//owner 跟From 对应
        {
            ShowMapFlagByOnwer();
            curOwner = owner;//owner 跟From 对应
        }
    }

    public void ShowMapFlagByOnwer()
    {
        HideMapFlag();
        // A flag appears only in the Open state. Its texture depends on the owner side and on
        // whether the record's playerID is the current role's, and HeadStr is used as the head
        // icon. In all other states the flag stays hidden.
        if (m_state == InvokeLua.Instance.GetLuaConst("SA_AllianceCSWarAirDropPosState.Open"))
        {
            bool isMeAlliance = m_data.playerID == RoleMgr.CurrentRole.playerID;
            CreateMapFlag();
            Texture2D flag = GetMapFlagTextureBySide(owner, isMeAlliance);//owner 跟From 对应
            ShowMapFlag(flag, null);
            SetOwnerHeadIcon(HeadStr);

        }
        else if (Is3DFlashShow)//多人战争专有的事件 但是和联盟战争旗子共用
        {
            HideMapFlag();
        }
    }

    public void SetMapFlagPosOffset()
    {
        // Sets the flag 2.67 units above the point on y; SetType first refreshes the flag, then
        // applies this.
        Vector3 flagPos = new Vector3(0, 2.67f, 0);
        SetMapFlagPos(flagPos);
    }

    public void SetType()
    {
        UpdateFlag();
        SetMapFlagPosOffset();
    }
}
