/*
 * Runs a boss skill that fires timed volleys of pooled projectiles, with each shot leaving from
 * its own skill point and aimed at the target with the same index. CastSkill loads m_atkNum with
 * the volley count. UpdateAttack counts down m_interval and starts each volley by zeroing m_sonT
 * and m_sonIntIndex, and UpdateSonInterval fires one shot per passed entry of m_sonIntervals.
 * Shots go through PlayAttack, or through PlayAttackDebug against debugTargets when isSimulation
 * is set. Update drives the timers unless isPassiveUpdate is set; in that case an owner calls
 * SelfUpdate, which also advances the shot buffer.
 */
using UnityEngine;

public class FVWorldBossBigDefendSkill2 : FVMotherShipSkillBase
{
    const int m_skillNum = 1;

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
        InitShootObjBuffSize(40);
        // A negative m_sonT means idle; UpdateAttack sets it to zero to begin a volley.
        m_sonT = -1.0f;
        m_showTimes = 0;
    }

    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
            return;
        // Casting sets m_t to zero, so the first volley starts only after m_interval.
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0.0f;
            m_atkNum--;
            m_sonT = 0.0f;
            // A new volley resets the shot index, cutting short any shots still pending from the
            // previous one.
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

        // Entries must ascend, because the loop stops at the first time not yet reached. Example:
        // intervals {0.2, 0.4} with a single 0.5 s frame fire both shots in that frame.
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
            // Parks the timer until the next volley. An empty interval array ends the volley on
            // its first frame.
            m_sonT = -1.0f;
        }
    }

    public void PlayAttackSimulation()
    {
        PlayAttackDebug();
    }

    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
        {
            return;
        }

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        int targetNum = 0;

        // Shot k aims at target k. Once k passes the last target, the shot is skipped after its
        // sound has played. Example: 2 targets and 4 intervals give shots at targets 0 and 1 only.
        if (m_sonIntIndex > 0)
        {
            if (m_sonIntIndex > m_targets.Count - 1)
            {
                return;
            }
            targetNum = m_sonIntIndex;
        }

        // The start point is the skill point whose index matches the shot, so skill 1 needs one
        // point for every interval entry that fires.
        GameObject curPoint = GetSkillPointParent(m_skillNum, m_sonIntIndex, false);

        Vector3 startPos = curPoint.transform.position;

        GameObject shootObj = PoolManager.Spawn(m_shootObjName);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localPosition = Vector3.zero;
        shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootControl = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootControl.m_mother = this;
        // Track names cycle through the suffixes 01 to 06. Example: shot 6 gives 6 % 6 + 1 = 1.
        int trackStyle = m_sonIntIndex % 6 + 1;
        shootControl.m_track = TrackMgr.GetTrack("BossBattle_skill2_0" + trackStyle);
        Vector3 tPos = m_targets[targetNum];

        bool beIntercepted = false;
        if (m_tTroop[targetNum] != null)
        {
            // GetPoint writes tPos through its out parameter, so a miss puts the real target back.
            beIntercepted = m_tTroop[targetNum].GetPoint(startPos, m_targets[targetNum], out tPos, missileType);
            if (!beIntercepted)
                tPos = m_targets[targetNum];
        }

        shootControl.m_beIntercepted = beIntercepted;
        shootControl.SetTargetPos(startPos, GetPosRandomBias(tPos, 0.1f));
        shootControl.ResetBulletControl();
        shootControl.m_delHp = m_delHp[targetNum];
        shootControl.m_groupIndex = m_groupIndex[targetNum];
        shootControl.m_tTroop = m_tTroop[targetNum];
        shootControl.m_showNum = 1;
        // Counts down from the 1 set on cast, once per shot fired.
        --m_showTimes;

        AddToShootObjBuff(shootControl);

        PlayAllShootParticle();
    }

    public void PlayAttackDebug()
    {
        if (debugTargets.Count <= 0)
        {
            return;
        }

        int targetNum = 0;

        // With two or more debug targets, debug shot k aims at debugTargets[k]. With only one,
        // every shot aims at it.
        if (m_sonIntIndex > 0)
        {
            if (debugTargets.Count > 1)
            {
                targetNum = m_sonIntIndex;
            }
        }

        GameObject curPoint = GetSkillPointParent(m_skillNum, m_sonIntIndex, false);

        Vector3 startPos = curPoint.transform.position;

        GameObject shootObj = (GameObject)GameObject.Instantiate(debugShootObjPrefab);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localPosition = Vector3.zero;
        FVMotherShipShootObjBase shootControl = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootControl.m_mother = this;
        int trackStyle = m_sonIntIndex % 6 + 1;
        shootControl.m_track = TrackMgr.GetTrack("BossBattle_skill2_0" + trackStyle);
        // Debug targets are offsets from this object's position.
        shootControl.SetTargetPos(startPos, transform.position + GetPosRandomBias(debugTargets[targetNum], 0.1f));
        shootControl.ResetBulletControl();

        AddToShootObjBuff(shootControl);

        PlayAllShootParticle();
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
        // Unlike Update, SelfUpdate also advances the shot buffer, and does so before the timers.
        UpdateShootObjBuff();
        UpdateAttack();
        UpdateSonInterval();
    }
    
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        // Clears any volley left over from the pooled object's last use.
        m_atkNum = 0;
        m_sonT = -1.0f;
        m_showTimes = 0;
    }

    public override void OnDespawn(object sender, System.EventArgs e)
    {
        StopAllShootParticle();
        RemoveAllShootObjBuff();
        EndAttackSimulation();
    }

    public override void CastSkill(int skillNum)
    {
        if (m_targets.Count <= 0)
        {
            return;
        }
        m_atkNum = m_attackTimes;
        m_t = 0;
        m_showTimes = 1;
    }

    public override void CastSkillSimulation(int skillNum = 0)
    {
        // This is set before the target check, so simulation mode stays on even when there are no
        // debug targets.
        isSimulation = true;
        if (debugTargets.Count <= 0)
        {
            return;
        }
        m_atkNum = m_attackTimes;
        m_t = 0.0f;
    }

    public override void SetAllParticlePause(bool b)
    {
        // Pauses or resumes each shoot particle here before calling the base version.
        for (int i = 0; i < m_shootParticle.Length; ++i)
        {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
        base.SetAllParticlePause(b);
    }
}
