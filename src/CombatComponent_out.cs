/*
 * Tracks hit points for one battle ship and drives its death. When hp reaches 0, Update keeps
 * calling preDestroy until the ship's ShootBase reports all shot damage finished. The ship then
 * leaves its creator's list, stops moving, plays a sinking sound and sinks for three seconds
 * before it is destroyed. Hurt and fire animations play only while the relevant move component is
 * in state 1.
 */
using UnityEngine;
using System.Collections.Generic;
public class CombatComponent_out : MonoBehaviour {
    public int m_hp;
    public int m_maxHp;
    public int m_boatType;
    public int m_posIndex;
    public BattleObjCreator shipCreator;
    public GameObject m_hurtPoint;
    public Animator m_anim;
    public bool m_isDestroyed;

    public long m_troopID;
    public string m_name;
    public bool m_isMine;

    void Awake()
    {
        m_isDestroyed = false;
    }
    public void InitHP(int hp, int maxhp)
    {
        m_hp = hp;
        m_maxHp = maxhp;
    }
    void Update()
    {
        // preDestroy is retried every frame while hp is 0 until it does its work once.
        if (m_hp <= 0 && !m_isDestroyed)
        {
            preDestroy();
            
            if (m_isDestroyed)
                SoundManager.PlayRandom2DSound("sfx_bat_ship_sink", false, 3, transform.position);
        }
        // Runs every frame from the moment the ship is marked destroyed, including that same
        // frame, until the delayed Destroy removes it.
        if (m_isDestroyed)
        {
            updateSink();
            return;
        }
    }

    /// <summary>
    /// Ignored once hp is 0. The result is clamped to 0..m_maxHp, so a ship at 30 of 100 hit for
    /// -50 ends at 0, and one healed by 100 ends at 100.
    /// </summary>
    public void addHp(int hp)
    {
        if (!isAlive())//如果已死亡
        {
            return;
        }
        if (hp < 0)//如果只是受伤，播放受伤动画
        {
            Vector3 sp = Camera.main.WorldToScreenPoint(m_hurtPoint.transform.position);
            int x = GameUtils.TransTo2DFlashX((int) sp.x);
            int y = GameUtils.TransTo2DFlashY((int)sp.y);
            playHurt();
        }
        m_hp += hp;
        m_hp = Mathf.Clamp(m_hp, 0, m_maxHp);
    }

    public void playShoot()
    {
        if (GetComponent<MoveComponent_out>().m_state != 1)//如果不是移动状态，则无法开火
        {
            return;
        }
        if (m_anim != null)
        {
            m_anim.Play("Fire");
        }
    }

    public void playHurt()
    {
        if (GetComponent<MoveComponent>().m_state != 1)//如果不是移动状态，则无法播放动画
        {
            return;
        }
        if (m_anim != null)
        {
            m_anim.Play("Hurt");
        }
    }

    private void updateSink()
    {
        // Moves 0.001 units down along the ship's own axis each frame, so the sinking speed
        // depends on frame rate.
        this.transform.Translate(new Vector3(0,-0.001f,0));
    }

    private void preDestroy()//自身逻辑上的销毁，真正销毁在后面一定时间
    {
        if (m_isDestroyed)//已经死亡过一次，就不再重复处理
        {
            return;
        }

        if (!GetComponent<ShootBase>().isAllShootDamageFinish())
        {
            return;
        }

        m_isDestroyed = true;

        // Types 1 and 2 belong to the attack side and types 3 and 4 to the defend side, and types
        // 1 and 3 also lower the main-ship counters. Any other type only stops and is destroyed.
        switch (this.m_boatType)
        {
            case 1:
                shipCreator.MainAttackCount--;
                if (shipCreator.MainAttackCount < 0)
                {
                    Debug.LogError("Wrong main attack count");
                }
                shipCreator.AttackList.Remove(this.gameObject);
                break;

            case 2: shipCreator.AttackList.Remove(this.gameObject); break;
            case 3:
                shipCreator.MainDefendCount--;
                if (shipCreator.MainDefendCount < 0)
                {
                    Debug.LogError("Wrong main defend count");
                }
                shipCreator.DefendList.Remove(this.gameObject);
                break;
            case 4: shipCreator.DefendList.Remove(this.gameObject); break;
        }
        GetComponent<MoveComponent>().StopMove();
        Destroy(this.gameObject, 3f);
    }

    public bool isAlive()
    {
        return m_hp > 0;
    }

    /// <summary>
    /// True only for a type-3 ship standing in the last slot of the creator's DefendPos list.
    /// </summary>
    public bool isCity()
    {
        if (m_boatType == 3 && m_posIndex == shipCreator.DefendPos.Count - 1)
        {
            return true;
        }
        return false;
    }

}
