/*
 * Stages an NPC fleet battle on a pooled object. Init builds or reuses a ship group in each slot
 * for each side, links every ship's shooter to this battle, adds a health bar per side and places
 * one big aircraft-type ship under each side root. Init does its work only once until the pool's
 * despawn event calls OnDespawn, which destroys the boats, bars and big ships and clears the init
 * flag so the next Init rebuilds them. SetGroupActive starts a gather or scatter run that Update
 * moves forward each frame through UpdateGroupGather. That run uses the shared m_t and m_dt
 * fields, and the end of a scatter shows the big ships again.
 */
using UnityEngine;

public class NPCBattle : MonoBehaviour
{
    //左右两边各一个船队
    public ShipGroupZoom[] m_defenderShips;
    public ShipGroupZoom[] m_attackerShips;
    /// <summary>
    /// Local position for each group slot. Awake sizes both offset arrays from its length, and each
    /// side's slot i uses entry i, so it needs at least as many entries as either side has groups.
    /// </summary>
    public Vector3[] m_shipsPos;

    //对战双方血条
    public BattlePlayerInfo m_attackerInfo;
    public BattlePlayerInfo m_defenderInfo;

    public GameObject m_attacker;
    public GameObject m_defender;

    //船队离散集合动画
    private bool m_isInit;
    /// <summary>
    /// Gather progress from 0 (groups collapsed at the root) to 1 (groups spread to their offsets).
    /// A value of -1 means no run is active, and UpdateGroupGather does nothing.
    /// </summary>
    public float m_t;
    /// <summary>
    /// Amount added to m_t each frame: 0.2 spreads the groups out, -0.2 collapses them, and 0 is
    /// used for the one-step immediate case.
    /// </summary>
    public float m_dt;
    /// <summary>
    /// Spread-out local position for each slot, copied from m_shipsPos in Awake. Both sides get
    /// identical values.
    /// </summary>
    public Vector3[] m_atkBoatOffSet;
    public Vector3[] m_defBoatOffSet;

    public GameObject m_atkBoatBig;             //攻击方大舰
    public GameObject m_defBoatBig;             //防御方大舰
    /// <summary>
    /// Cached state that TryToSetBoatBigVisible compares against, so a repeated request for the
    /// same state skips the Common.SetObjectVisible calls.
    /// </summary>
    private bool m_isMonsterBigVisible;         //大舰可见
    /// <summary>
    /// Factor multiplied into SetBoatBigScale. It stays 1 until Init reads it from UVAnimConfig.
    /// </summary>
    public float m_scaleRelate;

    /// <summary>
    /// Subscribes to the pool events and builds the offset tables. m_shipsPos must already be
    /// assigned here because its length sizes both arrays. m_t starts at -1, so nothing animates
    /// until SetGroupActive starts a run.
    /// </summary>
    void Awake()
    {
        ((PoolObject)GetComponent("PoolObject")).Spawned += OnSpawn;
        ((PoolObject)GetComponent("PoolObject")).Despawned += OnDespawn;

        m_t = -1.0f;
        m_dt = 0.1f;
        m_atkBoatOffSet = new Vector3[m_shipsPos.Length];
        m_defBoatOffSet = new Vector3[m_shipsPos.Length];
        m_scaleRelate = 1.0f;
        for (int i = 0; i < m_shipsPos.Length; ++i)
        {
            m_atkBoatOffSet[i] = m_shipsPos[i];
        }
        for (int i = 0; i < m_shipsPos.Length; ++i)
        {
            m_defBoatOffSet[i] = m_shipsPos[i];
        }
    }

    void Update()
    {
        //离散集合
        UpdateGroupGather();
    }

    #region region: 离散集合

    public bool isInit
    {
        get { return m_isInit; }
    }

