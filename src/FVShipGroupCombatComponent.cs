/*
 * Holds a ship group's hit points and ship count and rolls the displayed values toward new ones
 * over 2.5 seconds. setHPAndCnt stores the latest values and restarts the roll.
 * UpdateHPForDisplay, driven by Update or by SelfUpdate when the handle is passive, steps the
 * shown hit points at random intervals. It turns them into a ship count for FVShipGroupDisplay,
 * calculated as shown hp times m_cnt divided by m_maxHp. A group whose max hit points are zero or
 * below when the roll ends is emptied and removed from its troop.
 */
using UnityEngine;
/// <summary>
/// 舰队显示上的一些信息,血量等后续会用到
/// </summary>
public class FVShipGroupCombatComponent : MonoBehaviour {
    public FVShipGroupHandle m_handle;
    public long m_hp;  //这个舰队的总血量.这里和显示上的舰船数是线性对应的
    public long m_maxHp;
    public long m_hpLast;     //上次计算总血量
    public int m_isCritical;       //是否是暴击
    public long m_hpDisplay;       //显示用的血量

    public long m_hpLost;

    public long m_cnt;    //某个值的舰队的数量
    public long m_cntMax;//可能存在的舰只数目最大值，在地面战斗中，可能会出现黑名单现象，舰队存在，舰只被清理的情况，则以记录下的数量为准
    public long m_cntLast;     //上次计算数量
    public long m_cntDisplay;
    public long m_cntLost;

    private bool m_isMonster;
    private bool m_isAttacker;
    private float m_t;    //当血量变化后,会持续从最近的血量滚动到新的血量
    private float m_refreshTime;      //变化持续时间
    private float m_interval = 0;

    public FVBattleField shipCreatorMap;
    public FVShipGroupDisplay shipGroup;

    void Awake() {
        shipGroup = m_handle.m_display;
        m_refreshTime = 2.5f;
        m_hp = -1;
        m_hpDisplay = -1;
        // 5.0 is past the 2.5 s roll time, so UpdateHPForDisplay stays idle until setHPAndCnt
        // resets m_t.
        m_t = 5.0f;
        m_interval = 0;
        // -1 marks that no values have arrived yet; setHPAndCnt checks it so it can show its first
        // values at once.
        m_hpLast = -1;

        m_cntDisplay = -1;
        m_cnt = -1;
        m_cntLast = -1;
    }

    /// <summary>
    /// Repeats Awake's resets, so a reused component treats its next setHPAndCnt as the first one.
    /// </summary>
    public void Init() {
        m_refreshTime = 2.5f;
        m_hp = -1;
        m_hpDisplay = -1;
        m_t = 5.0f;
        m_interval = 0;
        m_hpLast = -1;

        m_cntDisplay = -1;
        m_cnt = -1;
        m_cntLast = -1;
    }

    /// <summary>
    /// The first call shows the values at once and records m_cntMax; later calls start a 2.5 s roll
    /// from the shown value, delaying the first step longer on a critical hit.
    /// </summary>
    public void setHPAndCnt(long hp, long maxhp, int isCritical,long cnt) {
        m_hp = hp;
        m_maxHp = maxhp;
        m_isCritical = isCritical;
        m_cnt = cnt;
        if (m_hpLast == -1) {
            m_hpDisplay = m_hp;
            m_hpLast = m_hp;

            m_cntDisplay = m_cnt;
            m_cntLast = m_cnt;

            //更新最大值
            m_cntMax = m_cnt;
        }
        else {
            // The roll starts from what is shown right now, so a hit arriving mid-roll carries on
            // from the current value instead of jumping.
            m_hpLast = m_hpDisplay;
            m_t = 0;
            if (m_isCritical == 1) {
                m_interval = Random.Range(1.2f, 1.4f);
            }
            else {
                m_interval = Random.Range(0.2f, 1.0f);
            }
        }
    }

    public long getMaxHp()
    {
        return m_maxHp;
    }

    public long getHp() {
        return m_hp;
    }

    public void setDead() {
    }

    public bool isMonster()
    {
        return m_isMonster;
    }

    public void setIsMonster(bool b)
    {
        m_isMonster = b;
    }
    void Update() {
        if (isPassiveUpdate)
            return;
        UpdateHPForDisplay();
    }

    public bool isPassiveUpdate {
        get { return m_handle.m_isPassiveUpdate; }
    }

    public void SelfUpdate() {
        UpdateHPForDisplay();
    }

    //做一个增长动画,每次重新设定等于经过段时间之后增长完成,显示上的血量增长依从最近的一次攻击
    public void UpdateHPForDisplay() {
        if (m_t > m_refreshTime)
            return;
        if (Camera.main == null ||shipGroup == null  ||  shipGroup.m_centerObj == null)
            return;
        // These returns leave m_t unchanged, so the roll pauses rather than skips while there is
        // no camera or display, or while the group is hidden.
        if (m_handle.m_isNeedHide)
            return;

        m_t += Time.deltaTime;
        m_interval -= Time.deltaTime;
        long oldHpDisplay = m_hpDisplay;
        Vector3 tmp = Camera.main.WorldToScreenPoint(shipGroup.m_centerObj.position);
        int tmpx = GameUtils.TransTo2DFlashX((int)tmp.x);
        int tmpy = GameUtils.TransTo2DFlashY((int)tmp.y);



        // The step that carries m_t past 2.5 s snaps every value to its target.
        if (m_t > m_refreshTime) {
            m_hpDisplay = m_hp;
            m_hpLast = m_hp;
            m_cntLast = m_cnt;
            // Negative when hit points fell: a shown value going from 700 to 400 gives -300.
            m_hpLost = m_hpDisplay - oldHpDisplay;
            if (shipGroup != null && !TutorialMgr.getInstance().IsTutorialOffLine()) {
                if (m_maxHp > 0)
                {
                    // For example, 500 hp of 1000 max with m_cnt 20 shows 10 ships.
                    m_cntDisplay = (long)System.Math.Round((double)m_hpDisplay * m_cnt / m_maxHp);
                    shipGroup.m_countNow = m_cntDisplay;
                    shipGroup.UpdateDisplay();
                }
                else
                {
                    // Max hit points of zero or below empty the display and take the group out of
                    // its troop.
                    shipGroup.m_countNow = 0;
                    shipGroup.UpdateDisplay();
                    m_handle.RemoveShipGroupFromTroop();
                }
            }
        }
        else if (m_interval < 0) {
            m_interval = Random.Range(0.5f,1.0f);
            // Linear in elapsed time: rolling from 1000 to 400 with m_t at 1.25 gives 1000 + 0.5 ×
            // -600 = 700.
            m_hpDisplay = (long)System.Math.Round(m_hpLast + (m_t / m_refreshTime * (m_hp - m_hpLast)));
            m_hpLost = m_hpDisplay - oldHpDisplay;
            if (shipGroup != null && !TutorialMgr.getInstance().IsTutorialOffLine() && m_maxHp > 0) {
                m_cntDisplay = (long)System.Math.Round((double)m_hpDisplay * m_cnt / m_maxHp);
                // Keeps at least one ship shown until the roll ends, so only the final step can
                // empty the group.
                if (m_cntDisplay <= 0)
                    m_cntDisplay = 1;
                shipGroup.m_countNow = m_cntDisplay;
                shipGroup.UpdateDisplay();
            }
        }
    }
}
