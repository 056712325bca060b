/*
 * Fires one world boss burst per volley, with each sub-shot aimed at a different target. CastSkill
 * faces the first target and arms m_attackTimes volleys. UpdateAttack starts a burst each time
 * m_interval elapses, and UpdateSonInterval fires sub-shots at the offsets in m_sonIntervals. Each
 * sub-shot launches a pooled projectile from m_shootPoint along one of six tracks, and the troop's
 * GetPoint may redirect it. FVWorldBossDefendSkill1 casts it with its own target lists.
 */
using System;
using System.Linq;
using UnityEngine;

public class FVWorldBossDefendSkill2 : FVMotherShipSkillBase
{
    public float[] m_sonIntervals;       //连续发射子弹间隔（即子弹出射起始点不同）
    public int m_sonIntIndex;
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
        // Zeroed by CastSkill, so the first burst waits one full interval.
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
        // Example: offsets {0, 0.3} and a first frame of 0.35 s fire both sub-shots in one call.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i++)
        {
            if (m_sonT > m_sonIntervals[i])
            {
                PlayAttack();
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
        // Sub-shot n aims at target n; sub-shots past the last target return without launching.
        // Example: 3 targets and 5 offsets launch sub-shots 0 to 2.
        if (m_sonIntIndex > 0)
        {
            if(m_sonIntIndex > m_targets.Count - 1)
            {
                return;
            }
            atkIndex = m_sonIntIndex;
        }

        GameObject shootObj = PoolManager.Spawn(m_shootObjName, false);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localPosition = Vector3.zero;
        shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootScript = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootScript.m_mother = this;
        // Example: sub-shot 0 uses track 1, sub-shot 5 uses track 6, and sub-shot 6 wraps back to
        // track 1.
        int index = m_sonIntIndex%6+1;
        shootScript.m_track = TrackMgr.GetTrack("BossBattle_skill2_0" + index);

        Vector3 target = m_targets[atkIndex];
        bool isPot = false;
        if (m_tTroop[atkIndex] != null)
        {
            // m_shootPoint is indexed by sub-shot, so it needs an entry for every offset.
            isPot = m_tTroop[atkIndex].GetPoint(m_shootPoint[m_sonIntIndex].position, m_targets[atkIndex], out target, missileType);
            if (!isPot)
            {
                target = m_targets[atkIndex];
            }
        }
        shootScript.m_beIntercepted = isPot;

        shootScript.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias(target, 0.1f), 1f);
        shootScript.ResetBulletControl();
        // These lists are read at the target's index, so each must be at least as long as
        // m_targets.
        shootScript.m_delHp = m_delHp[atkIndex];
        shootScript.m_groupIndex = m_groupIndex[atkIndex];
        shootScript.m_tTroop = m_tTroop[atkIndex];
        shootScript.m_showNum = 1;
        m_showTimes--;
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
        // Stops shoot particles and removes buffered shots before the pool takes this object back.
        RemoveAllShootObjBuff();
    }

    public override void CastSkill(int skillNum)
    {
        // skillNum is ignored; with no targets, nothing is armed.
        if (m_targets.Count <= 0)
            return;
        this.transform.LookAt(new Vector3(m_targets[0].x, this.transform.position.y, m_targets[0].z));
        m_atkNum = m_attackTimes;
        m_t = 0f;

        m_showTimes = 1;
    }
}
