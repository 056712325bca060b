/*
 * Runs a timed volley attack for a world boss skill. CastSkill arms m_attackTimes volleys.
 * UpdateAttack starts a new burst each time m_interval elapses, and UpdateSonInterval releases
 * that burst's sub-shots at the time offsets in m_sonIntervals. Each sub-shot spawns a pooled
 * projectile at a point of skill slot 2, gives it one of six tracks and aims it at a target, which
 * the target troop's GetPoint may redirect. Once CastSkillSimulation sets isSimulation, the same
 * timing drives PlayAttackDebug against debugTargets instead. Update runs the timers unless
 * isPassiveUpdate is set; in that case the owner calls SelfUpdate, which also advances the
 * shoot-object buffer.
 */
using System;
using System.Linq;
using UnityEngine;

public class FVWorldBossBigDefendSkill3 : FVMotherShipSkillBase
{
    private const int m_skillNum = 2;
    public float[] m_sonIntervals;       //连续发射子弹间隔（即子弹出射起始点不同）
    /// <summary>
    /// Index of the next sub-shot in the current burst; PlayAttack also uses it to pick the skill
    /// point, the track and the target.
    /// </summary>
    public int m_sonIntIndex;
    /// <summary>
    /// Seconds since the current burst began; -1 means no burst is running, and UpdateSonInterval
    /// then does nothing.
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
        InitAllShootParticle();
        InitShootObjBuffSize(40);//背景激光
        m_sonT = -1f;
        m_showTimes = 0;
    }

    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
            return;
        m_t += Time.deltaTime;
        // CastSkill zeroes m_t, so the first burst starts only after one full interval. Example:
        // m_interval 1 and m_attackTimes 3 give bursts at about 1 s, 2 s and 3 s.
        if (m_t > m_interval)
        {
            m_t = 0;
            m_atkNum--;

            m_sonT = 0f;
            m_sonIntIndex = 0;
        }
    }

    public void UpdateSonInterval()
    {
        if (m_sonT < 0f)
            return;
        m_sonT += Time.deltaTime;
        // Offsets are measured from the burst start, so one long frame can release several
        // sub-shots. Example: offsets {0, 0.2, 0.4} with m_sonT at 0.25 fire sub-shots 0 and 1,
        // then the loop stops at 0.4.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i++)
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
                // Incremented only after firing, so PlayAttack sees the index of the shot being
                // fired.
                m_sonIntIndex++;
            }
            else
            {
                break;
            }
        }
        if (m_sonIntIndex >= m_sonIntervals.Length)
            m_sonT = -1f;
    }

    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
            return;
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        int atkIndex = 0;
        // Sub-shot n aims at target n, and sub-shots past the last target launch nothing. Example:
        // with 2 targets and 4 offsets, only sub-shots 0 and 1 launch.
        if (m_sonIntIndex > 0)
        {
            if (m_sonIntIndex > m_targets.Count - 1)
            {
                return;
            }
            atkIndex = m_sonIntIndex;
        }

        GameObject skillPointParent = GetSkillPointParent(2, m_sonIntIndex, true);
        Vector3 firePos = skillPointParent.transform.position;
        GameObject shootObj = PoolManager.Spawn(m_shootObjName, false); 
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localPosition = Vector3.zero;
        shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootScript = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootScript.m_mother = this;
        // Cycles through tracks 1 to 6: sub-shot 0 uses track 1, sub-shot 5 uses track 6, and
        // sub-shot 6 wraps back to track 1.
        int trackIndex = m_sonIntIndex%6+1;
        shootScript.m_track = TrackMgr.GetTrack("BossBattle_skill2_0" + trackIndex);

        Vector3 target = m_targets[atkIndex];
        bool isPot = false;
        // GetPoint may replace the aim point. If it returns false, the original target is
        // restored, and m_beIntercepted records the result.
        if (m_tTroop[atkIndex] != null)
        {
            isPot = m_tTroop[atkIndex].GetPoint(firePos, m_targets[atkIndex], out target, missileType);
            if (!isPot)
            {
                target = m_targets[atkIndex];
            }
        }
        shootScript.m_beIntercepted = isPot;

        shootScript.SetTargetPos(firePos, GetPosRandomBias(target, 0.1f), 1f);
        shootScript.ResetBulletControl();
        // m_delHp, m_groupIndex and m_tTroop are read at the same index as m_targets, so each must
        // be at least as long as m_targets.
        shootScript.m_delHp = m_delHp[atkIndex];
        shootScript.m_groupIndex = m_groupIndex[atkIndex];
        shootScript.m_tTroop = m_tTroop[atkIndex];
        shootScript.m_showNum = 1;
        m_showTimes--;
        AddToShootObjBuff(shootScript);

        PlayAllShootParticle();
        if (m_tTroop[atkIndex] != null)
        {
            m_tTroop[atkIndex].CheckShipGroupBuffsShow(1);
        }
    }

    public void PlayAttackSimulation()
    {
        PlayAttackDebug();
    }

    public void PlayAttackDebug()
    {
        if (debugTargets.Count <= 0)
            return;

        int atkIndex = 0;
        // Only two debug targets are used: sub-shot 0 aims at the first, and every later sub-shot
        // aims at the second when it exists.
        if (m_sonIntIndex > 0 && debugTargets.Count > 1)
        {
            atkIndex = 1;
        }

        GameObject skillPointParent = GetSkillPointParent(2, m_sonIntIndex, true);
        Vector3 firePos = skillPointParent.transform.position;
        GameObject shootObj = Instantiate(debugShootObjPrefab) as GameObject;
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localPosition = Vector3.zero;
        FVMotherShipShootObjBase shootScript = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootScript.m_mother = this;
        int trackIndex = m_sonIntIndex % 6 + 1;
        shootScript.m_track = TrackMgr.GetTrack("BossBattle_skill2_0" + trackIndex);

        shootScript.SetTargetPos(firePos, GetPosRandomBias(debugTargets[atkIndex], 0.1f), 1f);
        shootScript.ResetBulletControl();
        
        AddToShootObjBuff(shootScript);

        PlayAllShootParticle();
    }

        

    void Update()
    {
        if (isPassiveUpdate)
            return;
        UpdateAttack();
        UpdateSonInterval();
    }

    public override void SelfUpdate()
    {
        UpdateShootObjBuff();
        UpdateAttack();
        UpdateSonInterval();
    }

    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        m_atkNum = 0;
        m_sonT = -1f;
        m_showTimes = 0;
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
    {
        StopAllShootParticle();
        RemoveAllShootObjBuff();
        EndAttackSimulation();
    }

    public override void CastSkill(int skillNum)
    {
        if (m_targets.Count <= 0)
            return;
        m_atkNum = m_attackTimes;
        m_t = 0f;
        m_showTimes = 1;
    }

    public override void CastSkillSimulation(int skillNum = 0)
    {
        // isSimulation is set even when there are no debug targets, so later bursts take the debug
        // path.
        isSimulation = true;
        if (debugTargets.Count <= 0)
            return;
        m_atkNum = m_attackTimes;
        m_t = 0f;
    }
}
