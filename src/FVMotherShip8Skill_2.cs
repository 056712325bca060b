/*
 * Fires a laser at the first target once per m_interval for m_attackTimes shots, started by
 * FVMotherShip8Skill's CastSkill(1). Each shot instantiates debugShootObjPrefab at the first
 * muzzle and aims it at the point the target troop's GetPoint reports. It then passes damage and a
 * scale from Lua to InitSkillInfo before adding the shot to the shoot-object buffer.
 */
using System;
using UnityEngine;

public class FVMotherShip8Skill_2 : FVMotherShipSkillBase {
    public MissileType m_missileType;

    public override MissileType missileType {
        get { return m_missileType; }
    }

    void Awake() {
        InitShootObjBuffSize(6);
    }

    public override void OnSpawn(object sender, EventArgs e) {
        base.OnSpawn(sender, e);
    }

    public override void OnDespawn(object sender, EventArgs e) {
        RemoveAllShootObjBuff();
    }

    public override void CastSkill(int skillNum = 0) {
        if (!(m_targets.Count > 0)) {
            return;
        }
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
        m_atkNum = m_attackTimes;
        // Starting m_t at m_interval makes the first shot fire on the next update, since any
        // positive frame time pushes m_t past the interval. Later shots come m_interval apart.
        m_t = m_interval;
    }

    void Update() {
        if (isPassiveUpdate) {
            return;
        }
        UpdateAttack();
    }

    public override void SelfUpdate() {
        UpdateAttack();
        UpdateShootObjBuff();
    }
    public void UpdateAttack() {
        if (m_atkNum <= 0)
            return;

        m_t += Time.deltaTime;
        // The strict test and the reset to zero mean the overshoot of a long frame is not carried
        // into the next interval.
        if (m_t > m_interval) {
            m_t = 0;
            m_atkNum--;
            PlayAttack();
        }
    }

    public override void PlayAttack() {
        if (!(m_targets.Count > 0)) {
            return;
        }
        int index = 0;
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        if (m_tTroop[0] != null) {
            m_tTroop[0].CheckShipGroupBuffsShow(0);
        }
        GameObject shootObj = (GameObject)UnityEngine.Object.Instantiate(debugShootObjPrefab);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.position = m_shootPoint[0].position;
        FVMotherShipLaserControl shootObjCtl = shootObj.GetComponent<FVMotherShipLaserControl>();
        Vector3 iPos = m_targets[index];
        bool bhere = false;
        if (m_tTroop[0] != null) {
            // When GetPoint returns false, iPos falls back to the raw target position.
            bhere = m_tTroop[0].GetPoint(m_shootPoint[0].position, m_targets[0], out iPos, missileType);
            if (!bhere)
                iPos = m_targets[0];
        }
        shootObjCtl.m_beIntercepted = bhere;
        shootObjCtl.Init(iPos, m_shootPoint[0].position, this);
        float bScale = 0;
        // If no Lua function is registered for GetBattleAddScale, bScale stays 0.
        LuaGetBattleAddScale battleInfo = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetBattleAddScale>(LuaMessageID.GetBattleAddScale);
        if (battleInfo != null) {
            bScale = battleInfo(m_skillID);
        }
        // An intercepted shot deals no damage.
        shootObjCtl.InitSkillInfo(m_tTroop[0], bhere ? 0 : m_delHp[0], m_groupIndex[0], m_handle, bScale);

        AddToShootObjBuff(shootObjCtl);
    }

    public void SetShowSkillHpAnim(long delHp, Vector3 pos) {
    }
}
