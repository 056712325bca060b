/*
 * Charge-style mothership weapon that hands the shared attack data (targets, target troops, hp
 * changes, group indexes and buffs) to its FVWeaponManAttack01 child and starts it. Ending clears
 * the child's targets and hides a temporary instance, and movement is delegated to the child.
 */
using UnityEngine;

public class FVEQT_Human_Att_B_1 : FVMothershipWeaponBase
{
    public FVWeaponManAttack01 m_attack;//冲锋武器1

    public override void PlayAttackDebug()
    {
        PlayAttack();
    }

    //播放攻击效果
    public override void PlayAttack()
    {
        if (m_isTemp)
        {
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

    //结束攻击效果
    public override void EndAttack()
    {
        m_attack.ClearTargets();

        if (m_isTemp)
        {
            gameObject.SetActive(false);
        }
    }

    //设置子对象是否移动
    public override void SetMove(bool isMove)
    {
        m_attack.SetMove(isMove);
    }
}
