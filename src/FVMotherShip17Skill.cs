/*
 * Plays a mothership skill as repeated aim effects rather than projectiles. CastSkill faces the
 * first target and arms m_attackTimes attacks so that the first fires on the next frame, while
 * StartAttack arms them to begin after one m_interval. Each attack restarts the aim particle at
 * the ship, plays all shoot particles and shows damage for the first target through m_handle.
 */
using UnityEngine;

public class FVMotherShip17Skill : FVMotherShipSkillBase
{
    public float m_delayShoot;
    public float m_delayT;

    public GameObject m_aimParticlePrefab;
    public GameObject m_aimParticle;

    void Awake () {
        m_atkNum =0 ;

        m_delayT = -1;

        // Created once and parented to the ship; PlayAttack moves it and re-enables it on every
        // attack.
        m_aimParticle = GameObject.Instantiate(m_aimParticlePrefab) as GameObject;
        m_aimParticle.transform.parent = cacheTrans;
        m_aimParticle.SetActive(false);
    }

    public void UpdateAttack() {
        if (m_atkNum <= 0) {
            return;
        }
        m_t += Time.deltaTime;

        if (m_t > m_interval) {
            m_t = 0;
            m_atkNum --;

            //攻击射击延时
            m_delayT = m_delayShoot;

            PlayAttack();
        }
    }

    public void UpdateAttackDelay() {
        if (m_delayT < 0) {
            return;
        }
        m_delayT -= Time.deltaTime;

        if (m_delayT < 0 ) {
            m_delayT = -1;
            PlayDelayShoot();
        }
    }

    public override void PlayAttack () {
        if (m_targets.Count > 0) {
            m_aimParticle.transform.position = GameUtils.GetVector3NoHeight(transform.position);
            m_aimParticle.transform.rotation = Quaternion.identity;
            // Switching it off first lets SetActive(true) re-enable it even when the previous
            // attack left it active.
            GameUtils.TrySetAcitve(m_aimParticle, false);
            m_aimParticle.SetActive(true);

            PlayAllShootParticle();
            SetShowSkillHpAnim();
        }
    }

    public void PlayDelayShoot () {
    }

    void Update() {
        if (isPassiveUpdate) return;

        UpdateAttack();
        UpdateAttackDelay();
    }

    public override void SelfUpdate () {
        UpdateAttack();
        UpdateAttackDelay();
        UpdateShootObjBuff();
    }

    public override void StartAttack () {
        m_atkNum = m_attackTimes;
        // Zero here delays the first attack by a full m_interval, unlike CastSkill.
        m_t = 0;
        m_delayT = -1;
    }

    public override void OnSpawn (object sender, System.EventArgs e) {
        m_delayT = -1;
        m_atkNum = 0;
        GameUtils.TrySetAcitve(m_aimParticle, false);
    }

    public override void OnDespawn (object sender, System.EventArgs e) {
        StopAllShootParticle();
        RemoveAllShootObjBuff();
    }

    public override void SetAllParticlePause (bool b) {
        for (int i = 0; i < m_shootParticle.Length; i++) {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
        base.SetAllParticlePause(b);
    }

    public override void CastSkill (int skillNum=0) {
        if (m_targets.Count <= 0) {
            return;
        }
        transform.LookAt (new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));

        m_atkNum = m_attackTimes;
        m_t = m_interval;
        m_delayT = -1;
    }

    /// <summary>
    /// Despawns the matching buffer entry and clears its slot; the shoot particles are stopped on
    /// every call, even when no entry matched.
    /// </summary>
    public override void RemoveShootObjBuff (FVMotherShipShootObjBase shootObj) {
        for(int i = 0; i < m_allShootObj.Length; i++) {
            if (m_allShootObj[i] == shootObj) {
                PoolManager.Despawn(shootObj.gameObject);
                m_allShootObj[i] = null;
            }
        }
        StopAllShootParticle();
    }

    public void SetShowSkillHpAnim () {
        if (m_handle!=null) {
            // Uses only the first damage value, and does nothing when m_handle is null.
            m_handle.ShowSkillHpInfo(m_delHp[0], 1, 0);
        }
    }
}
