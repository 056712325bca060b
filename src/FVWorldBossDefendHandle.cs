/*
 * Per-boss handle that keeps world boss display state apart from the shooting classes. Awake hooks
 * OnSpawn and OnDespawn to the pool, so each reuse starts from reset flags, buffs and boss links.
 * Each frame, Update plays queued heal ticks, one every 0.5 s, each applying m_addHp through the
 * troop handle with a floating number. It also counts down coverShowTime to spawn one cover
 * object. Point, look-at and animation requests go to the WorldBossBase chosen by
 * GetCurWorldBossBase, which prefers the simulation base and otherwise asks myBase. Every
 * forwarder does nothing or returns null when no base is found.
 */
using System;
using UnityEngine;

public class FVWorldBossDefendHandle : FVHandleBase
{
    public FVMotherShipShootBase m_shoot;
    public FVWorldBossBig2DefendSkill1 m_skill;
    public FVMotherShipHandle m_handle;
    public GameObject m_deadParticle;

    public GameObject[] buffs;      //buff栏显示技能数组

    /// <summary>
    /// Reallocated with 32 slots in Awake; DestroyBuffs destroys and nulls every filled slot.
    /// </summary>
    public GameObject[] showBuffs;

    public long m_delAllHp;
    public float m_showHpTimeInterval;
    public bool m_isNeedHide;

    public GameObject proCover;
    public GameObject showProCover;
    public GameObject proCoverShow;
    /// <summary>
    /// Countdown in seconds; a positive value schedules one cover spawn, and -1 means idle.
    /// </summary>
    public float coverShowTime = -1;
    public GameObject proCoverBoom;

    public float MAX_TIME_INTERVAL = 1f;
    public float MIN_TIME_INTERVAL = 0.1f;

    /// <summary>
    /// 增加血量设置
    /// </summary>
    public float m_interval;
    /// <summary>
    /// Heal ticks still owed; each tick applies m_addHp once, and m_interval counts down to the
    /// next tick.
    /// </summary>
    public int m_addHpTime;
    public bool m_isAddHp;
    public bool m_isProtect;
    public bool m_isSpeedUp;
    public long m_addHp;

    public BossType m_BossModleType;

    public float m_beAttackRadius;//被攻击的半径
    public float m_beAttackHeight = 1.6f;//被攻击的高度

    public ForDemoFakeBase myBase = null;//演示界面调用大船Handle部分的BaseAniamtionCtrl 脚本用

    /// <summary>
    /// Set by SetBossBaseSimulation; while m_isSimulation is true, it replaces myBase as the boss
    /// base.
    /// </summary>
    private WorldBossBase m_bossBaseSimulation = null;
    private bool m_isSimulation = false;

    public GameObject m_bossBaseDebugPrefab;
    private WorldBossBase m_bossBaseDebug = null;

    void Awake()
    {
        m_type = 0;
        cacheTrans = this.transform;

        m_pool.Spawned += OnSpawn;
        m_pool.Despawned += OnDespawn;
        m_passivePauseTime = -1f;
        m_particlePause = false;

        showBuffs = new GameObject[32];
        m_showHpTimeInterval = 0;
        m_isNeedHide = false;
        m_isAddHp = false;
        m_isProtect = false;
        m_isSpeedUp = false;
    }

    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        m_showHpTimeInterval = 0;
        m_isNeedHide = false;
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
    {
        // Restores visibility and clears heal state and both boss links, so a reused instance
        // neither stays in simulation nor points at an old myBase.
        Common.SetObjectVisible(this.transform, true);
        DestroyBuffs();
        m_showHpTimeInterval = 0;
        m_addHpTime = 0;
        myBase = null;
        m_isAddHp = false;
        m_isProtect = false;
        m_isSpeedUp = false;

        m_isSimulation = false;
        m_bossBaseSimulation = null;
        m_bossBaseDebug = null;
    }

    public void OnDestroy()
    {
       
        DestroyBuffs();
    }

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

    void Update()
    {
        UpdateAddHpInfo();
        UpdateCoverShowTime();

    }

    public void UpdateAddHpInfo()
    {
        // Heal ticks pause while the troop handle exists but is hidden.
        if(m_handle.m_troopHandle != null)
        {
            if(!m_handle.m_troopHandle.m_isShow)
            {
                return;
            }
        }
        
        // Example: m_addHpTime 3 with m_interval 0 heals on the first frame, then about 0.5 s and
        // 1 s later, then stops.
        if (m_addHpTime > 0)
        {
            m_interval -= Time.deltaTime;
            if (m_addHpTime > 0 && m_interval < 0)
            {
                m_addHpTime -= 1;
                SetAddHp(m_addHp);
            }

            // Reset after each tick, so any overshoot below zero is dropped rather than carried
            // over.
            if (m_interval < 0)
            {
                m_interval = 0.5f;
            }

        }
    }

    private void UpdateCoverShowTime()
    {
        // A value of exactly 0 neither counts down nor spawns.
        if (coverShowTime > 0)
        {
            coverShowTime -= Time.deltaTime;
            if (coverShowTime < 0)
            {
                // Kept in showProCover so DestroyBuffs can remove it; setting -1 afterwards makes
                // this spawn happen once.
                showProCover = Instantiate(proCover) as GameObject;
                showProCover.transform.position = this.transform.position;
                showProCover.transform.localScale = Vector3.one;
                coverShowTime = -1;
            }
        }
    }

