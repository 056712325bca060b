/*
 * Fires the secondary volley that FVMotherShip7Skill casts through its m_skill2 field. Each of
 * m_attackTimes volleys is split into sub-shots at the m_sonIntervals offsets, and each sub-shot
 * spawns a pooled projectile on one of four tracks. CastSkill arms the volleys and UpdateAttack
 * opens one every m_interval seconds. UpdateSonInterval fires PlayAttack as each offset passes,
 * then returns m_sonT to -1 once the volley is spent.
 */
using System;
using System.Linq;
using UnityEngine;

public class FVMotherShip7Skill_2 : FVMotherShipSkillBase {
    public float[] m_sonIntervals;
    public int m_sonIntIndex;
    public float m_sonT;
    public MissileType m_missileType;

    public override MissileType missileType {
        get { return m_missileType; }
    }

    void Awake() {
        InitAllShootParticle();
        m_atkNum = 0;
        InitShootObjBuffSize(6);
        // -1 keeps UpdateSonInterval idle until the first volley opens.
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
        // The offsets must be ascending, because the loop breaks at the first one not yet reached.
        // A frame that crosses several offsets fires all of them in that frame.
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
        // Sub-shots from index 2 on switch to the second target when there is more than one
        // target.
        if (m_sonIntIndex > 1) {
            if (m_targets.Count > 1)
                targetIndex = 1;
        }
        // Flashes the muzzle particle chosen by targetIndex. The flash therefore follows the
        // target choice, not the m_shootPoint entry the shot leaves from.
        PlayShootParticle(targetIndex);
        SoundManager.PlayRandom2DSound(m_shootSoundName, false , 4, cacheTrans.position);
        GameObject shootObj = PoolManager.Spawn(m_shootObjName, false);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootObjLog = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootObjLog.m_mother = this;
        // Cycles through four tracks: sub-shots 0 to 5 use suffixes 0, 1, 2, 3, 0, 1.
        shootObjLog.m_track = TrackMgr.GetTrack("FVMotherShip7_C_Skill2_" + (m_sonIntIndex % 4));
        Vector3 iPos = m_targets[targetIndex];
        bool bhere = false;
        if (m_tTroop[targetIndex] != null) {
            // When GetPoint returns false, iPos is reset to the raw target position, so its out
            // value is used only on success.
            bhere = m_tTroop[targetIndex].GetPoint(m_shootPoint[m_sonIntIndex].position, m_targets[targetIndex], out iPos, missileType);
            if (!bhere)
                iPos = m_targets[targetIndex];
        }
        shootObjLog.m_beIntercepted = bhere;
        shootObjLog.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias(iPos, 0.1f) , 1f);
        shootObjLog.m_delHp = m_delHp[targetIndex];
        shootObjLog.m_groupIndex = m_groupIndex[targetIndex];
        shootObjLog.m_tTroop = m_tTroop[targetIndex];
        shootObjLog.m_showNum = 1;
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
        UpdateShootObjBuff();
        UpdateAttack();
        UpdateSonInterval();
    }
    public override void OnSpawn(object sender, EventArgs e) {
        base.OnSpawn(sender, e);
        m_atkNum = 0;
        m_sonT = -1;
    }

    public override void OnDespawn(object sender, EventArgs e) {
        StopAllShootParticle();
    }


    public override void CastSkill(int skillNum) {
        if (!(m_targets.Count > 0)) {
            return;
        }
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
        m_atkNum = m_attackTimes;
        // Starting m_t at zero makes the first volley open one m_interval after the cast.
        m_t = 0;
    }
}
