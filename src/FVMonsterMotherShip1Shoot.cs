/*
 * Fires volleys of tracked projectiles. StartAttack loads m_attackTimes volleys. Each time m_t
 * exceeds m_interval, UpdateAttack starts a volley by zeroing m_sonT. UpdateSonInterval then fires
 * one shot for each entry of m_sonIntervals that the volley clock has passed. After each volley
 * m_atkIndex flips between 0 and 1, switching the group of shoot points the next volley uses.
 */
using UnityEngine;

public class FVMonsterMotherShip1Shoot : FVMotherShipShootBase {
	public float[]		m_sonIntervals;
	public int			m_sonIntIndex;
	public float		m_sonT;
	public int			m_atkIndex;

	public MissileType m_missileType;
	public override MissileType missileType { get { return m_missileType; } }
	private void Awake() {
		InitAllShootParticle();
		m_atkNum = 0;
		InitShootObjBuffSize(6);
		m_sonT = -1;
		m_atkIndex = 0;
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
	/// m_sonT -1 means no volley is running. Several thresholds can be passed in one frame, which
	/// fires several shots on that frame; the loop stops at the first threshold not yet reached.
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
			m_atkIndex += 1;
			m_atkIndex %= 2;
		}
	}

	public override void PlayAttack() {
		if(m_targets.Count > 0) {
			int index = 0;
			// PlayAttack runs before m_sonIntIndex is incremented, so the index names the current
			// shot. For example, m_atkIndex 1 and the third shot (m_sonIntIndex 2) use shoot point
			// 5.
			index = m_atkIndex * 3 + m_sonIntIndex;
			SoundManager.PlayRandom2DSound(m_shootSoundName, false, 3, cacheTrans.position);
			PlayShootParticle(index);

			GameObject obj = PoolManager.Spawn(m_shootObjName, false);
			obj.transform.parent = FVMotherShipShootObj;
			obj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
			FVMotherShipShootObjBase shootObj = obj.GetComponent<FVMotherShipShootObjBase>();

			shootObj.m_mother = this;
			// Track suffix is the 1-based shot number within the volley.
			shootObj.m_track = TrackMgr.GetTrack("monster_jj_03_0"+(m_sonIntIndex+1));
			Vector3 targetPos = m_targets[0];
			bool isBeIntercepted = false;
			if(m_tTroop[0] != null) {
				isBeIntercepted = m_tTroop[0].GetPoint(m_shootPoint[index].position, m_targets[0], out targetPos, missileType);
				if(!isBeIntercepted)
				{
					targetPos = m_targets[0];
				}
			}
			shootObj.m_beIntercepted = isBeIntercepted;
			// Aim point gets a random bias of 0.1 around the target.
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
		m_atkIndex = 0;
	}

	public override void OnDespawn(object sender, System.EventArgs e) {
		StopAllShootParticle();
	}

	public override void StartAttack() {
		m_atkNum = m_attackTimes;
		// m_t starts at 0, so the first volley waits a full interval.
		m_t = 0;
		m_showTimes = m_targets.Count;
	}
}
