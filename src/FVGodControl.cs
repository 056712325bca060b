/*
 * Fires a projectile from the weapon's current position to its first target, or to the point where
 * the target troop intercepts it, then shows a hit effect and flies back. PlayAttack picks the end
 * point and starts the move, MoveEnd plays the hit and starts the return, and ReturnEnd remounts
 * the weapon. m_isEndAttack gates ClearTarget so targets are kept while in flight.
 */
using UnityEngine;

public class FVGodControl : FVMothershipWeaponBase
{
    public FVWeaponMove m_moveCom;
    public Vector3 curPos;
    public Vector3 targetPos;
    public GameObject m_hitObj;
    public GameObject m_hit;
    public GameObject m_hitSpecialObj;
    public GameObject m_hitSpecial;
    public bool m_beIntercepted;
    public bool m_isEndAttack;
    public MissileType m_missileType;

    public override MissileType missileType
    {
        get
        {
            return m_missileType;
        }
    }

    //播放Debug攻击效果
    public override void PlayAttackDebug()
    {
        // The debug flight uses the preset curPos and targetPos and is never intercepted.
        m_beIntercepted = false;
        m_isEndAttack = false;
        SoundManager.PlayBattle2DSound(m_playAttackSound, false, curPos);
        m_moveCom.MoveToTarget(targetPos, MoveEndDebug, false);
        SetMove(true);
    }

    public void MoveEndDebug()
    {
        GameObject hit = null;
        if (m_beIntercepted)
        {
            hit = Instantiate(m_hitSpecialObj) as GameObject;
        }
        else
        {
            hit = Instantiate(m_hitObj) as GameObject;
            SoundManager.PlayBattle2DSound(m_explodeSound, false, targetPos);
        }

        hit.transform.position = targetPos;

        Destroy(hit, 0.5f);
        m_moveCom.MoveToTarget(curPos, ReturnEnd, false);
        m_isEndAttack = true;
        ClearTarget();
    }

    //播放攻击效果
    public override void PlayAttack()
    {
        if (m_isTemp)
        {
            gameObject.SetActive(true);
        }

        m_beIntercepted = false;
        m_isEndAttack = false;

        Vector3 p = m_targets[0];

        // With no target troop the projectile goes straight to the first target.
        if (m_tTroop[0] != null)
        {
            // GetPoint reports whether the projectile is intercepted and writes the interception
            // point into p.
            m_beIntercepted = m_tTroop[0].GetPoint(this.transform.position, m_targets[0], out p,missileType);

            if (!m_beIntercepted)
            {
                // When not intercepted, p is reset to the target, so whatever GetPoint wrote is
                // discarded.
                p = m_targets[0];
            }
        }

        curPos = m_shipWeapon.m_weaponCurPos[m_id];
        targetPos = p;

        SoundManager.PlayBattle2DSound(m_playAttackSound, false, curPos);

        m_moveCom.MoveToTarget(targetPos, MoveEnd, false);

        SetMove(true);
    }

    //结束攻击效果
    public override void EndAttack()
    {
        if (m_isTemp)
        {
            gameObject.SetActive(false);
        }
    }

    public override void OnDespawn(object sender, System.EventArgs e)
    {
        base.OnDespawn(sender, e);

        // Hides hit objects that may still be active when the weapon goes back to the pool.
        if (m_hit != null)
        {
            m_hit.SetActive(false);
        }

        if (m_hitSpecial != null)
        {
            m_hitSpecial.SetActive(false);
        }
    }

    //对象池激活
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        //初始化时方法
        base.OnSpawn(sender, e);

        m_moveCom.m_isMove = false;
        m_moveCom.m_callback = null;
        // Set true first so the ClearTarget override actually clears leftover targets.
        m_isEndAttack = true;
        ClearTarget();
    }

    //主炮移动结束
    public void MoveEnd()
    {
        transform.parent = m_motherShip.m_troopHandle.transform;
        GameObject hit = null;
        if (m_beIntercepted)
        {
            hit = Instantiate(m_hitSpecialObj) as GameObject;
        }
        else
        {
            // Damage and buff display happen only on an unintercepted hit; an intercepted one
            // shows the special effect with no sound.
            SetShowSkillHpAnim();
            hit = Instantiate(m_hitObj) as GameObject;
            SoundManager.PlayBattle2DSound(m_explodeSound, false, targetPos);
        }

        hit.transform.position = targetPos;

        // The hit effect lives half a second, and the return move starts at once.
        Destroy(hit, 0.5f);
        m_moveCom.MoveToTarget(curPos, ReturnEnd, false);
        m_isEndAttack = true;
        ClearTarget();
    }

    //设置掉血
    public void SetShowSkillHpAnim()
    {
        if (m_tTroop[0] != null)
        {
            m_tTroop[0].ShowSkillHpInfo(m_groupIndex[0], m_delHp[0], 1, 0f);
        }

        if (m_tTroop[0] != null && m_targetBuffs.Length > 0)
        {
            m_tTroop[0].CheckShipGroupBuffsShow(m_targetBuffs);
        }
    }

    //回归结束
    public void ReturnEnd()
    {
        transform.parent = m_motherShip.transform;
        transform.localPosition = m_shipWeapon.GetWeaponPos(ePart, m_id);
        transform.localRotation = Quaternion.Euler(0, 0, 0);

        SetMove(false);

        EndAttack();
    }

    public override void ClearTarget()
    {
        if (m_isEndAttack)
        {
            base.ClearTarget();
        }
    }
}
