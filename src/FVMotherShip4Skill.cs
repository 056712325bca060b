/*
 * Runs a delayed strike skill. Each volley first shows an aiming effect and the shoot particles,
 * then after m_delayShoot drops one missile onto the first target. CastSkill faces the target and
 * arms m_attackTimes volleys. UpdateAttack starts volleys on the m_interval timer, and
 * UpdateAttackDelay fires the held shot. Under passive updating, SelfUpdate runs these and the
 * shot-object buffer.
 */
using System;
using UnityEngine;

public class FVMotherShip4Skill : FVMotherShipSkillBase {
    public float m_delayShoot;
    public float m_delayT;
    public GameObject m_aimParticlePrefab;
    public GameObject m_aimParticle;

    void Awake() {
        InitAllShootParticle();

        m_atkNum = 0;
        InitShootObjBuffSize(6);

        m_delayT = -1;

        // The aim effect is created once, parented to the ship, and kept hidden until a volley
        // places it at a target.
        m_aimParticle = GameObject.Instantiate(m_aimParticlePrefab) as GameObject;
        m_aimParticle.transform.parent = cacheTrans;
        m_aimParticle.SetActive(false);
    }

    public void UpdateAttack() {
        if (m_atkNum <= 0) return;
        m_t += Time.deltaTime;
        if (m_t > m_interval) {
            m_t = 0.0f;
            m_atkNum--;
            // A new volley restarts this countdown. If m_interval is shorter than m_delayShoot,
            // the earlier pending shot is replaced rather than fired.
            m_delayT = m_delayShoot;
            PlayAttack();
        }
    }

    public void UpdateAttackDelay() {
        if (m_delayT < 0) return;
        m_delayT -= Time.deltaTime;
        if (m_delayT < 0) {
            m_delayT = -1;
            PlayDelayShoot();
        }
    }

    public override void PlayAttack() {
        if (m_targets.Count > 0) {
            m_aimParticle.transform.position = GameUtils.GetVector3NoHeight(m_targets[0]);
            m_aimParticle.transform.rotation = Quaternion.identity;
            // Switching the effect off before switching it on re-enables it even when the previous
            // volley left it active.
            GameUtils.TrySetAcitve(m_aimParticle, false);
            m_aimParticle.SetActive(true);

            SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
            PlayAllShootParticle();
        }
    }

    public void PlayDelayShoot() {

        if (m_targets.Count <= 0) return;

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        GameObject shootObject = PoolManager.Spawn(m_shootObjName, false);
        shootObject.transform.parent = FVMotherShipShootObj;
        shootObject.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootObj = shootObject.GetComponent<FVMotherShipShootObjBase>();
        shootObj.m_mother = this;
        shootObj.m_track = TrackMgr.GetTrack("FVMothership4_Skill_Test");
        // The missile starts 2 units above the target and ends at a randomly biased point near it,
        // so it drops onto the spot.
        shootObj.SetTargetPos(m_targets[0] + new Vector3(0, 2, 0),
                   GetPosRandomBias(m_targets[0], 0.1f), 1.0f);

        AddToShootObjBuff(shootObj);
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
    }

    public override void OnSpawn(object sender, EventArgs e) {
        m_delayT = -1;
        m_atkNum = 0;
        GameUtils.TrySetAcitve(m_aimParticle, false);
    }

    public override void OnDespawn(object sender, EventArgs e) {
        StopAllShootParticle();
    }

    public override void SetAllParticlePause(bool b) {
        for (int i = 0; i < m_shootParticle.Length; i++) {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }

        base.SetAllParticlePause(b);
    }

    public override void CastSkill(int skillNum = 0) {
        if (m_targets.Count <= 0) return;
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));

        m_atkNum = m_attackTimes;
        // Presetting m_t to m_interval makes the first volley fire on the next update with a
        // positive frame time, instead of after a full interval.
        m_t = m_interval;
    }

    public override void RemoveShootObjBuff(FVMotherShipShootObjBase shootObj) {
        for (int i = 0; i < m_allShootObj.Length; i++) {
            if (m_allShootObj[i] == shootObj) {
                PoolManager.Despawn(shootObj.gameObject);
                m_allShootObj[i] = null;
            }
        }

        // Removing any missile also stops the shoot particles.
        StopAllShootParticle();
    }

}
