/*
 * A pooled bomb that falls from its start point along a half-parabola while moving forward at
 * constant speed. When its height reaches 0, it shows any pending hp animation, plays a hit or
 * miss explosion depending on m_willHit, hides its mesh and tail, and sets m_deadDelay to 1. From
 * then on, each step calls UpdateDead instead. Init must be called after spawning to start the
 * fall.
 */
using UnityEngine;

public class ThrowBomb : FVMotherShipShootObjBase {
    private GameObject miss_particle;
    private GameObject hit_particle;
    public GameObject miss_p_prefab;
    public GameObject hit_p_prefab;

    public bool m_willHit;
    private Transform mytransform;
    private float m_speed;
    private bool isEnable;
    Vector3 m_startPos;

    float startY;
    float v_acc;

    /// <summary>
    /// The child named hongzha_05, found in Awake. It is hidden on impact and shown again on spawn
    /// and despawn.
    /// </summary>
    private GameObject m_bombMesh;

    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        m_t = 0;

        GameUtils.SetVisible(m_bombMesh, true);

        miss_particle.particleSystem.Stop();
        hit_particle.particleSystem.Stop();
        m_willHit = false;

        // Reset to -1 on spawn; ProcessEnd sets it to 1.
        m_deadDelay = -1f;
    }
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        base.OnDespawn(sender, e);

        GameUtils.SetVisible(m_bombMesh, true);

        miss_particle.particleSystem.Stop();
        hit_particle.particleSystem.Stop();

        isEnable = false;
    }

    void Awake()
    {
        miss_particle = Instantiate(miss_p_prefab) as GameObject;
        miss_particle.particleSystem.Stop();
        miss_particle.transform.parent = transform;
        hit_particle = Instantiate(hit_p_prefab) as GameObject;
        hit_particle.particleSystem.Stop();
        hit_particle.transform.parent = transform;
        mytransform = transform;

        GetComponent<PoolObject>().Spawned += OnSpawn;
        GetComponent<PoolObject>().Despawned += OnDespawn;

        // Fall acceleration and forward speed are fixed here. Example: from height 0.8 the bomb's
        // height is 0.8 - 0.8 t², which reaches 0 at t = 1 s, 1 unit ahead.
        v_acc = -1.6f;

        m_speed = 1;

        m_bombMesh = mytransform.FindChild("hongzha_05").gameObject;

        isEnable = false;

        m_deadDelay = -1;
    }

    void Update()
    {
        // With isPassiveUpdate set, Update does nothing and the bomb advances only when SelfUpdate
        // is called. Both run the same step.
        if (isPassiveUpdate)
            return;

        if (!isEnable)
        {
            UpdateDead();
            return;
        }
        m_t += Time.deltaTime;
        bool end = false;
        // Height follows y0 + a t²/2 from rest, with t measured since Init.
        float nextHight = startY + v_acc * m_t * m_t / 2;

        float nextWidth = m_t * m_speed;

        if (nextHight <= 0)
        {
            nextHight = 0;
            end = true;
            // m_delHp is zeroed after use, so the hp animation is shown only once.
            if (m_delHp > 0)
            {
                SetShowSkillHpAnim(m_delHp);
                m_delHp = 0;
            }
        }
        // Position is recomputed from m_startPos each frame instead of stepped, so it does not
        // drift with frame times.
        Vector3 nextPosition = m_startPos + mytransform.forward * nextWidth;
        mytransform.position = GameUtils.GetVector3AssinHeight(nextPosition, nextHight);
        if (end)
        {
            ProcessEnd();
        }
    }
    /// <summary>
    /// Same step as Update, for callers that drive the bomb themselves.
    /// </summary>
    public override void SelfUpdate()
    {
        if (!isEnable)
        {
            UpdateDead();
            return;
        }
        m_t += Time.deltaTime;
        bool end = false;
        float nextHight = startY + v_acc * m_t * m_t / 2;

        float nextWidth = m_t * m_speed;

        if (nextHight <= 0)
        {
            nextHight = 0;
            end = true;
            if (m_delHp > 0)
            {
                SetShowSkillHpAnim(m_delHp);
                m_delHp = 0;
            }
        }
        Vector3 nextPosition = m_startPos + mytransform.forward * nextWidth;
        mytransform.position = GameUtils.GetVector3AssinHeight(nextPosition, nextHight);
        if (end)
        {
            ProcessEnd();
        }
    }

    /// <summary>
    /// Clearing isEnable first makes every later step go to UpdateDead.
    /// </summary>
    void ProcessEnd()
    {
        isEnable = false;
        if (m_willHit)
        {
            hit_particle.transform.position = mytransform.position;
            hit_particle.particleSystem.Play();
            
            SoundManager.PlayRandom2DSound("sfx_skill_bombing_explo_ship", false, 2, transform.position);
        }
        else
        {
            miss_particle.transform.position = mytransform.position;
            miss_particle.particleSystem.Play();

            SoundManager.PlayRandom2DSound("sfx_skill_bombing_explo_water", false, 2, transform.position);
        }

        m_deadDelay = 1f;

        GameUtils.SetVisible(m_bombMesh, false);
        SetTailEnable(false);
    }

    public void Init(Vector3 startPos, Vector3 forward, bool willHit)
    {
        startY = startPos.y;
        mytransform.forward = forward;
        // A jitter of up to 0.05 along the right axis. m_startPos is read after it, so the whole
        // arc is shifted sideways.
        float rand = Random.Range(-0.05f, 0.05f);
        mytransform.position = startPos + rand * mytransform.right;

        m_startPos = mytransform.position;

        m_t = 0;
        isEnable = true;
        m_willHit = willHit;

        SetTailEnable(true);
    }
}
