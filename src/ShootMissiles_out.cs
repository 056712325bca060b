/*
 * Paces a round of missile shots over time for one unit and keeps the shot counts and damage
 * totals used by ShootBase. StartShootRound resets and configures the round through base helpers.
 * On each Update frame, UpdateShoot compares elapsed time with how many shots should have gone off
 * by now and calls the base's SelectTarget and CalcDamageShoot. ShootTarget only records the
 * shot's count, damage and target; it spawns nothing and plays no animation, and ShootTargetByAnim
 * returns at once.
 */
using UnityEngine;

public class ShootMissiles_out : ShootBase {

    private Object BulletPrefab;
    public GameObject Shootparticleprefab;
    public GameObject BoatParticlePrefab;

    public Transform shootPoint;
     ParticleSystem[] shootparticles;
     ParticleSystem boatParticle;

    bool isinit;
    /// <summary>
    /// This is static, so every instance of this class shares one "AllMissiles" container, which
    /// the first Awake creates under ContainerMgr's FightFX.
    /// </summary>
    static GameObject allBullets = null;

    bool hasShootAnimPlayed = false;

    int m_damage;
     



    public override void StartShootRound()
    {
        initStartShoot();
        CalcDamageCount();
        InitShoot(3.5f,2, 0.5f);
        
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
    }





    protected void Awake()
    {

        BulletPrefab = TerrainManager.getInstance().GetMapTroopPrefabByName("TroopMissle");
        isinit = false;
        if (allBullets == null)
        {
            allBullets = new GameObject("AllMissiles");
            allBullets.transform.parent = ContainerMgr.Instance.FightFX;
        }
        base.Awake();


       

        InitParticle();
    }

    void InitParticle()
    {
        shootparticles = new ParticleSystem[1];

        for (int i = 0; i < 1; i++)
        {
            shootparticles[i] = ((GameObject)Instantiate(Shootparticleprefab)).GetComponent<ParticleSystem>();
            shootparticles[i].transform.parent = shootPoint;
            shootparticles[i].transform.position = shootPoint.position;

            shootparticles[i].Stop();
        }
    }

    // Update is called once per frame
    void Update()
    {
        UpdateShoot();
    }

    public override void ShootTargetByAnim(int shootindex)
    {
        return;
    }

    void UpdateShoot()
    {

        // The round ends once ShootTarget has been called shootCount times; after that m_t stops
        // advancing.
        if (m_shootNum == shootCount)
        {
            return;
        }
        // Integer truncation paces the shots. With shootCount 2 and shootTime 3.5, m_t 0 gives 0
        // and m_t 1.75 gives 1, so the second shot comes due halfway through. While m_shootNum is
        // at or below this value, a shot is attempted every frame.
        int shouldShootNum = (int)(m_t * shootCount / shootTime);
        if (shouldShootNum >= m_shootNum)
        {
            SelectTarget();
            CalcDamageShoot();
        }
        m_t += Time.deltaTime;
    }
}
