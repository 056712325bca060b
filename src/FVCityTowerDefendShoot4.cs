/*
 * Fires skill projectiles in volleys while showing muzzle objects and spawning water splashes for
 * the length of the attack. Awake creates one inactive muzzle object under each shoot point and
 * derives the splash interval. StartAttack sets the volley count, shows the muzzles and starts an
 * explode timer equal to m_attackTimes times m_interval. UpdateAttack starts volleys and
 * UpdateSonInterval fires one projectile per passed offset. UpdateExplode spawns m_waterNum
 * splashes every WATER_INTERVAL and hides the muzzles when its timer ends. Update drives these
 * unless isPassiveUpdate is set, in which case SelfUpdate runs them and also advances the shot
 * buffer.
 */
using System;
using UnityEngine;

public class FVCityTowerDefendShoot4 : FVMotherShipShootBase
{
	public float[] m_sonIntervals;

	public int m_sonIntIndex;

	public float m_sonT;

	public GameObject m_shootObjPrefab;

	public GameObject[] m_shootObjs;

	public float m_explodeTime;

	public int m_waterShowTimes;

	public float EXPLODE_TIME;

	public int m_waterNum;

	public float m_waterInterval;

	public float WATER_INTERVAL;

	public GameObject m_waterObjPrefab;

	public bool m_beIntercepted;

	public MissileType m_missileType;

	public override MissileType missileType => m_missileType;

	private void Awake()
	{
		m_beIntercepted = false;
		m_atkNum = 0;
		InitShootObjBuffSize(15);
		m_sonT = -1f;
		m_explodeTime = -1f;
		m_waterInterval = -1f;
		// Spreads m_waterShowTimes splash rounds across the whole attack. Example: 3 attacks at a
		// 0.5 s interval with 5 showings give 0.3 s between rounds. Because this is float
		// division, a zero m_waterShowTimes makes the interval infinite, or NaN when the attack
		// length is also zero.
		WATER_INTERVAL = m_attackTimes * m_interval / (float)m_waterShowTimes;
		InitBulletAndExplode();
	}

	private void InitBulletAndExplode()
	{
		// One muzzle object per shoot point, parented to it, centred on it and kept inactive until
		// StartAttack shows it.
		int count = m_shootPoint.Length;
		m_shootObjs = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			GameObject muzzleObj = UnityEngine.Object.Instantiate(m_shootObjPrefab) as GameObject;
			muzzleObj.transform.parent = m_shootPoint[i];
			muzzleObj.transform.localPosition = Vector3.zero;
			muzzleObj.SetActive(value: false);
			m_shootObjs[i] = muzzleObj;
		}
	}

	private void SetShootObjsShow(bool show)
	{
		// The null check lets this run before InitBulletAndExplode has filled the array.
		if (m_shootObjs != null)
		{
			int count = m_shootObjs.Length;
			for (int i = 0; i < count; i++)
			{
				m_shootObjs[i].SetActive(show);
			}
		}
	}

	public void UpdateExplode()
	{
		// Runs only while the explode timer is active. In the frame it expires, the muzzles are
		// hidden and a splash round can still fire; after that the whole block stops.
		if (!(m_explodeTime < 0f))
		{
			m_explodeTime -= UnityEngine.Time.deltaTime;
			if (m_explodeTime < 0f)
			{
				SetShootObjsShow(show: false);
			}
			m_waterInterval -= UnityEngine.Time.deltaTime;
			if (m_waterInterval < 0f)
			{
				// The interval is reset to its full length rather than carrying over the
				// remainder, so long frames stretch the spacing slightly.
				m_waterInterval = WATER_INTERVAL;
				PlayAttackWater();
			}
		}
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
		// From the third shot on, shots aim at target 1 when there are two or more targets; the
		// first two shots aim at target 0.
		if (m_sonIntIndex > 1 && m_targets.Count > 1)
		{
			targetIndex = 1;
		}
		// The tower faces the chosen target on the horizontal plane before each shot.
		base.transform.LookAt(new Vector3(m_targets[targetIndex].x, base.transform.position.y, m_targets[targetIndex].z));
		SoundManager.PlayBattle2DSound(m_shootSoundName, loop: false, cacheTrans.position);
		GameObject shootObj = PoolManager.Spawn(m_shootObjName, false);
		shootObj.transform.parent = FVMotherShipShootObj;
		shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
		FVMotherShipShootObjBase component = shootObj.GetComponent<FVMotherShipShootObjBase>();
		component.m_mother = this;
		TrackInfo track = TrackMgr.GetTrack("FVMotherShip6_C_Skill");
		component.m_track = track;
		component.isSkill = false;
		Vector3 impactPoint = m_targets[targetIndex];
		bool beIntercepted = false;
		if (m_tTroop[targetIndex] != null)
		{
			beIntercepted = m_tTroop[targetIndex].GetPoint(m_shootPoint[targetIndex].position, m_targets[targetIndex], out impactPoint, missileType);
			if (!beIntercepted)
			{
				impactPoint = m_targets[targetIndex];
			}
		}
		component.m_beIntercepted = beIntercepted;
		component.SetTargetPos(m_shootPoint[targetIndex].position, GetPosRandomBias(impactPoint, 0.1f), 0.9f);
		// Only the first m_showTimes shots, one per target as set in StartAttack, get damage,
		// group and troop values; later shots are launched without them being set here.
		if (m_showTimes > 0)
		{
			component.m_delHp = m_delHp[targetIndex];
			component.m_groupIndex = m_groupIndex[targetIndex];
			component.m_tTroop = m_tTroop[targetIndex];
			component.m_showNum = 1;
			m_showTimes--;
		}
		AddToShootObjBuff(component);
	}

	public void PlayAttackWater()
	{
		if (m_targets.Count <= 0 || m_waterObjPrefab == null)
		{
			return;
		}
		for (int i = 0; i < m_waterNum; i++)
		{
			GameObject splashObj = UnityEngine.Object.Instantiate(m_waterObjPrefab) as GameObject;
			// All splashes land near the first target, scattered by a 0.5 bias.
			splashObj.transform.position = GetPosRandomBias(m_targets[0], 0.5f);
			UnityEngine.Object.Destroy(splashObj, 1.2f);
		}
	}

	private void Update()
	{
		if (!isPassiveUpdate)
		{
			UpdateAttack();
			UpdateSonInterval();
			UpdateExplode();
		}
	}

	public override void SelfUpdate()
	{
		UpdateAttack();
		UpdateExplode();
		UpdateShootObjBuff();
		UpdateSonInterval();
	}

	public override void StartAttack()
	{
		m_atkNum = m_attackTimes;
		m_t = 0f;
		m_showTimes = m_targets.Count;
		// The explode timer covers every volley: 3 attacks at 0.5 s give 1.5 s of muzzle display
		// and splashes.
		m_explodeTime = (float)m_attackTimes * m_interval;
		// The first splash round waits one full interval.
		m_waterInterval = WATER_INTERVAL;
		SetShootObjsShow(show: true);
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
		m_explodeTime = -1f;
		m_waterInterval = -1f;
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
