/*
 * Fires a timed burst of lasers at the first target; the shoot sound plays on every shot.
 * CastSkill faces the target and loads m_attackTimes shots with m_t at m_interval. UpdateAttack
 * then fires one shot per elapsed interval. It is driven by Update, or by SelfUpdate together with
 * the shot buffer when isPassiveUpdate is set.
 */
using UnityEngine;

public class FVMonsterMotherShip1CotSkill : FVMotherShipSkillBase {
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
			// Example: m_interval 0.5 and m_attackTimes 3. The first frame after CastSkill pushes
			// m_t past 0.5 and fires; later shots follow whenever m_t again exceeds 0.5, three in
			// all.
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
			SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
			GameObject obj = PoolManager.Spawn(m_shootObjName, false);
			obj.transform.parent = FVMotherShipShootObj;
			obj.transform.position = m_shootPoint[0].position;

			FVMotherShipLaserControl laser = obj.GetComponent<FVMotherShipLaserControl>();
			Vector3 targetPos = m_targets[0];
			bool isBeIntercepted = false;
			if(m_tTroop[0] != null) {
				// An interception point may replace targetPos; without interception the plain
				// target is kept.
				isBeIntercepted = m_tTroop[0].GetPoint(m_shootPoint[0].position, m_targets[0], out targetPos, missileType);
				if(!isBeIntercepted)
				{
					targetPos = m_targets[0];
				}
			}
			// Aim point is lifted 0.2 on y.
			targetPos += new Vector3(0, 0.2f, 0);
			laser.m_beIntercepted = isBeIntercepted;
			laser.Init(targetPos, m_shootPoint[0].position, this);
			// Damage is shown right away only when the shot was not intercepted.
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

    public override void ClearTargets()
    {
        base.ClearTargets();
    }
}
