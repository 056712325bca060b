/*
 * Acts as the main controller for a multi-skill boss. Skill 0 is its own laser volley, while skill
 * numbers 1, 2 and 3 are handed to the child skills m_skill2, m_skill3 and m_skill4. For skill 0,
 * UpdateAttack starts a volley every m_interval seconds, and UpdateSonInterval fires one laser per
 * passed entry of m_sonIntervals from the skill point matching the shot index. SelfUpdate,
 * OnSpawn, OnDespawn, ClearTargets and SetAllParticlePause are handled here and also passed on to
 * all three children.
 */
using UnityEngine;

public class FVWorldBossBigDefendSkill1 : FVMotherShipSkillBase
{
    const int m_skillNum = 0;

    public FVWorldBossBigDefendSkill2 m_skill2;

    public FVWorldBossBigDefendSkill3 m_skill3;

    public FVWorldBossBigDefendSkill4 m_skill4;

    /// <summary>
    /// 众发射击的时间间隔。
    /// </summary>
    public float[] m_sonIntervals;

    /// <summary>
    /// 众发射击的序号。
    /// </summary>
    public int m_sonIntIndex;

    /// <summary>
    /// 众发射击的计时器。
    /// </summary>
    public float m_sonT;

    //激光持续时间
    public float laserKeepTime;

    /// <summary>
    /// Local rotation given to every laser after it is parented to its skill point.
    /// </summary>
    public Vector3 laserEulerAngles;
    public MissileType m_missileType;
    public override MissileType missileType
    {
        get
        {
            return m_missileType;
        }
    }

