/*
 * Fires the skill as repeated bursts of projectiles. CastSkill arms m_atkNum volleys, and
 * UpdateAttack starts a new burst each time m_t passes m_interval. UpdateSonInterval then calls
 * PlayAttack once for every entry of m_sonIntervals that the burst clock has passed. Each shot is
 * a pooled object placed under the shoot root and kept in a shoot-object buffer sized 6. Update
 * drives both timers unless the ship is in passive mode; in that case SelfUpdate must be called by
 * the owner, and it also advances the buffer.
 */
using UnityEngine;
using System;
/// <summary>
/// 技能类
/// </summary>
public class FVMotherShip9Skill : FVMotherShipSkillBase
{
	/// <summary>
	/// Offsets in seconds from the start of a burst, read in order. A later entry is reached only
	/// after the earlier one fires, so the values must ascend. m_shootPoint needs at least as many
	/// entries, because shot k launches from m_shootPoint[k].
	/// </summary>
	public float[] m_sonIntervals;      //连续子弹的射击间隔
    public int m_sonIntIndex;
    /// <summary>
    /// Burst clock; -1 means no burst is running.
    /// </summary>
    public float m_sonT;
    public MissileType m_missileType;

    public override MissileType missileType {
        get {
            return m_missileType;
        }
    }

	private void Awake()
	{
		m_atkNum = 0;
        InitAllShootParticle();
		InitShootObjBuffSize (6);
        m_sonT = -1f;
	}
	
	public void UpdateAttack()
	{
        if (m_atkNum <= 0)
        {
            return;
        }

		m_t += Time.deltaTime;

		// The first burst starts only after a full m_interval, not at cast time. A burst already
		// running keeps firing even after m_atkNum reaches zero.
		if( m_t > m_interval )
		{
			m_t = 0;
			m_atkNum --;
            m_sonT = 0;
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

        // Several shots can fire in one frame. Example: with intervals {0, 0.1, 0.2} and a burst
        // started this frame, m_sonT becomes deltaTime, which is above 0, so shot 0 fires in the
        // same frame.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i ++)
        {
            if (m_sonT > m_sonIntervals[i])
            {
                PlayAttack();
                m_sonIntIndex ++;
            }
            else
            {
                break;
            }
        }

        if (m_sonIntIndex >= m_sonIntervals.Length)
        {
            m_sonT = -1f;
        }
    }

	public override void PlayAttack()
	{
		if( m_targets.Count <= 0 )
		{
			return;
		}

		SoundManager.PlayRandom2DSound(m_shootSoundName, false, 3, cacheTrans.position);

        int num = 0;
        // Shot 0 of each burst aims at the first target; later shots aim at the second target when
        // there is one.
        if (m_sonIntIndex > 0 && m_targets.Count > 1 )
        {
            num = 1;
        }
    
        GameObject obj = PoolManager.Spawn(m_shootObjName);
		obj.transform.parent = FVMotherShipShootObj;
		obj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
		FVMotherShipShootObjBase scp = obj.GetComponent<FVMotherShipShootObjBase>();
        scp.m_mother = this;
		
		//设置对应的轨迹
		scp.m_track = TrackMgr.GetTrack("FVMotherShip1_C_Skill");
		
		Vector3 targetPos = m_targets[num];
        bool canGet = false;
        // If the target troop yields an interception point, that point is used and the projectile
        // is flagged as intercepted; otherwise the raw target position is used.
        if (m_tTroop[num] != null)
        {
            canGet = m_tTroop[num].GetPoint(m_shootPoint[m_sonIntIndex].position, m_targets[num], out targetPos, missileType);
            if (!canGet)
            {
                targetPos = m_targets[num];
            }
        }
        scp.m_beIntercepted = canGet;
		
		//设置目标点
		scp.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias(targetPos, 0.1f), 1f);
        scp.m_delHp = m_delHp[num];
        scp.m_groupIndex = m_groupIndex[num];
        scp.m_tTroop = m_tTroop[num];
        scp.m_showNum = 1;

        AddToShootObjBuff(scp);
	}

	private void Update()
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
		UpdateShootObjBuff();
        UpdateAttack();
        UpdateSonInterval();
	}
	
	public override void OnSpawn(System.Object sender, System.EventArgs e)
	{
        base.OnSpawn(sender, e);
        m_atkNum = 0;
        m_sonT = -1f;
	}
	
	public override void OnDespawn(System.Object sender, System.EventArgs e)
	{
        StopAllShootParticle();

		RemoveAllShootObjBuff();
	}

    public override void CastSkill(int skillNum)
    {
        if (m_targets.Count <= 0)
        {
            return;
        }

        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
		m_atkNum = m_attackTimes;
		m_t = 0f;
    }

	public override void ClearTargets()
	{
		base.ClearTargets();
	}
}
