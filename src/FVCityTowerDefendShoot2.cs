/*
 * Fires missile volleys along a fixed named track. StartAttack sets one volley per target.
 * UpdateAttack starts a volley each m_interval, and UpdateSonInterval fires a missile for each
 * m_sonIntervals offset the volley clock passes. PlayAttack plays the shoot effects, spawns a
 * pooled missile at the first shoot point and sends it to a slightly randomised point near a
 * target. Update drives the timers unless isPassiveUpdate is set, in which case SelfUpdate runs
 * them and also advances the shot buffer.
 */
using System;
using UnityEngine;

public class FVCityTowerDefendShoot2 : FVMotherShipShootBase
{
	public float[] m_sonIntervals;

	public int m_sonIntIndex;

	public float m_sonT;

	public int m_atkArea;

	public bool m_isAddAtk;

	public bool m_isNpc;

	public int m_NpcIndex;

	public MissileType m_missileType;

	public override MissileType missileType => m_missileType;

	private void Awake()
	{
		m_atkNum = 0;
		m_atkArea = 0;
		InitShootObjBuffSize(15);
		m_sonT = -1f;
		m_isAddAtk = false;
		m_NpcIndex = 0;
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
			// Fires every offset passed this frame and stops at the first one still ahead; the
			// clock returns to -1 once the list is done.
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
		if (m_targets.Count <= 0)
		{
			return;
		}
		int targetIndex = 0;
		// The target follows the volleys still remaining, not the shot index. With three targets,
		// the first volley has already decremented m_atkNum to 2 and aims at target 2; the next
		// aims at 1, and the last, at 0, aims at target 0.
		if (m_atkNum > 0 && m_targets.Count > 1)
		{
			targetIndex = m_atkNum;
		}
		SoundManager.PlayBattle2DSound(m_shootSoundName, loop: false, cacheTrans.position);
		PlayAllShootParticle();
		GameObject shootObj = PoolManager.Spawn(m_shootObjName, false);
		shootObj.transform.parent = FVMotherShipShootObj;
		shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
		FVMotherShipShootObjBase component = shootObj.GetComponent<FVMotherShipShootObjBase>();
		Vector3 position = m_shootPoint[0].transform.position;
		TrackInfo track = TrackMgr.GetTrack("Foundation04_01");
		component.m_mother = this;
		component.m_track = track;
		component.SetTargetPos(position, GetPosRandomBias(m_targets[targetIndex], 0.1f), 1f);
		component.ResetBulletControl();
		AddToShootObjBuff(component);
	}

	private void Update()
	{
		if (!isPassiveUpdate)
		{
			UpdateAttack();
			UpdateSonInterval();
		}
	}

	public override void SelfUpdate()
	{
		UpdateAttack();
		UpdateShootObjBuff();
		UpdateSonInterval();
	}

	public override void StartAttack()
	{
		// One volley per target, and the clock is reset along with it.
		m_atkNum = m_targets.Count;
		m_t = 0f;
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
		// Clears the volley count and flags before the instance returns to the pool; OnSpawn later
		// resets the volley clock.
		m_atkNum = 0;
		m_isAddAtk = false;
		m_NpcIndex = 0;
	}
}
