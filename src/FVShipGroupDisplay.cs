/*
 * Shows a ship group as up to k_maxCount pooled ship objects at fixed local slots, each slot
 * standing for m_lvPer ships. Slots fill from the end of the array downward, so living ships
 * occupy m_aliveStart to k_maxCount-1, and m_aliveStart equal to k_maxCount means none.
 * InitDisplayData or ChgDisplayData sets the counts and the slot size. RefreshRatio then picks
 * each slot's model level and spawns or swaps ships, while UpdateDisplay only removes front slots
 * as the count drops. Camera depth drives scaling and which slots are shown and may shoot, and
 * SetShootTarget shares the recorded targets across the living slots by percentage.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 用于储存射击目标
/// </summary>
public struct shootInfo {
    public Vector3 targetPos;
    public FVTroopGroupHandle targetTroop;
    public float atkPer;
    public float targetHeight;

    public shootInfo(Vector3 targetPos, FVTroopGroupHandle targetTroop, float atkPer, float targetHeight) {
        this.targetPos = targetPos;
        this.targetTroop = targetTroop;
        this.atkPer = atkPer;
        this.targetHeight = targetHeight;
    }
}

/// <summary>
/// 用于在炮台舰队,驱逐,战列或者舰载机舰队上面显示多条船.
/// </summary>
public class FVShipGroupDisplay : MonoBehaviour {
    public FVShipGroupHandle m_handle;
    /// <summary>
    /// Set to m_shipLocalPos.Length by Init and OnSpawn; it sizes m_ships and m_disLevel.
    /// </summary>
    public int k_maxCount;       
    public UVAnimBoatType m_boatType;   //展示的是哪种类型的船.现在大致有驱逐,战列,航母,巡洋这几种.
    public GameObject[] m_ships;      //实际创建出来的船只
    public Transform[] m_shipPos;     //保存船的初始位置
    public Vector3[] m_shipLocalPos;  //保存船的初始位置
    public Vector3[] m_shipWorldPos;
    public bool m_onlyDisplay = false;    //这个是给地面的炮台用的.炮台显示的舰队纯粹用来显示而已.
    public float m_scale;           //舰队的整体缩放,近了大,远了小
    public List<ShipGroupControl> m_scaleControl;    //特定缩放比时控制可见船只数目
    public int[] m_lodList;      //舰队缩放的边界比
    public int m_lodLevel;    //舰队目前属于的缩放层级

    public Transform m_centerObj;  //这个舰队的中心位置.方便外面取某个舰队的坐标
    public long m_initCout;   //初始化这个舰队时的船只数目,后续不会变化.用来刷船只的血量变化显示效果.
    public long m_countNow;   //这个舰队目前的船只数,每次变化都会更新.
    public int m_aliveStart;  //这个舰承目前存活船只的起始位置.
    public long m_lvPer;      //多少船只对应一种级别
    public int[] m_disLevel;   //这里存了这个舰队上的船形象情况.
    public bool m_isVisible;     //由uiBattleMap 控制这个舰队在战斗地图上可不可见.

    public float m_flod;     //当前舰队所在摄像机的纵深
    public bool m_isMonster;
    public bool m_isAttacker;
    public int pos;     //召唤顺序
    public List<shootInfo> shootTarget;    //记录下需要打的目标
    public GameObject m_deadParticle;

    public bool m_isFake;
    public bool isOctopus = false;   //是否是八爪鱼

    void Awake() {
        Init();
        m_isVisible = true;
        PoolObject po = GetComponent<PoolObject>();
        // Pool events reset the group each time it is reused; OnDespawn does nothing.
        po.Spawned += (OnSpawn);
        po.Despawned += (OnDespawn);
    }

    private void Init()        
    {
        m_isFake = false;
        m_initCout = 0;
        m_countNow = 0;
        m_lvPer = 0;
        k_maxCount = m_shipLocalPos.Length;
        m_aliveStart = k_maxCount;
        // Each entry holds its slot's model level plus one, or 0 for an empty slot.
        m_disLevel = new int[k_maxCount];
        m_ships = new GameObject[k_maxCount];
        m_isMonster = false;
        shootTarget = new List<shootInfo>();
    }

    void Update() {
        if (m_shipLocalPos.Length > 1) {
            // Keeps m_centerObj following the ships, so code that reads it gets the current
            // formation center.
            m_centerObj.position = GetShipPos();
        }
    }

    public void ForceUpdate()
    {
        if (m_shipLocalPos.Length > 1)
        {
            m_centerObj.position = GetShipPos();
        }
    }

    public void OnSpawn(object sender, System.EventArgs e) {
        m_flod = 0;
        m_isFake = false;
        m_initCout = 0;
        m_countNow = 0;
        m_lvPer = 0;
        k_maxCount = m_shipLocalPos.Length;
        m_aliveStart = k_maxCount;
        m_isMonster = false;
        m_isAttacker = false;
        pos = 0;
        // Taken before the slots are cleared, so the center starts from wherever any leftover ship
        // stands.
        m_centerObj.position = GetShipPos();
        for (int i = 0; i < k_maxCount; i++) {
            // m_disLevel keeps the size it got in Init, so the slot count must stay the same
            // between spawns.
            m_disLevel[i] = 0;
            SetShipDead(i);
        }
    }

    public void OnDespawn(object sender, System.EventArgs e) {
    }

    public void SelfUpdate() {
        FVNormalShipHandle fvBoat = null;
        for (int i = 0; i < k_maxCount; i++) {
            if (m_ships[i] != null  && m_ships[i].activeSelf == true) {
                fvBoat = m_ships[i].GetComponent<FVNormalShipHandle>();
                if (fvBoat != null) {
                    fvBoat.UpdateAllComponent();
                }
            }
        }
    }

    public void SetAllParticlePause(bool b) {
        FVNormalShipHandle fvBoat = null;
        for (int i = 0; i < k_maxCount; i++) {
            if (m_ships[i] != null && m_ships[i].activeSelf == true) {
                fvBoat = m_ships[i].GetComponent<FVNormalShipHandle>();
                if (fvBoat != null) {
                    fvBoat.SetAllParticlePause(b);
                }
            }
        }
    }

    public bool HasAlive() {
        // True when at least one slot, counting from the end, holds a ship.
        return m_aliveStart < k_maxCount;
    }

    //设置显示用制式数据
    public void InitDisplayData(long[] disData, long boatCount) {
        m_initCout = boatCount;
        m_countNow = boatCount;
        CalcLvPer();
        RefreshRatio(disData);
    }

    //设置显示用制式数据
    public void ChgDisplayData(long[] disData, long boatCount, long boatCountNow) {
        m_initCout = boatCount;
        // Keeps the original boat count as the base for m_lvPer, so the slot size stays tied to
        // the starting size while fewer ships are drawn.
        m_countNow = boatCountNow;
        CalcLvPer();
        RefreshRatio(disData);
    }

    //设置船只数目
    public void SetBoatCount(long boatCount) {
        m_countNow = boatCount;
    }
    
    //依据这个船队中各个样式的比例刷新这个船队的显示内容
    //disData这里传一个长度10的数组,因为我们包含十种制式显示上最多只能填下9个92左右的,再多只能只显示9级.为了不影响更多船只不显示.额外在开一个位置
    //存储多点剩下的船只
    public void RefreshRatio(long[] disData) {
        // Walks the slots from the end, giving each m_lvPer ships (slot 0 takes whatever remains)
        // and drawing them from disData from level 9 down. Each slot shows the level that gave it
        // the most ships, and disData is used up in place. With m_lvPer 3, disData[9] 2 and
        // disData[8] 5, the last slot takes 2 from level 9 and 1 from level 8 and shows level 9;
        // the next slot takes 3 from level 8 and shows level 8.
        int lv = 9;          //这是数量小于3的时候显示的等级
        int tempLv = lv;
        long temp = 0;      //这是当前位置要显示的最多的船只的数量
        long num = m_lvPer; //这是当前位置要显示的船只数
        int index = k_maxCount;
        long remain = m_countNow;

        while ( remain > 0 )
        {
            temp = 0;
            num = m_lvPer;
            remain -= num;
            index--;

            //如果已经超出最大数量就退出,防止出终点循环.剩下的直接不显示.
            if (index < 0) {
                break;
            }

            //最后一个位置,包揽剩下的船只
            if (index == 0 ) {
                num += remain;
                remain = 0;
            }

            // tempLv carries over between slots, so levels are used up from the highest down;
            // level 0 is never passed, and it takes whatever is left even beyond its own count.
            for (; tempLv > 0 && num > disData[tempLv]; num -= disData[tempLv], tempLv--) {
                if (disData[tempLv] > temp) {
                    lv = tempLv;
                    temp = disData[tempLv];
                }
            }
            disData[tempLv] -= num;
            if (num > temp) {
                lv = tempLv;
                temp = num;
            }

            if (m_ships[index] == null) {
                //这个位置上没船,创建一条新的
                m_ships[index] = FVBattleConfig.getBattleBoatObjByBoatType(m_boatType, m_isMonster, lv + 1,m_isFake);
                m_ships[index].GetComponent<FVNormalShipHandle>().m_mother = m_handle;
                m_ships[index].transform.parent = this.transform;
                m_ships[index].transform.localPosition = m_shipLocalPos[index];
                m_ships[index].transform.localRotation = Quaternion.identity;
                m_ships[index].GetComponent<FVNormalShipHandle>().m_shoot.fvShipGroup = this;
                m_ships[index].GetComponent<FVNormalShipHandle>().m_shoot.m_isTower = m_handle.m_isNeedHide;
                FVMoveComponent moveComp = m_ships[index].GetComponent<FVMoveComponent>();
                if (moveComp != null)
                {
                    moveComp.Init();
                    moveComp.m_handle = m_handle;
                }
                if (m_ships[index].GetComponent<FVNormalShipHandle>().m_anim != null) {
                    m_ships[index].GetComponent<FVNormalShipHandle>().m_anim.PlayStop(false);
                }
            }
            else if (m_disLevel[index] != lv + 1) {
                //位置上有旧的船只,且样式和刚刚统计的数据对应的不一样,销毁一个新的.
                SetShipDead(index, false);
                m_ships[index] = FVBattleConfig.getBattleBoatObjByBoatType(m_boatType, m_isMonster, lv + 1,m_isFake);
                m_ships[index].GetComponent<FVNormalShipHandle>().m_mother = m_handle;
                m_ships[index].transform.parent = this.transform;
                m_ships[index].transform.localPosition = m_shipLocalPos[index];
                m_ships[index].transform.localRotation = Quaternion.identity;
                m_ships[index].GetComponent<FVNormalShipHandle>().m_shoot.fvShipGroup = this;
                m_ships[index].GetComponent<FVNormalShipHandle>().m_shoot.m_isTower = m_handle.m_isNeedHide;
                FVMoveComponent moveComp = m_ships[index].GetComponent<FVMoveComponent>();
                if (moveComp != null)
                {
                    moveComp.Init();
                    moveComp.m_handle = m_handle;
                }
                if (m_ships[index].GetComponent<FVNormalShipHandle>().m_anim != null)
                {
                    m_ships[index].GetComponent<FVNormalShipHandle>().m_anim.PlayStop(false);
                }
            }
            // The +1 keeps 0 free for empty slots, and the last slot filled becomes m_aliveStart.
            m_disLevel[index] = lv + 1;
            m_aliveStart = index;
        }

        //现在重头开始检查将在刚刚清空的位置上还有没有旧的船,检查出来就当它们的阵亡处理了.
        for (int i = 0; i < m_aliveStart; i++) {
            m_disLevel[i] = 0;
            SetShipDead(i);
        }
    }

    //刷新船队和显示上的船队的同步．
    public void UpdateDisplay() {
        // An empty group loses every ship, each with a death particle.
        if (m_countNow == 0) {
            CleanAllBoatWithParticle();
            m_aliveStart = k_maxCount;
            return;
        }
        int arIndex = k_maxCount;
        long localRemain = m_countNow;
        // Counts the slots needed, rounding up and capping at k_maxCount: with m_lvPer 5 and 12
        // ships, three slots stay. Only front slots are removed here; no ship is created or given
        // a new level.
        while (localRemain > 0 && arIndex > 0 ) {
            localRemain -= m_lvPer;
            arIndex--;
        }

        m_aliveStart = arIndex;
        for (int i = 0; i < m_aliveStart; i++) {
            m_disLevel[i] = 0;
            SetShipDead(i);
        }
    }

    //计算舰队船只级别
    public void CalcLvPer() {
        // For example, 47 ships over 9 slots gives floor(5.2) = 5 per slot, and slot 0 later takes
        // the 7 left over; fewer ships than slots gives 1 per slot.
        if (m_initCout < k_maxCount) {
            m_lvPer = 1;
        }
        else {
            m_lvPer = (long)(System.Math.Floor((double)m_initCout / (double)k_maxCount));
        }
    }

    //清空所有的舰船,后面会自动重新填充.
    public void CleanAllBoat() {
        for (int i = 0; i < k_maxCount; i++) {
            m_disLevel[i] = 0;
            if (m_ships[i] != null) {
                // Ships are removed without particles, unlike in CleanAllBoatWithParticle.
                SetShipDead(i, false);
            }
        }
        m_countNow = 0;
    }

    //清空所有的舰船,后面会自动重新填充.
    public void CleanAllBoatWithParticle() {
        for (int i = 0; i < k_maxCount; i++) {
            m_disLevel[i] = 0;
            if (m_ships[i] != null) {
                SetShipDead(i,true);
            }
        }
        m_countNow = 0;
    }

    public void SetShipDead(int index,bool needParticle = true) {
        if (m_ships[index] != null) {
            // A particle appears only for a ship that is active and allowed to shoot, which
            // UpdateVisibleByLodLevel ties to being shown; the effect object is destroyed after
            // 2.5 s.
            if (needParticle && m_ships[index].GetComponent<FVNormalShipShootBase>().m_enable && m_ships[index].activeSelf == true) {
                GameObject go = Instantiate(m_deadParticle) as GameObject;
                go.transform.position = m_ships[index].transform.position;
                Destroy(go, 2.5f);
            }
            PoolManager.Despawn(m_ships[index]);
            // Clearing the slot lets RefreshRatio spawn a new ship there later.
            m_ships[index] = null;

        }
    }

	//获得船队的中心位置(重心位置)
	public Vector3 GetShipPos()
	{
        for (int i = 0; i < m_ships.Length; i++) {
            if (m_ships[i] != null) {
                //以一个船的位置为参照来偏移
                return m_ships[i].transform.position + transform.rotation * ( m_shipLocalPos[4] - m_shipLocalPos[i]);
            }
        }
        // With no ships present, the center stays where it was.
        return m_centerObj.position;
	}

    //设置这个舰队的缩放
    public void SetFlod(float flod) {
        // An unchanged depth skips rescaling; RefreshFlot forces it.
        if (m_flod == flod)
            return;
        m_flod = flod;
        UpdateDisPlayByLod(m_flod);
    }

    /// <summary>
    /// 手动刷新船队的缩放信息
    /// </summary>
    public void RefreshFlot()
    {
        UpdateDisPlayByLod(m_flod);
        int i = GetLevelByLod(m_flod);
        UpdateVisibleByLodLevel(i);
    }

    //根据目前的lod刷新这个船队的显示
    public void UpdateDisPlayByLod(float flod) {
        int level = GetLevelByLod(flod);
        float sMin, sMax;
        ShipGroupControl crl = m_scaleControl[level];
        sMin = crl.smallScale;
        sMax = m_scaleControl[level].bigScale;
        // Linear between the level's two thresholds: smallScale at m_lodList[level] and bigScale
        // at m_lodList[level+1]. With thresholds 100 and 50, scales 1 and 2 and depth 70, the
        // scale is 1 + 30 × 1 / 50 = 1.6, before the boat-type factor is applied.
        m_scale = sMin + (float)(m_lodList[level] - flod) * (sMax - sMin) / (m_lodList[level] - m_lodList[level + 1]);
        m_scale *= UVAnimConfig.GetRelateScaleByBoatType(m_boatType, false);

        for (int i = 0; i < m_ships.Length; i++) {
            if (m_ships[i] != null) {
                m_ships[i].transform.localScale = Vector3.one * m_scale;
            }
        }

        // Visibility is rebuilt only when the level changes; other depth changes update the scale
        // alone.
        if (m_lodLevel != level) {
            m_lodLevel = level;
            UpdateVisibleByLodLevel(level);
        }
    }

    //开始攻击动作
    public void StartAttack() {
        MapBattleBoatUVAnim boat;
        FVNormalShipShootBase shootAnim;
        for (int i = 0; i < m_ships.Length; i++) {
            if (m_ships[i] != null) {
                boat = m_ships[i].GetComponentInChildren<MapBattleBoatUVAnim>();
                shootAnim = m_ships[i].GetComponentInChildren<FVNormalShipShootBase>();
                // Ships with a UV animation play it; the others fall back to the shooter's defend
                // attack.
                if (boat != null) {
                    boat.PlayAttack();
                }
                else if (shootAnim != null) {
                    shootAnim.PlayDefendAttack();
                }
            }
        }
    }

    //攻击结束
    public void AttackStop() {
        MapBattleBoatUVAnim boat;
        FVNormalShipShootBase shootAnim;
        for (int i = 0; i < m_ships.Length; i++) {
            if (m_ships[i] != null) {
                boat = m_ships[i].GetComponentInChildren<MapBattleBoatUVAnim>();
                shootAnim = m_ships[i].GetComponentInChildren<FVNormalShipShootBase>();
                // Only UV-animated boats are told to stop.
                if (boat != null) {
                    boat.PlayStop(true);
                }
            }
        }
    }

    //根据缩放值获得该缩放值下的最大显示数(缩放级别).登入时会初始化好lod信息
    public int GetLevelByLod(float flod) {
        // Reads m_lodList as descending thresholds: with [100, 50, 20, 0], depth 70 gives 0, 30
        // gives 1 and 10 gives 2. A depth above no entry after the first falls back to 0.
        for (int i = 1; i < m_lodList.Length; i++) {
            if (flod > (float)m_lodList[i]) {
                return i - 1;
            }
        }
        return 0;
    }

    //根据最大范围,更新显示出来的船队的形象和可不可以开始攻击
    public void UpdateVisibleByLodLevel(int lodlevel) {
        //把所有船的状态刷新成不可见,不攻击
        for (int i = 0; i < m_ships.Length; i++) {
            // Every ship is hidden and stopped from shooting first, so only the current level's
            // display list ends up shown.
            if (m_ships[i] != null ) {
                Common.SetObjectVisible(m_ships[i].transform, false);
               
                
                if (!m_onlyDisplay) {
                    m_ships[i].GetComponent<FVNormalShipShootBase>().m_enable = false;
                }
            }
        }

        //按照显示要求刷新显示的状态
        /// 如果隐藏，那么将lod等级设置到4，从而使得不显示这些船。如果循环表的个数变了，这个数量可能也得变化
        if(!m_handle.m_isNeedHide || lodlevel<4)    //如果m_handle没有隐藏，或者lodlevel<4，都可以继续显示
        {
           int[] ary = m_scaleControl[lodlevel].displayIndexs;
           for (int i = 0; i < ary.Length; i++) {
               if (m_ships[ary[i]] != null && m_ships[ary[i]].activeSelf == true) {
                   Common.SetObjectVisible(m_ships[ary[i]].transform, m_isVisible);
                   // Display-only ships still have shooting switched on during the offline
                   // tutorial.
                   if (!m_onlyDisplay || TutorialMgr.getInstance().IsTutorialOffLine()) {
                       m_ships[ary[i]].GetComponent<FVNormalShipShootBase>().m_enable = m_isVisible;
                   }
               }
           }
        }
        
    }

    //随机获取一条可见的船.根据可见范围
    public GameObject GetRandomVisibleBoat() {
        if (m_lodLevel < 0)
            return null;

        // Chooses among active ships in the current level's display list; m_isVisible is not
        // checked.
        int[] ary = m_scaleControl[m_lodLevel].displayIndexs;
        int maxcount = ary.Length;
        List<GameObject> boats = new List<GameObject>();
        for (int i = 0; i < maxcount; i++) {
            if (m_ships[ary[i]] != null && m_ships[ary[i]].activeSelf == true) {
                boats.Add(m_ships[ary[i]]);
            }
        }
        if (boats.Count == 0) {
            return null;
        }
        int index = Random.Range(0, boats.Count);
        return boats[index];
    }

    //清除射击目标
    public void ClearShootTarget() {
        shootTarget.Clear();
        // Resets each ship's aim as well as emptying the list.
        for (int i = 0; i < m_ships.Length; i++) {
            if (m_ships[i] != null) {
                m_ships[i].GetComponent<FVNormalShipHandle>().m_shoot.m_targetPosition = Vector3.zero;
                m_ships[i].GetComponent<FVNormalShipHandle>().m_shoot.m_targetHeight = 0;
            }
        }
    }

    /// <summary>
    /// 增加瞄准的目标
    /// </summary>
    /// <param name="pos">目标位置</param>
    /// <param name="targetTroop">目标集群</param>
    /// <param name="atkPer">瞄准百分比</param>
    public void AddShootTarget(Vector3 pos,FVTroopGroupHandle targetTroop,float atkPer,float targetHeight) {
        shootInfo info = new shootInfo(pos, targetTroop, atkPer,targetHeight);
        shootTarget.Add(info);
    }

    //根据记录的shootTarget设置射击目标
    public void SetShootTarget() {
        // Each entry claims round(alive × atkPer) living slots in a row after those already
        // claimed, and any slots left over aim at the first entry. With 5 alive and two entries of
        // 0.5, Mathf.Round turns 2.5 into 2 for each, so the fifth living slot goes to the first
        // entry.
        int rounded = 0;
        int alive = k_maxCount - m_aliveStart;

        for (int i = 0; i < shootTarget.Count;i++ ) {
            float atkNum = Mathf.Round(alive * shootTarget[i].atkPer);
            for (int j = 0; j < atkNum; j++) {
                int index = j + rounded;
                // Shares that together round above the living count are cut off here.
                if (index <= alive - 1) {
                    index += m_aliveStart;
                }
                else {
                    continue;
                }
                if (index < m_ships.Length) {
                    if (m_ships[index] != null) {
                        m_ships[index].GetComponent<FVNormalShipHandle>().m_shoot.m_targetPosition = shootTarget[i].targetPos;
                        m_ships[index].GetComponent<FVNormalShipHandle>().m_shoot.m_targetTroop = shootTarget[i].targetTroop;
                        m_ships[index].GetComponent<FVNormalShipHandle>().m_shoot.m_isTower = m_handle.m_isNeedHide;
                        if (isOctopus)
                        {
                            OctopusControl op = m_ships[index].GetComponent<OctopusControl>();
                            // isSwitch makes each octopus enter its attack state only once.
                            if (op != null && op.isSwitch == false)
                            {
                                op.isSwitch = true;
                                m_ships[index].GetComponent<OctopusControl>().SetBossState(EOctopusState.Attack, true);
                            }
                        }
                        m_ships[index].GetComponent<FVNormalShipHandle>().m_shoot.m_targetHeight = shootTarget[i].targetHeight;
                    }
                }
            }
            rounded += (int)atkNum;
        }

        if (rounded < alive && shootTarget.Count > 0 ) {
            for (int i = m_aliveStart + rounded; i < k_maxCount; i++) {
                if (m_ships[i] != null) {
                    m_ships[i].GetComponent<FVNormalShipHandle>().m_shoot.m_targetPosition = shootTarget[0].targetPos;
                    m_ships[i].GetComponent<FVNormalShipHandle>().m_shoot.m_targetTroop = shootTarget[0].targetTroop;
                    m_ships[i].GetComponent<FVNormalShipHandle>().m_shoot.m_targetHeight = shootTarget[0].targetHeight;
                    m_ships[i].GetComponent<FVNormalShipHandle>().m_shoot.m_isTower = m_handle.m_isNeedHide;
                }
            }
        }
    }

    //设置某一个舰队的射击位置,一般这都是炮台避免跑到地面以下才会采取的处理
    public void SetShootPos(Vector3 pos) {
        for (int i = 0; i < k_maxCount; i++) {
            if (m_ships[i] != null) {
                m_ships[i].GetComponent<FVNormalShipHandle>().m_shoot.m_targetPosition = pos;
            }
        }
    }

    //设置某一个舰队的射击战场
    public void SetShootBaseMap(FVBattleField bocm,bool isattacker,bool ismonster ,int specialeffect) {
        // Applies to the ships present at the time of the call.
        for (int i = 0; i < m_ships.Length; i++) {
            if (m_ships[i] != null) {
                FVNormalShipShootBase sp = m_ships[i].GetComponent<FVNormalShipShootBase>();
                sp.fvBattleField = bocm;
                sp.isAttacker = isattacker;
                sp.isMonster = ismonster;
                sp.m_specialEffect = specialeffect;
            }
        }
    }

    //设置某个船队的移动目标
    public void SetMoveToTarget(Transform trans,bool needRot = true) {
        for (int i = 0; i < m_ships.Length; i++) {
            if (m_ships[i] != null) {

                // Each ship's offset from the group is taken in the group's local axes and rebuilt
                // on the target's axes, so the formation keeps its shape at the destination.
                Vector3 tempDis = transform.worldToLocalMatrix.MultiplyVector(m_ships[i].transform.position - transform.position);
                Vector3 vec = trans.right * tempDis.x + trans.up * tempDis.y + trans.forward * tempDis.z;
                // When needRot is false, the ship first turns to face its own destination point.
                if (!needRot) {
                    Vector3 finalLookat = trans.position + vec;
                    m_ships[i].transform.LookAt(finalLookat);
                }

                m_ships[i].GetComponent<FVMoveComponent>().GoTarget(trans, trans.position + vec,false);
            }
        }
    }

    //获取某个船队的移动状态
    public int GetShipMoveState() {
		// Group types outside these four report 1 without asking any ship. Otherwise the method
		// returns the first present ship's move state, or 3 when no ship exists.
		if(m_boatType != UVAnimBoatType.destroyer   
			&& m_boatType != UVAnimBoatType.submarine 
			&& m_boatType != UVAnimBoatType.gunboat   
			&& m_boatType != UVAnimBoatType.aircraft
            ) {
            return 1;
        }

        for (int i = 0; i < m_ships.Length; i++) {
            if (m_ships[i] != null) {
                return m_ships[i].GetComponent<FVMoveComponent>().m_state;
            }
        }
		return 3;
    }

    /// <summary>
    /// 设置移动过程中是否被阻止移动
    /// </summary>
    /// <param name="isPause"></param>
    public void SetMoveAttackPauseState(bool isPause) {
        for (int i = 0; i < m_ships.Length; i++) {
            if (m_ships[i])
            {
                m_ships[i].GetComponent<FVMoveComponent>().m_isNeedPause = isPause;
            }
        }
    }
}
