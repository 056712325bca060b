/*
 * World-map NPC point of type 20. It drives a NewNPCDepotBBase animation component on its mesh
 * through a small state machine and fills an alliance info bar and HP bar from CPointNPCDepotB
 * data. SetState() picks Fire while battleID is positive and Idle otherwise. When the Dead
 * animation reports back, the point object three levels above the mesh is destroyed. SetPointData
 * and SetTextColor must run before SetBuildInfoBar or InitMapHPInfo, because both read m_data and
 * textColor. Spawn and despawn reset the state to Null so a pooled instance starts clean.
 */
using UnityEngine;

/// <summary>
/// 扭扭车
/// </summary>
public class NPCDepotBPoint : ForDemoFakeBase
{

    /// <summary>
    /// Stays Null until SetState runs. Null stops OnEnable from replaying an animation.
    /// </summary>
    public ENPCDepotBState curState = ENPCDepotBState.Null;
    float m_idleTime = 0;
    const float IDLE_MAX_TIME1 = 4;
    const float IDLE_MAX_TIME2 = 10;
    string m_curAnimName;
    /// <summary>
    /// Yaw in degrees last given to SetRotateY, kept so ResetRotateY can reapply it after
    /// ResetRotateYToZero.
    /// </summary>
    int rotateY = 0;
    CPointNPCDepotB m_data;
    Color textColor;

    protected override Vector3 TileInfoPosOff
    {
        get
        {
            //地块信息条位置偏移量
            return new Vector3(1, 0, -1);
        }
    }

    Animation m_monsterAnim = null;
    Transform m_monsterMesh;
    /// <summary>
    /// Looks up the first Animation under mesh lazily and caches it once found. While none is
    /// found, every access searches again.
    /// </summary>
    Animation monsterAnim
    {
        get
        {
            if (m_monsterAnim == null && mesh != null)
            {
                Animation _anim = mesh.GetComponentInChildren<Animation>();
                if (_anim != null)
                {
                    m_monsterAnim = _anim;
                }
            }
            return m_monsterAnim;
        }
    }

    /// <summary>
    /// Rotation is applied to the mesh's parent transform, not to the mesh itself.
    /// </summary>
    Transform monsterMesh
    {
        get
        {
            if( mesh != null )
                return mesh.transform.parent;

            return null;
        }
    }

    /// <summary>
    /// 联盟建筑信息条
    /// </summary>
    public AllianceBuildInfo buildInfoBar
    {
        get { return m_buildInfoBar; }
        set { m_buildInfoBar = value; }
    }

    void Awake()
    {
        init();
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
        // On re-enable, a point that reached Death is removed instead of replayed. Any other
        // non-Null state is replayed so its animation resumes.
        if (curState != ENPCDepotBState.Null && mesh != null)
        {
            if (curState == ENPCDepotBState.Death)
            {
                // Walks up three parents from the mesh to reach the map point object, the same
                // path AnimCallBack uses from its sender.
                GameObject point = mesh.transform.parent.parent.parent.gameObject;
                WorldMapMgr.getInstance().DestroyPoint(point);
            }
            else
            {
                SetState(curState, true);
            }
        }
    }

    public override void SendMessageToFlash()
    {

    }

    public override void HideText()
    {

    }

    public override void ShowText()
    {

    }

    /// <summary>
    /// 在世界地图中出现的时候被调用。用于动态创建对象的时候初始化数据
    /// </summary>
    public override void OnSpawn()
    {
        // Cleared so OnEnable on a reused pooled object does not replay the previous owner's
        // state.
        curState = ENPCDepotBState.Null;
        //用于动态创建对象的时候初始化数据
        if (mesh != null)
        {
            mesh.SetActive(true);
        }
        base.OnSpawn();
    }

    /// <summary>
    /// 在世界地图SERIVCE 减去的时候被调用，用于对象回池之前的数据data清空
    /// </summary>
    public override void OnDespawn()
    {
        curState = ENPCDepotBState.Null;
        //用于回池之前的数据data清空
        if (mesh != null)
        {
        }
        base.OnDespawn();
    }

