/*
 * Runs a plain attack as volleys, and each volley is a burst of pooled shells timed by
 * m_sonIntervals. Each shell turns the ship toward its target and flies a track chosen by its
 * place in the burst. If m_handle has a recoil, each shell plays it. The shell buffer holds 15
 * entries, and StartAttack sets m_showTimes to the number of targets.
 */
using UnityEngine;
/// <summary>
/// 普通攻击
/// </summary>
public class FVMotherShip2Shoot : FVMotherShipShootBase
{
	public float[] m_sonIntervals;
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
		InitShootObjBuffSize(15);
		m_sonT = -1;
	}
	
	
	public void UpdateAttack()
	{
		if(m_atkNum <= 0)
		{
			return;
		}
		m_t += Time.deltaTime;
		if(m_t > m_interval)
		{
			m_t = 0;
			m_atkNum--;
			m_sonT = 0;
			m_sonIntIndex = 0;
		}
		
	}
	
	public void UpdateSonInterval()
	{
		if(m_sonT < 0)
		{
			return;
		}
		m_sonT += Time.deltaTime;
		for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i++)
		{
			if(m_sonT > m_sonIntervals[i])
			{
				PlayAttack();
				m_sonIntIndex++;
			}
			else
			{
				break;	
			}
		}
		if(m_sonIntIndex >= m_sonIntervals.Length)
		{
			m_sonT = -1;
		}
		
	}
	
	
	/// <summary>
	/// Plaies the attack.
	/// </summary>
	public override void PlayAttack()
	{
		if(m_targets.Count <= 0)
		{
			return;
		}
		int targetIndex = 0;
		// Example: shells at m_sonIntIndex 0 and 1 go to target 0. Shells from index 2 on go to
		// target 1 when a second target exists.
		if(m_sonIntIndex >1  && m_targets.Count > 1)
		{
			targetIndex = 1;
		}
		transform.LookAt(new Vector3(m_targets[targetIndex].x, transform.position.y, m_targets[targetIndex].z));
		SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
		GameObject go = PoolManager.Spawn(m_shootObjName,false);
		go.transform.parent = FVMotherShipShootObj;
		go.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x); 
		FVMotherShipShootObjBase handle = go.GetComponent<FVMotherShipShootObjBase>();
		handle.m_mother = this;
		// The track name ends with the burst position plus one, so shell 0 uses suffix 1. A track
		// must exist for each burst entry.
		handle.m_track = TrackMgr.GetTrack("FVMotherShip4_C_Shoot" +(m_sonIntIndex + 1));
		Vector3 targetPos = m_targets[targetIndex];
		bool die=false;
		if((UnityEngine.Object)m_tTroop[targetIndex] != null)
		{
			die = m_tTroop[targetIndex].GetPoint(m_shootPoint[m_sonIntIndex].position, m_targets[targetIndex], out targetPos, this.missileType);	
			if(!die)
			{
				targetPos = m_targets[targetIndex];
			}
		}
		handle.m_beIntercepted = die;
		handle.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias(targetPos, 0.1f), 1.5f);	
		handle.m_delHp = m_delHp[targetIndex];
		handle.m_groupIndex = m_groupIndex[targetIndex];
		handle.m_tTroop = m_tTroop[targetIndex];
		handle.m_showNum = 1;
		this.m_showTimes--;
		// Only the recoil is null-checked; m_handle itself is used directly.
		if((UnityEngine.Object)m_handle.m_recoil != null)
		{
			m_handle.m_recoil.PlayRecoil();
		}
		this.AddToShootObjBuff(handle);
	}
	
	void Update()
	{
		if(isPassiveUpdate)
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
	}
	
	public override void StartAttack()
	{
		m_atkNum = m_attackTimes;
		m_t = 0;
		m_showTimes = m_targets.Count;
	}
	
	public override void OnSpawn(object sender, System.EventArgs e) 
	{
		m_atkNum = 0;
		m_sonT = -1;
		m_showTimes = 0;
	}
	
	public override void OnDespawn(object sender, System.EventArgs e) 
	{
		StopAllShootParticle();
	}
}
