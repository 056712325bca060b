/*
 * Mothership weapon that passes the shared attack data, its world position and its offset from the
 * ship weapon to an FVWeaponGodAttack child and starts it. m_isAttack blocks repeats until
 * EndAttack. Movement is delegated to the missile component, not to the main attack.
 */
using UnityEngine;

public class FVGodAttack : FVMothershipWeaponBase
{
    public FVWeaponGodAttack m_attack;                  //主武器
    public FVWeaponGodAttackMissile m_missile;          //导弹


    //播放攻击效果
    public override void PlayAttack()
    {
        if (m_isAttack)
        {
            return;
        }

        // World-space offset of this weapon's current position from the ship weapon's position,
        // with no rotation applied.
        Vector3 lpos = m_shipWeapon.m_weaponCurPos[m_id] - m_shipWeapon.transform.position;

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
        m_attack.m_curPos = transform.position;
        m_attack.m_curLocalPos = lpos;

        m_attack.StartAttack();

        m_isAttack = true;
    }

    //结束攻击效果
    public override void EndAttack()
    {
        m_attack.ClearTargets();

        if (m_isTemp)
        {
            gameObject.SetActive(false);
        }

        m_isAttack = false;
    }

    //设置子对象是否移动
    public override void SetMove(bool isMove)
    {
        m_missile.SetMove(isMove);
    }
}
