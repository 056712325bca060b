/*
 * Fires a timed burst of lasers at the first target. CastSkill turns the ship to face the target
 * on the horizontal plane and loads m_attackTimes shots. UpdateAttack fires one shot each time m_t
 * passes m_interval. It runs from Update, or from SelfUpdate (which also ticks the shot buffer)
 * when isPassiveUpdate is set.
 */
using UnityEngine;

public class FVMonsterMotherShip1AtkSkill : FVMotherShipSkillBase {
	public MissileType m_missileType;
	public override MissileType missileType { get { return m_missileType; } }
	private void Awake() {
		m_atkNum = 0;
		InitAllShootParticle();
		InitShootObjBuffSize(6);
	}

	public void UpdateAttack() {
		if(m_atkNum > 0) {
			m_t += Time.deltaTime;
			// Strictly greater: CastSkill presets m_t to m_interval, so the first shot fires on
			// the next frame with any positive deltaTime.
			if(m_t > m_interval) {
				m_t = 0;
				m_atkNum --;
				PlayAttack();
			}
		}
	}

	public override void PlayAttack() {
		if(m_targets.Count > 0) {
			PlayAllShootParticle();
			if(m_shootSoundName != string.Empty) {
				SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
			}
			GameObject obj = PoolManager.Spawn(m_shootObjName, false);
			obj.transform.parent = FVMotherShipShootObj;
			obj.transform.position = m_shootPoint[0].position;

			FVMotherShipLaserControl laser = obj.GetComponent<FVMotherShipLaserControl>();
			Vector3 targetPos = m_targets[0];
			bool isBeIntercepted = false;
			if(m_tTroop[0] != null) {
				// GetPoint may put an interception point into targetPos. When it reports none, the
				// original target is restored.
				isBeIntercepted = m_tTroop[0].GetPoint(m_shootPoint[0].position, m_targets[0], out targetPos, missileType);
				if(!isBeIntercepted)
				{
					targetPos = m_targets[0];
				}
			}
			// Aim point is raised 0.2 above the ground position.
			targetPos += new Vector3(0, 0.2f, 0);
			laser.m_beIntercepted = isBeIntercepted;
			laser.Init(targetPos, m_shootPoint[0].position, this);
			// Damage numbers appear at once only for shots that were not intercepted.
			if(!isBeIntercepted) {
				m_tTroop[0].ShowSkillHpInfo(m_groupIndex[0], m_delHp[0], 1, 0);
			}
			AddToShootObjBuff(laser);
		}
	}

	private void Update() {
		if(isPassiveUpdate) {
			return;
		}
		UpdateAttack();
	}

	public override void SelfUpdate() {
		UpdateShootObjBuff();
		UpdateAttack();
	}

	public override void OnSpawn(object sender, System.EventArgs e) {
		base.OnSpawn(sender, e);
	}

	public override void OnDespawn(object sender, System.EventArgs e) {
	}

	public override void CastSkill(int skillNum) {
		if(m_targets.Count > 0) {
			transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
			m_atkNum = m_attackTimes;
			m_t = m_interval;
		}
	}
}
