/*
 * Fires a round of pooled missiles from one shoot point on a fixed timetable. StartShootRound sets
 * up the round, and Update spaces the shots over the round's time. Each ShootTarget spawns a
 * missile, hands it the target and damage, and counts the shot; once the shot count is reached,
 * ProcessLeftDamage runs every frame.
 */
using UnityEngine;

public class CityShootMissile : ShootBase
{
    public Transform m_shootPoint;
    bool isinit = false;

    /// <summary>
    /// Shared by every instance: all missiles go under one container, created by the first Awake.
    /// </summary>
    private static GameObject allBullets;

    public override void StartShootRound()
    {
        initStartShoot();
        CalcDamageCount();
        InitShoot(3.5f, 3,0.5f); ;//发射时间 总发射次数 命中率
    }
    public override void ShootTarget(Transform target, int damage, bool isShootDamage)
    {
        if (damage < 0)
            Debug.LogError("Wrong damage");
        //计算发射个数
        m_shootNum++;
        //计算总伤害
        if (damage > 0)
            m_damageNow += damage;
        //计算总伤害发射次数
        if (isShootDamage)
            m_shootNumWithDamage++;
        //特效
        GameObject bullet = PoolManager.Spawn("skillmissile", false);
        bullet.transform.parent = allBullets.transform;
        // The missile hurts the targets in its lists when it lands; a null target sends it back
        // to the pool in Init.
        SkillMissile missile = bullet.GetComponent<SkillMissile>();
        if (target != null)
        {
            missile.enemyCombat.Add(target.GetComponent<CombatComponent>());
            missile.m_damage.Add(damage);
        }
        missile.Init(m_shootPoint.position, target, m_speed, false, Vector3.zero, 0);
        //音效
        SoundManager.PlayRandom2DSound("sfx_bat_destroyer_fire", false, 4, this.transform.position);
    }

	protected void Awake ()
    {
        isinit = false;
        if (allBullets == null)
        {
            allBullets = new GameObject("AllMissiles");
            allBullets.transform.parent = ContainerMgr.Instance.FightFX;
        }

        // This Awake hides the base one, so the base setup runs only through this call.
        base.Awake();
	}


    void Update()
    {
        UpdateShoot();
    }

    //----------------------------------------------------
    void UpdateShoot()
    {
        if (m_shootNum == shootCount)
        {
            ProcessLeftDamage();//发射结束,判断剩余伤害
            return;
        }
        // Maps elapsed time to a shot slot: with shootCount 3 and shootTime 3.5, slots open at 0,
        // about 1.17 and about 2.33 seconds, and a shot is made whenever the slot reaches the
        // number of shots already fired.
        int nowShootCount= (int)(m_t * shootCount / shootTime);
        if (nowShootCount >= m_shootNum)
        {
            SelectTarget();
            CalcDamageShoot();
        }

        m_t += Time.deltaTime;
    }

}
