/*
 * Runs the relic effects on a defending ship: a staged heal, a shield visual, and attack and speed
 * boosts passed on to FVRelicsDefendShoot. SetShowRelicsBuff maps each array entry to one relic,
 * the setters record the new state and arm timers, and Update ticks the heal and shield
 * countdowns. Despawning restores visibility, destroys the spawned visuals and clears every relic
 * flag, so a pooled ship comes back with no relic active.
 */
using System;
using UnityEngine;
public class FVRelicsDefendHandle : FVHandleBase
{

    public FVRelicsDefendShoot m_shoot;
    public FVMotherShipHandle m_handle;

    public GameObject m_deadParticle;

    public GameObject[] buffs;
    public GameObject[] showBuffs;

    public long m_delAllHp;

    public float m_showHpTimeInterval;
    public bool m_isNeedHide;       // 盾牌没有怪打需要隐藏盾牌

    #region 遗迹buff实现
    public GameObject proCover;             //保护罩护盾
    public GameObject showProCover;             //保护罩护盾
    public GameObject proCoverShow;         //保护罩护盾显示出来的动画
    public float coverShowTime;
    public GameObject proCoverBoom;         //保护罩护盾加载时的动画

    public float MAX_TIME_INTERVAL = 1f;
    public float MIN_TIME_INTERVAL = 0.1f;

    public float m_interval;
    public int m_addHpTime;

    public bool m_isAddHp;              //是否开启加血遗迹
    public bool m_isProtect;            //是否开启保护罩护盾
    public bool m_isAddAtk;             //是否开启攻击加速
    public bool m_isSpeedUp;            //是否开启加速遗迹
    public long m_addHp;                //每次增加的血量

    #endregion

    // Use this for initialization
    void Awake()
    {
        m_type = 0;
        cacheTrans = transform;
        // m_pool comes from the base class; subscribing here makes OnSpawn and OnDespawn run on
        // every pool cycle.
        m_pool.Spawned += OnSpawn;
        m_pool.Despawned += OnDespawn;
        m_passivePauseTime = -1f;
        m_particlePause = false;
        // Fixed 32 slots for buff visuals; DestroyBuffs empties them.
        showBuffs = new GameObject[32];
        m_showHpTimeInterval = 0f;
        m_isNeedHide = false;
        #region 遗迹buff实现
        m_isAddHp = false;
        m_isProtect = false;
        m_isAddAtk = false;
        m_isSpeedUp = false;

        #endregion
    }

    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        m_showHpTimeInterval = 0;
        m_isNeedHide = false;
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
    {
        Common.SetObjectVisible(this.transform, true);
        DestroyBuffs();
        m_showHpTimeInterval = 0;


        // Cancels any heal ticks still pending.
        m_addHpTime = 0;

        m_isAddHp = false;
        m_isProtect = false;
        m_isAddAtk = false;
        m_isSpeedUp = false;
    }

    public void OnDestroy()
    {
        DestroyBuffs();

    }