    public void SetRotateY(int rotateY)
    {
        this.rotateY = rotateY;
        if (monsterMesh != null)
        {
            monsterMesh.localRotation = Quaternion.Euler(0, rotateY, 0);
        }
    }

    /// <summary>
    /// Reapplies the stored yaw. ResetRotateYToZero does not change rotateY, so this can restore
    /// the rotation later.
    /// </summary>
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

    /// <summary>
    /// Returns false when no Animation component has been found under the mesh.
    /// </summary>
    public bool CheckIsAnimPlaying()
    {
        if(monsterAnim != null)
        {
            return monsterAnim.isPlaying;
        }
        return false;
    }

    public void AnimCallBack(NewNPCDepotBBase sender, ENPCDepotBAnim sta)
    {
        // Only completion of the Dead animation matters. Fire and Idle callbacks do nothing here.
        if( sta == ENPCDepotBAnim.Dead)
        {
            GameObject point = sender.transform.parent.parent.parent.gameObject;
            WorldMapMgr.getInstance().DestroyPoint(point);
        }
    }

    /// <summary>
    /// Needs a NewNPCDepotBBase on the mesh, or nothing plays. Only Fire, Death and Idle map to
    /// animations, so Null plays nothing.
    /// </summary>
    private void PlayNPCDepotBAnim(ENPCDepotBState lastState, ENPCDepotBState curState)
    {
        NewNPCDepotBBase anim = mesh.GetComponent<NewNPCDepotBBase>();
        if (anim == null)
        {
            return;
        }

        if (curState == ENPCDepotBState.Fire)
        {
            anim.PlayAnim(ENPCDepotBAnim.Fire, AnimCallBack);
        }
        else if (curState == ENPCDepotBState.Death)
        {
            anim.PlayAnim(ENPCDepotBAnim.Dead, AnimCallBack);
        }
        else if (curState == ENPCDepotBState.Idle)
        {
            anim.PlayAnim(ENPCDepotBAnim.Idle, AnimCallBack);
        }
    }


    /// <summary>
    /// Plays first and then stores the state, so the play step sees both the old and the new state.
    /// </summary>
    public void SetState(ENPCDepotBState state, bool force = false)
    {
        PlayNPCDepotBAnim(this.curState, state);
        this.curState = state;
    }

    public void SetState()
    {
        // A positive battleID means the point is in battle, so Fire. Zero or negative gives Idle.
        if (this.battleID > 0)
        {
            SetState(ENPCDepotBState.Fire);
        }
        else
        {
            SetState(ENPCDepotBState.Idle);
        }
    }

    public override void InitBuildInfoBar()
    {
        // Fixed at true, so the bar is always created and filled.
        bool isShow = true;

        base.InitBuildInfoBar(isShow);
        if (isShow)
        {
            SetBuildInfoBar();
        }
    }

    public void SetBuildInfoBar()
    {
        // Needs m_data from SetPointData. The state line is left empty and the union icon is set
        // to "0".
        base.SetBuildName(textColor, m_data.name);
        base.SetBuildStateColor(textColor);
        base.SetBuildStateName(string.Empty);
        base.SetBuildUnionIcon("0");
        this.buildInfoBar.SetPointType(this.m_type);
        this.buildInfoBar.InitBuildInfo();
    }

    public void InitMapHPInfo()
    {
        // extraArgs[0] is max HP and extraArgs[1] is current HP. With max 1000, hp 400 and
        // battleID 0, the bar shows. With hp 1000, hp 0 or a battle in progress, it stays hidden.
        long maxHp = (long)m_data.extraArgs[0];
        long hp = (long)m_data.extraArgs[1];
        base.InitMapHPInfo();
        this.SetMapHPInfoPos(new Vector3(0.5f, 1.7f, -0.5f));
        bool isShow = (hp < maxHp && hp != 0 && battleID == 0);
        this.SetMapHPInfoShow(isShow);
        this.SetMapHPInfo(hp, maxHp, false);
    }

    /// <summary>
    /// 设置NPC点位信息
    /// </summary>
    /// <param name="data"></param>
    public void SetPointData(CPointNPCDepotB data)
    {
        m_data = data;
    }

    public void SetTextColor(Color color)
    {
        this.textColor = color;
    }
}