    /// <summary>
    /// 重新初始化船队以及加载对战双方血条
    /// </summary>
    public void Init(bool isAttackerMonster, bool isDefenderMonster, string attackerHead, string attacker, string defenderHead, string defender)
    {
        //初始化后将不会刷新
        if (m_isInit)
        {
            return;
        }

        this.m_attacker.SetActive(true);
        this.m_defender.SetActive(true);

        // Both roots are set to zero rotation before the groups are parented and placed. The
        // attacker root is turned 180 degrees about Y only after its groups are built.
        this.m_attacker.transform.localRotation = Quaternion.Euler(0, 0, 0);
        this.m_defender.transform.localRotation = Quaternion.Euler(0, 0, 0);

        #region region: 攻击方

        //预加载攻击方资源: 若地图的p_point_NPC上m_attackerShips为null或长度为0, 则加载4只船队主舰
        if (m_attackerShips == null || m_attackerShips.Length == 0)
        {
            m_attackerShips = new ShipGroupZoom[4];
        }
        for (int i = 0; i < m_attackerShips.Length; ++i)
        {
            ShipGroupZoom temp;
            if (m_attackerShips[i] == null)
            {
                // InstantiateShipGroup casts the slot index to UVAnimBoatType, so slots 0 to 3
                // request the boat types whose values are 0 to 3. The group is parented before
                // localPosition is set, so the slot position is relative to the side root.
                temp = InstantiateShipGroup(i, true);
                temp.transform.parent = m_attacker.transform;
                temp.transform.localPosition = m_shipsPos[i];
                temp.SetShipWorldPos();
                m_attackerShips[i] = temp;
            }

            temp = m_attackerShips[i];
            // Every group, new or reused, is rebuilt here. Old boats are destroyed before
            // CreateBoats(-1), so a group kept from an earlier Init does not keep them. Side,
            // monster flag and level 1 are set before the boats are created.
            temp.DestroyBoats();
            temp.m_isAttacker = true;
            temp.m_isMonster = isAttackerMonster;
            temp.m_boatLevel = 1;
            temp.CreateBoats(-1);
            temp.gameObject.SetActive(true);

            //初始化射击对象
            ShipGroupZoom group = temp.GetComponent<ShipGroupZoom>();
            group.RefreshFlot();
            group.StartAttack();
        }

        // The big ship created later copies this rotation as well.
        m_attacker.transform.localRotation = Quaternion.Euler(0, 180, 0);

        #endregion

        #region region: 防御方

        //预加载防御方资源: 若地图的p_point_NPC上m_defenderShips为null或长度为0, 则加载4只船队主舰
        if (m_defenderShips == null || m_defenderShips.Length == 0)
        {
            m_defenderShips = new ShipGroupZoom[4];
        }
        for (int i = 0; i < m_defenderShips.Length; ++i)
        {
            ShipGroupZoom temp;
            if (m_defenderShips[i] == null)
            {
                temp = InstantiateShipGroup(i, false);
                temp.transform.parent = m_defender.transform;
                temp.transform.localPosition = m_shipsPos[i];
                temp.SetShipWorldPos();
                m_defenderShips[i] = temp;
            }

            temp = m_defenderShips[i];
            // Same rebuild as the attacker side, with m_isAttacker false and the defender's
            // monster flag.
            temp.DestroyBoats();
            temp.m_isAttacker = false;
            temp.m_isMonster = isDefenderMonster;
            temp.m_boatLevel = 1;
            temp.CreateBoats(-1);
            temp.gameObject.SetActive(true);

            //初始化射击对象
            ShipGroupZoom group = temp.GetComponent<ShipGroupZoom>();
            group.RefreshFlot();
            group.StartAttack();
        }

        #endregion

        //初始化射击对象: 攻击方朝防御方射击
        for (int i = 0; i < m_attackerShips.Length; ++i)
        {
            // These loops run after both fleets are rebuilt. Each ship in m_ships therefore gets
            // this battle as its back-reference and its side flag before SelectTarget is called.
            for (int j = 0; j < m_attackerShips[i].m_ships.Length; ++j)
            {
                GameObject ship = m_attackerShips[i].m_ships[j];
                UVShootBase temp = ship.GetComponent<UVShootBase>();
                if (temp)
                {
                    temp.npcBattle = this;
                    temp.isAttacker = true;
                    temp.SelectTarget();
                    // Only attacker shooters get m_specialEffect set to 1; defender shooters keep
                    // whatever value they had.
                    temp.m_specialEffect = 1;
                }
                else
                {
                    // An attacker ship without UVShootBase is logged by name. A defender ship in
                    // the same case is skipped without a log.
                    Debug.LogError(ship.name);
                }
            }
        }

        //初始化射击对象: 防御方朝攻击方射击
        for (int i = 0; i < m_defenderShips.Length; ++i)
        {
            for (int j = 0; j < m_defenderShips[i].m_ships.Length; ++j)
            {
                GameObject ship = m_defenderShips[i].m_ships[j];
                UVShootBase temp = ship.GetComponent<UVShootBase>();
                if (temp)
                {
                    temp.npcBattle = this;
                    temp.isAttacker = false;
                    temp.SelectTarget();
                }
            }
        }

        //初始化对战双方血条
        if (m_attackerInfo == null)
        {
            // A health bar is created only when none is held. OnDespawn destroys the bar objects
            // and clears these references, so the next Init builds new bars.
            m_attackerInfo = GetBattlePlayerInfo(m_attacker, attackerHead, attacker, true);
        }
        if (m_defenderInfo == null)
        {
            m_defenderInfo = GetBattlePlayerInfo(m_defender, defenderHead, defender, false);
        }

        #region region: 大舰

        if (m_atkBoatBig != null)
        {
            // A big ship left from an earlier Init is destroyed before a new one is fetched, so
            // each side holds a single big ship.
            GameObject.Destroy(m_atkBoatBig);
            m_atkBoatBig = null;
        }
        if (m_atkBoatBig == null)
        {
            // Aircraft-type battle boat at level 1, with monster styling taken from the attacker
            // flag. The object must carry P_MapMonsterChangeMat, whose animation is switched to
            // attack.
            m_atkBoatBig = UVAnimConfig.getBattleBoatObjByBoatType(UVAnimBoatType.aircraft, isAttackerMonster, 1);
            // Position and rotation are copied before parenting. Assigning Transform.parent keeps
            // the world pose, so the big ship sits at the root's origin with the root's rotation.
            // For the attacker, that rotation already includes the 180 degree turn.
            m_atkBoatBig.transform.position = m_attacker.transform.position;
            m_atkBoatBig.transform.rotation = m_attacker.transform.rotation;
            m_atkBoatBig.transform.parent = m_attacker.transform;
            m_atkBoatBig.GetComponent<P_MapMonsterChangeMat>().m_anim.PlayAttack();
            m_isMonsterBigVisible = true;
            // Both sides pass aircraft and false here, so the defender block later writes the same
            // factor again.
            m_scaleRelate = UVAnimConfig.GetRelateScaleByBoatType(UVAnimBoatType.aircraft, false);
        }
        
        if (m_defBoatBig != null)
        {
            GameObject.Destroy(m_defBoatBig);
            m_defBoatBig = null;
        }
        if (m_defBoatBig == null)
        {
            m_defBoatBig = UVAnimConfig.getBattleBoatObjByBoatType(UVAnimBoatType.aircraft, isDefenderMonster, 1);
            m_defBoatBig.transform.position = m_defender.transform.position;
            m_defBoatBig.transform.rotation = m_defender.transform.rotation;
            m_defBoatBig.transform.parent = m_defender.transform;
            m_defBoatBig.GetComponent<P_MapMonsterChangeMat>().m_anim.PlayAttack();
            m_isMonsterBigVisible = true;
            m_scaleRelate = UVAnimConfig.GetRelateScaleByBoatType(UVAnimBoatType.aircraft, false);
        }

        #endregion

        // Set last. Until OnDespawn clears it, later Init calls return at the guard and ignore new
        // names or monster flags.
        m_isInit = true;
    }

