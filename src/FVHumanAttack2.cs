/*
 * Passes a mothership attack on to an FVMSWeaponNormalMissile component. PlayAttack sets the
 * handle, calls Init, copies the attack data and calls StartAttack, and the debug entry takes the
 * same path. EndAttack first asks the troop to refresh the display of this weapon's self buffs,
 * then clears the missile's targets and hides a temporary instance.
 */
using System;
using UnityEngine;

public class FVHumanAttack2 : FVMothershipWeaponBase {

    public FVMSWeaponNormalMissile m_attack;
    
    public override void PlayAttackDebug() {
        PlayAttack();
    }

    public override void PlayAttack() {
        if (m_isTemp) {
            gameObject.SetActive(true);
        }
        m_attack.m_handle = m_motherShip;
        m_attack.Init();
        m_attack.m_targets = m_targets;
        m_attack.m_tTroop = m_tTroop;
        m_attack.m_delHp = m_delHp;
        m_attack.m_groupIndex = m_groupIndex;
        m_attack.m_targetBuffs = m_targetBuffs;
        m_attack.StartAttack();
    }

    public override void EndAttack() {
        if (m_motherShip != null && m_motherShip.m_troopHandle != null) {
            m_motherShip.m_troopHandle.CheckShipGroupSelfBuffsShow(m_selfBuffs);
        }
        m_attack.ClearTargets();
        if (m_isTemp) {
            gameObject.SetActive(false);
        }
    }

    public override void SetMove(bool isMove) {
        m_attack.SetMove(isMove);
    }

    public override void OnDespawn(object sender, System.EventArgs e) {
        // The missile component is despawned before the base, so its state is reset along with
        // this weapon.
        m_attack.OnDespawn(sender, e);
        base.OnDespawn (sender, e);
    }

    
}
