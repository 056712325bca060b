/*
 * A pooled projectile that flies at a fixed speed toward a point derived from its target and
 * resolves after the travel time as a hit, a miss or a shield block. Init places and aims it,
 * computes its lifetime as distance divided by speed, looks up the target's CombatComponent and
 * starts either an indexed special trail or the default follow particle. Update checks the target,
 * moves it and calls ProcessEnd when the lifetime has passed. ProcessEnd applies damage or plays
 * effects through the CombatComponent and despawns through PoolManager after a delay. A miss
 * particle it plays is counted on the enemy with AddMissP, and OnDespawn removes it again with
 * DecMissP.
 */
using UnityEngine;

public class Torpedo : MonoBehaviour {

    private GameObject miss_particle = null;
    private GameObject hit_particle = null;
    private GameObject follow_particle = null;
    /// <summary>
    /// Counts down in UpdateFollowParticleDestroy; the follow particle object is deactivated once
    /// it passes zero.
    /// </summary>
    private float followParticleDestroyTime = 0;
    /// <summary>
    /// Sized in Awake to match specialEffectPrefabs, but each slot stays null until
    /// CheckShowSpecial first needs it.
    /// </summary>
    private GameObject[] specialEffect_particles;
    /// <summary>
    /// 1-based: a value of N uses specialEffectPrefabs[N - 1], and 0 or less uses the follow
    /// particle instead.
    /// </summary>
    public int m_specialIndex;
    public GameObject[] specialEffectPrefabs;
    public GameObject miss_p_prefab = null;
    public GameObject hit_p_prefab = null;
    public GameObject follow_p_prefab = null;

    private Transform m_target = null;
    private Vector3 m_impactPoint;
    private Vector3 m_targetPosition;

    private CombatComponent enemyCombat = null;

    private Transform mytransform = null;
    private float m_speed;
    private float m_lifetime;
    private float m_t;
    private bool isEnable = false;
    /// <summary>
    /// Latched true by CheckTarget once the target or its combat state is lost; only Init clears
    /// it, so a torpedo whose target dies mid-flight always resolves as a miss.
    /// </summary>
    private bool isForceMiss = false;
    private int m_damage;
    
    private float startY;
    private float underOceanY;
    private float v_speed;
    private float v_acc;

    private bool m_needGetDown;
    private Vector3 m_forward;
    private GameObject m_torpedoMesh;
    /// <summary>
    /// Records that this torpedo added to the enemy's miss-particle count, so OnDespawn subtracts
    /// exactly once.
    /// </summary>
    private bool hasPlayMissP = false;
    public void OnSpawn(object sender, System.EventArgs e)
    {
        m_t = 0;
        hasPlayMissP = false;
       
        GameUtils.SetVisible(m_torpedoMesh, true);
        miss_particle.particleSystem.Stop();
        hit_particle.particleSystem.Stop();

        if (follow_particle)
        {
            follow_particle.particleSystem.Stop();
        }

        HideAllSpecial();
    }
    public void OnDespawn(object sender, System.EventArgs e)
    {
        isEnable = false;
        GameUtils.SetVisible(m_torpedoMesh, true);
        miss_particle.particleSystem.Stop();
        hit_particle.particleSystem.Stop();
        if (follow_particle)
        {
            follow_particle.particleSystem.Stop();
        }

        // The flag is cleared after DecMissP so a repeated despawn event cannot decrement the
        // enemy's count twice.
        if(hasPlayMissP)
        {
            if(enemyCombat != null)
            {
                enemyCombat.DecMissP();
            }
            hasPlayMissP = false;
        }
    }
    private void Awake()
    {
        miss_particle = Instantiate(miss_p_prefab) as GameObject;
        miss_particle.particleSystem.Stop();
        miss_particle.transform.parent = this.transform;

        hit_particle = Instantiate(hit_p_prefab) as GameObject;
        hit_particle.particleSystem.Stop();
        hit_particle.transform.parent = this.transform;

        // The slots are filled lazily, so HideAllSpecial and CheckHideSpecial skip null entries.
        specialEffect_particles = new GameObject[specialEffectPrefabs.Length];

        // When optmizeFightFX is set, follow_particle stays null, which is why every use of it
        // checks it first.
        if(!CustomResManager.optmizeFightFX)
        {
            follow_particle = Instantiate(follow_p_prefab) as GameObject;
            follow_particle.transform.parent = this.transform;
            follow_particle.particleSystem.Stop();
        }
        mytransform = this.transform;
        GetComponent<PoolObject>().Spawned += OnSpawn;
        GetComponent<PoolObject>().Despawned += OnDespawn;

        // These drive the dive branch in Update: y = startY + 0.2 t - 6.5 t². From startY 0 that
        // reaches the -0.1 floor at about t = 0.14 s.
        underOceanY = -0.1f;     
        v_speed = 0.2f;
        v_acc = -13f;

        m_torpedoMesh = mytransform.FindChild("UVtorpedo").gameObject;

        isEnable = false;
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
    private void CheckShowSpecial(int index)
    {
        // Only the upper bound is checked, because callers pass specialIndex - 1 only when
        // specialIndex > 0.
        if (index >= specialEffect_particles.Length)
        {
            Debug.LogError("mistake missile special show" + index);
            return;
        }

        if (specialEffect_particles[index] == null)
        {
            // Created once per index and kept across pool reuses. It is parented with unit local
            // scale so it follows the torpedo.
            specialEffect_particles[index] = Instantiate(specialEffectPrefabs[index]) as GameObject;
            specialEffect_particles[index].transform.position = transform.position;
            specialEffect_particles[index].transform.rotation = transform.rotation;
            specialEffect_particles[index].transform.parent = transform;
            specialEffect_particles[index].transform.localScale = Vector3.one;
        }

        // It is made visible again because CheckHideSpecial hides the object as well as stopping
        // it.
        GameUtils.SetVisible(specialEffect_particles[index], true);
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
            GameUtils.SetVisible(specialEffect_particles[index], false);
        }
    }