    /// <summary>
    /// Fetches a group object for slot i from UVAnimConfig, using i as the boat type, and returns
    /// its ShipGroupZoom. Returns null when the config gives no object.
    /// </summary>
    public ShipGroupZoom InstantiateShipGroup(int i, bool isAttacker)
    {
        GameObject obj = UVAnimConfig.getBattleBoatGroupByBoatType((UVAnimBoatType)i, isAttacker, UVAnimUseType.Normal);
        if (obj != null)
        {
            return obj.GetComponent<ShipGroupZoom>();
        }
        return null;
    }

    public void OnSpawn(object sender, System.EventArgs e)
    {
        // A pooled instance starts each use at unit scale, whatever scale it had during its
        // previous use.
        this.transform.localScale = Vector3.one;
    }

    public void OnDespawn(object sender, System.EventArgs e)
    {
        // Clearing the flag lets the next Init run its full body again.
        m_isInit = false;

        //销毁攻击方防御方船队
        for (int i = 0; i < m_attackerShips.Length; ++i)
        {
            // Only the boats are destroyed. The group objects stay in both arrays and are reused
            // by the next Init.
            m_attackerShips[i].DestroyBoats();
        }
        for (int i = 0; i < m_defenderShips.Length; ++i)
        {
            m_defenderShips[i].DestroyBoats();
        }

        //销毁血条
        if (m_defenderInfo)
        {
            GameObject.Destroy(m_defenderInfo.gameObject);
        }
        m_defenderInfo = null;
        if (m_attackerInfo)
        {
            GameObject.Destroy(m_attackerInfo.gameObject);
        }
        m_attackerInfo = null;

        // The side roots stay hidden until Init activates them again.
        m_attacker.SetActive(false);
        m_defender.SetActive(false);

        GameObject.Destroy(m_atkBoatBig);
        GameObject.Destroy(m_defBoatBig);
        m_atkBoatBig = null;
        m_defBoatBig = null;
        // Matches the destroyed big ships; Init sets it back to true when it creates new ones.
        m_isMonsterBigVisible = false;
    }

