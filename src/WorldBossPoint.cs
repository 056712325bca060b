/*
 * Shows a world boss on the map from its server record. SetPointData reads HP, protect and
 * energize times from extraArgs and sets the level label. In order, it then works out the energize
 * percent, builds the HP bar, decides whether energize effects and per-frame updates run, and
 * starts the countdown UI. While canUpdateTime is set, Update refreshes the HP info and the
 * percent, swaps the energize effect when a threshold in energizePercentList is crossed, and shows
 * a boom once energizing ends. State numbers drive the animator on the mesh and the boss's facing,
 * and dead or vanished type 2 and 3 bosses remove their point when re-enabled.
 */
using UnityEngine;

public class WorldBossPoint : ForDemoFakeBase
{
    /// <summary>
    /// State numbers compared with m_state and passed to the mesh animator.
    /// </summary>
    public const int deadState = 4;
    public const int battleState = 5;
    public const int disapperState = 6;
    CPointWorldBoss m_data;
    double protectEndTime;
    double energizeEndTime;
    public override GameObject ObjlevelNumber
    {
        get
        {
            return m_ObjLevelNumber;
        }
    }
    /// <summary>
    /// Looked up with GetComponent on every access; it is not cached.
    /// </summary>
    public WorldBossAnimaterController meshCom
    {
        get
        {
            return mesh.GetComponent<WorldBossAnimaterController>();
        }
    }
    /// <summary>
    /// -1 means no state has been applied yet: ResetState skips it, and SetState(-1) reads the
    /// state from the record instead.
    /// </summary>
    int m_state = -1;
    /// <summary>
    /// Last energize fraction from UpdateEnergizePercent, compared with the new one to find
    /// threshold crossings.
    /// </summary>
    float m_energizePercent = 0.0f;
    /// <summary>
    /// Ascending upper bounds; entry i selects energizeEffectPrefab[i], so that array needs at
    /// least four entries.
    /// </summary>
    private float[] energizePercentList = { 0.3f, 0.6f, 0.9f, 1.0f };
    public GameObject[] energizeEffectPrefab;
    GameObject energizeEffect;
    public GameObject energizeBoomEffectPrefab;
    GameObject energizeBoomEffect;
    public GameObject energizeChangeEffectPrefab;
    /// <summary>
    /// Set by CheckUpdate for energizing type 2 bosses, and cleared when energizing ends.
    /// </summary>
    bool canUpdateTime;
    /// <summary>
    /// Last show flag, reapplied by ReSetEffect after the effect is rebuilt.
    /// </summary>
    bool m_effectShow = false;
    public GameObject m_ObjLevelNumber;

    private LodControlBase m_lodControl;

    void Awake()
    {
        init();
        m_type = 24;
        m_lodControl = GetComponent<LodControlBase>();
    }

    void OnEnable()
    {
        // On re-enable, first checks whether a dead or vanished boss should be removed, then
        // reapplies the last state to the mesh.
        CheckDestroyPoint();
        ResetState();
    }

    void Update()
    {
        UpdateTime();
    }

    void UpdateTime()
    {
        if (canUpdateTime)
        {
            double nowTime = GameUtils.ServerTimeMSec;
            string countdown = string.Empty;
            // Once past the end time, the energize effect is hidden and the boom is shown, and
            // updates stop after this frame's refresh.
            if (nowTime > energizeEndTime)
            {
                SetEffectShow(false, true);
                canUpdateTime = false;
            }
            // countdown stays empty here.
            SetMapHPInfoData(countdown);
            UpdateEnergizePercent();
        }
    }
    public override void OnSpawn()
    {
        if (mesh != null)
        {
            mesh.SetActive(true);
        }

        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        // Clearing the state and times means ResetState does nothing until new data sets a state;
        // the effect and the countdown UI are destroyed, not hidden.
        m_state = -1;
        protectEndTime = 0;
        energizeEndTime = 0;
        DestroyEnergizeEffect();
        DestroyCountdownUIObj();

        base.OnDespawn();
    }

