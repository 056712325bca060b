/*
 * Fires volleys at one or several targets. CastSkill faces the first target and loads
 * m_attackTimes volleys. Each time m_t exceeds m_interval a volley starts, and UpdateSonInterval
 * fires one projectile whenever the volley clock passes an entry of m_sonIntervals. Shoot point
 * and target both come from the remaining volley count. Updates run from Update, or from
 * SelfUpdate (which also ticks the shot buffer) when isPassiveUpdate is set.
 */
using UnityEngine;

public class FVMonsterMotherShip2AtkSkill : FVMotherShipSkillBase {
	public float[]		m_sonIntervals;
	public int			m_sonIntIndex;
	public float		m_sonT;
	public MissileType m_missileType;
	public override MissileType missileType { get { return m_missileType; } }
	private void Awake() {
		InitAllShootParticle();
		m_atkNum = 0;
		InitShootObjBuffSize(6);
		m_sonT = -1;
	}

	public void UpdateAttack() {
		if(m_atkNum > 0) {
			m_t += Time.deltaTime;
			if(m_t > m_interval) {
				m_t = 0;
				m_atkNum --;
				m_sonT = 0;
				m_sonIntIndex = 0;
			}
		}
	}

	/// <summary>
	/// m_sonT -1 means idle. Every threshold passed since the last frame fires one shot, so a long
	/// frame can fire several; the clock goes back to -1 after the last entry.
	/// </summary>
	public void UpdateSonInterval() {
		if(m_sonT < 0) {
			return;
		}

		m_sonT += Time.deltaTime;
		for(int i = m_sonIntIndex; i < m_sonIntervals.Length; i++) {
			if(m_sonT > m_sonIntervals[i]) {
				PlayAttack();
				m_sonIntIndex ++;
			} else {
				break;
			}
		}

		if(m_sonIntIndex >= m_sonIntervals.Length) {
			m_sonT = -1;
		}
	}

	public override void PlayAttack() {
		if(m_targets.Count > 0) {
			int index = 0;
			// m_atkNum is decremented before a volley fires. With m_attackTimes 3, volleys see 2,
			// 1 and 0, so they use points 4–5, 2–3 and 0–1. With 3 targets, the same counts pick
			// targets 2, 1 and 0.
			index = m_atkNum * 2 + m_sonIntIndex;
			int targetIndex = 0;
			if(m_targets.Count > 1) {
				// With several targets the remaining count chooses the target, wrapping around the
				// target list.
				targetIndex = m_atkNum % m_targets.Count;
			}
			SoundManager.PlayRandom2DSound(m_shootSoundName, false, 3, cacheTrans.position);
			PlayShootParticle(index);

			GameObject obj = PoolManager.Spawn(m_shootObjName, false);
			obj.transform.parent = FVMotherShipShootObj;
			obj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
			FVMotherShipShootObjBase shootObj = obj.GetComponent<FVMotherShipShootObjBase>();

			shootObj.m_mother = this;
			// Track suffix is the 1-based shot number within the volley.
			shootObj.m_track = TrackMgr.GetTrack("monster_jj_03_0"+(m_sonIntIndex+1));
			Vector3 targetPos = m_targets[targetIndex];
			bool isBeIntercepted = false;
			if(m_tTroop[targetIndex] != null) {
				// Interception is tested against the troop of the chosen target.
				isBeIntercepted = m_tTroop[targetIndex].GetPoint(m_shootPoint[index].position, m_targets[targetIndex], out targetPos, missileType);
				if(!isBeIntercepted)
				{
					targetPos = m_targets[targetIndex];
				}
			}
			shootObj.m_beIntercepted = isBeIntercepted;
			// Aim point gets a random bias of 0.1.
			shootObj.SetTargetPos(m_shootPoint[index].position, GetPosRandomBias(targetPos, 0.1f), 1);

			AddToShootObjBuff(shootObj);
		}
	}

	private void Update() {
		if(isPassiveUpdate) {
			return;
		}
		UpdateAttack();
		UpdateSonInterval();
	}

	public override void SelfUpdate() {
		UpdateShootObjBuff();
		UpdateAttack();
		UpdateSonInterval();
	}

	public override void OnSpawn(object sender, System.EventArgs e) {
		base.OnSpawn(sender, e);
		m_atkNum = 0;
		m_sonT = -1;
	}

	public override void OnDespawn(object sender, System.EventArgs e) {
		StopAllShootParticle();
	}

	public override void CastSkill(int skillNum) {
		if(m_targets.Count > 0) {
			transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
			m_atkNum = m_attackTimes;
			// Starting m_t at 0 makes the first volley wait a full interval.
			m_t = 0;
			m_showTimes = m_targets.Count;
		}
	}
}
