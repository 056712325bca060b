/*
 * Runs a plain attack that reuses one bullet object and one explosion object instead of pooled
 * shells. Awake creates the bullet under the first shoot point and the explosion under the ship,
 * and hides both. StartAttack loads m_attackTimes shots, and UpdateAttack fires one shot each
 * m_interval. Each shot turns the ship toward the first target and shows the bullet. If the target
 * troop does not intercept the shot, the explosion is placed at the target and its countdown
 * starts. UpdateExplode hides both objects when the countdown ends, and meanwhile spawns splash
 * waves around the target at a fixed pace.
 */
using UnityEngine;
/// <summary>
/// 普通攻击
/// </summary>
public class FVMotherShip1Shoot : FVMotherShipShootBase
{
	public bool m_beIntercepted;
	public GameObject m_shootObjPrefab;
	public GameObject m_shootObj;
	public GameObject m_explodePrefab;
	public GameObject m_explodeObj;
	public float m_explodeTime;
	public int m_waterShowTimes;
	/// <summary>
	/// Seconds the explosion stays visible; m_explodeTime counts down from this value, and -1 means
	/// idle.
	/// </summary>
	public float EXPLODE_TIME;
	public int m_waterNum;
	public float m_waterInterval;
	public float WATER_INTERVAL;
	public GameObject m_waterObjPrefab;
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
		m_beIntercepted = false;
		m_atkNum = 0;
		this.InitShootObjBuffSize(6);
		m_explodeTime = -1;
		m_waterInterval = -1;
		// Splits the explosion time into m_waterShowTimes equal gaps. Example: 1.2 s over 4 shows
		// gives a splash wave every 0.3 s.
		WATER_INTERVAL = EXPLODE_TIME / m_waterShowTimes;
		InitBulletAndExplode();
	}
	
	void InitBulletAndExplode()
	{
		m_shootObj = GameObject.Instantiate(m_shootObjPrefab) as GameObject;
		m_shootObj.transform.parent = m_shootPoint[0];
		m_shootObj.transform.localPosition = Vector3.zero;
		m_shootObj.SetActive(false);
		m_explodeObj = GameObject.Instantiate(m_explodePrefab) as GameObject;
		m_explodeObj.transform.parent = cacheTrans;
		m_explodeObj.SetActive(false);
	}
	
	
	public void UpdateExplode()
	{
		if(m_explodeTime < 0)
		{
			return;
		}
		m_explodeTime -= Time.deltaTime;
		// On the frame the countdown crosses zero, both objects are hidden and the explosion
		// returns to the ship's origin. m_explodeTime stays negative afterwards, so later calls
		// return early.
		if(m_explodeTime < 0)
		{
			if(m_shootObj != null)
			{
				m_shootObj.SetActive(false);
			}
			if(m_explodeObj != null)
			{
				m_explodeObj.transform.localPosition = Vector3.zero;
				m_explodeObj.SetActive(false);
			}
		}
		// The splash timer ticks in the same call, so a wave can still fire on the frame the
		// explosion ends. PlayAttack primes this timer, so the first wave comes one WATER_INTERVAL
		// after the hit.
		m_waterInterval -= Time.deltaTime;
		if(m_waterInterval < 0)
		{
			m_waterInterval = WATER_INTERVAL;
			PlayAttackWater();
		}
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
			PlayAttack();
		}
		
	}
	
	/// <summary>
	/// Plaies the attack.
	/// </summary>
	public override void PlayAttack()
	{
		if(m_targets.Count<= 0)
		{
			return;
		}
		transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
		SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
		if(m_shootObj != null)
		{
			m_shootObj.SetActive(true);
		}
		Vector3 targetPos = m_targets[0];
		// Reset for each shot so that an earlier interception does not suppress this shot's
		// explosion.
		m_beIntercepted = false;
		if(m_tTroop[0] != null)
		{
			m_beIntercepted = m_tTroop[0].GetPoint(m_shootPoint[0].position,m_targets[0], out targetPos, this.missileType);
		}
		if(m_explodeObj != null && !m_beIntercepted)
		{
			// The explosion goes to the unbiased target point, not to the targetPos from GetPoint.
			// An intercepted shot shows no explosion at all.
			m_explodeObj.transform.position = m_targets[0];
			m_explodeObj.SetActive(true);
			m_explodeTime = EXPLODE_TIME;
			m_waterInterval = WATER_INTERVAL;
		}
	}
	
	public void PlayAttackWater()
	{
		if(m_targets.Count <= 0 || m_waterObjPrefab == null)
		{
			return;
		}
		// Each wave creates m_waterNum splash instances, scattered by GetPosRandomBias with 0.5
		// around the first target, and destroys each one 1.2 s later.
		for (int i = 0; i < m_waterNum; i++) {
			GameObject _water = GameObject.Instantiate(m_waterObjPrefab) as GameObject;
			_water.transform.position = this.GetPosRandomBias(m_targets[0], 0.5f);
			GameObject.Destroy(_water, 1.2f);
		}
	}
	
	void Update()
	{
		if(isPassiveUpdate)
		{
			return;
		}
		UpdateAttack();
		UpdateExplode();
	}
	
	public override void SelfUpdate()
	{
		UpdateAttack();
		UpdateExplode();
		UpdateShootObjBuff();
	}
	
	public override void StartAttack()
	{
		m_atkNum = m_attackTimes;
		m_t = 0;
	}
	
	public override void OnSpawn(object sender, System.EventArgs e) 
	{
		m_atkNum = 0;
		if(m_shootObj != null)
		{
			m_shootObj.SetActive(false);
		}
		if(m_explodeObj != null)
		{
			m_explodeObj.transform.localPosition = Vector3.zero;
			m_explodeObj.SetActive(false);
		}
	}
	
	public override void OnDespawn(object sender, System.EventArgs e) 
	{
		StopAllShootParticle();
		if(m_shootObj != null)
		{
			m_shootObj.SetActive(false);
		}
		if(m_explodeObj != null)
		{
			m_explodeObj.transform.localPosition = Vector3.zero;
			m_explodeObj.SetActive(false);
		}
		// Clearing both timers keeps a pending explosion end or splash wave from running after the
		// object is reused.
		m_explodeTime = -1;
		m_waterInterval = -1;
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