    public void DestroyEnergizeEffect()
    {
        if (energizeEffect != null)
        {
            Destroy(energizeEffect);
            energizeEffect = null;
        }
    }
    public void SetDelTime(double t)
    {


    }

    public AllianceBuildInfo buildInfoBar
    {
        set
        {
            m_buildInfoBar = value;
        }
        get
        {
            return m_buildInfoBar;
        }
    }

    public override int GetBossType()
    {
        return m_data.bossType;
    }

    public bool IsPercentChanged(float oldPer, float newPer)
    {
        // Returns true when oldPer and newPer lie on opposite sides of any threshold. For
        // example, 0.25 to 0.35 crosses 0.3, so the result is true. Equal values are
        // never a change.
        for(int i = 0, count = energizePercentList.Length; i < count; i++)
        {
            float tmpPer = energizePercentList[i];
            if(oldPer == newPer)
            {
                return false;
            }
            if((oldPer <= tmpPer) != (newPer <= tmpPer))
            {
                return true;
            }
        }
        return false;
    }

    public void UpdateEnergizePercent(bool forceReset = false)
    {
        // Used as the full energize length, in the same units as the end time and ServerTimeMSec.
        double allTime = m_data.extraArgs[6];
        double nowTime = GameUtils.ServerTimeMSec;
        //能量百分比进行增加
        float per = (float)(1.0 - (energizeEndTime - nowTime) / allTime); 
        // Example: with allTime 60000 and 15000 left, the percent is 1 − 0.25 = 0.75, and coming
        // from 0.55 it crosses 0.6, so the effect is rebuilt. After the end time, the value
        // exceeds 1.
        bool isChanged = IsPercentChanged(m_energizePercent, per);
        m_energizePercent = per;
        if(isChanged || forceReset)
        {
            // forceReset rebuilds even without a crossing; isChanged alone decides whether the
            // one-shot change effect plays.
            ReSetEffect(isChanged);
        }
    }

    private GameObject GetEnergizeEffectPrefab()
    {
        float per = m_energizePercent;
        // Picks the first bound at or above the percent: 0.45 gives index 1 and 1.0 gives index 3,
        // while anything above 1.0 falls back to index 0.
        for(int i = 0, count = energizePercentList.Length; i < count; i++)
        {
            if(per <= energizePercentList[i])
            {
                return energizeEffectPrefab[i];
            }
        }
        return energizeEffectPrefab[0];
    }

    public void ReSetEffect(bool isChanged)
    {
        // Destroying the instance makes SetEnergizeEffectShow instantiate from the prefab for the
        // current percent.
        DestroyEnergizeEffect();
        SetEffectShow(m_effectShow, false, isChanged);
    }

    public void SetEffectShow(bool show, bool needShowBoom = false, bool isChanged = false)
    {
        m_effectShow = show;
        SetEnergizeEffectShow(show);
        // SetBoomEffectShow hides the boom when passed true. So without needShowBoom the boom is
        // hidden, and with it, hiding the energize effect (show false) shows the boom.
        SetBoomEffectShow(!needShowBoom ? true : show);
        // The change effect plays only when showing and a threshold was crossed.
        ShowChangeEffectShow(!show ? false : isChanged);
    }

    public void SetEnergizeEffectShow(bool show)
    {
        // Hiding keeps the instance for reuse; only ReSetEffect or DestroyEnergizeEffect drop it.
        if(!show)
        {
            if(null != energizeEffect)
            {
                energizeEffect.SetActive(false);
            }
        }
        else
        {
            if(null == energizeEffect)
            {
                // Created on first show under this point, centered, at unit scale.
                energizeEffect = Instantiate(GetEnergizeEffectPrefab()) as GameObject;
                energizeEffect.transform.parent = transform;
                energizeEffect.transform.localPosition = Vector3.zero;
                energizeEffect.transform.localScale = Vector3.one;
            }
            if(null != energizeEffect)
            {
                energizeEffect.SetActive(true);
            }
        }
    }