    /// <summary>
    /// Destroys every instantiated buff visual and the shield and nulls the references so later
    /// calls skip them; runs on despawn and on destroy.
    /// </summary>
    public void DestroyBuffs()
    {
        for (int i = 0; i < showBuffs.Length; i++)
        {
            if (showBuffs[i] != null)
            {
                Destroy(showBuffs[i]);
                showBuffs[i] = null;
            }
        }
        if (showProCover != null)
        {
            Destroy(showProCover);
            showProCover = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateAddHpInfo();
        #region 遗迹buff实现
        UpdateCoverShowTime();
        #endregion
    }

    //! 加血逻辑
    public void UpdateAddHpInfo()
    {
        // Heal ticks pause while the linked troop is hidden and resume when it shows again.
        if (m_handle.m_troopHandle != null && !m_handle.m_troopHandle.m_isShow)
        {
            return;
        }
        // m_interval counts down; when it drops below 0, one share of m_addHp is applied and the
        // interval restarts at 0.5 s.
        if (m_addHpTime > 0)
        {
            m_interval -= Time.deltaTime;
            if (m_addHpTime > 0 && m_interval < 0)
            {
                m_addHpTime--;
                SetAddHp(m_addHp);
            }
            if (m_interval < 0)
            {
                m_interval = 0.5f;
            }
        }
    }

    private void UpdateCoverShowTime()
    {
        // The lasting shield appears once the 0.6 s armed by SetRelicsProtect has passed; -1 marks
        // that no appearance is pending.
        if (coverShowTime > 0)
        {
            coverShowTime -= Time.deltaTime;
            if (coverShowTime < 0)
            {
                showProCover = Instantiate(proCover) as GameObject;
                showProCover.transform.position = this.transform.position;
                showProCover.transform.localScale = Vector3.one;
                coverShowTime = -1;
            }
        }
    }
    //! 清除飞船的目标
    public override void ClearTargets()
    {
        if (m_shoot != null)
        {
            m_shoot.ClearTargets();
        }
        // Also zeroes m_delAllHp for the new round.
        ResetRoundInfo();
    }

    public void ResetRoundInfo()
    {
        m_delAllHp = 0;
    }

    public void CheckShowBuffs(int buffID)
    {
    }

    public void SetBuffsValues(long[] buffsValues)
    {
    }


    //! 设置加血飞机的加血量
    public void SetAddHp(long hp)
    {
        // Amounts of zero or less show no popup and add nothing.
        if (hp > 0)
        {
            float randomX = UnityEngine.Random.Range(0.01f, 0.1f);
            float randomZ = UnityEngine.Random.Range(0.01f, 0.1f);
            CreatAddHpAnim(hp, m_handle.m_troopHandle.hpInfoAnim.transform.position);
            m_handle.m_troopHandle.SetAddHp(hp);
        }

    }

    #region 遗迹buff实现


    public void CreatAddHpAnim(long hp, Vector3 pos)
    {
        // Loads the repair popup from the bundle, places it under the canvas root at pos and
        // enlarges it 2.5 times before showing the amount.
        GameObject obj = Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleRepairing", true)) as GameObject;
        MapBattleMeastureSkill cur_script = obj.GetComponent<MapBattleMeastureSkill>();
        cur_script.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
        cur_script.transform.position = pos;
        cur_script.transform.localScale = cur_script.transform.localScale * 2.5f;
        cur_script.SetHpInfo(hp, true);
    }

    #endregion


    //! 遗迹展示
    public void SetShowRelicsBuff(int[] buffType)
    {
        // Index 0 is the heal and carries its total amount; 1 is the shield, 2 attack and 3 speed.
        // Values above 0 switch a relic on, and indices past 3 are ignored.
        for (int i = 0; i < buffType.Length; i++)
        {
            bool isAdd = buffType[i] > 0;
            if (i == 0)                 //开启加血遗迹
                SetRelicsAddHp(isAdd, buffType[i]);
            else if (i == 1)            //开启大巴洛克护盾
                SetRelicsProtect(isAdd);
            else if (i == 2)            //开启加攻击速度遗迹
                SetRelicsAddAtk(isAdd);
            else if (i == 3)            //开启移动速度加
                SetRelicsSpeedUp(isAdd);
        }
    }

    //! 遗迹加血
    public void SetRelicsAddHp(bool isAdd, long hp)
    {
        // Returns only when the heal is already off and stays off; switching it on, even a second
        // time, restarts the four ticks.
        if (isAdd == m_isAddHp && !isAdd)
        {
            return;
        }
        m_isAddHp = isAdd;
        // -1 makes the first tick fire on the next Update.
        m_interval = -1.0f;

		m_addHpTime = 4;
		// Integer split: hp 1000 gives 250 per tick over four ticks about 0.5 s apart, while hp 10
		// gives 2 each, 8 in total. Switching off passes 0 or less, so those ticks add nothing.
		m_addHp = hp / m_addHpTime;

    }

    //! 遗迹护盾
    public void SetRelicsProtect(bool isShow)
    {
        if (isShow == m_isProtect)
        {
            return;
        }
        m_isProtect = isShow;
        if (proCover != null)
        {
            // Turning on plays a one-second intro and schedules the lasting shield 0.6 s later;
            // turning off removes the shield and plays a one-second burst. With proCover unset
            // only the flag changes.
            if (isShow && showProCover == null)
            {
                GameObject showObj = Instantiate(proCoverShow) as GameObject;
                showObj.transform.position = this.transform.position;
                showObj.transform.localScale = Vector3.one;
                Destroy(showObj, 1.0f);
                coverShowTime = 0.6f;
            }
            else if (!isShow && showProCover != null)
            {
                Destroy(showProCover);
                showProCover = null;

                GameObject obj = Instantiate(proCoverBoom) as GameObject;
                obj.transform.position = this.transform.position;
                obj.transform.localScale = Vector3.one;
                Destroy(obj, 1.0f);
            }
        }
    }

    //! 遗迹攻击力
    public void SetRelicsAddAtk(bool isAtk)
    {
        if (isAtk == m_isAddAtk)
        {
            return;
        }
        m_isAddAtk = isAtk;
        // Forwards the new flag value to the shooter.
        m_shoot.SetAtkNum(m_isAddAtk);
    }

    //! 遗迹加速
    public void SetRelicsSpeedUp(bool isSpeedUp)
    {
        if (isSpeedUp == m_isSpeedUp)
        {
            return;
        }
        m_isSpeedUp = isSpeedUp;
        // Passes 2 to SetAtkTime when the boost is on and 1 when it is off.
        if (m_isSpeedUp)
        {
            m_shoot.SetAtkTime(2);
        }
        else
        {
            m_shoot.SetAtkTime(1);
        }
    }

    #region 施华洛世奇护盾舰NPC苏醒展示
    public void CreateRelicNpcWakeShow(string txt)
    {
        // The popup is placed at the troop's hp display, takes this ship's local scale and is
        // destroyed after 3 seconds.
        GameObject obj = Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "RelicUINpcWakeActive", true)) as GameObject;
        MapUIShipSkillActive cur_script = obj.GetComponent<MapUIShipSkillActive>();
        cur_script.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
        cur_script.transform.localScale = this.transform.localScale;

        cur_script.transform.position = m_handle.m_troopHandle.hpInfoAnim.transform.position;

        cur_script.SetRelicNpcWakeShow(txt);

        Destroy(obj, 3.0f);
    }

    #endregion
}
