/*
 * Shows a relic center on the world map. SetPointData copies the server record, and the setup
 * calls then build the name bar, HP bar, shield, light effect and lock or open animation from it.
 * Each frame, Update refreshes the countdown label once CheckUpdate has enabled it, and it redraws
 * the HP bar with HP regenerated since the last recorded change. SetState() turns the relic state
 * into Lock or Open. SetState(state) plays a transition clip when the relic flips between the two,
 * and AnimCallBack chains that clip into the steady one. OnDespawn removes the relic position from
 * the world map manager.
 */
using UnityEngine;

public class RelicCenterPoint : ForDemoFakeBase
{
    public int level;
    public Color friendColor;
    public Color enemyColor;
    bool canUpdateHP = true;
    bool canUpdateTime;

    private CPointRelicCenter m_data;
    private int relicType;
    private string unionIcon;
    private int[] relicBStates;
    private int relicState;
    private double endTime;
    private string stateText;
    private string nameText;
    private double[] extraArgs;
    long m_curHP;
    long m_allHP;
    double m_frameInterval;
    double m_speedScale;
    double m_lastChgTime;
    Color textColor;

    public ERelicCenterState curState;

    RelicCenterLightEffect m_lightEffect;
    bool m_isLock;

    void Awake()
    {
        init();
        // Null makes the first SetState play the steady clip rather than a transition.
        curState = ERelicCenterState.Null;
        m_type = 17;
    }

    public AllianceBuildInfo buildInfoBar
    {
        get { return m_buildInfoBar; }
        set { m_buildInfoBar = value; }
    }

    public MapHpInfo mapHpInfo
    {
        get { return m_mapHpInfo; }
        set { m_mapHpInfo = value; }
    }

    void OnEnable()
    {
        // Replays the current state after reactivation so the mesh shows the right clip again. It
        // is skipped before any state is set or while there is no mesh.
        if (curState != ERelicCenterState.Null && null != mesh) {
            SetState(curState, true);
        }
    }

    void Update()
    {
        UpdateTime();
    }

    public override void SendMessageToFlash()
    {
    
    }

    void UpdateTime()
    {
        if (canUpdateTime)
        {
            double serverTimeSec = GameUtils.ServerTimeMSec;
            string strLeftTime = string.Empty;
            bool displayTime = true;

            // While the server time has not passed endTime, %1 in stateText is replaced with the
            // remaining time. An empty stateText or a passed end time sends an empty string, which
            // clears the label.
            if (string.Empty == stateText || stateText == string.Empty)
            {
                displayTime = false;
            }
            else if (serverTimeSec <= endTime)
            {
                displayTime = true;
                strLeftTime = stateText.Replace("%1", GameUtils.GetLeftTime(endTime));
            }
            else
            {
                displayTime = false;
            }

            SetBuildStateName(strLeftTime);
        }

        if (canUpdateHP)
        {
            UpdateMapHPInfo();
        }
    }

    public void CheckUpdateHP()
    {
        if (m_curHP >= m_allHP)
        {
            canUpdateHP = true;
        }
    }

    public void CheckUpdate()
    {
        double serverTimeSec = GameUtils.ServerTimeMSec;
        // Starts the countdown only when the end time is still ahead.
        if (endTime > serverTimeSec)
            canUpdateTime = true;
    }

    public void SetTextColor(Color color)
    {
        textColor = color;
    }

    public int GetRelicType() {
        return relicType;
    }

    public void SetMeshRotate()
    {
        if (null != mesh)
        {
            mesh.transform.localRotation = Quaternion.Euler(new Vector3(0, -90, 0));
        }
    }

