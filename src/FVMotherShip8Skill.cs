/*
 * Runs a two-part skill. Skill 0 fires volleys of pooled projectiles on three alternating tracks,
 * and skill 1 is handed to FVMotherShip8Skill_2 through m_skill2. CastSkill(0) faces the first
 * target and arms m_attackTimes volleys. UpdateAttack opens a volley whenever m_t passes
 * m_interval, and UpdateSonInterval calls PlayAttack once for each m_sonIntervals offset passed.
 * Spawn, despawn, target clearing and SelfUpdate are passed on to m_skill2.
 */
using System;
using System.Linq;
using UnityEngine;

public class FVMotherShip8Skill : FVMotherShipSkillBase {
    public FVMotherShip8Skill_2 m_skill2;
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
        InitShootObjBuffSize(6);
        m_sonT = -1;
        m_showTimes = 0;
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
        // Several passed offsets fire in one frame.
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
        SoundManager.PlayRandom2DSound(m_shootSoundName, false, 3, cacheTrans.position);
        int targetIndex = 0;
        // Here every sub-shot after the first goes to the second target when there is one, not
        // just those from index 2 on.
        if (m_sonIntIndex > 0) {
            if (m_targets.Count > 1)
                targetIndex = 1;
        }
        GameObject shootObj = PoolManager.Spawn(m_shootObjName, false);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootObjLog = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootObjLog.m_mother = this;
        // Cycles three tracks: sub-shots 0 to 4 use suffixes 1, 2, 3, 1, 2.
        int trackIndex = m_sonIntIndex % 3 + 1;
        shootObjLog.m_track = TrackMgr.GetTrack("mothership8_skill1_" + trackIndex);
        Vector3 iPos = m_targets[targetIndex];
        bool bhere = false;
        if (m_tTroop[targetIndex] != null) {
            // The muzzle is indexed by sub-shot, so m_shootPoint needs an entry for every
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
        m_showTimes = 0;
    }

    public override void OnDespawn(object sender, EventArgs e) {
        m_skill2.OnDespawn(sender, e);
        StopAllShootParticle();
        // Pooled shots still in this skill's buffer are removed on despawn, after m_skill2 has
        // removed its own.
        RemoveAllShootObjBuff();
    }

    public override void CastSkill(int skillNum) {
        if (skillNum == 1) {
            m_skill2.m_targets = m_targets;
            m_skill2.m_tTroop = m_tTroop;
            m_skill2.m_delHp = m_delHp;
            m_skill2.m_groupIndex = m_groupIndex;
            // Also passes m_skillID, which FVMotherShip8Skill_2 sends to the Lua battle-scale
            // lookup.
            m_skill2.m_skillID = m_skillID;
            m_skill2.CastSkill(0);
            
        } else {
            if (!(m_targets.Count > 0)) {
                return;
            }
            transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
            m_atkNum = m_attackTimes;
            m_t = 0;

            // m_showTimes is set to 1 for each cast, and PlayAttack lowers it by one on every
            // sub-shot.
            m_showTimes = 1;
        }

    }

    public override void ClearTargets() {
        base.ClearTargets();
        m_skill2.ClearTargets();
    }
}