    public void SetBoomEffectShow(bool show)
    {
        // true deactivates the boom; false creates it on first use and activates it.
        if(show)
        {
            if(null != energizeBoomEffect)
            {
                energizeBoomEffect.SetActive(false);
            }
        }
        else
        {
            if(null == energizeBoomEffect)
            {
                energizeBoomEffect = Instantiate(energizeBoomEffectPrefab) as GameObject;
                energizeBoomEffect.transform.parent = transform;
                energizeBoomEffect.transform.localPosition = Vector3.zero;
                energizeBoomEffect.transform.localScale = Vector3.one;
            }
            if(null != energizeBoomEffect)
            {
                energizeBoomEffect.SetActive(true);
            }
        }
    }

    public void ShowChangeEffectShow(bool show)
    {
        if(show && null != energizeChangeEffectPrefab)
        {
            GameObject changeTMP = Instantiate(energizeChangeEffectPrefab) as GameObject;
            changeTMP.transform.parent = transform;
            changeTMP.transform.localPosition = Vector3.zero;
            changeTMP.transform.localScale = Vector3.one;
            // A one-shot copy removed after half a second; nothing plays when no prefab is set.
            Destroy(changeTMP, 0.5f);
        }
    }

    public void CheckUpdate()
    {
        int type = GetBossType();
        double nowTime = GameUtils.ServerTimeMSec;
        // Only type 2 bosses whose energize end time has not passed get the effect and per-frame
        // updates; every other boss has both turned off.
        if(nowTime <= energizeEndTime && type == 2)
        {
            SetEffectShow(true);
            canUpdateTime = true;
        }
        else
        {
            SetEffectShow(false);
            canUpdateTime = false;
        }
    }


    public void SetPointData(CPointWorldBoss data)
    {
        m_data = data;
        // The cast to long drops any fraction of the stored times.
        protectEndTime = (long)m_data.extraArgs[2];
        energizeEndTime = (long)m_data.extraArgs[4];

        SetLevelNumber(data.level, "Resource_Lv_Point");

        // The percent is computed before CheckUpdate, so the effect built there uses the prefab
        // for the current percent.
        UpdateEnergizePercent(true);
        InitMapHPInfo();
        CheckUpdate();
        ShowCountdownUI();
    }

    public override void InitMapHPInfo()
    {
        long maxHp = (long)m_data.extraArgs[0];
        long currHp = (long)m_data.extraArgs[1];
        base.InitMapHPInfo();
        int type = GetBossType();

        Vector3 mapHPInfoPos = new Vector3(0.132f, 0.864f, -0.86f);
        // Type 2 places the HP bar lower and centered.
        if(type == 2)
        {
            mapHPInfoPos = new Vector3(0f, 0.62f, 0);
        }
        Vector3 scale = new Vector3(3f, 3f, 1f);

        Vector3 levelPosition = new Vector3(-0.674f, 0f, 0.838f);
        StopMapHPInfoScale(true);
        SetMapHPInfoScale(scale);
        SetMapHPInfoPos(mapHPInfoPos);
        SetLevelPosition(levelPosition);


        // 计算隐藏状态
        bool isShow = (currHp < maxHp) && (currHp != 0) && (battleID == 0);
        // Example: a boss at 500 of 1000 HP outside battle shows the bar, while full or zero HP,
        // or any nonzero battleID, hides it.
        SetMapHPInfoShow(isShow);

        // 加载血条控制
        SetMapHPInfo(currHp, maxHp);
    }

    public bool CheckShowByState()
    {
        bool isShowByState = true;
        // Compared with a constant fetched from Lua on each call.
        if (m_state == InvokeLua.Instance.GetLuaConst("SA_WorldBossState.BOSS_IN_HIDE"))
        {
            isShowByState = false;
        }

        return isShowByState;
    }

    public void ResetState()
    {
        if (m_state != -1)
        {
            SetState(m_state);
        }
    }

    public void SetDisappearState()
    {
        int type = GetBossType();
        // Only type 3 bosses switch to the disappear state.
        if (type == 3)
        {
            SetState(disapperState);
        }
    }

    public void SetDeadState()
    {
        SetState(deadState);
    }