	// Update is called once per frame
	void Update () {
	    if(!isEnable)
            return;

        // The target is checked before moving, so a target that dies this frame already counts as
        // a forced miss.
        CheckTarget();
        m_t += Time.deltaTime;
        // Movement uses m_forward, captured in Init, not the transform's forward, so pitch changes
        // from the dive branch do not change the horizontal path.
        mytransform.Translate(m_forward * m_speed * Time.deltaTime, Space.World);

        if (m_needGetDown)
        {
            // The pitch is the arctangent of vertical speed over horizontal speed. With speed 1 it
            // starts near 11.3° (negated on X, so nose up) and turns nose down as the vertical
            // speed goes negative.
            float y = startY + v_speed * m_t + m_t * m_t * v_acc / 2;
            float angle = Mathf.Atan((v_speed + m_t * v_acc) / m_speed) * Mathf.Rad2Deg;
            
            // At the floor the dive ends: the height stays at underOceanY and the pitch levels to
            // zero.
            if (y < underOceanY)
            {
                y = underOceanY;
                m_needGetDown = false;
                angle = 0;
            }

            Vector3 rotateVector = new Vector3(-angle, mytransform.rotation.eulerAngles.y, mytransform.rotation.eulerAngles.z);
            Quaternion aimRotation = Quaternion.Euler(rotateVector);
            mytransform.rotation = aimRotation;
            mytransform.position = new Vector3(mytransform.position.x, y,
                mytransform.position.z);
        }
        
        // m_lifetime is distance divided by speed, so this fires roughly when the torpedo reaches
        // the aim point.
        if (m_t >= m_lifetime)
        {
            ProcessEnd();
        }
	}

    private void SetStartRotate()
    {
        //正切为竖直速度分量/水平速度分量
        float angle = Mathf.Atan(v_speed / m_speed) * Mathf.Rad2Deg;
        Vector3 rotateVector = new Vector3(-angle, mytransform.rotation.eulerAngles.y, mytransform.rotation.eulerAngles.z);
        Quaternion aimRotation = Quaternion.Euler(rotateVector);
        mytransform.rotation = aimRotation;
    }

    private void CheckTarget()
    {
        if(isForceMiss)
        {
            return;
        }

        // Any one of these conditions latches a forced miss; later calls return at once.
        if(m_target == null || enemyCombat == null || !enemyCombat.isAlive())
        {
            isForceMiss = true;
        }
    }

    /// <summary>
    /// Acts only while the timer is positive, and deactivates the whole follow object once, on the
    /// frame the timer crosses zero.
    /// </summary>
    private void UpdateFollowParticleDestroy()
    {
        if (followParticleDestroyTime > 0)
        {
            followParticleDestroyTime -= Time.deltaTime;
            if (followParticleDestroyTime <= 0)
            {
                if (follow_particle)
                {
                    follow_particle.SetActive(false);
                }
            }
        }
    }

