/*
 * Fires one salvo per attack round. Each time m_t passes m_interval, PlayAttack starts the muzzle
 * particles and m_delayT is armed; when that delay runs out, PlayDelayShoot spawns one pooled
 * projectile per target per shoot point. Each projectile gets a track from TrackMgr, an impact
 * point that the target troop's interception check may move, and that target's damage, group and
 * troop. Update drives both timers unless isPassiveUpdate is set, in which case SelfUpdate runs
 * them and also advances the shot buffer.
 */
using System;
using UnityEngine;

public class FVCityTowerDefendShoot3 : FVMotherShipShootBase
{
	public float m_delayShoot;

	public float m_delayT;

	public MissileType m_missileType;

	public string m_track_name;

	public bool m_needIndexTrack;

	public bool m_needRandomTrack;

	public int m_trackMaxIndex;

	public override MissileType missileType => m_missileType;

	private void Awake()
	{
		InitAllShootParticle();
		m_atkNum = 0;
		InitShootObjBuffSize(6);
		// -1 means no delayed salvo is pending.
		m_delayT = -1f;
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
			// Arms the delay, so the projectiles leave m_delayShoot seconds after the particles
			// start.
			m_delayT = m_delayShoot;
			PlayAttack();
		}
	}

	public void UpdateAttackDelay()
	{
		if (!(m_delayT < 0f))
		{
			m_delayT -= UnityEngine.Time.deltaTime;
			if (m_delayT < 0f)
			{
				// Parking the timer at -1 makes the delayed salvo fire once per round.
				m_delayT = -1f;
				PlayDelayShoot();
			}
		}
	}

	public override void PlayAttack()
	{
		if (m_targets.Count > 0)
		{
			PlayAllShootParticle();
		}
	}

	public void PlayDelayShoot()
	{
		SoundManager.PlayBattle2DSound(m_shootSoundName, loop: false, cacheTrans.position);
		for (int i = 0; i < m_targets.Count; i++)
		{
			for (int j = 0; j < m_shootPoint.Length; j++)
			{
				GameObject shootObj = PoolManager.Spawn(m_shootObjName, false);
				shootObj.transform.parent = FVMotherShipShootObj;
				shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
				FVMotherShipShootObjBase component = shootObj.GetComponent<FVMotherShipShootObjBase>();
				component.m_mother = this;
				// The target index i is passed in, so indexed or random track names can differ per
				// target.
				string trackName = TrackMgr.GetTrackName(m_track_name, m_needIndexTrack, m_needRandomTrack, m_trackMaxIndex, i);
				component.m_track = TrackMgr.GetTrack(trackName);
				Vector3 impactPoint = m_targets[i];
				bool beIntercepted = false;
				if (m_tTroop[i] != null)
				{
					// Interception is checked per shoot point, since each point's path differs;
					// when nothing intercepts, the target point replaces the out value.
					beIntercepted = m_tTroop[i].GetPoint(m_shootPoint[j].position, m_targets[i], out impactPoint, missileType);
					if (!beIntercepted)
					{
						impactPoint = m_targets[i];
					}
				}
				component.m_beIntercepted = beIntercepted;
				component.SetTargetPos(m_shootPoint[j].position, GetPosRandomBias(impactPoint, 0.1f), 1.1f);
				component.m_delHp = m_delHp[i];
				component.m_groupIndex = m_groupIndex[i];
				component.m_tTroop = m_tTroop[i];
				component.m_showNum = 1;
				// m_showTimes drops once per projectile, that is, by targets times shoot points
				// for each salvo.
				m_showTimes--;
				if (m_handle.m_recoil != null)
				{
					m_handle.m_recoil.PlayRecoil();
				}
				AddToShootObjBuff(component);
			}
			if (i == 0)
			{
				// Turns the tower toward the first target on the horizontal plane, keeping the
				// tower's own height.
				base.transform.LookAt(new Vector3(m_targets[0].x, base.transform.position.y, m_targets[0].z));
			}
		}
	}

	private void Update()
	{
		if (!isPassiveUpdate)
		{
			UpdateAttack();
			UpdateAttackDelay();
		}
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
		m_t = 0f;
		// Cancels any delayed salvo still pending from a previous attack.
		m_delayT = -1f;
		m_showTimes = m_targets.Count;
	}

	public override void OnSpawn(object sender, EventArgs e)
	{
		m_delayT = -1f;
		m_atkNum = 0;
		m_showTimes = 0;
	}

	public override void OnDespawn(object sender, EventArgs e)
	{
		StopAllShootParticle();
	}

	public override void SetAllParticlePause(bool b)
	{
		// Pauses this shooter's own particles before the base class handles the rest.
		for (int i = 0; i < m_shootParticle.Length; i++)
		{
			FVBattleConfig.setParticlePause(m_shootParticle[i], b);
		}
		base.SetAllParticlePause(b);
	}
}
