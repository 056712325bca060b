using UnityEngine;

/// <summary>
/// Drives an invader point marker of type 25. SetPointData unpacks extraArgs as index 0 max HP, 1
/// current HP, 2 deletion time, 3 movement model and 4 battle ID, then builds the HP info bar. Each
/// frame it pushes a countdown to delTime into the HP info and, based on battleID, starts or resets
/// the InvaderBattle component on the mesh. The HP info is hidden while a battle is active.
/// </summary>
public class InvaderPoint : ForDemoFakeBase {
    /// <summary>
    /// 等级
    /// </summary>
    public int resourceLevel;
    public GameObject m_ObjLevelNumber;
    GameObject m_size1;
    GameObject m_size3;
    GameObject m_size5;
    CPointInvader m_data = null;
    Color textColor;
    public double delTime;
    bool canUpdateTime = false;
    public override GameObject ObjlevelNumber {
        get { return m_ObjLevelNumber; }
    }
    //行军状态
    int model;


    public AllianceBuildInfo buildInfoBar {
        get { return m_buildInfoBar; }
        set { m_buildInfoBar = value; }
    }

    void Awake() {
        // Unlike the other markers, m_type is assigned before init() runs here.
        this.m_type = 25;
        init();
    }

    void Update() {
        UpdateTime();
        UpdateState();
    }

    void UpdateTime() {
        if(canUpdateTime) {
            double now = GameUtils.ServerTimeMSec;
            string st = string.Empty;
            // Until delTime passes, the countdown string goes to the HP info. After that, an empty
            // string is sent once and updating stops.
            if(now <= delTime) {
                st = GameUtils.GetLeftTime(delTime);
            }

            if(string.Empty == st) {
                canUpdateTime = false;
            }
            SetMapHPInfoData(st);
        }
    }

    public override void OnSpawn() {
        if(mesh != null) {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    public override void OnDespawn() {
        delTime = 0;
        base.OnDespawn();
    }

    public void SetDelTime(double t) {
        delTime = t;
    }

    public void SetPointData(CPointInvader data) {
        this.m_data = data;
        canUpdateTime = true;
        // model must be set before InitMapHPInfo runs, because it picks the bar and level number
        // offsets.
        delTime = (long)m_data.extraArgs[2];
        model = (int)m_data.extraArgs[3];
        battleID = (long)m_data.extraArgs[4];
        SetLevelNumber(data.size, "Resource_Lv_Point");
        InitMapHPInfo();
    }

    public override void InitMapHPInfo() {
        long maxHp = (long)m_data.extraArgs[0];
        long cHp = (long)m_data.extraArgs[1];
        base.InitMapHPInfo();

        Vector3 addPos = Vector3.zero;
        Vector3 numOffset = Vector3.zero;
        // Models 3, 4 and 5 have their own HP bar and level offsets. Any other model uses zero
        // offsets.
        if(model == 3) //行军到己方
        {
            addPos = new Vector3(0.0f, 0.83f, 0.0f);
            numOffset = new Vector3(-0.674f, 0.0f, 0.838f);
        } else if(model == 4) {
            addPos = new Vector3(0.47f, 0.0f, -0.27f);
            numOffset = new Vector3(-1.0f, 0.0f, 1.5f);
        } else if(model == 5) {
            addPos = new Vector3(0.0f, 0.88f, 0.0f);
            numOffset = new Vector3(-0.674f, 0.0f, 0.838f);
        }

        // Scale animation is stopped before a fixed (2, 2, 1) scale is set, so the bar keeps that
        // size.
        StopMapHPInfoScale(true);
        SetMapHPInfoScale(new Vector3(2f, 2f, 1f));
        SetMapHPInfoPos(addPos);
        SetLevelPosition(numOffset);

        bool isShow = true;
        SetMapHPInfoShow(isShow);
        SetMapHPInfo(cHp, maxHp, false);
    }

    void ShowSomeUI(bool show_it) {
        SetMapHPInfoShow(show_it);
    }

    void UpdateState() {
        // A positive battleID counts as an attack. The check runs every frame, calling
        // CheckIsAttack or DestroyAndReset and hiding the HP info during the attack.
        bool isAttack = battleID > 0;
        InvaderBattle ivb = mesh.GetComponent<InvaderBattle>();
        if(ivb != null) {
            if(isAttack) {
                ivb.CheckIsAttack();
            } else {
                ivb.DestroyAndReset();
            }
        }
        ShowSomeUI(!isAttack);
    }
}
