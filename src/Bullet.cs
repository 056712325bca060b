/*
 * Flies a pooled projectile in a straight line from a launch point to an aim point. When its
 * flight time runs out, it resolves the shot against the target's CombatComponent as damage with a
 * hit effect, a shield hit, or a miss effect. Awake builds the child effects once and subscribes
 * to the pool's spawn and despawn events, OnSpawn resets per-flight state, and Init arms the
 * flight. Update then moves the bullet until ProcessEnd schedules its return to the pool. A miss
 * effect takes a slot on the enemy through AddMissP, and OnDespawn gives it back with DecMissP.
 */
using UnityEngine;
using System;
public class Bullet : MonoBehaviour
{
    private GameObject miss_particle;
    private GameObject hit_particle;
    public GameObject miss_p_prefab;
    public GameObject hit_p_prefab;
    /// <summary>
    /// One slot per entry of specialEffectPrefabs, filled lazily by CheckShowSpecial and reused
    /// across pool cycles.
    /// </summary>
    private GameObject[] specialEffect_particles;
    /// <summary>
    /// One-based: 0 means the plain bullet mesh, and n means specialEffectPrefabs[n - 1] is shown
    /// instead; Init stores it so ProcessEnd hides the same effect.
    /// </summary>
    public int m_specialIndex=0;
    public GameObject[] specialEffectPrefabs;
    private Transform m_target;
    /// <summary>
    /// Ground-level point where the miss effect plays; on a zero-damage shot it lies beyond the aim
    /// point.
    /// </summary>
    private Vector3 m_impactPoint;
    public Vector3 m_targetPosition;
    CombatComponent enemyCombat;

    private Transform mytransform;
    private float m_speed;
    private float m_lifetime;
    private float m_t;
    private bool isEnable;
    private bool isForceMiss;
    private int m_damage;
    /// <summary>
    /// Set only when this flight played a miss effect and took a slot with AddMissP, so OnDespawn
    /// releases exactly the slot that was taken.
    /// </summary>
    private bool hasPlayMissP = false;

    GameObject m_bulletMesh = null;
    public void OnSpawn(object sender, EventArgs e)
    {
        // isEnable is left false here, so the bullet stays still until Init sets it.
        m_t = 0;
        hasPlayMissP = false;
        GameUtils.SetVisible(m_bulletMesh, true);
        miss_particle.particleSystem.Stop();
        hit_particle.particleSystem.Stop();

        HideAllSpecial();
    }
    public void OnDespawn(object sender, EventArgs e)
    {
        isEnable = false;
        GameUtils.SetVisible(m_bulletMesh, true);
        miss_particle.particleSystem.Stop();
        hit_particle.particleSystem.Stop();

        // Clearing the flag after DecMissP keeps a second despawn from releasing the same slot
        // twice.
        if (hasPlayMissP)
        {
            if(enemyCombat!=null)
                enemyCombat.DecMissP();
            hasPlayMissP = false;
        }
    }

    private void HideAllSpecial()
    {
        for (int i = 0; i < specialEffect_particles.Length; ++i)
        {
            if (specialEffect_particles[i] != null)
            {
                specialEffect_particles[i].particleSystem.Stop();
            }
        }
    }
    /// <summary>
    /// Only the upper bound is checked; the effect object is created on first use, placed at the
    /// bullet and parented to it so it moves with the bullet.
    /// </summary>
    private void CheckShowSpecial(int index)
    {
        if (index >= specialEffect_particles.Length)
        {
            Debug.LogError("mistake missile special show" + index);
            return;
        }

        if (specialEffect_particles[index] == null)
        {

            specialEffect_particles[index] = Instantiate(specialEffectPrefabs[index]) as GameObject;
            specialEffect_particles[index].transform.position = transform.position;
            specialEffect_particles[index].transform.rotation = transform.rotation;
            specialEffect_particles[index].transform.parent = transform;
        }
        specialEffect_particles[index].particleSystem.Play();
    }
    private void CheckHideSpecial(int index)
    {
        if (index >= specialEffect_particles.Length)
        {
            Debug.LogError("mistake missile special hide" + index);
            return;
        }

        if (specialEffect_particles[index] != null)
        {
            specialEffect_particles[index].particleSystem.Stop();
        }
    }

    /// <summary>
    /// Both effects are created once per pooled bullet and parented to it, then stopped and
    /// repositioned rather than recreated on each flight; the child named Bullet must exist because
    /// its visibility is toggled every flight.
    /// </summary>
    void Awake()
    {
        miss_particle = Instantiate(miss_p_prefab) as GameObject;
        miss_particle.particleSystem.Stop();
        miss_particle.transform.parent = transform;

        hit_particle = Instantiate(hit_p_prefab) as GameObject;
        hit_particle.particleSystem.Stop();
        hit_particle.transform.parent = transform;

        //specialEffectPrefabs
        specialEffect_particles = new GameObject[specialEffectPrefabs.Length];

        mytransform = transform;
        GetComponent<PoolObject>().Spawned += OnSpawn;
        GetComponent<PoolObject>().Despawned += OnDespawn;

        m_bulletMesh = mytransform.FindChild("Bullet").gameObject;

        isEnable = false;
    }



    // Update is called once per frame
    void Update()
    {
        if (!isEnable)
            return;

        // Runs before the move, so a target that died or vanished this frame turns the shot into a
        // miss.
        CheckTarget();

        //move
        m_t += Time.deltaTime;
        // Forward was set by LookAt in Init, so moving speed times elapsed time along it reaches
        // the aim point when m_t reaches m_lifetime.
        mytransform.Translate(mytransform.forward * m_speed * Time.deltaTime, Space.World);

        if (m_t >=m_lifetime)
            ProcessEnd();
    }

