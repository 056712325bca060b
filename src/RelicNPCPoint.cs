/*
 * Shows one guardian NPC around a relic on the world map. SetPointData copies the server record.
 * SetState() then maps a battle, or the relic position state from Lua, onto Sleep, Wake_wait,
 * Wake, Attack or Death. SetState(state) picks a transition or steady clip from the old and new
 * states, and AnimCallBack chains each transition into its follow-up clip. A leisure pop-up is
 * created the first time the NPC sleeps and is told to refresh on each later state change.
 * OnDespawn destroys that pop-up and removes the position from the world map manager.
 */
using System;
using UnityEngine;

public class RelicNPCPoint : ForDemoFakeBase {
    public int level;
    public Color friendColor;
    public Color enemyColor;
    public int relicBIndex;
    bool canUpdateTime;

    private int relicType;
    private int[] relicBStates;
    private int relicState;
    private double endTime;
    private string stateText;
    private string nameText;
    private double[] extraArgs;

    private CPointRelicNPC m_data;

    /// <summary>
    /// Always sent as the union icon; nothing in this class changes it.
    /// </summary>
    string unionIcon = "-1";

    Color textColor;

    LodUIMapLeisurePop m_leisureUIObj;


    public ERelicNPCState curState;

    void Awake() {

        init();
        curState = ERelicNPCState.Null;
        m_type = 18;
    }

    public AllianceBuildInfo buildInfoBar {
        get { return m_buildInfoBar; }
        set { m_buildInfoBar = value; }
    }

    void OnEnable() {
        // Replays the current state after reactivation, which also refreshes the pop-up. It is
        // skipped before any state is set or while there is no mesh.
        if (curState != ERelicNPCState.Null && null != mesh) {
            SetState(curState, true);
        }
    }

    void Update() {
        UpdateTime();
    }

    public override void SendMessageToFlash() {

    }

    void UpdateTime() {
        if (canUpdateTime) {
            double serverTimeSec = GameUtils.ServerTimeMSec;
            string strLeftTime = string.Empty;
            bool displayTime = true;

            if (string.Empty == stateText || stateText == string.Empty) {
                displayTime = false;
            } else if (serverTimeSec <= endTime) {
                displayTime = true;
                strLeftTime = stateText.Replace("%1", GameUtils.GetLeftTime(endTime));
            } else {
                displayTime = false;
            }

            SetBuildStateName(strLeftTime);

        }
    }

    public void CheckUpdate() {
        // Starts the countdown only when the end time is still ahead.
        double serverTimeSec = GameUtils.ServerTimeMSec;
        if (endTime > serverTimeSec)
            canUpdateTime = true;
    }

    public void SetTextColor(Color color) {
        textColor = color;
    }

    public void SetPointData(CPointRelicNPC data) {
        m_data = data;

        relicType = data.relicType;
        relicState = data.relicState;
        endTime = data.endTime;
        stateText = data.stateText;
        nameText = data.name;
        // Kept for InitMapHPInfo, which reads current HP from index 0 and max HP from index 1.
        extraArgs = data.extraArgs;
        relicBIndex = data.relicBIndex;
    }

    public override void OnSpawn() {
        // Reset so that the first state after spawning plays a steady clip, or Death directly,
        // rather than a transition.
        curState = ERelicNPCState.Null;
        if (null != mesh) {
            mesh.SetActive(true);
        }

        base.OnSpawn();
    }

    public override void OnDespawn() {
        curState = ERelicNPCState.Null;
        if (null != mesh) {
        }
        // The pop-up is owned by this point and is destroyed only here.
        if (m_leisureUIObj != null) {
            GameObject.Destroy(m_leisureUIObj.gameObject);
            m_leisureUIObj = null;
        }
        // Needs m_data from SetPointData. The relic position and this NPC's position together name
        // the entry to remove.
        WorldMapMgr.getInstance().DeleteRelicBaseElementPos(m_data.mPos, m_data.pos);

        base.OnDespawn();
    }

