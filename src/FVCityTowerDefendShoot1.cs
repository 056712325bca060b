using System;
using UnityEngine;

/// <summary>
/// Laser turret: every m_interval it starts a volley and fires one laser at each m_sonIntervals
/// offset.
/// </summary>
public class FVCityTowerDefendShoot1 : FVMotherShipShootBase
{
	public float[] m_sonIntervals;

	public int m_sonIntIndex;

	public float m_sonT;

	public int m_atkTime;

	public MissileType m_missileType;

	public override MissileType missileType => m_missileType;

	private void Awake()
	{
		m_atkNum = 0;
		m_atkTime = 1;
		InitShootObjBuffSize(15);
		m_sonT = -1f;
	}

	public void UpdateAttack()
	{
		if (m_atkNum <= 0)
		{
			return;
		}
		m_t += UnityEngine.Time.deltaTime;
		if (m_t > m_interval)
		{
			m_t = 0f;
			m_atkNum--;
			m_sonT = 0f;
			m_sonIntIndex = 0;
		}
	}

	public void UpdateSonInterval()
	{
		if (!(m_sonT < 0f))
		{
			m_sonT += UnityEngine.Time.deltaTime;
			// A long frame can pass several offsets, so one update may fire more than one shot.
			for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i++)
			{
				if (m_sonT > m_sonIntervals[i])
				{
					PlayAttack();
					m_sonIntIndex++;
					continue;
				}
				break;
			}
			if (m_sonIntIndex >= m_sonIntervals.Length)
			{
				m_sonT = -1f;
			}
		}
	}

	public override void PlayAttack()
	{
		// Shots whose index reaches the target count are dropped, so m_sonIntervals longer than
		// m_targets adds no extra lasers.
		if (m_targets.Count <= 0 || m_sonIntIndex >= m_targets.Count)
		{
			return;
		}
		int num = 0;
		// Sub-shots 0 and 1 both aim at target 0; shot 2 onward uses its own index.
		if (m_sonIntIndex > 1 && m_targets.Count > 1)
		{
			num = m_sonIntIndex;
		}
		int num2 = 0;
		SoundManager.PlayBattle2DSound(m_shootSoundName, loop: false, cacheTrans.position);
		GameObject gameObject = PoolManager.Spawn(m_shootObjName, false);
		gameObject.transform.parent = FVMotherShipShootObj;
		gameObject.transform.position = m_shootPoint[num2].position;
		FVMotherShipLaserControl component = gameObject.GetComponent<FVMotherShipLaserControl>();
		Vector3 vector = m_targets[num];
		bool beIntercepted = false;
		// Interception is always checked against troop 0, whatever target index the shot uses.
		if (m_tTroop[0] != null)
		{
			beIntercepted = m_tTroop[0].GetPoint(m_shootPoint[num2].position, m_targets[num], out vector, missileType);
			if (!beIntercepted)
			{
				vector = m_targets[num];
			}
		}
		component.m_beIntercepted = beIntercepted;
		component.Init(vector, m_shootPoint[num2].position, this);
		// An intercepted shot deals no damage; the stored damage for later shots is kept.
		component.m_delHp = (beIntercepted ? 0L : m_delHp[0]);
		component.m_groupIndex = m_groupIndex[0];
		component.m_tTroop = m_tTroop[0];
		component.m_showNum = 1;
		component.skillTime = 1;
		m_showTimes--;
		AddToShootObjBuff(component);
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
		UpdateAttack();
		UpdateShootObjBuff();
		UpdateSonInterval();
	}

	public override void StartAttack()
	{
		// Volleys are attack times multiplied by m_atkTime, e.g. 3 × 2 = 6.
		m_atkNum = m_attackTimes * m_atkTime;
		m_t = 0f;
		m_showTimes = m_targets.Count;
	}

	public override void OnSpawn(object sender, EventArgs e)
	{
		m_atkNum = 0;
		m_sonT = -1f;
		m_showTimes = 0;
	}

	public override void OnDespawn(object sender, EventArgs e)
	{
		StopAllShootParticle();
		m_atkTime = 1;
	}
}
