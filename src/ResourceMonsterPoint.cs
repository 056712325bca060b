/*
 * Shows a resource monster on the world map. SetPointData stores the server record and draws the
 * map flag with the head icon. SetState() chooses Fire while in battle and Idle otherwise, hiding
 * the resource icon during Fire. SetState(state) passes the old and new states to
 * PlayNPCDepotBAnim. AnimCallBack then keeps the monster moving between clips: each idle clip is
 * followed by another randomly chosen idle, the fire transition by Fire, and Dead by removal of
 * the whole point. Rotation is applied to the mesh's parent and can be restored from the stored
 * angle.
 */
using System;
using UnityEngine;

public class ResourceMonsterPoint : ForDemoFakeBase {

    const float IDLE_MAX_TIME1 = 4;
    const float IDLE_MAX_TIME2 = 10;

    public ENPCDepotBState curState;
    private float m_idleTime;
    private string m_curAnimName;
    Animation m_monsterAnim;
    Transform m_monsterMesh;
    int rotateY;

    private CPointResourceMonster m_data;
    int HeadIndex;

    private int curOwner = -1;

    Color textColor;

    protected override Vector3 TileInfoPosOff
    {
        // This offset replaces the base class's tile info position for this point.
        get { return new Vector3(1f, 0, -1f ); }
    }

    Animation monsterAnim
    {
        get
        {
            // The first Animation found under the mesh is cached; while none is found, the lookup
            // repeats on each access.
            if (null == m_monsterAnim && null != mesh)
            {
                Animation mAnim = mesh.GetComponentInChildren<Animation>();
                if (mAnim != null)
                {
                    m_monsterAnim = mAnim;
                }
            }

            return m_monsterAnim;
        }
    }

    Transform monsterMesh
    {
        get
        {
            // Rotation targets the mesh's parent, not the mesh itself.
            return null != mesh ? mesh.transform.parent : null;
        }
    }

    public AllianceBuildInfo buildInfoBar
    {
        get { return m_buildInfoBar; }
        set { m_buildInfoBar = value; }
    }

