/*
 * Fires a laser that trails its muzzle flash by m_delayShoot seconds, alternating between two
 * muzzles. StartAttack arms m_attackTimes attacks. Whenever m_t passes m_interval, UpdateAttack
 * plays the sound and flash through PlayAttack and starts the m_delayT countdown.
 * UpdateAttackDelay then spawns the pooled laser through PlayDelayShoot. Both steps read
 * leftOrRight, so the flash and the laser use the same side.
 */
using System;
using System.Linq;
using UnityEngine;

public class FVMotherShip8Shoot : FVMotherShipShootBase {
    public float m_delayShoot;
    public float m_delayT;
    public int leftOrRight;

    public bool isMaxStar;
    public MissileType m_missileType;

    public override MissileType missileType {
        get { return m_missileType; }
    }

    void Awake() {
        InitAllShootParticle();
        m_atkNum = 0;
        InitShootObjBuffSize(6);
        // -1 means no delayed shot is pending.
        m_delayT = -1;
        leftOrRight = 0;
    }

    public void UpdateAttack() {
        if (m_atkNum <= 0)
            return;

        m_t += Time.deltaTime;
        if (m_t > m_interval) {
            m_t = 0;
            m_atkNum--;
            // If the next interval ends before this countdown does, the countdown restarts and the
            // two attacks give one laser. A negative m_delayShoot leaves m_delayT below zero, so
            // no laser is spawned.
            m_delayT = m_delayShoot;

            PlayAttack();
        }
    }

    public void UpdateAttackDelay() {
        if (m_delayT < 0) {
            return;
        }
        m_delayT -= Time.deltaTime;
        // With m_delayShoot 0 the laser fires in the same frame as the flash, because Update and
        // SelfUpdate both run UpdateAttackDelay after UpdateAttack.
        if (m_delayT < 0) {
            m_delayT = -1;

            PlayDelayShoot();

        }
    }

    public override void PlayAttack() {
        if (m_targets.Count > 0) {
            SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
            // With isMaxStar every muzzle flashes. Otherwise only the side the next delayed shot
            // will use flashes.
            if (isMaxStar) {
                PlayAllShootParticle();
            } else {
                int index = leftOrRight % 2;
                PlayShootParticle(index);
            }
        }
    }

    //执行延迟射击
    public void PlayDelayShoot() {

        if (m_targets.Count < 1) {
            return;
        }
        int index = leftOrRight % 2;
        // Advances the side. leftOrRight goes 0, 1, 2, 1, 2 while index goes 0, 1, 0, 1, so
        // successive lasers alternate between m_shootPoint[0] and m_shootPoint[1].
        leftOrRight = index + 1;
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
        GameObject shootObj = PoolManager.Spawn(m_shootObjName, false);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.position = m_shootPoint[index].position;
        FVMotherShipLaserControl shootObjCtl = shootObj.GetComponent<FVMotherShipLaserControl>();
        Vector3 iPos = m_targets[0];
        bool bhere = false;
        if (m_tTroop[0] != null) {
            // When GetPoint returns false, iPos is reset to the raw target, so its out value is
            // used only on success.
            bhere = m_tTroop[0].GetPoint(m_shootPoint[index].position, m_targets[0], out iPos, missileType);
            if (!bhere)
                iPos = m_targets[0];
        }
        shootObjCtl.m_beIntercepted = bhere;
        shootObjCtl.Init(iPos, m_shootPoint[index].position, this);
        // An intercepted shot deals no damage; the stored damage for later shots is kept.
        shootObjCtl.m_delHp = bhere ? 0 : m_delHp[0];
        shootObjCtl.m_groupIndex = m_groupIndex[0];
        shootObjCtl.m_tTroop = m_tTroop[0];
        shootObjCtl.m_showNum = 1;
        shootObjCtl.skillTime = 1;
        m_showTimes--;
        AddToShootObjBuff(shootObjCtl);
    }

    void Update() {
        if (isPassiveUpdate) {
            return;
        }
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
        m_t = 0;
        m_delayT = -1;
        // Clearing m_delayT drops any shot still pending from an earlier attack. m_showTimes
        // starts at the target count and falls by one with each laser.
        m_showTimes = m_targets.Count;
    }

    public override void OnSpawn(object sender, EventArgs e) {
        m_delayT = -1;
        m_atkNum = 0;
        m_showTimes = 0;
    }

    public override void OnDespawn(object sender, EventArgs e) {
        StopAllShootParticle();
        RemoveAllShootObjBuff();
    }

    public override void SetAllParticlePause(bool b) {
        for (int i = 0; i < m_shootParticle.Length; ++i) {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
        /* base.SetAllParticlePause should used after FVBattleConfig.setParticlePause(...)
         * because of shootObj delay
         * */
        base.SetAllParticlePause(b);
    }
}