    #endregion

    #region region: BattlePlayerInfo

    /// <summary>
    /// Takes the shared template and a bar object from BattlePlayerInfoMgr and parents the bar
    /// under the side root. It fills the bar through SetBattlePlayerInfo and returns its
    /// BattlePlayerInfo, which OnDespawn destroys later.
    /// </summary>
    private BattlePlayerInfo GetBattlePlayerInfo(GameObject parentObj, string headIcon, string name, bool isAttacker)
    {
        GameObject battlePlayerInfoTemplate = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoTemplate();
        BattlePlayerInfoTemplate pInfoT = battlePlayerInfoTemplate.GetComponent<BattlePlayerInfoTemplate>();

        GameObject battlePlayerInfoObj = BattlePlayerInfoMgr.GetInstance().GetBattlePlayerInfoObj();
        BattlePlayerInfo bpInfo = battlePlayerInfoObj.GetComponent<BattlePlayerInfo>();

        //普通: 将BattlePlayerInfo添加至父容器
        battlePlayerInfoObj.transform.parent = parentObj.transform;

        SetBattlePlayerInfo(pInfoT, bpInfo, headIcon, name, isAttacker);
        BattlePlayerInfoMgr.GetInstance().SetBattlePlayerInfoTexture(battlePlayerInfoObj);
        // Set after parenting, because assigning Transform.parent keeps world position. This
        // places the bar at the side root's origin.
        battlePlayerInfoObj.transform.localPosition = Vector3.zero;
        
        return bpInfo;
    }

