/*
 * Runs a mothership laser skill in which each attack plays a sound first and fires the laser after
 * a delay. CastSkill faces the first target and arms m_attackTimes attacks with the timer already
 * full, so the first attack opens on the next frame. UpdateAttack counts down attacks and starts
 * the m_delayShoot countdown, and UpdateAttackDelay calls PlayDelayShoot when it runs out. The
 * laser always starts at shoot point 0 and aims at target 0, with its end moved to an interception
 * point when the target troop reports one.
 */
using UnityEngine;

public class FVMotherShip16Skill : FVMotherShipSkillBase
{
    public float m_delayShoot;
    public float m_delayT;

    public bool beIntercepted;
    public MissileType m_missileType;
    public int m_debugState;
    public override MissileType missileType{
        get{
            return m_missileType;
        }
    }

    void Awake () {
        m_atkNum =0 ;

        InitShootObjBuffSize(6);
        m_delayT = -1;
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

            // A new attack overwrites a countdown that is still running, so only the latest
            // pending laser fires.
            PlayAttack();
        }
    }

    /// <summary>
    /// Update calls this before UpdateAttack, so a delay set in this frame starts counting in the
    /// next one; with m_delayShoot at 0 the laser fires one frame after the sound. A negative
    /// m_delayShoot leaves the timer idle and no laser fires.
    /// </summary>
    public void UpdateAttackDelay() {
        if (m_delayT < 0) {
            return;
        }
        m_delayT -= Time.deltaTime;

        if (m_delayT < 0) {
            m_delayT = -1;
            PlayDelayShoot();
        }
    }

    /// <summary>
    /// Only the sound is played here; the laser itself comes from PlayDelayShoot.
    /// </summary>
    public override void PlayAttack () {
        if (m_targets.Count > 0 && m_atkNum>0) {
            SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        }
    }

    public void PlayDelayShoot () {
        if (m_targets.Count <= 0) return;

        int index = 0;
        Vector3 startPos = m_shootPoint[index].position;
        GameObject go = PoolManager.Spawn(m_shootObjName, false);
        go.transform.parent = FVMotherShipShootObj;
        go.transform.position = startPos;
        FVMotherShipLaserControl shootObj = go.GetComponent<FVMotherShipLaserControl>();
        Vector3 targetPos = m_targets[index];

        beIntercepted = false;
        if (m_tTroop[index] != null)
        {
            beIntercepted = m_tTroop[index].GetPoint(startPos, m_targets[index], out targetPos, missileType);
            if (!beIntercepted) {
                targetPos = m_targets[index];
            }
        }

        shootObj.m_beIntercepted = beIntercepted;
        shootObj.Init(targetPos, startPos, this);

        shootObj.SetMoreLaserShow(m_state);

        // Damage numbers are shown on the target troop at fire time, and only when the laser is
        // not intercepted.
        if (!beIntercepted) {
            m_tTroop[index].ShowSkillHpInfo(m_groupIndex[index], m_delHp[index], 1, 0);   
        }
        AddToShootObjBuff(shootObj);
    }

    void Update() {
        if (isPassiveUpdate) return;

        UpdateAttackDelay();
        UpdateAttack();
    }

    public override void SelfUpdate () {
        UpdateAttackDelay();
        UpdateAttack();
        UpdateShootObjBuff();
    }

    /// <summary>
    /// Arms attacks the same way as CastSkill, but checks debugTargets and does not turn the ship.
    /// </summary>
    void CastSkillDebug (int skillNum = 1) {
        if (debugTargets.Count<=0) {
            return;
        }
        m_atkNum = m_attackTimes;
        m_t = m_interval;
        m_delayT = -1;
    }

    public override void CastSkill (int skillNum) {
        if (m_targets.Count <= 0) {
            return;
        }
        transform.LookAt (new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));

        m_atkNum = m_attackTimes;
        // Starting at m_interval means the strict comparison in UpdateAttack passes on the first
        // frame with a positive deltaTime.
        m_t = m_interval;
        // Cancels any laser still pending from an earlier cast.
        m_delayT = -1;
    }

    public override void OnSpawn (object sender, System.EventArgs e) {
        m_delayT = -1;
        m_atkNum = 0;
    }

    public override void OnDespawn (object sender, System.EventArgs e) {

    }

    public override void SetAllParticlePause (bool b) {
        for (int i = 0; i < m_shootParticle.Length; i++) {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
        base.SetAllParticlePause(b);
    }
}
