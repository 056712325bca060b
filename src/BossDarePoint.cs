/*
 * Represents a world boss stronghold on the map. SetPointData stores the server record and lays
 * out the HP info, the level label and the countdown UI. SetState drives the boss mesh animation
 * from either an explicit state or the record's own state. Boss type from GetBossType chooses the
 * HP bar placement, whether the energize countdown runs, how the mesh is rotated, and whether dead
 * or vanished bosses are removed. OnEnable checks for removal and then reapplies the last state;
 * OnDespawn resets that state to -1 and destroys the effect and countdown objects.
 */
using UnityEngine;
using System;

public class BossDarePoint : ForDemoFakeBase
{ // 世界Boss 据点			
	/// <summary>
	/// State codes compared with m_state; SetDeadState and SetDisappearState pass the literal
	/// values 4 and 6.
	/// </summary>
	public	const	int deadState		= 4;
	public	const	int battleState		= 5;
	public	const	int disapperState	= 6;

    private CPointBossDare m_data;
    
    private double endTime;
    private double energizeEndTime;
                    
    private float m_energizePercent;                        // 当前充能百分比值
    public GameObject[] energizeEffectPrefab;
    private GameObject energizeEffect;
    public GameObject energizeBoomEffectPrefab;
    private GameObject energizeBoomEffect;
    public GameObject energizeChangeEffectPrefab;
    private float[] energizePercentList = new float[] { 0.3f, 0.6f, 0.9f, 1.0f };  // 充能百分比变化点

    /// <summary>
    /// Set by CheckUpdate only for boss type 2 before energizeEndTime, and cleared by UpdateTime
    /// once that time passes.
    /// </summary>
    private bool canUpdateTime = false;         //控制可以更新充能倒数时间
    /// <summary>
    /// -1 means no state has been applied yet; ResetState skips reapplying in that case, and
    /// OnDespawn restores -1.
    /// </summary>
    private int m_state = -1;    
    private bool m_effectShow = false;

    private LodControlBase m_lodControl;

    public GameObject m_ObjLevelNumber;             // 等级显示对象
    public override GameObject ObjlevelNumber
    {
        get
        {
            return m_ObjLevelNumber;
        }
    }

    private UIMapCountdown m_countdownUIObj;

    /// <summary>
    /// Looks the component up on every access, so mesh must be non-null; CheckDestroyPoint tests
    /// mesh before using it.
    /// </summary>
    public WorldBossAnimaterController meshCom
    {
        get
        {
            return mesh.GetComponent<WorldBossAnimaterController>();
        }
    }

    void Awake()
    {
        init();
        m_type = WorldMapConfig.MapPointTypeBossDare;
        m_lodControl = GetComponent<LodControlBase>();
    }

    void OnEnable()
    {
		// The destroy check runs first and uses the m_state kept from before the object was
		// disabled.
		CheckDestroyPoint();

        ResetState();
    }

    // Update is called once per frame
    void Update()
    {
        UpdateTime();
    }

