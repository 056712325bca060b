/*
 * Moves one aircraft through a fly-out, attack and fly-back cycle. SetTarget records the hover
 * point and the target and enters the fly state. Each update adds frame time to m_t, and
 * UpdateByState runs the current state's step: it moves the plane along m_flyTrack, shows the fire
 * and bullet effects while attacking, and swaps the path ends to return. Update drives this unless
 * the mother's handle updates passively, in which case SelfUpdate is called instead.
 */
using UnityEngine;

public class FVMotherShip4_SkillAir : MonoBehaviour {

    public BomberDirComponent m_dir;

    public Transform cacheTrans;

    public GameObject m_firePrefab;
    GameObject m_fire;

    public GameObject m_bulletPrefab;
    public ParticleSystem m_bulletControl;
    public GameObject m_bullet;

    public int m_state;
    public Vector3 m_targetPos;
    public float m_scale;

    public float m_t;
    public float m_tCount;
    public float m_flyTime;
    public float m_attackTime;

    public Vector3 m_flyStartPos;
    public Vector3 m_flyTargetPos;
    public TrackInfo m_flyTrack;

    public FVMotherShip4Skill m_mother;

    /// <summary>
    /// This reads through m_mother, so SetTarget must assign it before the first Update.
    /// </summary>
    public bool isPassiveUpdate {
        get { return m_mother.m_handle.m_isPassiveUpdate; }
    }

    public void OnSpawn(System.Object sender, System.EventArgs e) {
    }

    public void OnDespawn(System.Object sender, System.EventArgs e) {
        StopAttack();
    }

    void Awake() {
        cacheTrans = transform;
        GetComponent<PoolObject>().Spawned += new System.EventHandler(OnSpawn);
        GetComponent<PoolObject>().Despawned += new System.EventHandler(OnDespawn);

        // The fire and bullet effects become children at the plane's origin with zero rotation.
        // StopAttack then hides them until the attack state.
        m_fire = Object.Instantiate(m_firePrefab) as GameObject;
        Transform cache = m_fire.transform;
        cache.parent = transform;
        cache.eulerAngles = Vector3.zero;
        cache.localPosition = Vector3.zero;

        m_bullet = Object.Instantiate(m_bulletPrefab) as GameObject;
        m_bulletControl = m_bullet.GetComponent<Particledelegate>().particle;
        cache = m_bullet.transform;
        cache.parent = transform;
        cache.eulerAngles = Vector3.zero;
        cache.localPosition = Vector3.zero;

        StopAttack();
    }

    void Update() {
        if (isPassiveUpdate) return;
        m_t += Time.deltaTime;
        UpdateByState();
        m_dir.UpdateAnim();
    }

    private void UpdateByState() {
        if (m_state == FVBattleConfig.MS4SkillAirFly) {
            UpdateFlyToPos();
        } else if (m_state == FVBattleConfig.MS4SkillAirAttack) {
            UpdateAttackTarget();
        } else if (m_state == FVBattleConfig.MS4SkillAirFlyBack) {
            UpdateFlyBack();
        }
    }

    private void UpdateFlyToPos() {
        UpdatePos();

        if (m_t > m_tCount) {
            m_t = 0.0f;
            m_state = FVBattleConfig.MS4SkillAirAttack;
            m_tCount = m_attackTime;
            // Snapping to the hover point removes any overshoot from the last frame before firing
            // begins.
            cacheTrans.position = m_flyTargetPos;
            StartAttack();
        }
    }

    private void UpdateAttackTarget() {
        if (m_t > m_tCount) {
            m_t = 0.0f;
            m_state = FVBattleConfig.MS4SkillAirFlyBack;

            // Swapping start and target lets UpdatePos replay the same track back to the starting
            // point over m_flyTime.
            Vector3 tV = m_flyStartPos;
            m_flyStartPos = m_flyTargetPos;
            m_flyTargetPos = tV;

            m_tCount = m_flyTime;
            StopAttack();
        }
    }

    private void UpdateFlyBack() {
        UpdatePos();

        if (m_t > m_tCount) {
            DestroySelf();
        }
    }

    private void DestroySelf() {

        // Only a plane with no mother destroys its own GameObject; otherwise it stays where it is.
        if (m_mother != null) {
            return;
        }

        Object.Destroy(gameObject);
    }

    private void StartAttack() {
        SoundManager.PlayBattle2DSound("sfx_aircarrier_4_active_1_shot", false, cacheTrans.position);

        // The plane turns horizontally toward the target, while the fire and bullet effects aim
        // straight at it, height included.
        cacheTrans.forward = GameUtils.GetVector3NoHeight(m_targetPos - cacheTrans.position);
        m_fire.SetActive(true);
        m_bullet.SetActive(true);
        m_fire.transform.LookAt(m_targetPos);
        m_bullet.transform.LookAt(m_targetPos);
    }

    private void StopAttack() {
        GameUtils.TrySetAcitve(m_fire, false);
        GameUtils.TrySetAcitve(m_bullet, false);
    }

    private void UpdatePos() {
        Vector3 curP = cacheTrans.position;
        // m_t / m_tCount is the 0-to-1 progress; with m_tCount 2 and m_t 0.5, the track is sampled
        // at 0.25.
        Vector3 p = m_flyTrack.Evaluate(m_t / m_tCount, m_flyStartPos, m_flyTargetPos);

        if (m_t > m_tCount) {
            cacheTrans.position = m_flyTargetPos;
        } else {
            Vector3 stepVector = p - curP;
            cacheTrans.position = p;
            // Facing follows the step just taken, so the plane points along its path.
            cacheTrans.rotation = Quaternion.LookRotation(stepVector);
        }
    }

    public void SetTarget(FVMotherShip4Skill mother, Vector3 flyTargetPos, Vector3 targetPos, TrackInfo flyTrack) {
        m_mother = mother;
        m_flyTargetPos = flyTargetPos;

        m_targetPos = targetPos;
        m_t = 0.0f;
        m_state = FVBattleConfig.MS4SkillAirFly;
        m_targetPos = targetPos;
        // The bullet particle lifetime is set to the hover-to-target distance, so 12 units gives a
        // lifetime of 12.
        m_scale = (targetPos - flyTargetPos).magnitude;
        m_bulletControl.startLifetime = m_scale;
        m_tCount = m_flyTime;

        m_flyTrack = flyTrack;
    }


    public virtual void SelfUpdate() {
        m_t += Time.deltaTime;
        UpdateByState();
        m_dir.UpdateAnim();
    }

    public virtual void SetAllParticlePause(bool b) {
        FVBattleConfig.setParticlePause(m_fire, b);
        FVBattleConfig.setParticlePause(m_bullet, b);
    }
}