    private void CheckTarget()
    {
        // A forced miss sticks for the rest of the flight, even if the target's state changes
        // back.
        if (isForceMiss)
            return;
        if (m_target == null||enemyCombat==null||!enemyCombat.isAlive())
            isForceMiss = true;
    }

    private void ProcessEnd()
    {

        float s = UnityEngine.Random.value;
        isEnable = false;


        // Delay before the pool takes the bullet back; it is raised to 2 seconds when a hit or
        // miss effect plays so the effect is not cut off.
        float life = 0.5f;
        if (m_specialIndex > 0)
        {
            CheckHideSpecial(m_specialIndex - 1);
        }
        else
        {
            GameUtils.SetVisible(m_bulletMesh, false);
        }

        //逻辑
        if (enemyCombat == null)
        {
            // With no CombatComponent on the target there is nothing to resolve, and only the
            // visual ends.
            PoolManager.Despawn(gameObject, life);
            return;
        }

        // Init aims zero-damage shots off the target, so zero damage and a forced miss take the
        // same path.
        if (isForceMiss || m_damage <= 0 )//failure
        {
            // A shield absorbs the shot with no damage and no miss effect.
            if (enemyCombat.m_isShield)
            {
                enemyCombat.shieldAttacked();
            }
            else if (enemyCombat.CheckCanPlayMissP())
            {
                // Miss effects are capped per enemy by CheckCanPlayMissP; past the cap the miss
                // passes with no effect and the short 0.5 second delay.
                life = 2f;
                miss_particle.transform.position = GameUtils.GetVector3AssinHeight(m_impactPoint, 0.1f);
                miss_particle.particleSystem.Play();
                //显示miss伤害
                SoundManager.PlayRandom2DSound("sfx_bat_hit_miss_small", false, 6, transform.position);
                enemyCombat.AddMissP();
                hasPlayMissP = true;
            }
        }
        else //success
        {
            if (enemyCombat.m_isShield)
            {
                enemyCombat.shieldAttacked();
            }
            else
            {
                life = 2f;
                // The hurt animation is suppressed here; addHp still applies the enemy's
                // correction pool and clamping.
                enemyCombat.addHp(-m_damage, false);
                hit_particle.transform.position = enemyCombat.m_hurtPoint.transform.position;
                hit_particle.particleSystem.Play();
                //显示伤害
                SoundManager.PlayRandom2DSound("sfx_bat_hit_by_hovercraft", false, 4, transform.position);
            }
        }

        PoolManager.Despawn(gameObject, life);
    }
    /// <summary>
    /// A null target returns the bullet to the pool at once. When follow is given, the bullet
    /// copies that bullet's aim offset instead of rolling its own.
    /// </summary>
    public void Init(Vector3 startPos, Transform target, float speed, int damage,int specialIndex,Bullet follow=null)
    {
        if(target==null)
        {
            PoolManager.Despawn(gameObject);
            return ;
        }

        transform.position = startPos;
        m_target = target;
        m_speed = speed;
        if (follow == null)
        {
            //目标方式
            float minmagnineg = 0.1f;
            float maxmagnineg = 0.25f;
            Vector2 magineg = Vector2.zero;
            Vector3 missPos = Vector3.zero;

            // Each offset component has a size from 0.1 to 0.25 and a random sign: ran1 = 0.5
            // gives 0.1 + 0.15 * 0.5 = 0.175, and ran1 = -0.5 gives -0.1 - 0.075 = -0.175.
            float ran1 = UnityEngine.Random.Range(-1f, 1f);
            if (ran1 > 0)
                magineg.x =  minmagnineg + (maxmagnineg - minmagnineg) * ran1;
            else
                magineg.x = -minmagnineg + (maxmagnineg - minmagnineg) * ran1;

            float ran2 = UnityEngine.Random.Range(-1f, 1f);
            if (ran2 > 0)
                magineg.y = minmagnineg + (maxmagnineg - minmagnineg) * ran2;
            else
                magineg.y = -minmagnineg + (maxmagnineg - minmagnineg) * ran2;

            float s = UnityEngine.Random.value;
            // A damaging shot aims at the target itself; a zero-damage shot aims a quarter of the
            // offset away and shows its miss effect at the full offset.
            if (damage > 0)
            {
                m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
                missPos = m_impactPoint;
            }
            else
            {
                m_impactPoint.Set(m_target.position.x + magineg.x, 0, m_target.position.z + magineg.y);
                missPos.Set(m_target.position.x + magineg.x / 4f, 0, m_target.position.z + magineg.y / 4f);
            }
            // The aim point is given the launch height through GetVector3AssinHeight.
            m_targetPosition = GameUtils.GetVector3AssinHeight(missPos, transform.position.y);
        }
        else
        {
            // Shifts the leader's aim point by the gap between the two launch points, so both
            // bullets fly parallel paths; the leader should already be at its start position when
            // this runs.
            m_targetPosition = follow.m_targetPosition + startPos - follow.transform.position;
        }
        this.transform.LookAt(m_targetPosition);
        

        // Flight time is distance over speed: 10 units at speed 5 gives 2 seconds. Speed must be
        // positive for this to be finite.
        m_lifetime = (m_targetPosition - startPos).magnitude / speed;
        
        m_damage = damage;
        // Read once here; CheckTarget then re-checks it every frame.
        enemyCombat = m_target.GetComponent<CombatComponent>();
        isEnable = true;
        isForceMiss = false;

        // The special effect replaces the mesh for the whole flight.
        if (specialIndex > 0)
        {
            GameUtils.SetVisible(m_bulletMesh, false);
            CheckShowSpecial(specialIndex - 1);
        }
        else
        {
            GameUtils.SetVisible(m_bulletMesh, true);
        }
        m_specialIndex = specialIndex;
    }

}
