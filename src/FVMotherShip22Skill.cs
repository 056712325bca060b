/*
 * Casts the skill as volleys of pooled projectiles that all start at the ship's own position.
 * Skill number 1 is ignored. Otherwise CastSkill faces the first target, loads m_attackTimes
 * volleys, and sets m_showTimes to 1. Each volley plays every shoot particle and restarts the
 * burst clock. UpdateSonInterval then fires one projectile for each passed entry of
 * m_sonIntervals, lowering m_showTimes each time.
 */
using UnityEngine;
public class FVMotherShip22Skill : FVMotherShipSkillBase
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
		InitShootObjBuffSize(6);
		m_sonT = -1;
		m_showTimes = 0;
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
			// The particles play at the start of each volley, before any of its projectiles are
			// fired.
			PlayAllShootParticle();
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
	
	public override void PlayAttack()
	{
		if(m_targets.Count <= 0)
		{
			return;
		}
		SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
		int targetIndex = 0;
		// The first projectile of a burst goes to target 0, and later ones go to target 1 when a
		// second target exists.
		if(m_sonIntIndex>0  && m_targets.Count > 1)
		{
			targetIndex = 1;
		}
		GameObject go = PoolManager.Spawn(m_shootObjName,false);
		go.transform.parent = FVMotherShipShootObj;
		// The projectile starts at the ship's transform, while the interception check below still
		// uses m_shootPoint[m_sonIntIndex], so a shoot point is needed for each burst entry.
		go.transform.position = gameObject.transform.position;
		go.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
		FVMotherShipShootObjBase handle = go.GetComponent<FVMotherShipShootObjBase>();
		handle.m_mother = this;
		Vector3 targetPos = m_targets[targetIndex];
		bool die = false;
		if((UnityEngine.Object)m_tTroop[targetIndex] != null)
		{
			die = m_tTroop[targetIndex].GetPoint(m_shootPoint[m_sonIntIndex].position, m_targets[targetIndex], out targetPos, this.missileType);	
			if(!die)
			{
				targetPos = m_targets[targetIndex];
			}
		}
		handle.m_beIntercepted = die;

		// No flight time argument is passed here, unlike the other shell skills.
		handle.SetTargetPos(go.transform.position, GetPosRandomBias(targetPos, 0.1f));
		handle.m_delHp = m_delHp[targetIndex];
		handle.m_groupIndex = m_groupIndex[targetIndex];
		handle.m_tTroop = m_tTroop[targetIndex];
		handle.m_showNum = 1;
		m_showTimes--;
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
		UpdateShootObjBuff();
		UpdateAttack();
		UpdateSonInterval();
	}
	
	public override void OnSpawn(object sender, System.EventArgs e) 
	{
		base.OnSpawn(sender,e);
		m_atkNum = 0;
		m_sonT = -1;
		m_showTimes = 0;
	}
	
	public override void OnDespawn(object sender, System.EventArgs e) 
	{
		StopAllShootParticle();
		RemoveAllShootObjBuff();
	}
	
	public override void CastSkill(int skillNum)
	{
		if(skillNum == 1)
		{
			return;
		}
		if(m_targets.Count <= 0) 
		{
			return;	
		}
		transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
		m_atkNum = m_attackTimes;
		m_t = 0;
		m_showTimes = 1;
	}
	
	public override void ClearTargets()
	{
		base.ClearTargets();
	}
}
