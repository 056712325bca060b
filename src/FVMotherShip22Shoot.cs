/*
 * Fires a laser attack in two steps. When an attack interval elapses, PlayAttack plays the sound
 * and the particle for that shot. m_delayShoot seconds later, PlayDelayShoot spawns a pooled laser
 * from the matching shoot point toward the first target. m_atkNum, after its decrement, serves as
 * the shot index for both the particle and the shoot point. So shots run from index m_attackTimes
 * - 1 down to 0, and at least m_attackTimes shoot points are needed.
 */
using UnityEngine;
/// <summary>
/// 普通攻击
/// </summary>
public class FVMotherShip22Shoot : FVMotherShipShootBase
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
		m_t += Time.deltaTime;
		if(m_t > m_interval)
		{
			m_t = 0;
			m_atkNum--;
			// Setting the delay again restarts it, so if a new interval ends before the delay runs
			// out, the earlier pending beam never fires.
			m_delayT = m_delayShoot;
			PlayAttack();
		}
		
	}
	
	public void UpdateAttackDelay()
	{
		if(m_delayT < 0)
		{
			return;
		}
		m_delayT -= Time.deltaTime;
		if(m_delayT < 0)
		{
			// Resetting to -1 makes each delay fire exactly one beam.
			m_delayT = -1;
			this.PlayDelayShoot();
		}
 	}
	
	
	/// <summary>
	/// Plaies the attack.
	/// </summary>
	public override void PlayAttack()
	{
		if(m_targets.Count > 0)
		{
			// The sound is skipped on the last shot, when m_atkNum has already dropped to 0, but
			// the particle still plays.
			if(m_atkNum > 0)
			{
				SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
			}
			PlayShootParticle(m_atkNum);
		}
	}
	
	public void PlayDelayShoot()
	{
		if(m_targets.Count < 1)
		{
			return;	
		}
		transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
		GameObject go = PoolManager.Spawn(m_shootObjName,false);
		go.transform.parent = FVMotherShipShootObj;
		// The laser starts at the shoot point of the shot that set this delay.
		go.transform.position = m_shootPoint[m_atkNum].position;
		FVMotherShipLaserControl handle = go.GetComponent<FVMotherShipLaserControl>();
		Vector3 targetPos = m_targets[0];
		bool die = false;
		if((UnityEngine.Object)m_tTroop[0] != null)
		{
			die = m_tTroop[0].GetPoint(m_shootPoint[m_atkNum].position,m_targets[0], out targetPos, this.missileType);	
			if(!die)
			{
				targetPos = m_targets[0];
			}
		}
		handle.m_beIntercepted = die;
		handle.Init(targetPos, m_shootPoint[m_atkNum].position, this);
		handle.m_delHp = m_delHp[0];
		if(die)
		{
			// An intercepted beam deals zero damage. Only this beam's value is changed, so the
			// shared m_delHp list keeps its value for later shots.
			handle.m_delHp = 0;
		}
		handle.m_groupIndex = m_groupIndex[0];
		handle.m_tTroop = m_tTroop[0];
		handle.m_showNum = 1;
		handle.skillTime = 1;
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
		// Begins at the number of targets, and each fired beam lowers it by one.
		m_showTimes = m_targets.Count;;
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
		for (int i = 0; i < m_shootParticle.Length; i++)
		{
			FVBattleConfig.setParticlePause(m_shootParticle[i], b);
		}
		base.SetAllParticlePause(b);
	}
}
