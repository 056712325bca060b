/*
 * Fires volleys at one or several targets. CastSkill faces the first target and loads
 * m_attackTimes volleys. UpdateAttack opens a volley each time m_t passes m_interval, and
 * UpdateSonInterval fires a shot for each passed entry of m_sonIntervals. The remaining volley
 * count picks both the shoot points and the target of each volley. Update drives this, unless
 * isPassiveUpdate hands it to SelfUpdate, which also ticks the shot buffer.
 */
using UnityEngine;

public class FVMonsterMotherShip2CotSkill : FVMotherShipSkillBase {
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
	/// Returns while m_sonT is -1. Otherwise it fires every shot whose threshold is now behind the
	/// clock, possibly several in one frame, and goes idle after the last one.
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
			// The count is already decremented when a volley fires. With m_attackTimes 2, the
			// first volley sees 1 and uses points 2 and 3; the second sees 0 and uses points 0 and
			// 1.
			index = m_atkNum * 2 + m_sonIntIndex;
			SoundManager.PlayRandom2DSound(m_shootSoundName, false, 3, cacheTrans.position);
			PlayShootParticle(index);
			int targetIndex = 0;
			if(m_targets.Count > 1) {
				// With one target every salvo aims at index 0; with more, salvo k aims at target k
				// counting down, wrapping around the target list.
				targetIndex = m_atkNum % m_targets.Count;
			}
			GameObject obj = PoolManager.Spawn(m_shootObjName, false);
			obj.transform.parent = FVMotherShipShootObj;
			obj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
			FVMotherShipShootObjBase shootObj = obj.GetComponent<FVMotherShipShootObjBase>();

			shootObj.m_mother = this;
			// Track suffix is the 1-based shot number in the volley.
			shootObj.m_track = TrackMgr.GetTrack("monster_jj_03_0"+(m_sonIntIndex+1));
			Vector3 targetPos = m_targets[targetIndex];
			bool isBeIntercepted = false;
			// The null check and GetPoint both use the chosen troop.
			if(m_tTroop[targetIndex] != null) {
				isBeIntercepted = m_tTroop[targetIndex].GetPoint(m_shootPoint[index].position, m_targets[targetIndex], out targetPos, missileType);
				if(!isBeIntercepted)
				{
					targetPos = m_targets[targetIndex];
				}
			}
			shootObj.m_beIntercepted = isBeIntercepted;
			// A random bias of 0.1 is applied to the aim point.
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
			// m_t starts at 0, so the first volley waits a full m_interval.
			m_t = 0;
			m_showTimes = m_targets.Count;
		}
	}
}
