/*
 * Fires volleys of missiles, each split into sub-shots timed by m_sonIntervals. StartAttack arms
 * m_attackTimes volleys. UpdateAttack starts a volley whenever m_t passes m_interval, and
 * UpdateSonInterval then calls PlayAttack as each offset elapses. Update drives both steps unless
 * the handle updates passively; SelfUpdate then runs them and also updates the shot-object buffer.
 */
using System;
using UnityEngine;

public class FVMotherShip4Shoot : FVMotherShipShootBase {

    public float[] m_sonIntervals;
    public int m_sonIntIndex;
    public float m_sonT;
    public MissileType m_missileType;

    public override MissileType missileType {
        get { return m_missileType; }
    }

    void Awake() {
        m_atkNum = 0;
        InitShootObjBuffSize(15);
        // A value of -1 marks the sub-shot timer as idle, and UpdateSonInterval returns while it
        // is negative.
        m_sonT = -1;
    }

    public void UpdateAttack() {
        if (m_atkNum <= 0) return;
        m_t += Time.deltaTime;
        if (m_t > m_interval) {
            m_t = 0.0f;
            m_atkNum--;
            m_sonT = 0f;
            m_sonIntIndex = 0;
        }
    }

    public void UpdateSonInterval() {
        if (m_sonT < 0) return;

        m_sonT += Time.deltaTime;
        // Several offsets may pass in one frame. With offsets {0.1, 0.3, 0.5} and m_sonT at 0.35,
        // shots 0 and 1 fire and the loop breaks at 0.5. PlayAttack runs before the increment, so
        // it sees its own shot index.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i++) {
            if (m_sonT > m_sonIntervals[i]) {
                PlayAttack();
                m_sonIntIndex++;
            } else {
                break;
            }
        }

        if (m_sonIntIndex >= m_sonIntervals.Length) {
            m_sonT = -1;
        }
    }

    public override void PlayAttack() {

        if (m_targets.Count <= 0) return;
        int index = 0;

        // From the third sub-shot on, missiles go to the second target if one is present. Earlier
        // shots and single-target attacks use target 0.
        if (m_sonIntIndex > 1 && m_targets.Count > 1) {
            index = 1;
        }

        transform.LookAt(new Vector3(m_targets[index].x, transform.position.y, m_targets[index].z));

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        GameObject shootObject = PoolManager.Spawn(m_shootObjName, false);
        shootObject.transform.parent = FVMotherShipShootObj;
        shootObject.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootObj = shootObject.GetComponent<FVMotherShipShootObjBase>();
        shootObj.m_mother = this;
        // The track suffix is the 1-based sub-shot number, so index 0 loads Shoot1. The same index
        // picks the shoot point below, so m_shootPoint must be at least as long as m_sonIntervals.
        shootObj.m_track = TrackMgr.GetTrack("FVMotherShip4_C_Shoot" + (m_sonIntIndex + 1));

        Vector3 p = m_targets[index];
        bool isIntercept = false;

        if (m_tTroop[index] != null) {
            isIntercept = m_tTroop[index].GetPoint(m_shootPoint[m_sonIntIndex].position, m_targets[index], out p, missileType);
            if (!isIntercept) {
                p = m_targets[index];
            }
        }

        shootObj.m_beIntercepted = isIntercept;
        shootObj.SetTargetPos(m_shootPoint[m_sonIntIndex].position,
                   GetPosRandomBias(p, 0.1f), 1.25f);
        shootObj.m_delHp = m_delHp[index];
        shootObj.m_groupIndex = m_groupIndex[index];
        shootObj.m_tTroop = m_tTroop[index];
        shootObj.m_showNum = 1;
        m_showTimes--;

        AddToShootObjBuff(shootObj);
    }

    void Update() {
        if (isPassiveUpdate) return;
        UpdateAttack();
        UpdateSonInterval();
    }

    public override void SelfUpdate() {
        UpdateAttack();
        UpdateShootObjBuff();
        UpdateSonInterval();
    }

    public override void StartAttack() {
        m_atkNum = m_attackTimes;
        m_t = 0.0f;
        m_showTimes = m_targets.Count;
    }

    public override void OnSpawn(object sender, EventArgs e) {
        m_atkNum = 0;
        m_sonT = -1;
        m_showTimes = 0;
    }

    public override void OnDespawn(object sender, EventArgs e) {
        StopAllShootParticle();
    }
}
