/*
 * Flies one pooled shell along a ballistic arc from a start point to its target's position as
 * flattened by GetVector3NoHeight, growing and then shrinking its mesh on the way, and applies
 * damage when it lands. Init must run after each spawn. It derives the flight time from distance
 * and speed, and the vertical acceleration that brings the height to zero at that time. Update
 * advances the shell each frame and marks a forced miss if the target is gone or dead. On arrival
 * it plays a hit or miss effect, optionally applies splash damage from the parallel lists
 * m_targets and m_damages, and schedules despawn four seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillShells : MonoBehaviour {
  GameObject miss_particle;
  GameObject hit_particle;
  GameObject follow_particle;
  public GameObject miss_p_prefab;
  public GameObject hit_p_prefab;
  public GameObject follow_p_prefab;
  public Transform follow_p_point;

  private CombatComponent enemyCombat;

  private Transform m_target;
  private Vector3 m_impactPoint;

  private float m_vSpeed;
  private float m_lifetime;
  private float m_t;
  private Transform mytransform;
  private bool isEnable;
  private float startY;
  private Vector3 flyforward;
  private float m_speed;
  public float m_vAcc;
  public float m_hAcc;
  public int m_damage;
  public bool isForceMiss;

  public Animator m_rotateAnim;
  public float m_scaleMax;
  public float m_xoff;

  private bool m_needExplode;
  private float m_scaleMin;
  private GameObject m_skillshellMesh;

  public List<Transform> m_targets = new List<Transform>();
  public List<int> m_damages = new List<int>();

  public void OnSpawn(object sender, System.EventArgs e) {
    m_t = 0;
    m_needExplode = false;
  }
  public void OnDespawn(object sender, System.EventArgs e) {
    miss_particle.particleSystem.Stop();
    hit_particle.particleSystem.Stop();
    m_rotateAnim.enabled = false;

    if (follow_particle) {
      follow_particle.particleSystem.Stop();
    }

    GameUtils.SetVisible(m_skillshellMesh, true);

    m_needExplode = false;
  }
  void Awake() {
    miss_particle = Instantiate(miss_p_prefab, transform.position, transform.rotation) as GameObject;
    miss_particle.particleSystem.Stop();
    miss_particle.transform.parent = transform;
    hit_particle = Instantiate(hit_p_prefab, transform.position, transform.rotation) as GameObject;
    hit_particle.particleSystem.Stop();
    hit_particle.transform.parent = transform;

    // The follow particle exists only when optmizeFightFX is off, which is why every later use
    // first checks follow_particle.
    if (!CustomResManager.optmizeFightFX) {
      follow_particle = Instantiate(follow_p_prefab, follow_p_point.position, follow_p_point.rotation) as GameObject;
      follow_particle.transform.parent = follow_p_point;
      follow_particle.particleSystem.Stop();
    }
    mytransform = transform;

    GetComponent<PoolObject>().Spawned += OnSpawn;
    GetComponent<PoolObject>().Despawned += OnDespawn;

    // Default peak scale; Init replaces it with its scaleMax argument.
    m_scaleMax = 50f;

    m_needExplode = false;

    m_skillshellMesh = mytransform.FindChild("randomAttackOne").gameObject;

    m_rotateAnim.enabled = false;
  }

  void SetScale(float timeper) {
    if (timeper > 1f)
      timeper = 1.0f;
    // Scale rises linearly from m_scaleMin at timeper 0 to m_scaleMax at 0.5, then falls back to
    // m_scaleMin at 1. With min 1, max 50 and timeper 0.25 the factor is 0.25/0.5 = 0.5, giving 1
    // + 0.5*49 = 25.5.
    float tscale = m_scaleMin + ((0.5f - Mathf.Abs(0.5f - timeper)) / 0.5f) * (m_scaleMax - m_scaleMin);
    m_skillshellMesh.transform.localScale = new Vector3(tscale, tscale, tscale);
  }

  void Update() {
    if (!isEnable)
      return;

    CheckTarget();

    //更新回合时间
    m_t += Time.deltaTime;

    // Horizontal motion is a constant-speed step along flyforward; the height is then overwritten
    // from the closed-form arc, so vertical position depends only on m_t.
    mytransform.Translate(flyforward * m_speed * Time.deltaTime, Space.World);

    // 根据当前飞行时间来重新定位，参考v0*t+1/2*g*t^2
    float TEMPY = startY + m_vSpeed * m_t + ((m_t * m_t * m_vAcc) / 2f);
    float AngleX = Mathf.Atan((m_vSpeed + m_t * m_vAcc) / m_speed) * 180 / Mathf.PI;
    mytransform.position = new Vector3(mytransform.position.x, TEMPY, mytransform.position.z);

    SetScale(m_t / m_lifetime);

    // Landing happens on the first frame where elapsed time reaches the lifetime computed in Init;
    // isEnable is cleared so later frames do nothing.
    if (m_t >= m_lifetime) {
      isEnable = false;
      PoolManager.Despawn(gameObject, 4f);
      if (follow_particle) {
        follow_particle.particleSystem.Stop();
      }
      GameUtils.SetVisible(m_skillshellMesh, false);
      transform.eulerAngles = Vector3.zero;
      m_rotateAnim.Play("stop");
      float randomVal = UnityEngine.Random.value;

      // A negative damage or a forced miss counts as a miss, and the main target takes nothing.
      // Splash damage, sound and the miss particle follow only when m_needExplode is set.
      if (m_damage < 0 || isForceMiss) {
        miss_particle.transform.position = GameUtils.GetVector3AssinHeight(m_impactPoint, 0.1f);
        if (m_needExplode) {
          ProcessDamage();
          SoundManager.Play2DSound("sfx_hero_skill_1_colonel_andrew_impact", false);
          miss_particle.particleSystem.Play();
        }
      }
      else {
        // enemyCombat is non-null here, because CheckTarget forces a miss whenever it is null. The
        // main target always takes m_damage on a hit, and splash damage is added only when
        // m_needExplode is set.
        enemyCombat.addHp(-m_damage);
        hit_particle.transform.position = enemyCombat.m_hurtPoint.transform.position;
        if (m_needExplode) {
          ProcessDamage();
          SoundManager.Play2DSound("sfx_hero_skill_1_colonel_andrew_impact", false);
          hit_particle.particleSystem.Play();
        }
      }
    }
  }

  /// <summary>
  /// Reads m_targets and m_damages by the same index; entries whose Transform or CombatComponent is
  /// gone are skipped.
  /// </summary>
  void ProcessDamage() {
    for (int i = 0; i < m_targets.Count; i++) {
      if (m_targets[i] != null && m_targets[i].GetComponent<CombatComponent>() != null) {
        m_targets[i].GetComponent<CombatComponent>().addHp(-m_damages[i]);
      }
    }
  }

  void CheckTarget() {
    if (isForceMiss) {
      return;
    }

    // Once set, isForceMiss stays true until the next Init, so a target that dies mid-flight turns
    // the landing into a miss.
    if (m_target == null || enemyCombat == null || !enemyCombat.isAlive()) {
      isForceMiss = true;
    }
  }

  public void Init(Vector3 startPos, Transform target, float speed, int damage, float vSpeed, float scaleMax, float xoff, bool needExplode, bool isattacker) {
    // A null target sends the shell back to the pool at once, before any state is set.
    if (target == null) {
      PoolManager.Despawn(gameObject);
      return;
    }

    m_vSpeed = vSpeed;
    m_speed = speed;
    m_xoff = xoff;

    transform.position = startPos;
    transform.position = transform.position + transform.right * xoff;

    m_scaleMax = scaleMax;

    Vector2 TempVec = UnityEngine.Random.insideUnitCircle;
    m_impactPoint = GameUtils.GetVector3NoHeight(target.position);
    transform.LookAt(GameUtils.GetVector3AssinHeight(m_impactPoint, transform.position.y));
    m_target = target;
    mytransform = transform;

    // Example: a distance of 20 at speed 10 gives a lifetime of 2. With start height 5 and vSpeed
    // 3, m_vAcc = -(5 + 3*2)*2/4 = -5.5, and 5 + 6 - 5.5*4/2 = 0, so the shell reaches height zero
    // exactly at landing.
    m_lifetime = (GameUtils.GetVector3AssinHeight(m_impactPoint, transform.position.y) - startPos).magnitude / m_speed;
    m_vAcc = -((transform.position.y + m_vSpeed * m_lifetime) * 2) / (m_lifetime * m_lifetime);

    isEnable = true;

    flyforward = transform.forward.normalized;
    startY = transform.position.y;

    m_damage = damage;

    isForceMiss = false;
    enemyCombat = m_target.GetComponent<CombatComponent>();

    m_rotateAnim.enabled = true;
    m_rotateAnim.Play("randomAttackOne");

    if (follow_particle) {
      follow_particle.particleSystem.Play();
    }

    m_needExplode = needExplode;

    // A true isattacker flag gives a minimum scale of 1, a false one gives 2.
    if (isattacker) {
      m_scaleMin = 1f;
    }
    else {
      m_scaleMin = 2f;
    }

    SoundManager.Play2DSound("sfx_hero_skill_1_colonel_andrew_attack", false);
  }
}
