/*
 * Fires a pooled laser at the first target once per interval, for a set number of shots. CastSkill
 * turns the ship toward m_targets[0] and loads m_atkNum from m_attackTimes. UpdateSkill then adds
 * up frame time and calls PlaySkill whenever m_t passes m_interval, until m_atkNum reaches zero.
 * Frames come from Unity's Update, or, when isPassiveUpdate is set, from an outside SelfUpdate
 * call that also advances the shoot-object buffer.
 */
using System;
using UnityEngine;

public class FVMotherShip6Skill : FVMotherShipSkillBase {
    public MissileType m_missileType;

    public override MissileType missileType {
        get { return m_missileType; }
    }

    void Awake() {

        InitAllShootParticle();
        InitShootObjBuffSize(6);
    }

    public override void OnSpawn(object sender, EventArgs e) {
        base.OnSpawn(sender, e);
        // Clears any attack count left over from before the object went back to the pool, so a
        // respawned ship does not resume firing.
        m_atkNum = 0;
    }

    public override void OnDespawn(object sender, EventArgs e) {
        StopAllShootParticle();
    }


    public override void CastSkill(int skillNum = 0) {

        if (!(m_targets.Count > 0)) {
            return;
        }

        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
        // Arms the burst: with m_attackTimes 3 the laser fires three times, the first once m_t
        // exceeds m_interval.
        m_atkNum = m_attackTimes;
    }

    void Update() {
        if (isPassiveUpdate) {
            return;
        }

        UpdateSkill();
    }

    public override void SelfUpdate() {
        UpdateSkill();
        UpdateShootObjBuff();
    }

    void UpdateSkill() {
        if (m_atkNum <= 0)
            return;

        m_t += Time.deltaTime;
        // The test is strict. With m_interval 0.5 the shot fires on the first frame where the
        // summed time goes past 0.5, and the reset to zero drops the overshoot.
        if (m_t > m_interval) {
            m_t = 0;
            m_atkNum--;
            PlaySkill();
        }
    }

    void PlaySkill() {
        if (!(m_targets.Count > 0)) {
            return;
        }
        PlayAllShootParticle();
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        GameObject shootObj = PoolManager.Spawn(m_shootObjName, false);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.position = m_shootPoint[0].position;
        FVMotherShipLaserControl shootObjCtl = shootObj.GetComponent<FVMotherShipLaserControl>();
        Vector3 iPos = m_targets[0];
        bool bhere = false;
        shootObjCtl.m_beIntercepted = bhere;
        shootObjCtl.Init(iPos, m_shootPoint[0].position, this);
        shootObjCtl.InitSkillInfo(m_tTroop[0], m_delHp[0], m_groupIndex[0], null, 0f);
        shootObjCtl.m_delHp = m_delHp[0];
        shootObjCtl.m_groupIndex = m_groupIndex[0];
        shootObjCtl.m_tTroop = m_tTroop[0];
        shootObjCtl.m_showNum = 1;
        shootObjCtl.m_buffID = 1;
        AddToShootObjBuff(shootObjCtl);
    }

}