    public override void InitBuildInfoBar() {

        // A permanently sealed NPC gets no info bar content.
        bool isShow = relicState != InvokeLua.Instance.GetLuaConst("SA_RelicBPosState.RELIC_BPOS_PERMANENT_SEAL");
        base.InitBuildInfoBar(isShow);
        if (isShow) {
            SetBuildInfoBar();
        }
    }

    public void SetBuildInfoBar() {
        SetBuildName(textColor, nameText, false);
        // 设置颜色
        SetBuildStateColor(textColor);
        // 设置当前状态
        SetBuildStateName(string.Empty);
        // 联盟图标
        SetBuildUnionIcon(unionIcon);

        buildInfoBar.SetPointType(m_type);
        // 显示信息条
        buildInfoBar.InitBuildInfo();
    }


    public void InitMapHPInfo() {
        long curHP = (long)extraArgs[0];
        long allHP = (long)extraArgs[1];
        base.InitMapHPInfo();
        SetMapHPInfoPos(new Vector3(0.5f, 1.7f, -0.5f));
        // Shown only when the NPC is damaged but not empty and not in battle; both HP values are
        // truncated to long.
        bool isShow = curHP < allHP && curHP != 0 && battleID == 0;
        SetMapHPInfoShow(isShow);
        SetMapHPInfo(curHP, allHP, false);
    }

    public void SetState(ERelicNPCState state, bool force = false) {
        PlayRelicNPCAnim(curState, state);
        // The state is stored before SetShowPopObj, which reads curState.
        curState = state;
        SetShowPopObj();
    }

    public void SetShowPopObj() {
        // The pop-up is created only on entering Sleep, at this point's x and z and 2 units up.
        // Once it exists, it is kept through other states and asked to refresh once on every call.
        bool showPopObj = curState == ERelicNPCState.Sleep;

        if (m_leisureUIObj == null) {
            if (showPopObj) {
                GameObject go = UIManager.GetInstance().GetMapLeisurePopObj();
                go.transform.localPosition = new Vector3(transform.localPosition.x, 2f, transform.localPosition.z);
                m_leisureUIObj = go.GetComponent<LodUIMapLeisurePop>();
                m_leisureUIObj.targetPoint = this;
            }
        }
        if (m_leisureUIObj != null) {
            m_leisureUIObj.isNeedUpdateOnce = true;
        }
    }

    public void AnimCallBack(RelicNPCBase sender, ERelicNPCAnim sta) {
        // Each transition clip hands over to the clip that follows it. Waking up and ending an
        // attack lead to Awake_idle, starting an attack leads to Attack, and Dead leads to Death.
        // Looping and final clips end the chain.
        if (sta == ERelicNPCAnim.Sleeping_to_awake) {
            sender.PlayAnim(ERelicNPCAnim.Awake_idle, AnimCallBack);
        } else if (sta == ERelicNPCAnim.Awake_idle_to_attack) {
            sender.PlayAnim(ERelicNPCAnim.Attack, AnimCallBack);
        } else if (sta == ERelicNPCAnim.Attack_to_awake_idle) {
            sender.PlayAnim(ERelicNPCAnim.Awake_idle, AnimCallBack);
        } else if (sta == ERelicNPCAnim.Dead) {
            sender.PlayAnim(ERelicNPCAnim.Death, AnimCallBack);
        } else if (sta == ERelicNPCAnim.Sleeping) {

        } else if (sta == ERelicNPCAnim.Awake_idle) {

        } else if (sta == ERelicNPCAnim.Attack) {

        } else if (sta == ERelicNPCAnim.Death) {

        } else {

        }
    }

