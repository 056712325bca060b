/*
 * Hands the attack to a FVWeaponManAttack01 component. PlayAttack copies this weapon's handle,
 * targets, troops, damage, group indices and buffs onto it, then starts it. EndAttack clears its
 * targets, and SetMove forwards the movement state to it.
 */
using UnityEngine;


public class FVEQT_Garbage_Ctl_B_1 : FVMothershipWeaponBase {
    public FVWeaponManAttack01 m_attack;
    public override void  PlayAttack (){
        if(m_isTemp){
            gameObject.SetActive(true);
        }
        // Slot 1 always fires. When IsFull, every slot fires.
        if(IsFull || m_id == 1)
        {
            m_attack.m_handle = m_motherShip;
            m_attack.Init();
            m_attack.m_targets = m_targets;
            m_attack.m_tTroop = m_tTroop;
            m_attack.m_delHp = m_delHp;
            m_attack.m_groupIndex = m_groupIndex;
            m_attack.m_targetBuffs = m_targetBuffs;
            
            m_attack.StartAttack();
        }
    }
    
    public override void  EndAttack (){
        m_attack.ClearTargets();
        if(m_isTemp){
            gameObject.SetActive(false);
        }
    }
    
    public override void SetMove(bool isMove)
    {
        m_attack.SetMove(isMove);
    }
}
