/*
 * Controls a boss skill set. Skill 0 is this class's own volley, and skills 1 to 3 are forwarded
 * to m_skill2, m_skill3 and m_skill4. For skill 0, CastSkill plays release animation 0, and
 * RealCastSkill loads the counters. Each round, UpdateAttack restarts the volley clock, and
 * UpdateSonInterval fires one bullet per m_sonIntervals entry, with bullet i aimed at target i
 * along one of six named tracks. Spawn, despawn, SelfUpdate and ClearTargets are also passed on to
 * all three sub-skills, but Update drives only this class's own volley.
 */
using UnityEngine;

public class FVWorldBossBig2DefendSkill1 : FVMotherShipSkillBase
{
    
    /// <summary>
    /// This constant is not read in this class.
    /// </summary>
    private const int m_skillNum = 0;
    public FVWorldBossBig2DefendSkill2 m_skill2;
    public FVWorldBossBig2DefendSkill3 m_skill3;
    public FVWorldBossBig2DefendSkill4 m_skill4;

    #region 子弹，爆炸
    public float[] m_sonIntervals;
    public int m_sonIntIndex; //已经发子弹数量
    public float m_sonT;
    #endregion

    public MissileType m_missileType = MissileType.Normal;  //导弹类型
    public override MissileType missileType { get { return m_missileType; } }

    /// <summary>
    /// This field is not read in this class.
    /// </summary>
    public int m_castSkillDebugNum;

    /// <summary>
    /// Always true for this skill.
    /// </summary>
    public override bool isCanDirectRelease { get { return true; } }
    void Awake()
    {
        m_atkNum = 0;

        InitShootObjBuffSize(40);

        m_sonT = -1;
        m_showTimes = 0;

    }


    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
        {
            return;
        }
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0;
            m_atkNum--;

