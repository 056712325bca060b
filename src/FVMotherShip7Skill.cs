/*
 * Runs a two-part skill. Skill 0 fires timed volleys of pooled projectiles, and skill 1 is handed
 * to the m_skill2 component. CastSkill(0) faces the first target and arms m_attackTimes volleys.
 * UpdateAttack opens each volley, and UpdateSonInterval fires one PlayAttack for each
 * m_sonIntervals offset passed. Spawn, despawn, target clearing and SelfUpdate are forwarded to
 * m_skill2, so both parts follow the ship's life cycle and its outside frame driving.
 */
using System;
using System.Linq;
using UnityEngine;

public class FVMotherShip7Skill : FVMotherShipSkillBase {
    public FVMotherShip7Skill_2 m_skill2;
    public float[] m_sonIntervals;
    public int m_sonIntIndex;
    public float m_sonT;
    public MissileType m_missileType;

    public override MissileType missileType {
        get { return m_missileType; }
    }

    void Awake() {
        m_atkNum = 0;
        InitAllShootParticle();
        InitShootObjBuffSize(40);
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
        // Sub-shots 0 and 1 go to the first target. Later ones go to the second target if one
        // exists.
        if (m_sonIntIndex > 1) {
            if (m_targets.Count > 1)
                targetIndex = 1;
        }
        PlayAllShootParticle();
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        GameObject shootObj = PoolManager.Spawn(m_shootObjName, false);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootObjLog = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootObjLog.m_mother = this;
        // Alternates between two tracks: sub-shots 0, 1, 2, 3 use suffixes 1, 2, 1, 2.
        int trackIndex = m_sonIntIndex % 2 + 1;
        shootObjLog.m_track = TrackMgr.GetTrack("FVMotherShip7_C_Skill" + trackIndex);
        Vector3 iPos = m_targets[targetIndex];
        bool bhere = false;
        if (m_tTroop[targetIndex] != null) {
            // The muzzle is picked by sub-shot index, so m_shootPoint must have an entry for every
            // m_sonIntervals offset.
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
        // Advances m_skill2 in the same tick, after this skill's own volleys.
        m_skill2.SelfUpdate();
    }

    public override void OnSpawn(object sender, EventArgs e) {
        base.OnSpawn(sender, e);
        m_skill2.OnSpawn(sender, e);

        m_atkNum = 0;
        m_sonT = -1;
    }

    public override void OnDespawn(object sender, EventArgs e) {
        m_skill2.OnDespawn(sender, e);
        StopAllShootParticle();
    }

    public override void CastSkill(int skillNum) {
        if (skillNum == 1) {
            // Copies this skill's target, troop, damage and group fields onto m_skill2 before
            // casting, because m_skill2 reads only its own fields. m_skill2.CastSkill does nothing
            // if there are no targets.
            m_skill2.m_targets = m_targets;
            m_skill2.m_tTroop = m_tTroop;
            m_skill2.m_delHp = m_delHp;
            m_skill2.m_groupIndex = m_groupIndex;
            m_skill2.CastSkill(0);
        } else {
            if (!(m_targets.Count > 0)) {
                return;
            }
            transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
            m_atkNum = m_attackTimes;
            // Resetting m_t makes the first volley open one full m_interval after the cast.
            m_t = 0;
        }

    }
    public override void ClearTargets() {
        base.ClearTargets();
        m_skill2.ClearTargets();
    }
}