    public void SetPointData(CPointRelicCenter data)
    {
        m_data = data;
        relicType = data.relicType;
        unionIcon = data.unionIcon;
        relicBStates = data.relicBStates;
        relicState = data.relicState;
        endTime = data.endTime;
        stateText = data.stateText;
        // A non-empty sub name is wrapped in brackets before the name, so sub name AB and name Foo
        // give [AB]Foo.
        nameText = (data.unionSubName != string.Empty ? "[" + data.unionSubName + "]" : string.Empty) + data.name;
        extraArgs = data.extraArgs;
        // extraArgs must hold at least five values: current HP, max HP, frame interval, speed
        // scale and last change time. The two HP values are truncated to long.
        m_curHP = (long)extraArgs[0];
        m_allHP = (long)extraArgs[1];
        m_frameInterval = extraArgs[2];
        m_speedScale = extraArgs[3];
        m_lastChgTime = extraArgs[4];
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
        if (null != mesh)
        {
        }

        // Needs SetPointData to have run first, because m_data supplies the position.
        WorldMapMgr.getInstance().DeleteRelicBaseElementPos(m_data.pos, m_data.pos);

        base.OnDespawn();
    }

    public override void InitBuildAnimation(string effectName = null)
    {
        // Ignores the passed effect name and always uses the repair effect.
        base.InitBuildAnimation("repair_alliance_building_02");
    }

    public override void InitBuildInfoBar()
    {
        base.InitBuildInfoBar();
    }

    public void UpdateMapHPInfo()
    {
        long curHP = GetCurHP();
        SetMapHPInfo(curHP, m_allHP, false);
    }

    static long Min(long num1, long num2)
    {
        if (num1 > num2)
            return num2;
        return num1;
    }

    static long Floor(long num)
    {
        long remainder = num % 1;
        return num - remainder;
    }

    /// <summary>
    /// Regenerates HP from the stored value. The elapsed time divided by the frame interval, times
    /// the speed scale, gives the fraction of max HP gained, and the result is capped at max HP. A
    /// last change time still in the future returns the stored HP. For example, with max 1000,
    /// current 400, interval 1000, scale 0.01 and 5000 elapsed, the gain is 50 and the result is
    /// 450.
    /// </summary>
    long GetCurHP()
    {
        double serverTimeSec = GameUtils.ServerTimeMSec;
        double timeSpan = serverTimeSec - m_lastChgTime;
        if (timeSpan < 0)
            return m_curHP;
        long deltaHP = Floor((long)(timeSpan / m_frameInterval * m_speedScale * m_allHP));
        long curHP = Min(m_allHP, m_curHP + deltaHP);
        return curHP;
    }

    public void InitMapHPInfo()
    {
        long curHP = GetCurHP();
        base.InitMapHPInfo();
        SetMapHPInfoPos(new Vector3(0.5f, 1.7f, -0.5f));
        // The bar shows only when HP is below max but above zero, outside battle, and when the
        // relic is neither protected nor locked.
        bool isShow = curHP < m_allHP && curHP != 0 && battleID == 0;
        isShow &= relicState != InvokeLua.Instance.GetLuaConst("SA_RelicMPosState.RELIC_MPOS_PROTECT");
        isShow &= !(relicState == InvokeLua.Instance.GetLuaConst("SA_RelicMPosState.RELIC_MPOS_LOCK"));
        SetMapHPInfoShow(isShow);
        SetMapHPInfo(curHP, m_allHP, false);
    }
    public void SetBuildInfoBar()
    {
        // Name, color, state text and icon are all set before InitBuildInfo runs.
        SetBuildName(textColor, nameText, true);
        // 设置颜色
        SetBuildStateColor(textColor);
        // 设置当前状态
        SetBuildStateName(string.Empty);
        // 联盟图标
        SetBuildUnionIcon(unionIcon);
        // 显示信息条
        buildInfoBar.InitBuildInfo();
    }

    public void SetRelicShield(){
        // Protected relics and locked relics both get the shield.
        bool isShield = relicState == InvokeLua.Instance.GetLuaConst("SA_RelicMPosState.RELIC_MPOS_PROTECT") ||
            relicState == InvokeLua.Instance.GetLuaConst("SA_RelicMPosState.RELIC_MPOS_LOCK");

        SetShield(isShield, 3.0f);
    }
    
    /// <summary>
    /// The clip is played before the new state is stored, because PlayRelicNPCAnim compares the old
    /// state with the new one. force is not read here.
    /// </summary>
    public void SetState(ERelicCenterState state, bool force = false){
        PlayRelicNPCAnim(curState,state);
        curState = state;
    }

