/*
 * Passes a mothership attack on to an FVWeaponManAttack component. It sets the handle, calls Init,
 * copies the target, troop, damage, group and buff data and starts the attack; on end it clears
 * the targets. A temporary instance is shown only while attacking.
 */
using UnityEngine;

public class FVHumanAttack : FVMothershipWeaponBase {

    public FVWeaponManAttack m_attack;
    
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
        m_attack.ClearTargets();
        if (m_isTemp) {
            gameObject.SetActive(false);
        }
    }

    public override void SetMove(bool isMove) {
        m_attack.SetMove(isMove);
    }
}
