/*
 * A pooled projectile that moves in a straight line onto an impact point, then damages a
 * caller-supplied set of enemies or lands as a miss. Init places it and sets its speed, delay and
 * target, while the caller fills the public enemyCombat and m_damage lists. Update waits out
 * waitTime, checks whether any target survives, and moves the missile. When the flight time ends,
 * it hides the mesh, hands the object to PoolManager.Despawn, and plays damage, sounds and the
 * optional explosion. The pool's Despawned event restores the mesh and stops every effect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkillMissile : MonoBehaviour
{
    GameObject miss_particle;
    GameObject hit_particle;

    public GameObject miss_p_prefab;
    public GameObject hit_p_prefab;
    public GameObject follow_p_prefab;

    Transform m_target;
    Vector3 m_impactPoint;

    float m_lifetime;
    float m_t;
    Transform mytransform;
    bool isEnable = false;

    float waitTime = 0.0f;
    Vector3 flyforward;
    Vector3 m_startPos; //初始时的世界绝对坐标
    float m_speed;
    public float m_vAcc;
    public float m_hAcc;
    /// <summary>
    /// Parallel to m_damage: HurtEnemys deals m_damage[i] to enemyCombat[i], so m_damage needs at
    /// least as many entries.
    /// </summary>
    public List<CombatComponent> enemyCombat;
    public List<int> m_damage;
    /// <summary>
    /// Set by CheckTarget once the target or every enemy is gone, and kept until the next Init.
    /// </summary>
    public bool isForceMiss;

    GameObject m_trail;
    bool needEableTrail;

    private GameObject m_skillMissileMesh;

    /// <summary>
    /// When false, landing plays no explosion effect and no impact sound.
    /// </summary>
    bool m_needExplode;
    public TrailRenderer m_trailRender;


    //Reset as Spawn
    public void OnSpawn(object sender, System.EventArgs e)
    {
        // Both pool events clear the target lists, so callers must fill them after the missile is
        // spawned.
        m_t = 0; //从 Rest那里继承来的。
        if (m_trail)
        {
            m_trail.particleSystem.Stop();
        }

            m_trailRender.enabled = false;

        waitTime = 0;
        ResetTargetDamage();

        m_needExplode = false;
    }

    //Reset as Despawn
    public void OnDespawn(object sender, System.EventArgs e)
    {

        waitTime = 0;
        if (m_trail)
        {
            m_trail.particleSystem.Stop();
        }
        
            m_trailRender.enabled = false;
        miss_particle.particleSystem.Stop();
        hit_particle.particleSystem.Stop();

        // The mesh is hidden on impact, so it is made visible again before reuse.
        GameUtils.SetVisible(m_skillMissileMesh, true);
        ResetTargetDamage();
        m_needExplode = false;
    }

    // Called when Missil is despawned created.
    private void ResetTargetDamage()
    {
        enemyCombat.Clear();
        m_damage.Clear();
    }

    void Awake()
    {
        miss_particle = GameObject.Instantiate(miss_p_prefab,
                                               transform.position,
                                               transform.rotation) as GameObject;
        miss_particle.particleSystem.Stop();
        miss_particle.transform.parent = transform;

        hit_particle = GameObject.Instantiate(hit_p_prefab,
                                               transform.position,
                                               transform.rotation) as GameObject;
        hit_particle.particleSystem.Stop();
        hit_particle.transform.parent = transform;

        // With optmizeFightFX set, no trail particle exists, which is why every use of m_trail is
        // null-checked.
        if (!CustomResManager.optmizeFightFX)
        {
            m_trail = GameObject.Instantiate(follow_p_prefab,
                                        transform.position,
                                        transform.rotation) as GameObject;
            m_trail.particleSystem.Stop();
            m_trail.transform.parent = transform;
        }

        mytransform = transform;
        GetComponent<PoolObject>().Spawned += new EventHandler(OnSpawn);
        GetComponent<PoolObject>().Despawned += new EventHandler(OnDespawn);

        if (m_trail)
        {
            m_trail.particleSystem.Stop();
        }

        m_trailRender.enabled = false;

        ResetTargetDamage();

        m_skillMissileMesh = mytransform.FindChild("AttackTheLessOne2").gameObject;

        m_needExplode = false;
    }

    void Update()
    {
        if (!isEnable)
        {
            return;
        }

        // Delays the start of flight; while waiting, the missile neither moves nor checks its
        // targets.
        if (waitTime > 0)
        {
            waitTime -= Time.deltaTime;
            return;
        }
        else
        {
            waitTime = 0;
        }

        CheckTarget();

        m_t += Time.deltaTime;

       
        // Moves at constant speed along a fixed direction. The flight ends on elapsed time rather
        // than on reaching the point.
        mytransform.Translate(flyforward * m_speed * Time.deltaTime, Space.World);

        if (m_t >= m_lifetime)
        {
            isEnable = false;
            PoolManager.Despawn(gameObject, 5f);
            if (m_trail)
            {
                m_trail.particleSystem.Stop();
            }

            //首先停止轨迹特效
                m_trailRender.enabled = false;

            transform.eulerAngles = Vector3.zero;


            GameUtils.SetVisible(m_skillMissileMesh, false);
            float frand = UnityEngine.Random.value;

            // A forced miss skips damage and always plays the miss sound. The explosion still
            // plays when m_needExplode is set.
            if (isForceMiss)
            {
                hit_particle.transform.position = GameUtils.GetVector3AssinHeight(m_impactPoint, 0.1f);
                if (m_needExplode)
                {
                    SoundManager.Play2DSound("sfx_hero_skill_1_sergeant_palis_impact", false, false, 1);
                    hit_particle.particleSystem.Play();
                }
                
                SoundManager.PlayRandom2DSound("sfx_bat_hit_miss_big", false, 6, transform.position);
            }
            else
            {
                HurtEnemys();
                hit_particle.transform.position = GameUtils.GetVector3AssinHeight(m_impactPoint, 0.1f);
                if (m_needExplode)
                {
                    hit_particle.particleSystem.Play();
                    SoundManager.Play2DSound("sfx_hero_skill_1_sergeant_palis_impact", false, false, 1);
                }
            }
        }
    }

    void CheckTarget()
    {
        if (isForceMiss)
        {
            return;
        }

        // An empty enemyCombat list counts as having no survivor, so such a missile always becomes
        // a forced miss.
        if (m_target == null || !CheckEnemysAlive())
        {
            isForceMiss = true;
        }
    }

    /// <summary>
    /// true represents one of enemys is alive.
    /// </summary>
    /// <returns></returns>
    bool CheckEnemysAlive()
    {
        bool findEnemyAlive = false;
        for (int i = 0; i < enemyCombat.Count; i++)
        {
            // Null and dead entries are skipped; one live entry is enough to return true.
            if (enemyCombat[i] == null || !enemyCombat[i].isAlive())
            {
                continue;
            }
            findEnemyAlive = true;
        }

        return findEnemyAlive;
    }

    void HurtEnemys()
    {
        for (int i = 0; i < enemyCombat.Count; i++)
        {
            // Destroyed entries are skipped, but the index still advances so damage stays paired
            // with its enemy.
            if (enemyCombat[i] != null)
            {
                enemyCombat[i].addHp(-m_damage[i], true);
            }
        }
    }

    /// <summary>
    /// 初始化参数。
    /// </summary>
    /// <param name="startPos">开始点</param>
    /// <param name="target">目标。</param>
    /// <param name="speed">飞行速度</param>
    public void Init(Vector3 startPos, Transform target,
                        float speed, bool isMain, Vector3 targetPosition, float waittime, bool needExplode = false)
    {
        //Destroyed test
        if (target == null)
        {
            // A null target returns the missile to the pool at once, with no flight.
            PoolManager.Despawn(gameObject);
            return;
        }


        m_hAcc = 0.5f;
        m_speed = speed;
        transform.position = startPos;
        m_startPos = startPos;

        //ramdom shoot pos
        Vector2 rd = UnityEngine.Random.insideUnitCircle;
        if (isMain)
        {

            // The main missile lands on the given targetPosition. Others land on the target's
            // current position with y set to 0.
            m_impactPoint = GameUtils.GetVector3NoHeight(targetPosition);
        }
        else
        {
            m_impactPoint.Set(target.position.x,
             0, target.position.z);
        }

        // Flight starts from a point built from the impact point by GetVector3AssinHeight with 4.
        // The distance between the two points over speed gives the flight time: 4 units at speed 8
        // gives 0.5 s.
        transform.position = GameUtils.GetVector3AssinHeight(m_impactPoint, 4f);

        m_startPos = transform.position;

        transform.LookAt(m_impactPoint);

        m_target = target;
        mytransform = transform;

        float hDistance = (m_impactPoint - m_startPos).magnitude;
        m_lifetime = hDistance / m_speed;

        flyforward = (m_impactPoint - m_startPos).normalized;
        isEnable = true;
        isForceMiss = false;

            m_trailRender.enabled = true;

        if (m_trail)
        {
            m_trail.particleSystem.Play();
        }

        // Update counts this delay down before it starts moving the missile.
        waitTime = waittime;

        m_needExplode = needExplode;
    }

}
