/*
 * A pooled projectile that falls from its start height while moving horizontally along its facing
 * direction, then plays a hit or miss effect where it lands. Awake creates the hit and miss
 * particle objects as children, finds the "Bomb" mesh and subscribes to the PoolObject spawn and
 * despawn events. After each spawn, Init must be called to set the start point, heading, hit flag
 * and damage and to enable movement. Update moves it each frame until its height reaches zero, and
 * ProcessEnd then plays the matching effect and sound, hides the mesh and hands the object back to
 * PoolManager after one second.
 */
using UnityEngine;

public class ThrowNpcAttackBomb : MonoBehaviour
{
    private GameObject miss_particle = null;
    private GameObject hit_particle = null;
    public GameObject miss_p_prefab = null;
    public GameObject hit_p_prefab = null;
    /// <summary>
    /// Decides which effect plays on landing; OnSpawn resets it to false and Init sets it.
    /// </summary>
    public bool m_willHit = false;

    private Transform mytransform = null;
    private float m_speed;
    private float m_t;
    private bool isEnable = false;

    private Vector3 m_startPos;
    private float startY;
    private float v_acc;

    private GameObject m_bombMesh;
    private int m_damage;
    /// <summary>
    /// Set only by SetHPForcePos; OnSpawn and Init clear it, so SetHPForcePos takes effect only
    /// when called after Init.
    /// </summary>
    private bool isForceHpPos = false;
    private Vector3 forceHpPos;

    public void OnSpawn(object sender, System.EventArgs e)
    {
        m_t = 0;
        GameUtils.SetVisible(m_bombMesh, true);
        miss_particle.particleSystem.Stop();
        hit_particle.particleSystem.Stop();
        m_willHit = false;
        isForceHpPos = false;
    }

    public void OnDespawn(object sender, System.EventArgs e)
    {
        GameUtils.SetVisible(m_bombMesh, true);
        miss_particle.particleSystem.Stop();
        hit_particle.particleSystem.Stop();
        isEnable = false;
    }

    private void Awake()
    {
        miss_particle = Instantiate(miss_p_prefab) as GameObject;
        miss_particle.particleSystem.Stop();
        miss_particle.transform.parent = this.transform;

        hit_particle = Instantiate(hit_p_prefab) as GameObject;
        hit_particle.particleSystem.Stop();
        hit_particle.transform.parent = this.transform;

        mytransform = this.transform;

        GetComponent<PoolObject>().Spawned += OnSpawn;
        GetComponent<PoolObject>().Despawned += OnDespawn;

        // The fall has no starting vertical speed: height is startY - 0.8 t². For example, with
        // startY 0.8 the bomb lands at t = 1 s, 1 unit ahead of its start.
        v_acc = -1.6f;
        m_speed = 1f;

        // Requires a child named "Bomb"; the mesh is hidden on landing and shown again on spawn
        // and despawn.
        m_bombMesh = mytransform.FindChild("Bomb").gameObject;

        isEnable = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isEnable)
        {
            return;
        }

        m_t += Time.deltaTime;

        bool reachBottom = false;
        float heightY = startY + v_acc * m_t * m_t / 2;
        float moveDis = m_t * m_speed;
        // Clamping to zero places the last frame exactly on the ground, and that same frame ends
        // the flight.
        if (heightY <= 0)
        {
            heightY = 0;
            reachBottom = true;
        }

        // The horizontal distance is measured from m_startPos along the heading set in Init, not
        // added to the current position, so errors from frame time do not build up.
        Vector3 flatPos = m_startPos + mytransform.forward * moveDis;
        mytransform.position = GameUtils.GetVector3AssinHeight(flatPos, heightY);

        if (reachBottom)
        {
            ProcessEnd();
        }
    }

    public void SetHPForcePos(Vector3 hpPos)
    {
        isForceHpPos = true;
        forceHpPos = hpPos;
    }

    private void ProcessEnd()
    {
        // Disabling first stops Update from moving the object during the one-second despawn delay.
        isEnable = false;

        if (m_willHit)
        {
            hit_particle.transform.position = mytransform.position;
            hit_particle.particleSystem.Play();
            SoundManager.PlayRandom2DSound("sfx_skill_bombing_explo_ship", false, 2, transform.position);

            // With zero damage the screen-position conversion is skipped. When set, the forced HP
            // position replaces the landing point.
            if (m_damage != 0)
            {
                Vector3 screenPos;
                if (isForceHpPos)
                {
                    screenPos = Camera.main.WorldToScreenPoint(forceHpPos);
                }
                else
                {
                    screenPos = Camera.main.WorldToScreenPoint(mytransform.position);
                }
                int showX = GameUtils.TransTo2DFlashX((int)screenPos.x);
                int showY = GameUtils.TransTo2DFlashY((int)screenPos.y);
            }
        }
        else
        {
            miss_particle.transform.position = mytransform.position;
            miss_particle.particleSystem.Play();
            SoundManager.PlayRandom2DSound("sfx_skill_bombing_explo_water", false, 2, transform.position);
        }

        float random_value = Random.value;
        float lifetime = 1.0f;

        GameUtils.SetVisible(m_bombMesh, false);

        PoolManager.Despawn(gameObject, lifetime);
    }

    public void Init(Vector3 startPos, Vector3 forward, bool willHit, int damage)
    {
        startY = startPos.y;

        // The heading is set before the offset so that "right" is measured against the new
        // heading.
        mytransform.forward = forward;

        // Lateral jitter of up to ±0.05 units. m_startPos takes the jittered point, so the whole
        // path shifts with it.
        float offset = Random.Range(-0.05f, 0.05f);
        mytransform.position = startPos + offset * mytransform.right;
        m_startPos = mytransform.position;

        m_t = 0;
        isEnable = true;
        m_willHit = willHit;
        m_damage = damage;
        isForceHpPos = false;
    }
}
