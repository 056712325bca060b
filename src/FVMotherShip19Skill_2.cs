/*
 * Fires the skill as a set of volleys, and each volley is a timed burst of pooled shells.
 * CastSkill turns the ship toward the first target and loads m_attackTimes volleys. UpdateAttack
 * waits m_interval between volleys and restarts the burst clock m_sonT for each one.
 * UpdateSonInterval then fires one shell for every entry of m_sonIntervals whose time has passed.
 * Both updates run each frame from Update, or from SelfUpdate when isPassiveUpdate is set, and
 * SelfUpdate also advances the shell buffer.
 */
using UnityEngine;
public class FVMotherShip19Skill_2 : FVMotherShipSkillBase
{
	public float[] m_sonIntervals;
	public int m_sonIntIndex;
	/// <summary>
	/// Seconds since the current burst began; -1 means no burst is running.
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
		InitAllShootParticle();
		m_atkNum = 0;
		InitShootObjBuffSize(6);
		// Starting at -1 keeps UpdateSonInterval idle until the first volley begins.
		m_sonT = -1;
	}
	
	public void UpdateAttack()
	{
		if(m_atkNum <= 0)
		{
			return;
		}
		m_t += Time.deltaTime;
		// CastSkill resets m_t to 0, so the first volley starts only after a full m_interval.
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
		// Entries are read as rising times from the start of the burst, and the loop stops at the
		// first one not yet reached, so a long frame can fire several shells at once. Example:
		// with intervals {0.1, 0.2, 0.3} and m_sonT at 0.25, shells 0 and 1 fire and the index
		// ends at 2.
		for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i++)
		{
			if(m_sonT > m_sonIntervals[i])
			{
				// PlayAttack runs before the increment, so it sees m_sonIntIndex as the number of
				// the shell being fired.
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
		if(m_targets.Count<= 0)
		{
			return;
		}
		int targetIndex = 0;
		// From the third shell on, m_sonIntIndex is used as the target index, capped at the last
		// target; m_tTroop, m_delHp and m_groupIndex must each hold as many entries as m_targets.
		if(m_sonIntIndex > 1 && m_targets.Count > 1)
		{
			targetIndex = Mathf.Min(m_sonIntIndex, m_targets.Count - 1);
		}
		SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
		GameObject go = PoolManager.Spawn(m_shootObjName,false);
		go.transform.parent = FVMotherShipShootObj;
		go.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
		FVMotherShipShootObjBase handle = go.GetComponent<FVMotherShipShootObjBase>();
		handle.m_mother = this;
		handle.m_track = TrackMgr.GetTrack("FVShipWeaponManAttack_trajectory01");
		Vector3 targetPos = m_targets[targetIndex];
		bool die = false;
		if(m_tTroop[targetIndex] != null)
		{
			// Shell n leaves from m_shootPoint[n], so there must be at least as many shoot points
			// as burst entries. If GetPoint reports no interception, the unchanged target is
			// restored over whatever it wrote to targetPos.
			die = m_tTroop[targetIndex].GetPoint(m_shootPoint[m_sonIntIndex].position,m_targets[targetIndex], out targetPos, this.missileType);
			if(!die)
			{
				targetPos = m_targets[targetIndex];
			}
		}
		handle.m_beIntercepted = die;
		handle.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias(targetPos, 0.1f), 1f);
		handle.m_delHp = m_delHp[targetIndex];
		handle.m_groupIndex = m_groupIndex[targetIndex];
		handle.m_tTroop = m_tTroop[targetIndex];
		handle.m_showNum = 1;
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
	}
	
	public override void OnDespawn(object sender, System.EventArgs e) 
	{
		StopAllShootParticle();
	}
	
	public override void CastSkill(int skillNum)
	{
		if(m_targets.Count <= 0) 
		{
			return;	
		}
		PlayShootParticle(0);
		transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
		m_atkNum = m_attackTimes;
		m_t = 0;
		
	}
	
	public override void ClearTargets()
	{
		base.ClearTargets();
	}
}
