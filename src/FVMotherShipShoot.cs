/*
 * Holds two mother-ship weapon controllers, a laser and a missile, that share one timing scheme:
 * StartAttack sets a shot counter, UpdateAttack counts up to m_interval and plays the launch
 * effect for each shot, and UpdateAttackDelay fires the projectile through PlayDelayShoot after
 * m_delayShoot seconds. The laser fires one beam per shot at the first target, from the shoot
 * point matching the remaining shot count. The missile variant launches one missile per target per
 * shoot point in a single volley. Update does nothing while isPassiveUpdate is set, leaving
 * SelfUpdate, which also updates the shoot-object buffer, to drive the timers.
 */
using UnityEngine;

public class FVMSShootNormalLaser : FVMotherShipShootBase
{		
	public float m_delayShoot;
	public float m_delayT;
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
				// Each shot rearms the delay, overwriting a value still pending.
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
			if(m_atkNum > 0)
				SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);			

			// The particle index equals the remaining count, so with m_attackTimes 3 the shots use
			// effects 2, 1, then 0.
			PlayShootParticle(m_atkNum);
		}						
	}
	
	public void PlayDelayShoot()
	{			
		if(m_targets.Count < 1)
			return;
		
		// Turns to face the first target on the horizontal plane, keeping the current height.
		transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
	
		GameObject go = PoolManager.Spawn(m_shootObjName, false); 
		go.transform.parent = FVMotherShipShootObj;
		// The shoot point is chosen by the already decremented m_atkNum, matching the particle
		// played in PlayAttack.
		go.transform.position = m_shootPoint[m_atkNum].position;
	
		FVMotherShipLaserControl sc = go.GetComponent<FVMotherShipLaserControl>();

		Vector3 targetPos = (Vector3)m_targets[0];
		bool beIntercepted = false;
		if(m_tTroop[0] != null)
		{				
			// GetPoint reports whether the beam is blocked and writes the point to aim at; when it
			// is not blocked the original target is used.
			beIntercepted = m_tTroop[0].GetPoint(m_shootPoint[m_atkNum].position, (Vector3)m_targets[0], out targetPos, missileType);
			if(!beIntercepted)
				targetPos = (Vector3)m_targets[0];

		}

		sc.m_beIntercepted = beIntercepted;
		sc.Init(targetPos, m_shootPoint[m_atkNum].position, this);

		if(beIntercepted)
		{
			// A blocked shot deals no damage; m_delHp[0] is kept for any later shots in the
			// same attack.
			sc.m_delHp = 0;
		}
		else
			sc.m_delHp = m_delHp[0];
		sc.m_groupIndex = m_groupIndex[0];
		sc.m_tTroop = m_tTroop[0];		
		sc.m_showNum = 1;
		sc.skillTime = 1;
		// Counted down once per beam; StartAttack sets it to the target count.
		m_showTimes--;			
		AddToShootObjBuff(sc);
	}
	
	void Update () 
	{		
		if(isPassiveUpdate)
			return;

		UpdateAttack();
		UpdateAttackDelay();		
	}

	public override void SelfUpdate()
	{
		UpdateAttack();
		UpdateAttackDelay();
		UpdateShootObjBuff();
	}

	public override void StartAttack()
	{
		// The shot count comes from m_attackTimes, not from the number of targets, and every beam
		// aims at target 0.
		m_atkNum = m_attackTimes;
		m_t = 0;		
		m_delayT = -1;
		m_showTimes = m_targets.Count;
	}
	
	public override void OnSpawn(object sender, System.EventArgs e)
	{		
		m_delayT = -1;
		m_atkNum = 0;
		m_showTimes = 0;
	}

	public override void OnDespawn(object sender, System.EventArgs e)
	{		
		StopAllShootParticle();			
		RemoveAllShootObjBuff();
	}

	public override void SetAllParticlePause(bool b)
	{
		for(int i = 0 ;i < m_shootParticle.Length; ++i)
			FVBattleConfig.setParticlePause(m_shootParticle[i], b);			
		
		base.SetAllParticlePause(b);
	}
}

public class FVMSShootNormalMissile : FVMotherShipShootBase
{		
	public float m_delayShoot;
	public float m_delayT;
	public MissileType m_missileType;
	public string m_track_name;
	
	public bool m_needIndexTrack;
	public bool m_needRandomTrack;
	public int m_trackMaxIndex;
	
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
			// All launch particles play together, since PlayDelayShoot fires from every shoot
			// point at once.
			PlayAllShootParticle();
		}						
	}
	
	public void PlayDelayShoot()
	{
		SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

		// Example: two targets and three shoot points spawn six missiles, taking m_showTimes from
		// 2 down to -4.
		for(int i = 0; i < m_targets.Count; ++i)
		{				
			for(int j = 0 ; j < m_shootPoint.Length; ++j)
			{
				GameObject go = PoolManager.Spawn(m_shootObjName, false); 
		
				go.transform.parent = FVMotherShipShootObj;
				// Missile scale follows the mother ship's x scale.
				go.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);	
				
				FVMotherShipShootObjBase mps = go.GetComponent<FVMotherShipShootObjBase>();
				mps.m_mother = this;
				// The track name depends on the target index i together with the index and random
				// flags.
				string trackName = TrackMgr.GetTrackName(m_track_name, m_needIndexTrack, m_needRandomTrack, m_trackMaxIndex, i);
								
				mps.m_track = TrackMgr.GetTrack(trackName);
				
				Vector3 targetPos = (Vector3)m_targets[i];
				bool beIntercepted = false;
				if(m_tTroop[i] != null)
				{				
					beIntercepted = m_tTroop[i].GetPoint(m_shootPoint[j].position, (Vector3)m_targets[i], out targetPos, missileType);
					if(!beIntercepted)
						targetPos = (Vector3)m_targets[i];
				}

				mps.m_beIntercepted = beIntercepted;
				// Starts at the shoot point; the end point is jittered by GetPosRandomBias with
				// 0.1.
				mps.SetTargetPos(m_shootPoint[j].position, GetPosRandomBias(targetPos, 0.1f), 1.1f);		
				mps.m_delHp = m_delHp[i];						
				mps.m_groupIndex = m_groupIndex[i];
				mps.m_tTroop = m_tTroop[i];				
				mps.m_showNum = 1;
				--m_showTimes;	
				
				if(m_handle.m_recoil != null)
					m_handle.m_recoil.PlayRecoil();
				
				AddToShootObjBuff(mps);
			}		
			
			// Turns toward target 0 only after that target's missiles have been set up.
			if(i == 0)
				transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));			
		}
	}
	
	void Update () 
	{		
		if(isPassiveUpdate)
			return;

		UpdateAttack();
		UpdateAttackDelay();		
	}

	public override void SelfUpdate()
	{
		UpdateAttack();
		UpdateAttackDelay();
		UpdateShootObjBuff();
	}

	public override void StartAttack()
	{
		m_atkNum = m_attackTimes;
		m_t = 0;		
		m_delayT = -1;
		m_showTimes = m_targets.Count;
	}
	
	public override void OnSpawn(object sender, System.EventArgs e)
	{		
		m_delayT = -1;
		m_atkNum = 0;
		m_showTimes = 0;
	}

	public override void OnDespawn(object sender, System.EventArgs e)
	{		
		StopAllShootParticle();			
	}

	public override void SetAllParticlePause(bool b)
	{
		for(int i = 0 ;i < m_shootParticle.Length; ++i)
			FVBattleConfig.setParticlePause(m_shootParticle[i], b);			
		
		base.SetAllParticlePause(b);
	}
}