    private void ProcessEnd()
    {
        float random_value = Random.value;
        // Disabling first stops Update during the despawn delay.
        isEnable = false;
        // The default 0.5 s delay applies when no particle is played, for example a shield block.
        // Branches that play a particle raise it to 3 s so the effect can finish before the pool
        // takes the object back.
        float lifetime = 0.5f;

        GameUtils.SetVisible(m_torpedoMesh, false);

        // Stops whichever trail Init started, using the same 1-based index rule.
        if(m_specialIndex > 0)
        {
            CheckHideSpecial(m_specialIndex - 1);
        }
        else
        {
            if (follow_particle)
            {
                follow_particle.particleSystem.Stop();
            }
        }

        // For a target without a CombatComponent the result is cosmetic only: a 70% chance of a
        // hit effect, otherwise an offset miss effect and a hurt shake. No damage is dealt, and
        // the object always despawns after 3 s.
        if (enemyCombat == null)
        {
            if(m_target != null)
            {
                bool wilHit = Random.Range(0, 1f) > 0.3f;
                if(wilHit)
                {
                    hit_particle.transform.position = m_target.position;
                    hit_particle.particleSystem.Play();
                    SoundManager.PlayRandom2DSound("sfx_bat_hit_by_submarine", false, 4, transform.position);
                }
                else
                {
                    // Each axis offset lies between 0.02 and 0.05 in size, so it is never closer
                    // than 0.02 to the target. For example x = 0.5 gives 0.035, and x = -1 gives
                    // -0.05. The z offset stays 0.
                    float minR = 0.02f;
                    float maxR = 0.05f;
                    Vector3 randomZero = Vector2.zero;

                    float x = Random.Range(-1, 1f);
                    if (x > 0)
                    {
                        randomZero.x = minR + (maxR - minR) * x;
                    }
                    else
                    {
                        randomZero.x = -minR + (maxR - minR) * x;
                    }

                    x = Random.Range(-1, 1f);
                    if (x > 0)
                    {
                        randomZero.y = minR + (maxR - minR) * x;
                    }
                    else
                    {
                        randomZero.y = -minR + (maxR - minR) * x;
                    }

                    miss_particle.transform.position = m_target.position + randomZero;
                    miss_particle.particleSystem.Play();

                    SoundManager.PlayRandom2DSound("sfx_bat_hit_miss_big", false, 6, transform.position);
                    UVHurtAnim hurtAnim = m_target.GetComponent<UVHurtAnim>();
                    if(hurtAnim != null)
                    {
                        hurtAnim.StartHurtShake();
                    }
                }
            }

            PoolManager.Despawn(gameObject, 3);
            return;
        }
        
        // With a forced miss or no positive damage, a shield absorbs the torpedo. Otherwise a miss
        // particle plays 0.1 above the impact point, but only when the enemy's CheckCanPlayMissP
        // allows it.
        if (isForceMiss || m_damage <= 0)
        {
            if (enemyCombat.m_isShield)
            {
                enemyCombat.shieldAttacked();
            }
            else if(enemyCombat.CheckCanPlayMissP())
            {
                //play miss particle
                lifetime = 3.0f;
                miss_particle.transform.position = 
                    GameUtils.GetVector3AssinHeight(m_impactPoint, 0.1f);

                miss_particle.particleSystem.Play();
                enemyCombat.AddMissP();
                hasPlayMissP = true;
            }
        }
        else
        {
            // A shield absorbs the torpedo without damage. Otherwise the damage is subtracted
            // through addHp and the hit effect plays at the enemy's hurt point.
            if(enemyCombat.m_isShield)
            {
                enemyCombat.shieldAttacked();
            }
            else
            {
                lifetime = 3.0f;
                enemyCombat.addHp(-m_damage, true);

                hit_particle.transform.position = enemyCombat.m_hurtPoint.transform.position;
                hit_particle.particleSystem.Play();
                SoundManager.PlayRandom2DSound("sfx_bat_hit_by_submarine", false, 4, transform.position);
            }
        }

        PoolManager.Despawn(gameObject, lifetime);
    }

    public void Init(Vector3 startPos, Transform target, float speed, int damage,  
        int specialIndex)
    {
        // With no target the torpedo goes straight back to the pool and is never enabled.
        if(target == null)
        {
            PoolManager.Despawn(gameObject);
            return;
        }
        transform.position = startPos;
        startY = transform.position.y;
        m_target = target;
        m_speed = speed;

        float minR = 0.1f;
        float maxR = 0.25f;
        Vector2 biasPos = Vector2.zero;
        float disX = UnityEngine.Random.Range(-1f, 1f);
        
        if (disX > 0)
        {
            biasPos.x = minR + (maxR - minR) * disX;
        }
        else
        {
            biasPos.x = -minR + (maxR - minR) * disX;
        }
        float disY = UnityEngine.Random.Range(-1f, 1f);
        if (disY > 0)
        {
            biasPos.y = minR + (maxR - minR) * disY;
        }
        else
        {
            biasPos.y = -minR + (maxR - minR) * disY;
        }

        float random_value = UnityEngine.Random.value;
        
        if (damage > 0)
        {
            m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
        }
        else
        {
            m_impactPoint = GameUtils.GetVector3NoHeight(m_target.position);
        }
        // The aim point is the impact point set at the launch height, and LookAt then faces it.
        m_targetPosition = GameUtils.GetVector3AssinHeight(m_impactPoint,
            transform.position.y);


        transform.LookAt(m_targetPosition);
        // Speed must be positive. For example, an aim point 5 units away at speed 2.5 gives a 2 s
        // lifetime.
        m_lifetime = (m_targetPosition - startPos).magnitude / speed;
        m_damage = damage;
        // This may be null for targets without the component; ProcessEnd handles that case first.
        enemyCombat = m_target.GetComponent<CombatComponent>();
        isEnable = true;
        isForceMiss = false;
        if (specialIndex > 0)
        {
            CheckShowSpecial(specialIndex - 1);
        }
        else
        {
            if (follow_particle)
            {
                follow_particle.particleSystem.Play();
            }
        }
        m_specialIndex = specialIndex;
        m_needGetDown = false;
        // The heading is captured after LookAt, and Update keeps using it for the whole flight.
        m_forward = transform.forward;
    }
}