    void Awake()
    {
        init();

        // 其实初值应该是Idle,目前只能靠这个设置一个value来触发动画
        curState = ENPCDepotBState.Null;
        m_type = 20;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnEnable()
    {
        if (curState != ENPCDepotBState.Null && null != mesh) {

            // A monster that was dead when disabled is removed on reactivation instead of
            // replaying its clip. The point root is taken as the mesh's great-grandparent.
            if (curState == ENPCDepotBState.Death){
                GameObject npc = mesh.transform.parent.parent.parent.gameObject;
                WorldMapMgr.getInstance().DestroyPoint(npc , false);
            }else{
                SetState(curState, true);
            }
        }
    }
    public override void SendMessageToFlash()
    {

    }

    // 用的UGUI的血条故不需要层级
    public override void HideText()
    {
    }
    public override void ShowText()
    {
    }

    public override void OnSpawn()
    {
        // Null lets the first state after spawning play its clip without the Idle to Fire
        // transition.
        curState = ENPCDepotBState.Null;
        if (null != mesh)
        {
            mesh.SetActive(true);
        }

        base.OnSpawn();
    }

    public override void OnDespawn()
    {
        curState = ENPCDepotBState.Null;
        if (null != mesh)
        {
        }

        base.OnDespawn();
    }

    public void SetRotateY(int rotateY)
    {
        // Stored even when there is no mesh, so that ResetRotateY can restore it after
        // ResetRotateYToZero.
        this.rotateY = rotateY;
        if (monsterMesh != null)
        {
            monsterMesh.localRotation = Quaternion.Euler(0, rotateY, 0);
        }
    }

    public void ResetRotateY()
    {
        if (monsterMesh != null)
        {
            monsterMesh.localRotation = Quaternion.Euler(0, rotateY, 0);
        }
    }
    public void ResetRotateYToZero()
    {
        if (monsterMesh != null)
        {
            monsterMesh.localRotation = Quaternion.Euler(0, 0, 0);
        }
    }

    public bool CheckIsAnimPlaying()
    {
        return null != monsterAnim && monsterAnim.isPlaying;
    }


    public void AnimCallBack(NPCDepotBBase sender, ENPCDepotBAnim sta)
    {

        if (sta == ENPCDepotBAnim.Idle_to_fire)
        {
            sender.PlayAnim(ENPCDepotBAnim.Fire, AnimCallBack);

        }
        else if (sta == ENPCDepotBAnim.Fire)
        {

        }
        else if (sta == ENPCDepotBAnim.Idle || sta == ENPCDepotBAnim.Idle1 || sta == ENPCDepotBAnim.Idle2)
        {
            // Random.Range with ints excludes 50, so i runs from 0 to 49. Values 41 to 49 (9 in
            // 50) pick Idle2, 21 to 40 (20 in 50) pick Idle1, and 0 to 20 (21 in 50) pick Idle.
            // The same draw starts idling in PlayNPCDepotBAnim.
            int i = UnityEngine.Random.Range(0, 50);
            ENPCDepotBAnim randAnim = ENPCDepotBAnim.Idle;
            if (i > 40)
            {
                randAnim = ENPCDepotBAnim.Idle2;
            }
            else if (i > 20)
            {
                randAnim = ENPCDepotBAnim.Idle1;
            }

            sender.PlayAnim(randAnim, AnimCallBack);
        }
        else if (sta == ENPCDepotBAnim.Dead)
        {
            // The point root is three levels above the animated object; destroying it ends the
            // chain after the death clip.
            GameObject anim = sender.transform.parent.parent.parent.gameObject;
            WorldMapMgr.getInstance().DestroyPoint(anim , false);
        }
        else { }
    }

    private void PlayNPCDepotBAnim(ENPCDepotBState lastState, ENPCDepotBState curState)
    {
        NPCDepotBBase npcDepotBBase = mesh.GetComponent<NPCDepotBBase>();
        if (npcDepotBBase == null){
            return;
        }
        // Only Idle to Fire gets a transition clip. Fire from any other state, such as Null after
        // spawning, starts Fire directly, and Death always plays Dead.
        if (lastState == ENPCDepotBState.Idle && curState == ENPCDepotBState.Fire)
        {
            npcDepotBBase.PlayAnim(ENPCDepotBAnim.Idle_to_fire, AnimCallBack);
        }
        else if (curState == ENPCDepotBState.Death)
        {
            npcDepotBBase.PlayAnim(ENPCDepotBAnim.Dead, AnimCallBack);
        }
        else if (curState == ENPCDepotBState.Idle)
        {
            int i = UnityEngine.Random.Range(0, 50);
            ENPCDepotBAnim randAnim = ENPCDepotBAnim.Idle;
            if (i > 40)
            {
                randAnim = ENPCDepotBAnim.Idle2;
            }
            else if (i > 20)
            {
                randAnim = ENPCDepotBAnim.Idle1;
            }

            npcDepotBBase.PlayAnim(randAnim, AnimCallBack);
        }
        else if (curState == ENPCDepotBState.Fire)
        {
            npcDepotBBase.PlayAnim(ENPCDepotBAnim.Fire, AnimCallBack);
        }
    }

    public void SetState(ENPCDepotBState state  , bool force = false)
    {
        PlayNPCDepotBAnim(curState,state);

        curState = state;
    }

    public void SetState()
    {
        bool isFire = battleID > 0;
        if (isFire)
        {
            SetState(ENPCDepotBState.Fire);
        }
        else
        {
            SetState(ENPCDepotBState.Idle);
        }
        // The resource icon is hidden while fighting and shown again when idle.
        SetResourceIconVisible(!isFire);
    }

    public override void InitBuildInfoBar()
    {
        // The info bar is always shown for this point.
        bool isShow = true;
        base.InitBuildInfoBar(isShow);
        if (isShow)
            SetBuildInfoBar();
    }

    public void SetBuildInfoBar()
    {
        // Needs m_data from SetPointData; the union icon is always 0.
        SetBuildName(textColor, m_data.name , false);
        // 设置颜色
        SetBuildStateColor(textColor);
        // 设置当前状态
        SetBuildStateName(string.Empty);
        // 联盟图标
        SetBuildUnionIcon("0");

        buildInfoBar.SetPointType(m_type);
        // 显示信息条
        buildInfoBar.InitBuildInfo();
    }

    public void ScaleSet(){
        SetMapHPInfoScale( new Vector3( 3.1f , 3.1f ,1 ) );
    }

    public override void InitMapHPInfo()
    {
        long curHP = (long)m_data.extraArgs[0];
        long maxHP = (long)m_data.extraArgs[1];
        base.InitMapHPInfo();
        SetMapHPInfoPos(new Vector3(0.038f, 1.97f, -0.183f));
        bool isShow = maxHP < curHP && maxHP != 0 && battleID == 0;
        SetMapHPInfoShow(isShow);
        SetMapHPInfo(maxHP, curHP, false);
        // The HP bar's scaling is stopped and then given the fixed scale from ScaleSet.
        StopMapHPInfoScale(true);
        ScaleSet();

        // When the mesh has an NPCDepotBBase, its fire effect is placed at fixed offsets.
        NPCDepotBBase defenceTowerHBase = mesh.GetComponent<NPCDepotBBase>();
        if (defenceTowerHBase != null){
            defenceTowerHBase.SetFirePosition(new Vector3(0.0f,0.34f,0.0f));
            defenceTowerHBase.SetFireParentPosition(Vector3.zero);
        }
    }

    public void SetPointData(CPointResourceMonster data)
    {
        m_data = data;
        // extraArgs index 2 holds the head icon index, truncated to int, and the flag is drawn
        // right away with it.
        HeadIndex = (int)m_data.extraArgs[2];
        ShowMapFlag();
    }
    public void SetTextColor(Color color)
    {
        textColor = color;
    }

    public void ShowMapFlag()
    {
        CreateMapFlag();

        {
            if (m_mapFlag != null)
            {
                // Runs only when a flag object exists: its texture follows the owner's side, and
                // the resource icon uses HeadIndex.
                Texture2D texture = GetMapFlagTextureBySide(owner , true);
                ShowMapFlagResource(texture , null);
                SetResourceIcon(HeadIndex);
                mapFlagBaseResource.transform.localPosition = new Vector3(0, 2.71f, -0.110f);
                mapFlagBaseResource.transform.localScale = new Vector3(1, 1, 1);
            }
        }

    }
}
