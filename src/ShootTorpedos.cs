/*
 * Fires a timed round of torpedoes from a single launch point. StartShootRound resets the round
 * with a hit ratio read from a Lua constant, and Update paces SelectTarget and CalcDamageShoot.
 * ShootTarget records the shot and starts the shoot animation. ShootTargetByAnim then spawns a
 * pooled torpedo at shootPoint, aimed at the stored target and carrying the stored damage, plays
 * the launch sound and turns the aim toward the target. After all shots are counted,
 * ProcessLeftDamage runs on every frame.
 */
using UnityEngine;

public class ShootTorpedos : ShootBase {

    

    public Transform shootPoint;
     
  

    bool isinit;
    int m_damage;
    /// <summary>
    /// This static "AllTopedos" container is shared by all instances of this class and is created
    /// by the first Awake.
    /// </summary>
    static GameObject allBullets = null;
    

    public override void StartShootRound()
    {
        initStartShoot();
        CalcDamageCount();
        // The constant is divided by 100, so a value of 50 is passed as 0.5.
        InitShoot(3.5f, 2, InvokeLua.Instance.GetLuaConst("SA_HitRatio.ShootTorpedo_Ratio") / 100f);
        
    }




    public override void ShootTarget(Transform target, int damage,bool isShootDamage)
    {
        if (damage < 0)
        {
            Debug.LogError("Wrong damage");
        }

        if (m_target == null)
        {
            return;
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

        m_target = target;
        m_damage = damage;

        GetComponent<CombatComponent>().playShoot();
    }

    public override void ShootTargetByAnim(int shootindex)
    {
        // With no stored target, the unit returns to idle and no torpedo is launched.
        if (m_target == null)
        {
            GetComponent<CombatComponent>().playIdle();
            return;
        }

       // shootindex does not pick a launch point, since there is only one; it appears only in the
       // log text.
       if (shootPoint == null)
        {
            Debug.Log("Wrong shoot point index" + shootindex);
            return;
        }

        GameObject bullet = PoolManager.Spawn("torpedo");

        bullet.transform.parent = allBullets.transform;
        // Every torpedo carries the full m_damage, so each call here for the same shot launches
        // another damaging torpedo.
        bullet.GetComponent<Torpedo>().Init(shootPoint.position, m_target, m_speed, m_damage, 0);
      
        SoundManager.PlayRandom2DSound("sfx_bat_submarine_fire", false, 4, transform.position);
        m_aim.StartAimTarget(m_target);
    }




    void Start()
    {
    }

    protected void Awake()
    {
        isinit = false;
        if (allBullets == null)
        {
            allBullets = new GameObject("AllTopedos");
            allBullets.transform.parent = ContainerMgr.Instance.FightFX;
        }
        base.Awake();


       

        

     

        InitParticle();
    }

    void InitParticle()
    {




    }
    public  void PlayJump()
    {

    }
    public void PlayFall()
    {
       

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
            ProcessLeftDamage();
            return;
        }

        // This waits before the first shot, and m_t is held until the wait runs out.
        if (m_shootNum == 0 && m_waitTBeforeFirst > 0)
        {
            m_waitTBeforeFirst -= Time.deltaTime;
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