    public void SetState(int state = -1)
    {
        // The default of -1 takes the state from the record.
        m_state = state == -1 ? m_data.state : state;
        if (mesh != null)
        {
            meshCom.UpdateAnimState(m_state);
        }

        if (m_lodControl != null)
        {
            // Flags the LOD control for one more update after a state change.
            m_lodControl.isNeedUpdateOnce = true;
        }

        
        // Facing is reset only outside battle.
        if (battleID == 0 && mesh != null)
        {
            ResetAngles();
        }
        
    }

    public void ResetAngles()
    {
        int type = GetBossType();
        if (type == 1)
        {
            if (m_state == deadState)
            {
                // A dead type 1 boss turns to face the map's center coordinate, with its 2D
                // position x and y mapped to world x and z at height 0.
                Vector2 center = WorldMapConfig.CoordinateToPos(WorldMapConfig.GetCenterCoordinate());
                mesh.transform.LookAt(new Vector3(center.x, 0f, center.y));
            }
            else
            {
                mesh.transform.localEulerAngles = Vector3.zero;
            }
        }
        else
        {
            mesh.transform.localEulerAngles = Vector3.zero;
        }
    }

    void UpdateState()
    {

    }

    public override WorldBossBase GetWorldBossBase()
    {
        WorldBossBase worldBossBase = null;
        if (mesh != null)
        {
            worldBossBase = mesh.GetComponent<WorldBossBase>();
        }
        return worldBossBase;
    }

    public override void CheckDestroyPoint()
    {
        if(null == mesh)
        {
            return;
        }
        if(null == meshCom)
        {
            return;
        }
        // Type 2 and 3 bosses are removed from the map once dead or vanished. Type 1 stays and
        // shows its dead pose. The state is asked first: a point spawned afresh (state -1) is
        // enabled before its record is set, and the type is read from the record.
        if(m_state == deadState || m_state == disapperState)
        {
            int type = GetBossType();
            if(type == 2 || type == 3)
            {
                GameObject tmpPoint = gameObject;
                WorldMapMgr.getInstance().DestroyPoint(tmpPoint);
            }
        }
    }

    private UIMapCountdown m_countdownUIObj;

    public void InitCountdownUI()
    {
        if (m_countdownUIObj == null)
        {
            // Obtained once from UIManager and kept until DestroyCountdownUIObj.
            GameObject ui = UIManager.GetInstance().GetMapCountdownUIObj();
            if (ui != null)
            {
                ui.transform.position = transform.position;
                UIMapCountdown comp = ui.GetComponent<UIMapCountdown>();
                m_countdownUIObj = comp;
            }
        }
        if (m_countdownUIObj != null)
        {
            // Placed 2.5 units above the point with a fixed 135° yaw on every call, even when it
            // already exists.
            m_countdownUIObj.transform.eulerAngles = new Vector3(0f, 135f, 0f);
            m_countdownUIObj.transform.position = transform.position + new Vector3(0, 2.5f, 0f);
        }
    }

    public void ShowCountdownUI()
    {
        if (m_countdownUIObj == null)
        {
            InitCountdownUI();
        }

        if (m_countdownUIObj != null)
        {
            // Restarts the countdown toward the current energize end time.
            m_countdownUIObj.SetEndTime(energizeEndTime);
            m_countdownUIObj.ReStartPlay();
        }
    }

    public void DestroyCountdownUIObj()
    {
        if (m_countdownUIObj != null)
        {
            GameObject.Destroy(m_countdownUIObj.gameObject);
            m_countdownUIObj = null;
        }
    }

    // Data 接口
    /// <summary>
    /// 是否在蓄能
    /// </summary>
    /// <returns></returns>
    public bool IsEnergizing()
    {
        // Only more than one second left counts as energizing; for example, 800 ms left returns
        // false.
        double nowTime = GameUtils.ServerTimeMSec;
        if (energizeEndTime - nowTime > 1000)       // 1000 -> 1秒的毫秒数
        {
            return true;
        }

        return false;
    }
}