    /// <summary>
    /// 设置
    /// </summary>
    private void SetBattlePlayerInfo(BattlePlayerInfoTemplate pInfoT, BattlePlayerInfo bpInfo, string headIcon, string name, bool isAttacker)
    {
        //由IconManager里取头像
        pInfoT.SetHeadIcon(headIcon);

        // Both sides get the same enemy color, whichever side they are.
        Color color = ForDemoFakeHeadQuaters.enemyColor;

        //名字及颜色
        TxtBtn temp = pInfoT.playerTxt.GetComponent<TxtBtn>();
        temp.m_name = name;
        temp.m_unionName = string.Empty;
        // The union name passed is empty, and the union icon is hidden below.
        temp.SetText(temp.m_unionName, temp.m_name, false);
        temp.SetColor(color);

        //是否显示联盟: 否
        UnionIcon unionIcon = pInfoT.unionIconBase.GetComponent<UnionIcon>();
        unionIcon.SetShowIcon(false);

        //设置血量: 满血
        bpInfo.playerHPBar.GetComponent<HpBarComponent>().setHP(100, 100, true);
        bpInfo.playerHPBar.GetComponent<HpBarComponent>().m_isAttacker = isAttacker;
        // The enable flag is the side flag, so the attacker's bar is enabled and the defender's is
        // disabled.
        bpInfo.playerHPBar.GetComponent<HpBarComponent>().SetHpBarEnable(isAttacker);

        //设置我方所属区域
        pInfoT.SetUnionIconPos();
    }

    #endregion

    #region region: 离散集合动画

    /// <summary>
    /// With m_dt 0.2 from an idle start at 0, m_t steps through 0.2, 0.4 and so on, and each group
    /// is slerped from the root toward its offset. Once m_t reaches 1, the groups snap to their
    /// offsets, flod and lodLevel reset to -1, and m_t returns to -1. With m_dt -0.2 from 1, m_t
    /// counts down until it is 0 or less. The groups then collapse to the root at zero scale, and
    /// the big ships are shown.
    /// </summary>
    public void UpdateGroupGather()
    {
        // Only negative values stop here; 0 passes, which the immediate hide case relies on.
        if (m_t < 0.0f)
        {
            return;
        }

        m_t += m_dt;
        if (m_t >= 1.0f)
        {
            for (int i = 0; i < m_attackerShips.Length; ++i)
            {
                m_attackerShips[i].transform.localPosition = m_atkBoatOffSet[i];
                m_attackerShips[i].m_flod = -1;
                m_attackerShips[i].m_lodLevel = -1;
            }
            for (int i = 0; i < m_defenderShips.Length; ++i)
            {
                m_defenderShips[i].transform.localPosition = m_defBoatOffSet[i];
                m_defenderShips[i].m_flod = -1;
                m_defenderShips[i].m_lodLevel = -1;
            }
            m_t = -1.0f;
        }
        else if (m_t <= 0.0f)
        {
            // At the collapsed end, groups are also scaled to zero. Only SetGroupActive(true) sets
            // their scale back to one.
            for (int i = 0; i < m_attackerShips.Length; ++i)
            {
                m_attackerShips[i].transform.localPosition = Vector3.zero;
                m_attackerShips[i].transform.localScale = Vector3.zero;
                m_attackerShips[i].m_flod = -1;
                m_attackerShips[i].m_lodLevel = -1;
            }
            for (int i = 0; i < m_defenderShips.Length; ++i)
            {
                m_defenderShips[i].transform.localPosition = Vector3.zero;
                m_defenderShips[i].transform.localScale = Vector3.zero;
                m_defenderShips[i].m_flod = -1;
                m_defenderShips[i].m_lodLevel = -1;
            }
            TryToSetBoatBigVisible(true);
            m_t = -1.0f;
        }
        else
        {
            for (int i = 0; i < m_attackerShips.Length; ++i)
            {
                m_attackerShips[i].transform.localPosition = Vector3.Slerp(Vector3.zero, m_atkBoatOffSet[i], m_t);
            }
            for (int i = 0; i < m_defenderShips.Length; ++i)
            {
                m_defenderShips[i].transform.localPosition = Vector3.Slerp(Vector3.zero, m_defBoatOffSet[i], m_t);
            }
        }
    }

