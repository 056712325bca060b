/*
 * Fires a charged salvo. UpdateAttack starts each of m_attackTimes volleys by playing the shoot
 * particles and arming m_delayT. When that countdown passes zero, UpdateAttackDelay calls
 * PlayDelayShoot, which fires from every shoot point at every target. Update drives both steps
 * unless the handle updates passively; SelfUpdate then runs them and also updates the shot-object
 * buffer.
 */
using System;
using UnityEngine;

public class FVMotherShip5Shoot : FVMotherShipShootBase {

    public float m_delayShoot;
    public float m_delayT;
    public MissileType m_missileType;

    public override MissileType missileType {
        get { return m_missileType; }
    }

    void Awake() {
        InitAllShootParticle();

        m_atkNum = 0;
        InitShootObjBuffSize(6);

        // A value of -1 means no shot is pending, and UpdateAttackDelay ignores any negative
        // value.
        m_delayT = -1;
    }

    public void UpdateAttack() {
        if (m_atkNum <= 0) return;
        m_t += Time.deltaTime;
        if (m_t > m_interval) {
            m_t = 0.0f;
            m_atkNum--;
            m_delayT = m_delayShoot;
            PlayAttack();
        }
    }

    public void UpdateAttackDelay() {
        if (m_delayT < 0) return;
        m_delayT -= Time.deltaTime;
        if (m_delayT < 0) {
            // Resetting to -1 keeps the held shot from firing again on later frames.
            m_delayT = -1;
            PlayDelayShoot();
        }
    }

    public override void PlayAttack() {
        if (m_targets.Count > 0) {
            PlayAllShootParticle();
        }
    }

    public void PlayDelayShoot() {

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        // The missile count is targets times shoot points: 2 targets and 3 points spawn 6. Each
        // missile decrements m_showTimes, so StartAttack's value of 2 ends at -4, and each plays
        // recoil when a recoil component exists.
        for (int i = 0; i < m_targets.Count; i++) {
            for (int j = 0; j < m_shootPoint.Length; j++) {
                GameObject shootObject = PoolManager.Spawn(m_shootObjName, false);
                shootObject.transform.parent = FVMotherShipShootObj;
                shootObject.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
                FVMotherShipShootObjBase shootObj = shootObject.GetComponent<FVMotherShipShootObjBase>();
                shootObj.m_mother = this;
                shootObj.m_track = TrackMgr.GetTrack("FVMotherShip6_C_Skill");

                Vector3 p = m_targets[i];
                bool isIntercept = false;

                if (m_tTroop[i] != null) {
                    // The out value p is written either way, so it is reset to the target when
                    // GetPoint reports no interception.
                    isIntercept = m_tTroop[i].GetPoint(m_shootPoint[j].position, m_targets[i], out p, missileType);
                    if (!isIntercept) {
                        p = m_targets[i];
                    }
                }

                shootObj.m_beIntercepted = isIntercept;
                shootObj.SetTargetPos(m_shootPoint[j].position,
                           GetPosRandomBias(p, 0.1f), 1.1f);
                shootObj.m_delHp = m_delHp[i];
                shootObj.m_groupIndex = m_groupIndex[i];
                shootObj.m_tTroop = m_tTroop[i];
                shootObj.m_showNum = 1;
                m_showTimes--;

                if (m_handle.m_recoil != null) {
                    m_handle.m_recoil.PlayRecoil();
                }

                AddToShootObjBuff(shootObj);
            }

            // The ship turns toward target 0 only after that target's missiles are spawned, and
            // only once per salvo.
            if (i == 0) {
                transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
            }
        }
    }

    void Update() {
        if (isPassiveUpdate) return;
        UpdateAttack();
        UpdateAttackDelay();
    }

    public override void SelfUpdate() {
        UpdateAttack();
        UpdateAttackDelay();
        UpdateShootObjBuff();
    }

    public override void StartAttack() {
        m_atkNum = m_attackTimes;
        m_t = 0.0f;
        m_delayT = -1;
        m_showTimes = m_targets.Count;
    }

    public override void OnSpawn(object sender, EventArgs e) {
        m_delayT = -1;
        m_atkNum = 0;
        m_showTimes = 0;
    }

    public override void OnDespawn(object sender, EventArgs e) {
        StopAllShootParticle();
    }

    public override void SetAllParticlePause(bool b) {
        // Shoot particles are paused here before the base implementation runs.
        for (int i = 0; i < m_shootParticle.Length; i++) {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }

        base.SetAllParticlePause(b);
    }
}