    public override void ClearTargets()
    {
        if (m_shoot != null)
            m_shoot.ClearTargets();
    }

    public void CheckShowBuffs(int buffID)
    {

    }

    public void SetBuffsValues(long[] buffsValues)
    {
    }

    public void SetAddHp(long hp)
    {
        // Non-positive amounts are ignored. A positive amount shows a floating number at the
        // troop's hp anchor and passes the amount to the troop handle.
        if (hp > 0)
        {
            float MaxTimeInterval = UnityEngine.Random.Range(0.01f, 0.1f);
            float MinTimeInterval = UnityEngine.Random.Range(0.01f, 0.1f);
            CreatAddHpAnim(hp, m_handle.m_troopHandle.hpInfoAnim.transform.position);
            m_handle.m_troopHandle.SetAddHp(hp);
        }

    }

    public void CreatAddHpAnim(long hp, Vector3 pos)
    {
        GameObject missObj = Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "MapBattleRepairing", true)) as GameObject;
        MapBattleMeastureSkill num = missObj.GetComponent<MapBattleMeastureSkill>();
        num.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
        num.transform.position = pos;
        // Shown at 2.5 times its prefab scale on the canvas.
        num.transform.localScale = num.transform.localScale * 2.5f;
        num.SetHpInfo(hp, true);
    }

    public void SetShowBuff(int[] buffType)
    {
        // Only the first entry is used, as the violent-buff state; an empty array changes nothing.
        for (int i = 0; i < buffType.Length; i++)
        {
            if (i == 0)
            {
                SetViolentBuffState(buffType[i]);
            }
        }
    }

    public void SetViolentBuffState(int state)
    {
        if (m_skill != null)
            m_skill.SetViolentBuffState(state);
    }

    public void CreateRelicNpcWakeShow(string txt)
    {
        GameObject obj = Instantiate(BundleManager.Instance.GetObject("WorldMapUI", "RelicUINpcWakeActive", true)) as GameObject;

        MapUIShipSkillActive num = obj.GetComponent<MapUIShipSkillActive>();
        num.transform.SetParent(FVHandleBase.GetCanvasRoot().transform);
        num.transform.localScale = this.transform.localScale;
        num.transform.position = m_handle.m_troopHandle.hpInfoAnim.transform.position;
        num.SetRelicNpcWakeShow(txt);
        // The popup copies this handle's local scale and is destroyed after 3 s.
        Destroy(obj, 3);
    }

    public float GetBeAttackHeight()
    {
        return m_beAttackHeight;
    }

    public float GetBeAttackRadius()
    {
        return m_beAttackRadius;
    }

    public void GetBeAttackPosRadiusAndHeight(ref float radius, ref float height)
    {
        radius = GetBeAttackRadius();
        height = GetBeAttackHeight();
    }

    

	public void SetBossBaseSimulation(WorldBossBase com)
	{
		// Every boss-base lookup goes to com until OnDespawn clears it.
		m_bossBaseSimulation = com;
        m_isSimulation = true;
	}

	public void WorldBossBaseLookAt(Vector3 pos)
	{
		WorldBossBase com = GetCurWorldBossBase();
		if(com != null)
		{
			com.LookAt(pos);
		}
	}

	public GameObject GetShootPointParent(int index)
	{
		WorldBossBase com = GetCurWorldBossBase();
		if(com != null)
		{
            return com.GetWorldBossBaseShootPoint(index, false);
		}

		return null;
	}

	public GameObject GetSkillPointParent(int skillNum,int index,bool needRandom = false)
	{
		WorldBossBase com = GetCurWorldBossBase();
		if(com != null)
		{
			return com.GetWorldBossBaseSkillPoint(skillNum,index,needRandom);
		}

		return null;
	}

	public WorldBossAnimaterController GetCurWorldBossAnimaterController()
	{
		WorldBossBase com = GetCurWorldBossBase();
		if(com != null)
		{
			return com.GetComponent<WorldBossAnimaterController>();
		}

		return null;
	}

	public void SetAnimPlayShoot(FVMotherShipShootBase com)
	{
		WorldBossAnimaterController aniController = GetCurWorldBossAnimaterController();
		if(aniController != null)
		{
			aniController.SetAnimPlayShoot(com);
		}
	}

	public void UpdateAnimState(int state)
	{
		WorldBossAnimaterController aniController = GetCurWorldBossAnimaterController();
		if(aniController != null)
		{
			aniController.UpdateAnimState(state);
		}
	}

	public void SetAnimReleaseSkill(FVMotherShipSkillBase com,int skillNum)
	{
		WorldBossAnimaterController aniController = GetCurWorldBossAnimaterController();
		if(aniController != null)
		{
			aniController.SetAnimReleaseSkill(com,skillNum);
		}
	}

    public void SetAddMat(bool isAddMat)
    {
        WorldBossAnimaterController aniController = GetCurWorldBossAnimaterController();
        if (aniController != null)
        {
            aniController.SetAddMat(isAddMat);
        }
    }

	public WorldBossBase GetCurWorldBossBase()
	{
        // Simulation mode wins even when the simulation base is null; null is then returned
        // without trying myBase.
        if (m_isSimulation)
        {
            return m_bossBaseSimulation;
        }

        if (myBase == null)
		{
			return null;
		}

        WorldBossBase com = myBase.GetWorldBossBase();
        return com;
	}

}