    private void UpdateTime()
    {
        // While armed, the HP info text is set to an empty string every frame. The frame in which
        // server time passes energizeEndTime still sets it, after disarming further updates.
        if (canUpdateTime)
        {
            double curTime = GameUtils.ServerTimeMSec;
            string strTime = string.Empty;

            if (curTime > energizeEndTime)
            {
                canUpdateTime = false;
            }
            SetMapHPInfoData(strTime);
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

    /// <summary>
    /// 资源点释放
    /// </summary>
    override public void OnDespawn()
    {
        m_state = -1;
        endTime = 0;
        energizeEndTime = 0;
        DestroyEnergizeEffect();
        DestroyCountdownUIObj();
        base.OnDespawn();
    }

    public void DestroyCountdownUIObj()
    {
        if (m_countdownUIObj != null)
        {
            UnityEngine.Object.Destroy(m_countdownUIObj.gameObject);
            m_countdownUIObj = null;
        }
    }

    public void DestroyEnergizeEffect()
    {
        if (energizeEffect != null)
        {
            UnityEngine.Object.Destroy(energizeEffect);
            energizeEffect = null;
        }
    }

    public void SetDelTime(double t)
    {
    }

    public AllianceBuildInfo buildInfoBar
    {
        get { return this.m_buildInfoBar; }
        set { this.m_buildInfoBar = value; }
    }


    public bool IsPercentChanged(float oldPer, float newPer)
    {
        // Walks the thresholds in order. It returns false at the first one where the two values
        // are equal or both lie strictly on the same side of it, and returns true only if the pair
        // touches or straddles every threshold.
        int arrCount = energizePercentList.Length;
        for (int i = 0; i < arrCount; i++)
        {
            float element = energizePercentList[i];

            if (oldPer == newPer) { return false; }
            if (oldPer < element && newPer < element) { return false; }
            if (oldPer > element && newPer > element) { return false; }
        }
        return true;
    }

    public void CheckUpdate()
    {
        int bossType = GetBossType();
        double curTime = GameUtils.ServerTimeMSec;
        // Arms updates only for boss type 2 while the energize end time has not passed. Otherwise
        // it disarms them, so it can also stop a running countdown.
        if((curTime <= energizeEndTime)&&(bossType == 2))
        {
            canUpdateTime = true;
        }
        else
        {
            canUpdateTime = false;
        }
    }

    public void SetPointData(CPointBossDare data)
    {
        // m_data must be stored first, because a later SetState(-1) reads it. The countdown UI is
        // shown last, using the current energizeEndTime.
        m_data = data;
        endTime = m_data.endTime;

        SetLevelNumber(1000000, "Resource_Lv_Point");

        InitMapHPInfo();

        CheckUpdate();

        ShowCountdownUI();
    }

    public override void InitMapHPInfo()
    {
        int bossType = GetBossType();
        // Type 2 bosses use a centred, lower HP position; every other type uses the default
        // offset. Scale is fixed at (3, 3, 1).
        Vector3 hpinfoPos = new Vector3(0.132f, (0.864f + 0.0f), -0.86f);
        if (bossType == 2)
        {
            hpinfoPos = new Vector3(0.0f, (0.62f + 0.0f), 0.0f);
        }

        Vector3 hpinfoScale = new Vector3(3, 3, 1);
        Vector3 countdownPos = new Vector3(-0.674f, 0, 0.838f);

        StopMapHPInfoScale(true);
        SetMapHPInfoScale(hpinfoScale);
        SetMapHPInfoPos(hpinfoPos);
        SetLevelPosition(countdownPos);
    }

    public bool CheckShowByState()
    {
        bool showState = true;
        // Only the Lua BOSS_IN_HIDE state hides the point; any other value, including -1, shows
        // it.
        if (m_state == InvokeLua.Instance.GetLuaConst("SA_WorldBossState.BOSS_IN_HIDE"))
        {
            showState = false;
        }
        return showState;
    }

    /// <summary>
    /// 初始化状态
    /// </summary>
    public void ResetState()
    {
        if (m_state != -1)
        {
            SetState(m_state);
        }
    }
    public void SetDisappearState()
    { 
        int bossType = this.GetBossType();
        // Only type 3 bosses take the disappear state; for other types the call does nothing.
        if (bossType == 3)
        {
            SetState(6);
        }
    }
    public void SetDeadState()
    {
        SetState(4);
    }
    public void SetState(int state = -1)
    {
        // The default -1 takes the state from m_data, which SetPointData must have set. After
        // animating, the LOD control is asked to refresh once. Rotation is reset only outside
        // battle (battleID 0) and when a mesh exists.
        m_state = state == -1 ? m_data.state : state;
        
        if (null != mesh)
        {
            meshCom.UpdateAnimState(m_state);
        }

        if (m_lodControl != null)
        {
            m_lodControl.isNeedUpdateOnce = true;
        }

        if(0 == battleID && null != mesh)
        {
            ResetAngles();
        }
    }

    public void ResetAngles()
    {
        int bossType = this.GetBossType();
        // A type 1 boss in the dead state turns its mesh toward the map's centre tile at ground
        // height; every other case clears the local rotation.
        if (bossType == 1)
        {
            if (m_state == deadState)
            {
                Vector2 tilePos = WorldMapConfig.CoordinateToPos(WorldMapConfig.GetCenterCoordinate());
                mesh.transform.LookAt(new Vector3(tilePos.x, 0, tilePos.y));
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


    private void UpdateState()
    {

    }

    public override WorldBossBase GetWorldBossBase()
    {
        WorldBossBase _wb = null;
        if (mesh != null)
        {
            _wb = mesh.GetComponent<WorldBossBase>();
        }
        return _wb;
    }

    /// <summary>
    /// 检查删除据点
    /// </summary>
    public override void CheckDestroyPoint()
    {
        if (mesh == null)
        {
            return;
        }

        if (meshCom == null)
        {
            return;
        }

        int bossType = this.GetBossType();
        // Only types 2 and 3 are removed from the map once dead or vanished.
        if (bossType == 2 
            || bossType == 3)
        {
            if (m_state == deadState || m_state == disapperState)
            {
                GameObject _pointObj = this.gameObject;
                WorldMapMgr.getInstance().DestroyPoint(_pointObj, false);
            }
        }
    }

    public void InitCountdownUI()
    {
        // The countdown object is taken from UIManager once and then reused. On every call it is
        // placed again 2.5 units above the point with a fixed 135 degree yaw.
        if (m_countdownUIObj == null)
        {
            GameObject countdownObj = UIManager.GetInstance().GetMapCountdownUIObj();
            if (countdownObj != null)
            {
                countdownObj.transform.position = this.transform.position;
                UIMapCountdown countdown = countdownObj.GetComponent<UIMapCountdown>();
                m_countdownUIObj = countdown;
            }
		}

        if (m_countdownUIObj != null)
        {
            m_countdownUIObj.transform.eulerAngles = new Vector3(0, 135.0f, 0);
            m_countdownUIObj.transform.position = this.transform.position + new Vector3(0,2.5f,0);
        }
    }

    public void ShowCountdownUI()
    {
        if (m_countdownUIObj == null)
        {
            this.InitCountdownUI();
        }

        if (m_countdownUIObj != null)
        {
            // The countdown always runs against energizeEndTime, not the record's endTime.
            m_countdownUIObj.SetEndTime(this.energizeEndTime);
            m_countdownUIObj.ReStartPlay();
        }
    }

    public bool IsEnergizing()
    {
        double curTime = GameUtils.ServerTimeMSec;
        // True only when more than one second is left; for example, end 5000 and now 4500 leave
        // 500 ms, so the result is false.
        return (energizeEndTime - curTime > 1000.0);
    }
}
