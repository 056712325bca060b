/*
 * Fires a timed round of shells at one of two fixed aim transforms rather than at the selected
 * target. Update paces the round through SelectTarget and CalcDamageShoot, and ShootTarget records
 * the shot and starts the shoot animation. ShootTargetByAnim spawns a pooled shell from the given
 * muzzle and plays that muzzle's particle. Which aim transform is used depends on WorldMapMgr's
 * hideObjectForBattle flag at the moment each shell is spawned. Unlike ShootShells, there is no
 * delay before the first shot and no leftover-damage step.
 */
using UnityEngine;

public class ShootShells_out : ShootBase {



    public GameObject Shootparticleprefab;

    public Transform[] shootPoints;
    /// <summary>
    /// This needs at least two entries: index 1 is used while hideObjectForBattle is set, and index
    /// 0 otherwise.
    /// </summary>
    public Transform[] shootTargetList;
    Transform shootTarget;
    
     ParticleSystem[] shootparticles;
     

    bool isinit;

    bool hasShootAnimPlayed = false;

    int m_damage;
    /// <summary>
    /// This is a separate static from the one in ShootShells, so this class makes its own
    /// container, also named "AllShells".
    /// </summary>
    static GameObject allBullets = null;
    

    public override void StartShootRound()
    {
        initStartShoot();
        CalcDamageCount();
        InitShoot(3.5f, 6, 0.5f);
       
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

        hasShootAnimPlayed = false;
        m_target = target;
        m_damage = damage;
        // m_target is stored, but ShootTargetByAnim aims at an entry of shootTargetList instead.
        GetComponent<CombatComponent>().playShoot();
    }

    public override void ShootTargetByAnim(int shootindex)
    {
        // The aim is chosen anew for each shell, so if the flag changes mid-round, later shells go
        // to the other transform.
        if (WorldMapMgr.getInstance().hideObjectForBattle == true)
        {
            shootTarget = shootTargetList[1];
        }
        else
        {
            shootTarget = shootTargetList[0];
        }

        Transform shootpoint = shootPoints[shootindex];
        if (shootpoint == null)
        {
            Debug.Log("Wrong shoot point index" + shootindex);
            return;
        }

        GameObject bullet = PoolManager.Spawn("shell");

        bullet.transform.parent = allBullets.transform;
        // Only the first shell after each ShootTarget carries the shot's damage.
        bullet.GetComponent<Shell>().Init(shootpoint.position, shootTarget, m_speed, hasShootAnimPlayed ? 0 : m_damage, 0);
        // Only ShootTarget clears this again.
        hasShootAnimPlayed = true;

        
        shootparticles[shootindex].Play();

        SoundManager.PlayRandom2DSound("sfx_bat_gunboat_fire", false, 6, transform.position);
    }




   

    protected void Awake()
    {
        isinit = false;
        if (allBullets == null)
        {
            allBullets = new GameObject("AllShells");
            allBullets.transform.parent = ContainerMgr.Instance.FightFX;
        }
        base.Awake();
        

        

        

        InitParticle();
    }

    void InitParticle()
    {
        // There is one muzzle particle per shoot point, indexed the same way as shootPoints.
        shootparticles = new ParticleSystem[shootPoints.Length];

        for (int i = 0; i < shootPoints.Length; i++)
        {
            shootparticles[i] = ((GameObject)Instantiate(Shootparticleprefab)).GetComponent<ParticleSystem>();
            shootparticles[i].transform.parent = shootPoints[i];
            shootparticles[i].transform.position = shootPoints[i].position;
            shootparticles[i].Stop();
        }

        
    }

    // Update is called once per frame
    void Update()
    {
        UpdateShoot();
    }

    void UpdateShoot()
    {

        // The round ends once ShootTarget has run shootCount times; m_t then stops advancing.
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
