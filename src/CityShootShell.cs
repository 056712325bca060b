/*
 * Fires shells for a city building whose firing is driven by an animation. ShootTarget counts the
 * shot, stores the target and damage, and starts the fire animation. The delegate forwards the
 * animation's event to ShootTargetByAnim, which spawns the shell, plays the muzzle particle and
 * sound, and fires a damage-free companion shell from a second point when one exists. Init links
 * this shooter to the delegate under the battle creator, and the delegate's setup assigns the
 * shoot points and calls InitParticle, which must run before any shot.
 */
using UnityEngine;

public class CityShootShell : ShootBase
{
    public CityShootShellDelegate m_citySSDelegate=null;
    public Transform m_shootPoint;
    public Transform m_shootPoint2;
    public GameObject Shootparticleprefab;
    private ParticleSystem shootparticles;
    private ParticleSystem shootparticles2;
    bool isinit = false;

    private static GameObject allBullets;
    /// <summary>
    /// Cleared by ShootTarget and set by the first ShootTargetByAnim after it, so one animation can
    /// fire several shells but only the first carries the damage.
    /// </summary>
    bool hasShootAnimPlayed = false;//开火动画
    int m_damage;
    public override void StartShootRound()
    {
        initStartShoot();
        CalcDamageCount();
        // The Lua constant is a percentage: 80 gives a hit ratio of 0.8.
        InitShoot(3.5f, 3, InvokeLua.Instance.GetLuaConst("SA_HitRatio.CityShootShell_Ratio") / 100f); ;//发射时间 总发射次数 命中率
    }

    public override void ShootTarget(Transform target, int damage, bool isShootDamage)
    {
        // A null target is dropped before counting, so the shot count does not advance for it.
        if (target == null)
            return;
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
        //动画
        hasShootAnimPlayed=false;
        m_target = target;
        m_damage = damage;
        m_citySSDelegate.m_cityShootAnim.Play("headquarter_fire");

    }

    public override void ShootTargetByAnim(int shootindex)
    {
        // The target is left over from the last ShootTarget; if it is gone, the building returns
        // to idle without firing.
        if (m_target == null)
        {
            GetComponent<CombatComponent>().playIdle();
            return;
        }
        Transform shootPoint = m_shootPoint;
        if (shootPoint == null)
        {
            Debug.Log("Wrong shoot point index" + shootindex);
            return;
        }
        GameObject bullet = PoolManager.Spawn("shell", false);
        bullet.transform.parent = allBullets.transform;
        // Only the first shell after each ShootTarget carries the shot's damage.
        bullet.GetComponent<Shell>().Init(shootPoint.position, m_target, m_speed, hasShootAnimPlayed ? 0 : m_damage, 0);

        if (!hasShootAnimPlayed)
        {
            hasShootAnimPlayed = true;
        }
        m_aim.StartAimTarget(m_target);
        shootparticles.Play();
        //音效
        SoundManager.PlayRandom2DSound("sfx_bat_gunboat_fire", false, 6, this.transform.position);
        CheckP2Shoot(m_target, bullet);
    }
    void CheckP2Shoot(Transform target, GameObject follow)
    {
        if (m_shootPoint2 == null)
            return;
        shootparticles2.Play();

        GameObject bullet = PoolManager.Spawn("shell", false);
        bullet.transform.parent = allBullets.transform;
        // The second shell has zero damage and follows the first, so it flies a parallel path
        // beside it.
        bullet.GetComponent<Shell>().Init(m_shootPoint2.position, target, m_speed, 0, 0, follow.GetComponent<Shell>());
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
    }
    /// <summary>
    /// Each muzzle particle is created under its shoot point and stays stopped until a shot plays
    /// it; a missing shoot point leaves its particle unset.
    /// </summary>
    public void InitParticle()
    {
        if (m_shootPoint != null)
        {
            shootparticles = (Instantiate(Shootparticleprefab) as GameObject).GetComponent<ParticleSystem>();
            shootparticles.transform.parent = m_shootPoint;
            shootparticles.transform.position = m_shootPoint.position;
            shootparticles.transform.rotation = m_shootPoint.rotation;
            shootparticles.Stop();
        }

        if (m_shootPoint2 != null)
        {
            shootparticles2 = (Instantiate(Shootparticleprefab) as GameObject).GetComponent<ParticleSystem>();
            shootparticles2.transform.parent = m_shootPoint2;
            shootparticles2.transform.position = m_shootPoint2.position;
            shootparticles2.transform.rotation = m_shootPoint2.rotation;
            shootparticles2.Stop();
        }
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
        // Uses the same timetable as the missile shooter: slot = floor(m_t * shootCount /
        // shootTime).
        int nowShootCount = (int)(m_t * shootCount / shootTime);
        if (nowShootCount >= m_shootNum)
        {
            SelectTarget();
            CalcDamageShoot();

        }

        m_t += Time.deltaTime;
    }

    /// <summary>
    /// Clearing the delegate's links and disabling its animator keeps later fire events from
    /// reaching this destroyed shooter.
    /// </summary>
    void OnDestroy()
    {
        if (m_citySSDelegate != null)
        {
            m_citySSDelegate.Reset();
            m_citySSDelegate.m_cityShootAnim.enabled = false;
        }
    }

    /// <summary>
    /// A null creator, or one with no CityShootShellDelegate among its children, leaves the shooter
    /// unlinked.
    /// </summary>
    public void Init(BattleObjCreator creator)
    {
        if (creator != null)
        {
            m_citySSDelegate = creator.transform.GetComponentInChildren<CityShootShellDelegate>();
            if (m_citySSDelegate != null)
            {
                m_citySSDelegate.Init(transform, this);
            }
            else
                Debug.LogError("no city shoot obj");
        }
    }
}
