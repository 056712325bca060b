/*
 * A pooled projectile that flies on a parabolic arc down to ground height at an impact point, then
 * damages a single target or shows a miss. Init derives a fixed heading, the flight time from
 * distance and speed, and a downward acceleration that brings the height to zero as that time
 * ends. Update moves it along the heading, sets its height and pitch from the arc, and resolves
 * the hit once time is up. The pool's Despawned event shows the mesh again and stops the effects.
 */
using System;
using UnityEngine;

public class SkillMissileOld : MonoBehaviour
{
    GameObject miss_particle;
    GameObject hit_particle;
    GameObject follow_particle;

    public GameObject miss_p_prefab;
    public GameObject hit_p_prefab;
    public GameObject follow_p_prefab;

    CombatComponent enemyCombat;
    Transform m_target;
    Vector3 m_impactPoint;

    float m_vSpeed;
    float m_lifetime;
    float m_t;
    Transform mytransform;
    bool isEnable = false;

    float startY;
    Vector3 flyforward;
    float m_speed;
    public float m_vAcc;
    public float m_hAcc;
    public int m_damage;
    public bool isForceMiss;

    //Reset as Spawn
    public void OnSpawn(object sender, System.EventArgs e)
    {
        m_t = 0; //从 Rest那里继承来的。
    }

    //Reset as Despawn
    public void OnDespawn(object sender, System.EventArgs e)
    {

        // The Ballistic child is hidden on landing, so it is shown again for reuse.
        GameUtils.SetVisible(mytransform.FindChild("Ballistic").gameObject, true);
        miss_particle.particleSystem.Stop();
        hit_particle.particleSystem.Stop();
        if (follow_particle)
        {
            follow_particle.particleSystem.Stop();
        }
    }

    void Awake()
    {
        miss_particle = GameObject.Instantiate(miss_p_prefab) as GameObject;
        miss_particle.particleSystem.Stop();
        miss_particle.transform.parent = transform;

        hit_particle = GameObject.Instantiate(hit_p_prefab) as GameObject;
        hit_particle.particleSystem.Stop();
        hit_particle.transform.parent = transform;
        // With optmizeFightFX set, follow_particle is never created, hence the null checks on it.
        if (!CustomResManager.optmizeFightFX)
        {
            follow_particle = GameObject.Instantiate(follow_p_prefab) as GameObject;
            follow_particle.transform.parent = transform;
            follow_particle.particleSystem.Stop();
        }
        mytransform = transform;
        GetComponent<PoolObject>().Spawned += new EventHandler(OnSpawn);
        GetComponent<PoolObject>().Despawned += new EventHandler(OnDespawn);
    }

    void Update()
    {
        if (!isEnable)
        {
            return;
        }

        CheckTarget();

        m_t += Time.deltaTime;

        //cal flyforward
        mytransform.Translate(flyforward * m_speed * Time.deltaTime, Space.World);

        // With zero vertical speed, height falls from startY to zero. With startY 2 and m_lifetime
        // 1, m_vAcc is -4, so h is 1.5 at t 0.5 and 0 at t 1.
        float h = startY + m_vSpeed * m_t + m_t * m_t * m_vAcc / 2;
        // Pitches along the arc; Mathf.Rad2Deg converts radians to degrees.
        float angle = Mathf.Atan((m_vSpeed + m_t * m_vAcc) / m_speed) * Mathf.Rad2Deg;
        mytransform.position = new Vector3(mytransform.position.x, h, mytransform.position.z);
        // The angle is negated because it is negative while falling, so the x rotation tilts the
        // missile along its descent.
        Vector3 angles = new Vector3(-angle, mytransform.rotation.eulerAngles.y, mytransform.rotation.eulerAngles.z);
        Quaternion rot = Quaternion.Euler(angles);
        mytransform.rotation = rot;

        if (m_t >= m_lifetime)
        {
            isEnable = false;
            PoolManager.Despawn(gameObject, 1.5f);

            GameUtils.SetVisible(gameObject.transform.FindChild("Ballistic").gameObject, false);

            if (follow_particle)
            {
                follow_particle.particleSystem.Stop();
            }

            float frand = UnityEngine.Random.value;

            // Negative damage or a lost target gives a miss. Zero damage takes the hit branch and
            // calls addHp(0).
            if (m_damage < 0 || isForceMiss)
            {
                miss_particle.transform.position = GameUtils.GetVector3AssinHeight(m_impactPoint,0.1f);
                miss_particle.particleSystem.Play();
                SoundManager.PlayRandom2DSound("sfx_bat_hit_miss_big", false, 6, transform.position);
            }
            else
            {
                enemyCombat.addHp(-m_damage, true);
                hit_particle.transform.position = enemyCombat.m_hurtPoint.transform.position;
                hit_particle.particleSystem.Play();
                SoundManager.PlayRandom2DSound("sfx_bat_missile_support_explosion", false, 4, transform.position);
            }
        }
    }

    void CheckTarget()
    {
        if (isForceMiss)
        {
            return;
        }

        // A lost target, or a CombatComponent that is missing or dead, turns the shot into a miss
        // from this frame on.
        if (m_target == null || enemyCombat == null || !enemyCombat.isAlive())
        {
            isForceMiss = true;
        }
    }

    /// <summary>
    /// 初始化参数。
    /// </summary>
    /// <param name="startPos">开始点</param>
    /// <param name="target">目标。</param>
    /// <param name="speed">飞行速度</param>
    /// <param name="damage">攻击值</param>
    public void Init(Vector3 startPos, Transform target,
                        float speed, int damage)
    {
        //Destroyed test
        if (target == null)
        {
            // A null target returns the missile to the pool at once, with no flight.
            PoolManager.Despawn(gameObject);
            return;
        }
        
        // position
        m_vSpeed = 0;
        // acceleration 
        m_hAcc = 0.5f;
        m_speed = speed;
        transform.position = startPos;

        //ramdom shoot pos
        Vector2 rd = UnityEngine.Random.insideUnitCircle;
        // Positive damage aims at the target's position. Otherwise the point is offset by up to
        // 0.25 units in x and z, with y at 0.
        if(damage > 0){
            m_impactPoint = GameUtils.GetVector3NoHeight(target.position);
        }else{
            m_impactPoint.Set(target.position.x + rd.x / 4,
            0, target.position.z + rd.y / 4);
        }

        // Aims at the impact point passed through GetVector3AssinHeight with the start height; the
        // drop is applied later through h in Update.
        transform.LookAt(GameUtils.GetVector3AssinHeight(m_impactPoint,transform.position.y));

        m_target = target;
        mytransform = transform;

        float hDistance = (GameUtils.GetVector3AssinHeight(m_impactPoint, transform.position.y) - startPos).magnitude;
        m_lifetime = hDistance / m_speed;
        // Chosen so that startY + m_vAcc * t² / 2 reaches 0 at t = m_lifetime. A start at height 0
        // gives zero acceleration.
        m_vAcc = -(transform.position.y * 2) / (m_lifetime * m_lifetime);

        isEnable = true;
        flyforward = transform.forward.normalized;
        startY = transform.position.y;
        m_damage = damage;
        isForceMiss = false;
        // CheckTarget relies on this component; a target without one is treated as a miss.
        enemyCombat = m_target.GetComponent<CombatComponent>();
        if (follow_particle)
        {
            follow_particle.particleSystem.Play();
        }
    }
}
