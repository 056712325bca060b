/*
 * Fires volleys of pooled projectiles along a named track, and splits each volley into timed
 * sub-shots. StartAttack arms m_attackTimes volleys. UpdateAttack opens a new volley whenever m_t
 * passes m_interval by resetting m_sonT and m_sonIntIndex. UpdateSonInterval then calls PlayAttack
 * once for each m_sonIntervals entry as the volley clock passes it. An m_sonT of -1 marks that no
 * volley is running.
 */
using System;
using System.Linq;
using UnityEngine;

public class FVMotherShip7Shoot : FVMotherShipShootBase {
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
        // -1 means idle: UpdateSonInterval ignores negative values, so no sub-shot fires before
        // the first volley opens.
        m_sonT = -1;
    }

    public void UpdateAttack() {
        if (m_atkNum <= 0)
            return;

        m_t += Time.deltaTime;
        if (m_t > m_interval) {
            m_t = 0;
            m_atkNum--;
            m_sonT = 0;
            m_sonIntIndex = 0;
        }
    }

    public void UpdateSonInterval() {
        if (m_sonT < 0) {
            return;
        }
        m_sonT += Time.deltaTime;
        // Fires every offset already passed, so a long frame can release several sub-shots at
        // once. The loop stops at the first offset not yet reached, so the offsets must be
        // ascending. Example: offsets {0.1, 0.3, 0.5} with frames of 0.25 fire one shot at 0.25
        // and one at 0.5. The last fires a frame later, since 0.5 is not greater than 0.5.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; ++i) {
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
        if (m_targets.Count <= 0)
            return;
        int targetIndex = 0;
        // From the third sub-shot on (m_sonIntIndex 2 or more), the volley switches to the second
        // target when there is one.
        if (m_sonIntIndex > 1) {
            if (m_targets.Count > 1)
                targetIndex = 1;
        }
        transform.LookAt(new Vector3(m_targets[targetIndex].x, transform.position.y, m_targets[targetIndex].z));
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        GameObject shootObj = PoolManager.Spawn(m_shootObjName, false);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootObjLog = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootObjLog.m_mother = this;
        shootObjLog.m_track = TrackMgr.GetTrack("FVMotherShip6_C_Skill");
        Vector3 iPos = m_targets[targetIndex];
        bool bhere = false;
        if (m_tTroop[targetIndex] != null) {
            // m_sonIntIndex also picks the muzzle, so m_shootPoint needs at least as many entries
            // as m_sonIntervals. m_tTroop, m_delHp and m_groupIndex must line up with m_targets by
            // index.
            bhere = m_tTroop[targetIndex].GetPoint(m_shootPoint[m_sonIntIndex].position, m_targets[targetIndex], out iPos, missileType);
            if (!bhere)
                iPos = m_targets[targetIndex];
        }
        shootObjLog.m_beIntercepted = bhere;
        shootObjLog.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias(iPos, 0.1f), 0.9f);
        shootObjLog.m_delHp = m_delHp[targetIndex];
        shootObjLog.m_groupIndex = m_groupIndex[targetIndex];
        shootObjLog.m_tTroop = m_tTroop[targetIndex];
        shootObjLog.m_showNum = 1;
        m_showTimes--;
        AddToShootObjBuff(shootObjLog);
    }
    void Update() {
        if (isPassiveUpdate) {
            return;
        }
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
        m_t = 0;
        // m_showTimes starts at the target count, and each PlayAttack lowers it by one.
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