    /// <summary>
    /// 设置整组
    /// </summary>
    /// <param name="active"></param>
    /// <param name="immediate"></param>
    public void SetGroupActive(bool active, bool immediate = false)
    {
        //攻方队伍
        for (int i = 0; i < m_attackerShips.Length; ++i)
        {
            if (m_attackerShips[i] != null)
            {
                // An animated show restores scale at once and starts from 0 only when idle, so a
                // show issued during a hide reverses from the current m_t. An immediate show sets
                // m_t to 1 with m_dt 0, so the UpdateGroupGather call snaps every group to its
                // offset in that same call.
                if (active)
                {
                    if (immediate)
                    {
                        m_attackerShips[i].transform.localScale = Vector3.one;
                        m_t = 1.0f;
                        m_dt = 0.0f;
                        UpdateGroupGather();
                    }
                    else
                    {
                        m_attackerShips[i].transform.localScale = Vector3.one;
                        if (m_t == -1.0f) m_t = 0.0f;
                        m_dt = 0.2f;
                    }
                }
                else
                {
                    if (immediate)
                    {
                        // With m_t 0 and m_dt 0, UpdateGroupGather goes straight to its collapse
                        // branch. An animated hide instead starts from 1 when idle and counts down
                        // by 0.2.
                        m_t = 0.0f;
                        m_dt = 0.0f;
                        UpdateGroupGather();
                    }
                    else
                    {
                        if (m_t == -1.0f) m_t = 1.0f;
                        m_dt = -0.2f;
                    }
                }
            }
        }

        //防方队伍
        for (int i = 0; i < m_defenderShips.Length; ++i)
        {
            // Same rules for the defender side. Both sides share m_t and m_dt, so they always move
            // together.
            if (m_defenderShips[i] != null)
            {
                if (active)
                {
                    if (immediate)
                    {
                        m_defenderShips[i].transform.localScale = Vector3.one;
                        m_t = 1.0f;
                        m_dt = 0.0f;
                        UpdateGroupGather();
                    }
                    else
                    {
                        m_defenderShips[i].transform.localScale = Vector3.one;
                        if (m_t == -1.0f) m_t = 0.0f;
                        m_dt = 0.2f;
                    }
                }
                else
                {
                    if (immediate)
                    {
                        m_t = 0.0f;
                        m_dt = 0.0f;
                        UpdateGroupGather();
                    }
                    else
                    {
                        if (m_t == -1.0f) m_t = 1.0f;
                        m_dt = -0.2f;
                    }
                }
            }
        }
    }

    #endregion

    #region region: 大舰

    /// <summary>
    /// Acts only when the requested state differs from m_isMonsterBigVisible. Init sets that flag
    /// to true, so a call with true right after Init changes nothing.
    /// </summary>
    public void TryToSetBoatBigVisible(bool visible)
    {
        if (m_isMonsterBigVisible != visible)
        {
            if (m_atkBoatBig != null)
            {
                Common.SetObjectVisible(m_atkBoatBig.transform, visible);
            }
            if (m_defBoatBig != null)
            {
                Common.SetObjectVisible(m_defBoatBig.transform, visible);
            }
            m_isMonsterBigVisible = visible;
        }
    }

    /// <summary>
    /// Applies scale times m_scaleRelate to both big ships. For example, scale 2 with m_scaleRelate
    /// 0.5 gives a local scale of (1, 1, 1).
    /// </summary>
    public void SetBoatBigScale(float scale)
    {
        if (m_atkBoatBig != null)
        {
            m_atkBoatBig.transform.localScale = Vector3.one * scale * m_scaleRelate;
        }
        if (m_defBoatBig != null)
        {
            m_defBoatBig.transform.localScale = Vector3.one * scale * m_scaleRelate;
        }
    }

    #endregion
}
