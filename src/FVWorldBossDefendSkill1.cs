/*
 * Runs a world boss burst skill, and on cast number 1 hands off to a companion
 * FVWorldBossDefendSkill2. Other cast numbers face the first target and arm m_attackTimes volleys;
 * each elapsed m_interval starts a burst whose sub-shots fire at the offsets in m_sonIntervals.
 * Sub-shot n uses the n-th projectile name, track and shoot point, so those lists line up by
 * index. SelfUpdate, OnSpawn and OnDespawn also forward to m_skill2, so the owner drives both
 * skills through this one.
 */
using System;
using System.Linq;
using UnityEngine;

public class FVWorldBossDefendSkill1 : FVMotherShipSkillBase
{
    public FVWorldBossDefendSkill2 m_skill2;
    //攻击的子弹名字，需求为一个轨迹只放一个子弹
    public string[] m_shootObjNameList;
    public GameObject[] debugShootObjPrefabList;
    /// <summary>
    /// Track per sub-shot, indexed like m_shootObjNameList, m_shootPoint and m_sonIntervals.
    /// </summary>
    public string[] m_trackNameList;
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
        InitShootObjBuffSize(6);
        m_sonT = -1f;
        m_showTimes = 0;
	}

	public void UpdateAttack()
	{
		if (m_atkNum <= 0)
			return;

		m_t += Time.deltaTime;
		// CastSkill zeroes m_t, so each burst, the first included, waits one full m_interval.
		if (m_t > m_interval)
		{
			m_t = 0;
			m_atkNum --;

            m_sonT = 0f;
            m_sonIntIndex = 0;
		}
	}

    public void UpdateSonInterval()
    {
        if (m_sonT < 0f)
            return;
        m_sonT += Time.deltaTime;
        // Offsets are cumulative from the burst start, so a long frame can release several
        // sub-shots at once.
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

        // With a single target, every sub-shot hits it. With more than one, sub-shot n aims at
        // target n, wrapping round when there are more sub-shots than targets.
        int atkIndex = 0;
        if(m_sonIntIndex > 0 && m_targets.Count > 1)
        {
            atkIndex = m_sonIntIndex % m_targets.Count;
        }

        // Each sub-shot spawns its own pooled projectile name, so the list needs an entry for
        // every offset.
        GameObject shootObj = PoolManager.Spawn(m_shootObjNameList[m_sonIntIndex], false); 
		shootObj.transform.parent = FVMotherShipShootObj;
		shootObj.transform.localPosition = Vector3.zero;
        shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootScript = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootScript.m_mother = this;
        shootScript.m_track = TrackMgr.GetTrack(m_trackNameList[m_sonIntIndex]);

        Vector3 target = m_targets[atkIndex];
        bool isPot = false;
        if (m_tTroop[atkIndex] != null)
        {
                // GetPoint starts from this sub-shot's own shoot point; on false, the original
                // target is kept.
                isPot = m_tTroop[atkIndex].GetPoint(m_shootPoint[m_sonIntIndex].position, m_targets[atkIndex], out target, missileType);
                if (!isPot)
                {
                    target = m_targets[atkIndex];
                }
        }
        shootScript.m_beIntercepted = isPot;

        shootScript.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias(target, 0.1f), 1f);
        shootScript.ResetBulletControl();
        // Damage, group and troop come from the same index as the target.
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

        // SelfUpdate advances m_skill2 as well, after this skill's own steps.
        m_skill2.SelfUpdate();
    }

    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        m_skill2.OnSpawn(sender, e);
        m_atkNum = 0;
        m_sonT = -1f;
        m_showTimes = 0;
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
    {
        m_skill2.OnDespawn(sender, e);
        StopAllShootParticle();
        RemoveAllShootObjBuff();
    }

    public override void CastSkill(int skillNum)
    {
        if(skillNum == 1)
        {
            // Passes this skill's target, troop, damage and group lists to m_skill2 and casts it,
            // leaving this skill's own volley state unchanged.
            m_skill2.m_targets = m_targets;
            m_skill2.m_tTroop = m_tTroop;
            m_skill2.m_delHp = m_delHp;
            m_skill2.m_groupIndex = m_groupIndex;
            m_skill2.CastSkill(0);
            return;
        }

        if (m_targets.Count <= 0)
            return;
        // Y is kept at this object's height, so the turn is only around the vertical axis.
        this.transform.LookAt(new Vector3(m_targets[0].x, this.transform.position.y, m_targets[0].z));
        m_atkNum = m_attackTimes;
        m_t = 0f;

        m_showTimes = 1;
    }

    public override void ClearTargets()
    {
        base.ClearTargets();
    }
}