    public void AnimCallBack(RelicCenterBase sender, ERelicCenterAnim sta)
    {
        // Chains each one-off transition into its steady clip; the steady clips end the chain.
        if (sta == ERelicCenterAnim.Lock_to_open)
        {
            sender.PlayAnim(ERelicCenterAnim.Open,AnimCallBack);
            
        }
        else if (sta == ERelicCenterAnim.Open_to_lock)
        {
            sender.PlayAnim(ERelicCenterAnim.Lock, AnimCallBack);
            
        }else if( sta == ERelicCenterAnim.Lock){
        
        }else if (sta == ERelicCenterAnim.Open){
            
        }else{
            
        }
    }

    private void PlayRelicNPCAnim(ERelicCenterState lastState, ERelicCenterState curState)
    {
        // Needs a mesh; if the mesh has no RelicCenterBase, nothing plays.
        RelicCenterBase relicCenterBase = mesh.GetComponent<RelicCenterBase>();
        if (relicCenterBase == null){
            return;
        }
        // Transition clips play only on a flip between Lock and Open. Any other change, including
        // the first one from Null or a repeat of the same state, plays the target's steady clip,
        // and a Null target plays nothing.
        if (lastState == ERelicCenterState.Lock && curState == ERelicCenterState.Open)
        {
            relicCenterBase.PlayAnim(ERelicCenterAnim.Lock_to_open,AnimCallBack);
        }
        else if (lastState == ERelicCenterState.Open && curState == ERelicCenterState.Lock)
        {

            relicCenterBase.PlayAnim(ERelicCenterAnim.Open_to_lock,AnimCallBack);
        }
        else if(curState == ERelicCenterState.Lock){
            relicCenterBase.PlayAnim(ERelicCenterAnim.Lock,AnimCallBack);
        }
        else if(curState == ERelicCenterState.Open)
        {
            relicCenterBase.PlayAnim(ERelicCenterAnim.Open,AnimCallBack);
        }
    }

    public void SetState()
    {
        // The light effect, the animation state and the mesh all follow this one lock flag.
        bool isLock = WorldMapMgr.CheckIsLock(relicState);

        SetLightEffect(isLock);

        if (isLock)
        {
            SetState(ERelicCenterState.Lock);
        }
        else
        {
            SetState(ERelicCenterState.Open);
        }
        RelicCenterBase relicCenterBase = mesh.GetComponent<RelicCenterBase>();
        if (relicCenterBase != null){
            relicCenterBase.SetMesh(isLock);
        }
    }

    public void SetBstateInBattle(int[] bState)
    {
        // Forwarded only while this point is in a battle and has a battle field attached.
        if (battleID == 0 || m_BattleField == null)
            return;
        m_BattleField.SetRelicBState(bState);
    }

    public void InitLightEffect(bool isLock)
    {
        // Created once from the MiniMap bundle, blue when locked and red when open, and placed
        // beside the mesh under its parent at local zero. SetScale(0, true) runs on every call.
        if (m_lightEffect == null)
        {
            string perfabName = isLock ? "RelicCenterEffectBlue" : "RelicCenterEffectRed";
            GameObject light = Instantiate(BundleManager.Instance.GetObject("MiniMap", perfabName, true)) as GameObject;
            light.name = "lightEffect";
            light.transform.parent = mesh.transform.parent;
            light.transform.localPosition = Vector3.zero;

            m_lightEffect = light.GetComponent<RelicCenterLightEffect>();
        }
        m_lightEffect.SetScale(0, true);
    }

    public void SetLightEffect(bool isLock)
    {
        // A change of lock flag destroys the old effect so that InitLightEffect builds the other
        // color. m_isLock starts false, so a first call with false has nothing to destroy and just
        // creates the red effect.
        if (m_isLock != isLock)
        {
            m_isLock = isLock;
            if (m_lightEffect != null)
            {
                Destroy(m_lightEffect.gameObject);
                m_lightEffect = null;
            }
        }

        InitLightEffect(isLock);
    }
}
