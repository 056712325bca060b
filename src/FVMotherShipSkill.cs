/*
 * Holds two mother-ship skill controllers started by CastSkill. The laser runs m_attackTimes
 * shots: the first plays its sound on the next update, and after m_delayShoot PlayDelayShoot fires
 * one beam from shoot point 0 at target 0, showing skill damage on the target troop when the beam
 * is not blocked. The missile skill runs a round every m_interval; each round plays the launch
 * particles and restarts a sub-timer, and UpdateSonInterval launches one missile each time that
 * timer passes the next entry of m_sonIntervals. Update does nothing while isPassiveUpdate is set,
 * leaving SelfUpdate to drive both timers and the shoot-object buffer.
 */
using UnityEngine;

public class FVMSSkillNormalLaser : FVMotherShipSkillBase
{	
	public float m_delayShoot;
	public float m_delayT;
	/// <summary>
	/// Public result of the latest interception test in PlayDelayShoot.
	/// </summary>
	public bool beIntercepted;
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
		m_delayT = -1;
	}					
	
	public void UpdateAttack()
	{		
		if(m_atkNum <= 0)
		{
			return;
		}
		else
		{
			m_t += Time.deltaTime;
			if(m_t > m_interval)
			{
				m_t = 0;
				--m_atkNum;		
				m_delayT = m_delayShoot;
				PlayAttack();
			}
		}											
	}

	public void UpdateAttackDelay()
	{
		if(m_delayT < 0)
		{
			return;
		}
		else
		{
			m_delayT -= Time.deltaTime;
			if(m_delayT < 0)
			{
				m_delayT = -1;
				PlayDelayShoot();
			}
		}											
	}

	public override void PlayAttack()
	{					
		if(m_targets.Count > 0)
		{
			// Plays only the sound; the last shot is silent because m_atkNum is already
			// decremented.
			if(m_atkNum > 0)
				SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);						
		}						
	}
	
	public void PlayDelayShoot()
	{			
		if(m_targets.Count <= 0)
			return;
			
		int index = 0;

		Vector3 pos = m_shootPoint[index].position;

		GameObject go = PoolManager.Spawn(m_shootObjName, false); 
		go.transform.parent = FVMotherShipShootObj;
		go.transform.position = pos;
		
		FVMotherShipLaserControl sc = go.GetComponent<FVMotherShipLaserControl>();

		Vector3 targetPos = (Vector3)m_targets[index];
		beIntercepted = false;
		if(m_tTroop[index] != null)
		{				
			beIntercepted = m_tTroop[index].GetPoint(pos, (Vector3)m_targets[index], out targetPos, missileType);
			if(!beIntercepted)
				targetPos = (Vector3)m_targets[index];
		}

		sc.m_beIntercepted = beIntercepted;
		sc.Init(targetPos, pos, this);
		
		// The troop shows target 0's damage values right away, and only when the beam reaches it.
		if(!beIntercepted && m_tTroop[index] != null)
			m_tTroop[index].ShowSkillHpInfo(m_groupIndex[index], m_delHp[index], 1, 0);

		AddToShootObjBuff(sc);
	}
	
	void Update () 
	{			
		if(isPassiveUpdate)
			return;

		// The delay is ticked before the attack, so a delay armed this frame starts counting down
		// on the next one.
		UpdateAttackDelay();
		UpdateAttack();		
	}
		
	public override void SelfUpdate()
	{		
		UpdateAttackDelay();
		UpdateAttack();
		UpdateShootObjBuff();
	}
	
	void CastSkillDebug(int skillNum = 1)
	{
		// Same reset as CastSkill, but gated on debugTargets and without turning toward a target.
		if(debugTargets.Count <= 0)
			return;
			
		m_atkNum = m_attackTimes;
		m_t = m_interval;
		m_delayT = -1;
	}

	public override void CastSkill(int skillNum)
	{
		if(m_targets.Count <= 0)
			return;
			
		transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));

		m_atkNum = m_attackTimes;
		// Starting at m_interval makes the first shot fire on the next frame with a positive
		// deltaTime instead of after a full interval.
		m_t = m_interval;
		m_delayT = -1;
	}
	
	public override void OnSpawn(object sender, System.EventArgs e)
	{		
		m_delayT = -1;
		m_atkNum = 0;
	}

	public override void OnDespawn(object sender, System.EventArgs e)
	{		
		
	}
		
	public override void SetAllParticlePause(bool b)
	{
		for(int i = 0 ;i < m_shootParticle.Length; ++i)
			FVBattleConfig.setParticlePause(m_shootParticle[i], b);

		base.SetAllParticlePause(b);
	}
}

