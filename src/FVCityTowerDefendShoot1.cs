/*
 * Fires volleys of single lasers for a tower. StartAttack sets the volley count to m_attackTimes
 * times m_atkTime, and m_showTimes to the target count. UpdateAttack starts a volley each time m_t
 * passes m_interval, then UpdateSonInterval fires one shot for each m_sonIntervals offset the
 * volley clock passes. PlayAttack spawns a pooled laser, checks whether the first target troop
 * intercepts it, and hands it damage and group data. Update drives this unless isPassiveUpdate is
 * set; in that case SelfUpdate is called instead, and it also advances the shot buffer.
 */
using System;
using UnityEngine;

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
		// Multiplier on the volley count in StartAttack; OnDespawn resets it to 1.
		m_atkTime = 1;
		InitShootObjBuffSize(15);
		// -1 marks that no volley is in progress, and UpdateSonInterval does nothing while m_sonT
		// is negative.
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
			// Restarting the volley clock and index makes UpdateSonInterval replay the whole
			// offset list.
			m_sonT = 0f;
			m_sonIntIndex = 0;
		}
	}

	public void UpdateSonInterval()
	{
		if (!(m_sonT < 0f))
		{
			m_sonT += UnityEngine.Time.deltaTime;
			// Several offsets can pass in one frame, so the loop fires every shot whose offset is
			// now behind the clock and stops at the first one still ahead. Example: offsets {0,
			// 0.1, 0.2} and a first frame of 0.15 s fire two shots at once.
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
		// Shots whose index reaches the number of targets are skipped.
		if (m_targets.Count <= 0 || m_sonIntIndex >= m_targets.Count)
		{
			return;
		}
		int targetIndex = 0;
		// The first two shots aim at target 0, and later shots use the shot index as the target.
		if (m_sonIntIndex > 1 && m_targets.Count > 1)
		{
			targetIndex = m_sonIntIndex;
		}
		int shootPointIndex = 0;
		SoundManager.PlayBattle2DSound(m_shootSoundName, loop: false, cacheTrans.position);
		GameObject laserObj = PoolManager.Spawn(m_shootObjName, false);
		laserObj.transform.parent = FVMotherShipShootObj;
		laserObj.transform.position = m_shootPoint[shootPointIndex].position;
		FVMotherShipLaserControl laser = laserObj.GetComponent<FVMotherShipLaserControl>();
		Vector3 impactPoint = m_targets[targetIndex];
		bool beIntercepted = false;
		if (m_tTroop[0] != null)
		{
			// GetPoint must assign its out value, so when it reports no interception the original
			// target point is restored.
			beIntercepted = m_tTroop[0].GetPoint(m_shootPoint[shootPointIndex].position, m_targets[targetIndex], out impactPoint, missileType);
			if (!beIntercepted)
			{
				impactPoint = m_targets[targetIndex];
			}
		}
		laser.m_beIntercepted = beIntercepted;
		laser.Init(impactPoint, m_shootPoint[shootPointIndex].position, this);
		// An intercepted shot deals no damage; the stored damage for later shots is kept.
		laser.m_delHp = (beIntercepted ? 0L : m_delHp[0]);
		laser.m_groupIndex = m_groupIndex[0];
		laser.m_tTroop = m_tTroop[0];
		laser.m_showNum = 1;
		laser.skillTime = 1;
		// Counts down the shots left to show, which StartAttack sets from the target count.
		m_showTimes--;
		AddToShootObjBuff(laser);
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