            m_sonT = 0;
            m_sonIntIndex = 0;  //已经发出的子弹数目
        }

    }

    public void UpdateSonInterval()
    {
        if (m_sonT < 0)
        {
            return;
        }

        m_sonT += Time.deltaTime;
        // Bullets whose times passed during one long frame all fire in that frame. The scan stops
        // at the first time not yet reached, so m_sonIntervals must be in ascending order.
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
                m_sonIntIndex++;
            }
            else
            {
                break;
            }
        }

        if (m_sonIntIndex >= m_sonIntervals.Length)
        {
            m_sonT = -1;
        }

    }

    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
        {
            return;
        }
        // The sound plays before the index check below, so it is heard even for a bullet that has
        // no target left.
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        int targetIndex = 0;
        // Bullet i aims at target i. With 3 targets and 5 volley times, bullets 3 and 4 are
        // skipped.
        if (m_sonIntIndex > 0)
        {
            if (m_sonIntIndex > m_targets.Count - 1)
            {
                return;
            }
            targetIndex = m_sonIntIndex;
        }

        GameObject targetGroupGO = GetSkillPointParent(0, m_sonIntIndex, false);
        Vector3 rp = targetGroupGO.transform.position;

        GameObject obj = PoolManager.Spawn(m_shootObjName);
        obj.transform.parent = FVMotherShipShootObj;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);

        FVMotherShipShootObjBase bullet = obj.GetComponent<FVMotherShipShootObjBase>();
        bullet.m_mother = this;

        //XX 坐标轨道
        int _tIndex = m_sonIntIndex % 6 + 1;
        bullet.m_track = TrackMgr.GetTrack("BossBattle_skill2_0" + _tIndex);

        Vector3 targetPos = m_targets[targetIndex];
        bool beIntercepted = false;
        if (m_tTroop[targetIndex] != null)
        {
            // rp is the launch point. GetPoint may move the impact point to where the shot is
            // intercepted, and otherwise the real target is restored.
            beIntercepted = m_tTroop[targetIndex].GetPoint(rp, m_targets[targetIndex], out targetPos, missileType);
            if (!beIntercepted)
            {
                targetPos = m_targets[targetIndex];
            }
        }
        bullet.m_beIntercepted = beIntercepted;
        bullet.SetTargetPos(rp, GetPosRandomBias(targetPos,0.1f),1);
        bullet.ResetBulletControl();

        // Damage is attached to every bullet whatever the value of m_showTimes, which can
        // therefore drop below zero.
        bullet.m_delHp = m_delHp[targetIndex];
        bullet.m_groupIndex = m_groupIndex[targetIndex];
        bullet.m_tTroop = m_tTroop[targetIndex];
        bullet.m_showNum = 1;
        m_showTimes--;
        AddToShootObjBuff(bullet);
        PlayAllShootParticle();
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
        
        int targetIndex = 0;

        // With a single debug target, every bullet aims at it. With several, bullet i aims at
        // target i and any extra bullets are skipped.
        if (m_sonIntIndex > 0 && debugTargets.Count > 1)
        {
            if (m_sonIntIndex > debugTargets.Count - 1)
            {
                return;
            }
            targetIndex = m_sonIntIndex;
        }
        Vector3 realTargetP = debugTargets[targetIndex];

        GameObject targetGroupGO = GetSkillPointParent(0, m_sonIntIndex);
        Vector3 rp = targetGroupGO.transform.position;

        GameObject obj = (GameObject)Object.Instantiate(debugShootObjPrefab);
        obj.transform.parent = FVMotherShipShootObj;
        obj.transform.localPosition = Vector3.zero;
        FVMotherShipShootObjBase bullet = obj.GetComponent<FVMotherShipShootObjBase>();
        bullet.m_mother = this;

        //XX 坐标轨道
        int _tIndex = m_sonIntIndex % 6 + 1;
        bullet.m_track = TrackMgr.GetTrack("BossBattle_skill2_0" + _tIndex);

        // Debug targets are offsets from the boss.
        bullet.SetTargetPos(rp, this.transform.position + GetPosRandomBias(realTargetP, 0.1f),1);
        bullet.ResetBulletControl();
        AddToShootObjBuff(bullet);

        PlayAllShootParticle();
    }

    //============================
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

        // The sub-skills are advanced only here. Update does not call them.
        m_skill2.SelfUpdate();
        m_skill3.SelfUpdate();
        m_skill4.SelfUpdate();

    }
    // ======================================================================
    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        // The sub-skills are prepared before this skill's own counters are reset.
        base.OnSpawn(sender, e);
        m_skill2.OnSpawn(sender,e);
        m_skill3.OnSpawn(sender, e);
        m_skill4.OnSpawn(sender, e);


        m_atkNum = 0;
        m_sonT = -1;
        m_showTimes = 0;
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
    {
        m_skill2.OnDespawn(sender,e);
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
            // The sub-skill gets the same list and array objects, not copies. Later changes made
            // through either skill are seen by both.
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
            
        }else if(skillNum == 3)
        {
            // Skill 3 is cast with no target data from this class.
            m_skill4.CastSkill(0);
        }
        else
        {
            // Skill 0 needs at least one target before it starts the animation.
            if (m_targets.Count <= 0)
            {
                return;
            }
            SetAnimReleaseSkill(0);
        }
    }

    public override void RealCastSkill(int skillNum)
    {
        // Only one bullet is expected to carry a show count, but PlayAttack lowers the count for
        // every bullet.
        m_atkNum = m_attackTimes;
        m_t = 0;
        m_showTimes = 1;
    }

    public override void ClearTargets()
    {
        base.ClearTargets();
        m_skill2.ClearTargets();
        m_skill3.ClearTargets();
        m_skill4.ClearTargets();
    }

    public override void CastSkillSimulation(int skillNum=0)
    {
        // This class's simulation flag is set even when the cast goes to a sub-skill.
        isSimulation = true;
        if (skillNum == 1)
        {
            m_skill2.CastSkillSimulation();
        }
        else if (skillNum == 2)
        {
            m_skill3.CastSkillSimulation();
        }
        else if (skillNum == 3)
        {
            m_skill4.CastSkillSimulation();
        }
        else
        {
            if (debugTargets.Count <= 0)
            {
                return;
            }
            SetAnimReleaseSkill(0);
        }
    }

    public override void SetAllParticlePause(bool b)
    {
        for (int i = 0; i < m_shootParticle.Length; i++)
        {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
        base.SetAllParticlePause(b);
    }

    public void SetViolentBuffState(int state)
    {
        // The violent buff state exists only on m_skill4.
        m_skill4.SetViolentBuffState(state);
    }
}