    void Awake()
    {
        m_atkNum = 0;
        // -1 marks that no volley is running.
        m_sonT = -1.0f;
        m_showTimes = 0;
    }

    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
            return;
        // Casting sets m_t to zero, so the first volley begins after m_interval. Example:
        // m_attackTimes 2 and m_interval 1.5 start volleys at about 1.5 and 3 seconds.
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0.0f;
            m_atkNum--;
            m_sonT = 0.0f;
            m_sonIntIndex = 0;
        }
    }

    public void UpdateSonInterval()
    {
        if (m_sonT < 0)
        {
            return;
        }
        m_sonT += Time.deltaTime;

        // Entries must ascend, since the loop stops at the first time not yet reached. Several
        // lasers can fire in one long frame.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; ++i)
        {
            if (m_sonT > m_sonIntervals[i])
            {
                if (isSimulation)
                {
                    PlayAttackSimulation();
                }
                else
                {
                    PlayAttack();
                }
                ++m_sonIntIndex;
            }
            else
            {
                break;
            }
        }
        if (m_sonIntIndex >= m_sonIntervals.Length)
        {
            m_sonT = -1.0f;
        }
    }

    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
        {
            return;
        }

        int targetNum = 0;

        if (m_sonIntIndex > 1)
        {
            if (m_targets.Count > 1)
            {
                targetNum = 1;
            }
        }

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        // Each laser in the volley starts at the skill point whose index matches the shot, so
        // skill 0 needs one point per entry of m_sonIntervals.
        GameObject curPoint = GetSkillPointParent(m_skillNum, m_sonIntIndex, false);

        Vector3 startPos = curPoint.transform.position;

        GameObject shootObj = PoolManager.Spawn(m_shootObjName);
        // The laser is parented to its point so it follows the boss while it lasts.
        shootObj.transform.parent = curPoint.transform;
        shootObj.transform.position = startPos;
        shootObj.transform.localEulerAngles = laserEulerAngles;
        FVWorldBossLaserControl shootControl = shootObj.GetComponent<FVWorldBossLaserControl>();
        shootControl.StartLaser();

        // Each laser is removed laserKeepTime seconds after it starts. Lasers are not added to the
        // shot buffer.
        Destroy(shootObj, laserKeepTime);
    }

    public void PlayAttackSimulation()
    {
        PlayAttackDebug();
    }

    public void PlayAttackDebug()
    {
        if (debugTargets.Count <= 0)
        {
            return;
        }

        int targetNum = 0;

        if (m_sonIntIndex > 1)
        {
            if (m_targets.Count > 1)
            {
                targetNum = 1;
            }
        }

        GameObject curPoint = GetSkillPointParent(m_skillNum, m_sonIntIndex, false);

        Vector3 startPos = curPoint.transform.position;

        // The debug laser is created from debugShootObjPrefab with Instantiate instead of taken
        // from the pool.
        GameObject shootObj = (GameObject)GameObject.Instantiate(debugShootObjPrefab);
        shootObj.transform.parent = curPoint.transform;
        shootObj.transform.position = startPos;
        shootObj.transform.localEulerAngles = laserEulerAngles;
        FVWorldBossLaserControl shootControl = shootObj.GetComponent<FVWorldBossLaserControl>();
        shootControl.StartLaser();

        Destroy(shootObj, laserKeepTime);
    }

    void Update()
    {
        if (isPassiveUpdate)
        {
            return;
        }

        UpdateAttack();
        UpdateSonInterval();
    }

    public override void SelfUpdate()
    {
        UpdateAttack();
        UpdateShootObjBuff();
        UpdateSonInterval();

        // On every SelfUpdate the children are advanced after this skill's own timers.
        m_skill2.SelfUpdate();
        m_skill3.SelfUpdate();
        m_skill4.SelfUpdate();
    }
    
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        // The children are reset before this skill clears its own volley state.
        m_skill2.OnSpawn(sender, e);
        m_skill3.OnSpawn(sender, e);
        m_skill4.OnSpawn(sender, e);
        m_atkNum = 0;
        m_sonT = -1.0f;
        m_showTimes = 0;
    }

    public override void OnDespawn(object sender, System.EventArgs e)
    {
        m_skill2.OnDespawn(sender, e);
        m_skill3.OnDespawn(sender, e);
        m_skill4.OnDespawn(sender, e);
        EndAttackSimulation();
        StopAllShootParticle();
        RemoveAllShootObjBuff();
    }

    public override void CastSkill(int skillNum)
    {
        if (skillNum == 1)
        {
            // Skills 1 and 2 receive this object's targets, troops, damage and group indices
            // before they cast. Skill 3 is cast with no target data.
            m_skill2.m_targets = m_targets;
            m_skill2.m_tTroop = m_tTroop;
            m_skill2.m_delHp = m_delHp;
            m_skill2.m_groupIndex = m_groupIndex;
            m_skill2.CastSkill(0);
        }
        else if (skillNum == 2)
        {
            m_skill3.m_targets = m_targets;
            m_skill3.m_tTroop = m_tTroop;
            m_skill3.m_delHp = m_delHp;
            m_skill3.m_groupIndex = m_groupIndex;
            m_skill3.CastSkill(0);
        }
        else if (skillNum == 3)
        {
            m_skill4.CastSkill(0);
        }
        else
        {
            // Skill 0 needs at least one target. m_atkNum and m_t then start the volley timer in
            // UpdateAttack.
            if (m_targets.Count <= 0)
            {
                return;
            }
            m_atkNum = m_attackTimes;
            m_t = 0;
            m_showTimes = 1;
        }
    }

    public override void ClearTargets()
    {
        base.ClearTargets();
        m_skill2.ClearTargets();
        m_skill3.ClearTargets();
        m_skill4.ClearTargets();
    }

    public override void CastSkillSimulation(int skillNum = 0)
    {
        // isSimulation is set on this object for every skill number, even when the cast goes to a
        // child.
        isSimulation = true;
        if (skillNum == 1)
        {
            m_skill2.CastSkillSimulation(0);
        }
        else if (skillNum == 2)
        {
            m_skill3.CastSkillSimulation(0);
        }
        else if (skillNum == 3)
        {
            m_skill4.CastSkillSimulation(0);
        }
        else
        {
            if (debugTargets.Count <= 0)
            {
                return;
            }
            // The simulation path does not change m_showTimes.
            m_atkNum = m_attackTimes;
            m_t = 0.0f;
        }
    }

    public override void SetAllParticlePause(bool b)
    {
        base.SetAllParticlePause(b);
        m_skill2.SetAllParticlePause(b);
        m_skill3.SetAllParticlePause(b);
        m_skill4.SetAllParticlePause(b);
    }
}