public class FVMSSkillNormalMissile : FVMotherShipSkillBase
{	
	/// <summary>
	/// Times in seconds since the round began at which each missile of a round launches, read in
	/// order.
	/// </summary>
	public float[] m_sonIntervals;
	public int m_sonIntIndex;
	public float m_sonT;
	public MissileType m_missileType;
	public string m_track_name;

	public bool m_needIndexTrack;
	public bool m_needRandomTrack;
	public int m_trackMaxIndex;
		
	/// <summary>
	/// When true every missile aims at target 0; otherwise missile k of a round aims at target k.
	/// </summary>
	public bool m_hasOnlyOneTarget = true;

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
		m_sonT = -1;
	}					
	
	public void UpdateAttack()
	{		
		if(m_atkNum <= 0)
		{
			return;
		}
		else
		{
			m_t += Time.deltaTime;
			
			if(m_t > m_interval)
			{				
				m_t = 0;
				--m_atkNum;		
				// Restarting the sub-timer at 0 lets UpdateSonInterval release this round's
				// missiles.
				m_sonT = 0;	
				m_sonIntIndex = 0;
				PlayShootParticle();		
			}
		}											
	}

	public void UpdateSonInterval()
	{
		if(m_sonT < 0)
			return;
		
		m_sonT += Time.deltaTime;

		// Consumes entries in order and stops at the first one not yet reached, so one long frame
		// can launch several missiles; entries 0.1 and 0.3 with the timer at 0.35 launch two in
		// the same call.
		for(int i = m_sonIntIndex ; i < m_sonIntervals.Length; ++i){
			if(m_sonT > m_sonIntervals[i]){
				PlayAttack();
				++m_sonIntIndex;
			}else{
				break;
			}
		}
	
		// Once every entry is used, -1 parks the sub-timer until the next round.
		if(m_sonIntIndex >= m_sonIntervals.Length){
			m_sonT = -1;
		}
	}

	public void PlayShootParticle()
	{					
		if(m_targets.Count > 0)
		{						
			SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

			PlayAllShootParticle();		
		}						
	}

	public override void PlayAttack()
	{			
		if(m_targets.Count <= 0)
			return;

		int index = 0;					
		if(!m_hasOnlyOneTarget)
		{						
			// Missiles beyond the last target are skipped but still advance m_sonIntIndex, so two
			// targets with three entries launch only two missiles.
			if(m_sonIntIndex > m_targets.Count - 1)
				return;
			else
				index = m_sonIntIndex;
		}	

		SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
		
		GameObject go = PoolManager.Spawn(m_shootObjName, false); 
		go.transform.parent = FVMotherShipShootObj;
		go.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
			
		FVMotherShipShootObjBase mps = go.GetComponent<FVMotherShipShootObjBase>();
		mps.m_mother = this;
		string trackName = TrackMgr.GetTrackName(m_track_name, m_needIndexTrack, m_needRandomTrack, m_trackMaxIndex, index);		
		
		mps.m_track = TrackMgr.GetTrack(trackName);
			
		// The start position comes from GetShootPointPos with the same index as the target.
		Vector3 pos = GetShootPointPos(index);
			
		Vector3 targetPos = (Vector3)m_targets[index];
		bool beIntercapted = false;
		if(m_tTroop[index] != null)
		{				
			beIntercapted = m_tTroop[index].GetPoint(pos, (Vector3)m_targets[index], out targetPos, missileType);
			if(!beIntercapted)
				targetPos = (Vector3)m_targets[index];
		}

		mps.m_beIntercepted = beIntercapted;
		mps.SetTargetPos(pos, GetPosRandomBias(targetPos, 0.1f), 1.0f);
		mps.m_delHp = m_delHp[index];
		mps.m_groupIndex = m_groupIndex[index];
		mps.m_tTroop = m_tTroop[index];				
		mps.m_showNum = 1;		

		AddToShootObjBuff(mps);
		
	}
	
	void Update () 
	{	
		if(isPassiveUpdate)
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

	public override void OnSpawn(object sender, System.EventArgs e)
	{		
		base.OnSpawn(sender, e);
		m_atkNum = 0;		
		m_sonT = -1;
	}

	public override void OnDespawn(object sender, System.EventArgs e)
	{				
		StopAllShootParticle();			
		RemoveAllShootObjBuff();
	}
	
	public override void CastSkill(int skillNum)
	{		
		if(m_targets.Count <= 0)		
			return;
			
		transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
		m_atkNum = m_attackTimes;
		// Unlike the laser skill, m_t starts at 0, so the first round waits a full m_interval.
		m_t = 0;
	}
	
	public override void SetAllParticlePause(bool b)
	{
		for(int i = 0 ;i < m_shootParticle.Length; ++i)
			FVBattleConfig.setParticlePause(m_shootParticle[i], b);

		base.SetAllParticlePause(b);
	}
	
	public override void ClearTargets ()
	{
		base.ClearTargets ();		
	}
}
