/*
 * Drives a pooled launcher effect that moves to a start transform, plays its launch animation and
 * fires pooled missiles from the points in m_missiles at the targets held in the parallel lists
 * m_target and m_damage. Awake builds one trail particle and one acceleration particle per launch
 * point. The pool's spawn and despawn events stop those particles and clear both lists, so targets
 * must be filled after each spawn and before any shot. Each shot picks one random target and an
 * impact position from the ship creator's attack or defend slots. Every spawned missile is
 * reparented under one shared static root object.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillMissilePre : MonoBehaviour {
  /// <summary>
  /// Parallel to m_damage: entry i of each list belongs to the same target.
  /// </summary>
  public List<Transform> m_target = new List<Transform>();
  public List<int> m_damage = new List<int>();

  public GameObject m_trailPrefab;
  public GameObject m_trailAccPrefab;
  private GameObject[] m_trail;
  private GameObject[] m_trailAcc;

  public Transform[] m_missiles;
  public Animator m_shootPre;
  public float m_speed;

  private bool needEableTrail;

  private BattleObjCreator m_shipCreator;
  private bool m_isAttacker;

  /// <summary>
  /// Shared by all instances and created once by the first Awake that finds it null; missiles are
  /// moved under it so they are no longer children of this launcher.
  /// </summary>
  private static GameObject allSkillMissile;

  public void OnSpawn(object sender, System.EventArgs e) {
    InitTrailAcc();
    SetAllTrailEnable(false);
    ResetTargetDamage();
  }
  public void OnDespawn(object sender, System.EventArgs e) {
    m_shootPre.enabled = false;
    ResetTargetDamage();
  }
  void Awake() {
    GetComponent<PoolObject>().Spawned += OnSpawn;
    GetComponent<PoolObject>().Despawned += OnDespawn;

    InitTrailAndTrailAccParticle();
    InitTrailAcc();
    SetAllTrailEnable(false);

    m_shootPre.Play("Stop");
    m_shootPre.enabled = false;
    ResetTargetDamage();

    if (allSkillMissile == null) {
      allSkillMissile = new GameObject("AllSkillMissile");
    }
  }

  void InitTrailAndTrailAccParticle() {
    // Both trail arrays are sized from m_missiles, so any index valid for m_missiles is valid for
    // them too.
    m_trail = new GameObject[m_missiles.Length];
    m_trailAcc = new GameObject[m_missiles.Length];
    for (int i = 0; i < m_missiles.Length; i++) {
      m_trail[i] = Instantiate(m_trailPrefab) as GameObject;
      m_trail[i].transform.parent = m_missiles[i].transform;

      m_trailAcc[i] = Instantiate(m_trailAccPrefab) as GameObject;
      m_trailAcc[i].transform.parent = m_missiles[i].transform;
    }
  }
  void ResetTargetDamage() {
    m_target.Clear();
    m_damage.Clear();
  }
  void SetAllMissileVisible(bool b) {
    GameUtils.SetVisible(gameObject, b);
  }
  void SetAllTrailEnable(bool b) {
    for (int i = 0; i < m_trail.Length; i++) {
      if (b)
        m_trail[i].particleSystem.Play();
      else
        m_trail[i].particleSystem.Stop();
    }
  }
  void InitTrailAcc() {
    for (int i = 0; i < m_trailAcc.Length; i++) {
      m_trailAcc[i].particleSystem.Stop();
    }
  }
  public void Init(Transform startTrans, BattleObjCreator shipcreator, bool isattacker) {
    transform.position = startTrans.position;
    transform.rotation = startTrans.rotation;

    m_shootPre.enabled = true;
    m_shootPre.Play("SkillMissilePoint");
    SetAllTrailEnable(true);

    m_shipCreator = shipcreator;
    // Stores the inverse of the flag passed in; ShootSkillMissile uses AttackPos when m_isAttacker
    // is true and DefendPos otherwise.
    m_isAttacker = !isattacker;

    SoundManager.Play2DSound("sfx_hero_skill_1_sergeant_palis_attack", false);
  }
  public void DespawnByAnim() {
    InitTrailAcc();
    SetAllTrailEnable(false);

    m_shootPre.Play("Stop");
    // Hides the launcher, then returns it to the pool after a 0.5 second delay.
    SetAllMissileVisible(false);

    PoolManager.Despawn(gameObject, 0.5f);
  }

  public void ShootSkillMissile(int index) {
    int indexPlus = 0;

    GameObject missile = PoolManager.Spawn("skillmissile", false);
    missile.transform.position = m_missiles[index].position;
    missile.transform.parent = allSkillMissile.transform;//设置出生带有新的父节点
    SkillMissile missileComponent = missile.GetComponent<SkillMissile>();

    // Only entries whose Transform is non-null are copied, together with the damage at the same
    // index; if none remain, the missile goes straight back to the pool.
    for (int i = 0; i < m_target.Count; i++) {
      if (m_target[i] != null) {
        missileComponent.enemyCombat.Add(m_target[i].GetComponent<CombatComponent>());
        missileComponent.m_damage.Add(m_damage[i]);
      }
    }
    if (missileComponent.enemyCombat.Count == 0) {
      PoolManager.Despawn(missile);
      return;
    }

    bool needExplode = false;
    // More than one target makes the missile explode. When the first target's m_posIndex is above
    // 11, every slot index below shifts by 12, so slot 3 becomes 15.
    if (missileComponent.enemyCombat.Count > 1) {
      needExplode = true;

      if (missileComponent.enemyCombat[0].m_posIndex > 11) {
        indexPlus = 12;
      }
    }

    //在目标队伍中，随机选择一个目标，炮弹全往这个目标射击
    Transform target = missileComponent.enemyCombat[UnityEngine.Random.Range(0, missileComponent.enemyCombat.Count)].transform;

    //炮弹会落向的坐标
    Vector3 impactPos = Vector3.zero;

    // Each launch point aims at fixed formation slots, offset by indexPlus: point 0 at slot 3,
    // point 1 midway between slots 0 and 1, point 2 midway between slots 1 and 2. Any other index
    // leaves impactPos at zero.
    if (index == 0) {
      if (m_isAttacker) {
        impactPos = m_shipCreator.AttackPos[3 + indexPlus].position;
      }
      else {
        impactPos = m_shipCreator.DefendPos[3 + indexPlus].position;
      }
    }
    else if (index == 1) {
      if (m_isAttacker) {
        impactPos = (m_shipCreator.AttackPos[0 + indexPlus].position + m_shipCreator.AttackPos[1 + indexPlus].position) / 2;
      }
      else {
        impactPos = (m_shipCreator.DefendPos[0 + indexPlus].position + m_shipCreator.DefendPos[1 + indexPlus].position) / 2;
      }
    }
    else if (index == 2) {
      if (m_isAttacker) {
        impactPos = (m_shipCreator.AttackPos[2 + indexPlus].position + m_shipCreator.AttackPos[1 + indexPlus].position) / 2;
      }
      else {
        impactPos = (m_shipCreator.DefendPos[2 + indexPlus].position + m_shipCreator.DefendPos[1 + indexPlus].position) / 2;
      }
    }

    // The sixth argument is staggered by index, giving 0.2, 0.4 and 0.6 for indices 0, 1 and 2;
    // only index 0 passes true as the last flag.
    if (index == 0) {
      missileComponent.Init(m_missiles[index].position, target, m_speed, needExplode, impactPos, (index + 1) * 0.2f, true);
    }
    else {
      missileComponent.Init(m_missiles[index].position, target, m_speed, needExplode, impactPos, (index + 1) * 0.2f, false);
    }
  }
  public void ShakeCamera() {
    Camera.main.GetComponent<ShakeCamera>().StartShake();
  }
  public void StartCameraParticle() {
  }
  /// <summary>
  /// index must be below the length of m_missiles, because the acceleration array was sized from
  /// it.
  /// </summary>
  public void SetTrailAcc(int index) {
    m_trailAcc[index].particleSystem.Play();
  }
}
