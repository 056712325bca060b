/*
 * Paces a round of torpedo launches in which ShootTarget itself spawns the pooled torpedo at
 * shootPoint toward the given target and plays the shoot animation and launch sound. No animation
 * callback step is involved. Update drives the round through SelectTarget and CalcDamageShoot
 * until ShootTarget has run shootCount times.
 */
using UnityEngine;

public class ShootTorpedos_out : ShootBase {

    

    public Transform shootPoint;
     
  

    bool isinit;

    static GameObject allBullets = null;
    public override void StartShootRound()
    {
        initStartShoot();
        CalcDamageCount();
        InitShoot(3.5f, 2, 0.5f);
        
    }




    public override void ShootTarget(Transform target, int damage,bool isShootDamage)
    {
        if (damage < 0)
        {
            Debug.LogError("Wrong damage");
        }
        m_shootNum++;
        if (damage > 0)
        {
            m_damageNow += damage;
        }
        if (isShootDamage)
        {
            m_shootNumWithDamage++;
        }

        GameObject bullet = PoolManager.Spawn("torpedo");
        bullet.transform.parent = allBullets.transform;
        // This uses the damage argument directly, so a shot counted as non-damaging still launches
        // a torpedo with whatever damage was passed.
        bullet.GetComponent<Torpedo>().Init(shootPoint.position, target, m_speed, damage, 0);

        GetComponent<CombatComponent>().playShoot();

        SoundManager.PlayRandom2DSound("sfx_bat_submarine_fire", false, 4, transform.position);
    }










    protected void Awake()
    {
        isinit = false;
        if (allBullets == null)
        {
            // This is a separate static from the one in ShootTorpedos, though the container has
            // the same name.
            allBullets = new GameObject("AllTopedos");
            allBullets.transform.parent = ContainerMgr.Instance.FightFX;
        }

        // The CombatComponent gets its Animator from the child "submarine_T1" before base.Awake
        // runs. If that child is absent, FindChild returns null and this line throws.
        GetComponent<CombatComponent>().m_anim = transform.FindChild("submarine_T1").GetComponent<Animator>();

        base.Awake();


    }






    // Update is called once per frame
    void Update()
    {
        UpdateShoot();
    }

    void UpdateShoot()
    {

        if (m_shootNum == shootCount)
        {
            return;
        }
        int shouldShootNum = (int)(m_t * shootCount / shootTime);
        if (shouldShootNum >= m_shootNum)
        {
            SelectTarget();
            CalcDamageShoot();
        }

        m_t += Time.deltaTime;
    }

  
}