    public void SetMeshAndDir() {
        // Only positions 1 and 3 animate, and only while sealed or waiting to wake, so position 2
        // never does. Needs a RelicNPCBase on the mesh.
        bool isAnima = (m_data.relicBIndex == 1 || m_data.relicBIndex == 3) && (relicState == InvokeLua.Instance.GetLuaConst("SA_RelicBPosState.RELIC_BPOS_SEAL") || relicState == InvokeLua.Instance.GetLuaConst("SA_RelicBPosState.RELIC_BPOS_WAKE_WAIT"));
        RelicNPCBase relicNPCBase = mesh.GetComponent<RelicNPCBase>();
        relicNPCBase.SetMeshAndDir(m_data.relicBIndex, isAnima);
    }

    private void PlayRelicNPCAnim(ERelicNPCState lastState, ERelicNPCState curState) {
        RelicNPCBase relicNPCBase = mesh.GetComponent<RelicNPCBase>();
        if (relicNPCBase == null) {
            return;
        }
        // && binds tighter than ||, so each test is two whole old-to-new pairs: Sleep to either
        // wake state, either wake state to Attack, and Attack back to either wake state.
        if (lastState == ERelicNPCState.Sleep && curState == ERelicNPCState.Wake_wait || lastState == ERelicNPCState.Sleep && curState == ERelicNPCState.Wake) {
            relicNPCBase.PlayAnim(ERelicNPCAnim.Sleeping_to_awake, AnimCallBack);
        } else if (lastState == ERelicNPCState.Wake_wait && curState == ERelicNPCState.Attack || lastState == ERelicNPCState.Wake && curState == ERelicNPCState.Attack) {

            relicNPCBase.PlayAnim(ERelicNPCAnim.Awake_idle_to_attack, AnimCallBack);
        } else if (lastState == ERelicNPCState.Attack && curState == ERelicNPCState.Wake_wait || lastState == ERelicNPCState.Attack && curState == ERelicNPCState.Wake) {
            relicNPCBase.PlayAnim(ERelicNPCAnim.Attack_to_awake_idle, AnimCallBack);
        } else if (curState == ERelicNPCState.Death) {

            // Dying from a live state plays Dead, which chains to Death. Coming from Null or
            // Death, such as a point that spawns already dead, plays Death directly.
            if (lastState != ERelicNPCState.Death && lastState != ERelicNPCState.Null) {
                relicNPCBase.PlayAnim(ERelicNPCAnim.Dead, AnimCallBack);
            } else {
                relicNPCBase.PlayAnim(ERelicNPCAnim.Death, AnimCallBack);
            }
        } else if (curState == ERelicNPCState.Sleep) {
            // Any other change, including the first one from Null, plays the target's steady clip.
            relicNPCBase.PlayAnim(ERelicNPCAnim.Sleeping, AnimCallBack);
        } else if (curState == ERelicNPCState.Wake_wait || curState == ERelicNPCState.Wake) {
            relicNPCBase.PlayAnim(ERelicNPCAnim.Awake_idle, AnimCallBack);
        } else if (curState == ERelicNPCState.Attack) {
            relicNPCBase.PlayAnim(ERelicNPCAnim.Attack, AnimCallBack);
        }
    }

    public void SetState() {
        
        // An active battle overrides the position state. A state that matches none of the
        // constants leaves the current state unchanged.
        if (battleID > 0){
            SetState(ERelicNPCState.Attack);
        }
        else if (relicState == InvokeLua.Instance.GetLuaConst("SA_RelicBPosState.RELIC_BPOS_SEAL")){
            SetState(ERelicNPCState.Sleep);
        }
        else if (relicState == InvokeLua.Instance.GetLuaConst("SA_RelicBPosState.RELIC_BPOS_WAKE_WAIT")){
            SetState(ERelicNPCState.Wake_wait);
        }
        else if (relicState == InvokeLua.Instance.GetLuaConst("SA_RelicBPosState.RELIC_BPOS_WAKE")){
            SetState(ERelicNPCState.Wake);
        }
        else if (relicState == InvokeLua.Instance.GetLuaConst("SA_RelicBPosState.RELIC_BPOS_PERMANENT_SEAL")){
            SetState(ERelicNPCState.Death);
        }
    }
}
