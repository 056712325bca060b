/*
 * Fires a timed round of shells from several muzzle points, each with its own muzzle particle.
 * StartShootRound resets the round and passes a hit ratio read from a Lua constant, and Update
 * then paces calls to the base's SelectTarget and CalcDamageShoot. ShootTarget records the shot
 * and starts the unit's shoot animation. ShootTargetByAnim, called with a muzzle index, spawns a
 * pooled shell from that point toward the stored target. Once all shots are counted,
 * ProcessLeftDamage runs on every frame.
 */
using UnityEngine;

public class ShootShells : ShootBase {

    public GameObject Shootparticleprefab;
    public GameObject BoatParticlePrefab;
    ParticleSystem[] shootparticles;
    ParticleSystem boatParticle;

    public Transform[] shootPoints;

    bool isinit;

    bool hasShootAnimPlayed = false;

    int m_damage;
    static GameObject allBullets = null;
    

    public override void StartShootRound()
    {
        initStartShoot();
        CalcDamageCount();
        // The constant is divided by 100, so a value of 80 is passed as 0.8.
        InitShoot(3.5f, 3, InvokeLua.Instance.GetLuaConst("SA_HitRatio.ShootShell_Ratio") / 100f);
        
    }


    public override void ShootTarget(Transform target, int damage,bool isShootDamage)
    {
        if (damage < 0)
        {
            Debug.LogError("Wrong damage");
        }
        // A null target returns before m_shootNum is raised, so the shot is not counted and
        // UpdateShoot tries again on a later frame.
        if (target == null)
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

        // Clearing this makes the next shell spawned by ShootTargetByAnim carry m_damage and lets
        // the hull particle play again.
        hasShootAnimPlayed = false;
        m_target = target;
        m_damage = damage;
        GetComponent<CombatComponent>().playShoot();
    }

    public override void ShootTargetByAnim(int shootindex)
    {
        // With no target the ship returns to idle and nothing is fired.
        if (m_target == null)
        {
            GetComponent<CombatComponent>().playIdle();
            return;
        }

        // shootindex must lie inside shootPoints. The null check below only catches an unassigned
        // slot; an out-of-range index throws here.
        Transform shootpoint = shootPoints[shootindex];
        if (shootpoint == null)
        {
            Debug.Log("Wrong shoot point index" + shootindex);
            return;
        }

        GameObject bullet = PoolManager.Spawn("shell");
        
        // Shells from every ShootShells instance share the static "AllShells" container made by
        // the first Awake.
        bullet.transform.parent = allBullets.transform;
        // Only the first shell after each ShootTarget carries the shot's damage.
        bullet.GetComponent<Shell>().Init(shootpoint.position, m_target, m_speed, hasShootAnimPlayed ? 0 : m_damage, 0);


        // The hull effect plays once per ShootTarget, on the first shell, while the muzzle effect
        // below plays for every shell.
        if (hasShootAnimPlayed == false)
        {
            hasShootAnimPlayed = true;
            boatParticle.Play();
        }

        m_aim.StartAimTarget(m_target);
        shootparticles[shootindex].Play();

        SoundManager.PlayRandom2DSound("sfx_bat_gunboat_fire", false, 6, transform.position);
    }




    void Start()
    {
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
        // There is one muzzle particle per shoot point with the same indexing, so
        // shootparticles[shootindex] matches shootPoints[shootindex].
        shootparticles = new ParticleSystem[shootPoints.Length];

        boatParticle = ((GameObject)Instantiate(BoatParticlePrefab)).GetComponent<ParticleSystem>();
        boatParticle.transform.parent = this.gameObject.transform;
        boatParticle.transform.position = this.gameObject.transform.position;
        boatParticle.Stop();

        for (int i = 0; i < shootPoints.Length; i++)
        {
            shootparticles[i] = ((GameObject)Instantiate(Shootparticleprefab)).GetComponent<ParticleSystem>();
            // The particle takes the muzzle's world position and rotation and is parented to it,
            // so it follows the muzzle from then on.
            shootparticles[i].transform.position = shootPoints[i].position;
            shootparticles[i].transform.rotation = shootPoints[i].rotation;
            shootparticles[i].transform.parent = shootPoints[i];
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

        // Once the round's shots are all counted, ProcessLeftDamage runs again on every later
        // frame.
        if (m_shootNum == shootCount)
        {
           
            ProcessLeftDamage();
            return;
        }

        // This delay counts down only before the first shot, and m_t is not advanced meanwhile, so
        // pacing starts after the wait.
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
