/*
 * Plays a pooled gas bomb sequence as a small state machine driven by m_state and one shared timer
 * m_t. StartGasBomb places it, plays a side-specific drop animation and enters state 1. Update has
 * no handler for state 1, and only StartReleaseGas moves it to state 2. From there each handler
 * waits out its configured delay and calls the next step, which resets m_t: gas spreads (3), the
 * warning light plays (4), damage and camera shake hit (5), and finally the explosion plays, the
 * bombs hide, the state returns to 0 and despawn follows eight seconds later.
 */
using UnityEngine;
using System.Collections.Generic;

public class SkillShootGasBomb : MonoBehaviour {
  private float m_t;
  private int m_state;

  public Animator m_gasBombAnim; //炸弹下落动画控制

  public bool isAttacker;
  private BattleObjCreator shipCreator;

  public GameObject m_gasPrefab;  //释放气体
  public GameObject m_bombRisePrefab; //爆炸上浮
  public GameObject m_gasAroundPrefab; //气雾四散
  public GameObject m_lightPrefab;  //光
  public GameObject m_explodePrefab;  //爆炸

  private GameObject[] m_gasFollow;  //释放气体
  private GameObject[] m_bombRise; //爆炸上浮
  private GameObject m_gasAround;  //气雾四散
  private GameObject m_light;  //光
  private GameObject m_explode;   //爆炸

  public Transform[] m_gasBombs;  //释放气体
  public Transform m_gasPoint;  //气雾四散
  public Transform m_explodePoint;   //爆炸

  public Transform m_lightPoint;
  public float m_lightHeight; //光的高度

  public float m_timeBeforeGasAround;  //多久后开始气雾四散
  public float m_timeBeforeLight;  //多久后生成光，爆炸前兆
  public float m_timeBeforeShake;  //多久后会震动摄像机
  public float m_timeBeforeExplode;  //多久后会爆炸，并消失

  public List<Transform> m_target = new List<Transform>();
  public List<int> m_damage = new List<int>();

  public SkillShootAllTargetSon m_parentShoot;

  public void OnSpawn(object sender, System.EventArgs e) {
    //重置所有的粒子系统
    StopAllParticle();

    ResetTargetDamage();

    m_gasBombAnim.enabled = true; //播放下落动画无需执行Update脚本
  }

  public void OnDespawn(object sender, System.EventArgs e) {
    // Returns to the idle state so no wait handler runs while the object sits in the pool.
    SetGasBombState(0);
    StopAllParticle();
    ResetTargetDamage();

    // Makes the bombs visible again and rebinds the animator; the animator is then disabled until
    // OnSpawn enables it.
    SetAllGasBombVisible(true);

    m_gasBombAnim.enabled = false;

    // Clears the parent's troop id and effect reference, so its CheckHideSkillObj treats the skill
    // as inactive.
    if (m_parentShoot != null) {
      m_parentShoot.OnDespawn();
    }
  }

  /// <summary>
  /// Called once from StartExplode; m_target and m_damage are read by the same index, and destroyed
  /// targets are skipped.
  /// </summary>
  void ProcessDamage() {
    for (int i = 0; i < m_target.Count; i++) {
      if (m_target[i] != null && m_target[i].GetComponent<CombatComponent>() != null) {
        m_target[i].GetComponent<CombatComponent>().addHp(-m_damage[i]);
      }
    }
  }

  void Awake() {
    m_t = 0;
    m_state = 0;

    CreateAllParticle();
    GetComponent<PoolObject>().Spawned += OnSpawn;
    GetComponent<PoolObject>().Despawned += OnDespawn;

    //初始时关闭动画
    m_gasBombAnim.enabled = false;
  }

  /// <summary>
  /// SkillShootAllTargetSon clears and refills m_target and m_damage right after this call, well
  /// before damage is applied in state 5.
  /// </summary>
  public void StartGasBomb(Vector3 pos, bool isattacker, SkillShootAllTargetSon parentShoot) {
    m_parentShoot = parentShoot;
    transform.position = pos;
    if (isattacker) {
      m_gasBombAnim.Play("SkillGasBombs_att");
    }
    else {
      m_gasBombAnim.Play("SkillGasBombs_def");
    }
    SetGasBombState(1);
  }

  void CreateAllParticle() {
    // Both per-bomb arrays are sized from m_gasBombs, so each bomb has one gas and one rise
    // particle at the same index.
    m_gasFollow = new GameObject[m_gasBombs.Length];
    m_bombRise = new GameObject[m_gasBombs.Length];

    for (int i = 0; i < m_gasBombs.Length; i++) {
      m_gasFollow[i] = Instantiate(m_gasPrefab) as GameObject;
      m_gasFollow[i].particleSystem.Stop();
      m_gasFollow[i].transform.parent = this.transform;

      m_bombRise[i] = Instantiate(m_bombRisePrefab) as GameObject;
      m_bombRise[i].particleSystem.Stop();
      m_bombRise[i].transform.parent = this.transform;
    }

    m_gasAround = Instantiate(m_gasAroundPrefab) as GameObject;
    m_gasAround.particleSystem.Stop();
    m_gasAround.transform.parent = this.transform;

    m_light = Instantiate(m_lightPrefab) as GameObject;
    m_light.particleSystem.Stop();
    m_light.transform.parent = this.transform;

    m_explode = Instantiate(m_explodePrefab) as GameObject;
    m_explode.particleSystem.Stop();
    m_explode.transform.parent = this.transform;
  }

  /// <summary>
  /// Reactivates objects that StartExplodeEnd or SetAllGasBombVisible(false) deactivated, and stops
  /// every particle, so a reused instance starts with all effects stopped.
  /// </summary>
  void StopAllParticle() {
    for (int i = 0; i < m_gasBombs.Length; i++) {
      m_gasFollow[i].SetActive(true);
      m_bombRise[i].SetActive(true);
      m_gasFollow[i].particleSystem.Stop();
      m_bombRise[i].particleSystem.Stop();
    }
    m_gasAround.SetActive(true);
    m_gasAround.particleSystem.Stop();
    m_light.particleSystem.Stop();
    m_explode.particleSystem.Stop();
  }

  void BombRise(int index) {
    m_bombRise[index].particleSystem.Play();
    // The rise particle is placed under bomb index at height 0.02 after Play is called.
    m_bombRise[index].transform.position = GameUtils.GetVector3AssinHeight(m_gasBombs[index].transform.position, 0.02f);
  }
  void StartReleaseGas() {
    for (int i = 0; i < m_gasBombs.Length; i++) {
      // Each gas particle is placed 0.06 above its bomb before it starts.
      m_gasFollow[i].transform.position = GameUtils.GetVector3AssinHeight(m_gasBombs[i].transform.position, 0.06f);
      m_gasFollow[i].particleSystem.Play();
    }
    SetGasBombState(2);
    m_t = 0;
  }
  void StartGasAround() {
    m_gasAround.transform.position = this.m_gasPoint.transform.position;

    m_light.transform.position = this.m_lightPoint.transform.position;
    m_light.transform.rotation = this.m_lightPoint.transform.rotation;

    m_gasAround.particleSystem.Play();

    SetGasBombState(3);
    m_t = 0;
  }
  void StartExplodePre() {
    m_light.particleSystem.Play();

    SetGasBombState(4);
    m_t = 0;
  }
  void StartExplode() {
    ProcessDamage();
    Camera.main.GetComponent<ShakeCamera>().StartShake();

    SetGasBombState(5);
    m_t = 0;
  }
  void StartExplodeEnd() {
    //没有气雾后，可以播放爆炸效果
    m_explode.transform.position = this.m_explodePoint.transform.position;
    m_explode.particleSystem.Play();

    // The spread gas object is deactivated rather than stopped; StopAllParticle reactivates it on
    // the next spawn or despawn.
    m_gasAround.SetActive(false);

    SetAllGasBombVisible(false);
    PoolManager.Despawn(gameObject, 8.0f);	//结束时设置爆炸位置，播放爆炸粒子，持续时间8秒

    // State 0 leaves every wait handler idle until StartGasBomb runs again.
    SetGasBombState(0);
  }

  void SetAllGasBombVisible(bool b) {
    // Hiding disables the animator so it no longer drives the bomb transforms; showing calls
    // Rebind on it.
    if (b == false) {
      m_gasBombAnim.enabled = false;
    }
    else {
      m_gasBombAnim.Rebind();
    }

    for (int i = 0; i < m_gasBombs.Length; i++) {
      GameUtils.SetVisible(m_gasBombs[i].gameObject, b);
      if (b == false) {
        m_bombRise[i].particleSystem.Stop();
        m_gasFollow[i].particleSystem.Stop();
        m_gasFollow[i].SetActive(false);
        m_bombRise[i].SetActive(false);
      }
    }
  }

  void SetGasBombState(int state) {
    m_state = state;
  }

  bool isGasBombState(int state) {
    return m_state == state;
  }

  /// <summary>
  /// Each handler checks the delay before adding this frame's time, so a step fires on the first
  /// frame after m_t passes its delay. This one uses &gt;=, the later ones use &gt;.
  /// </summary>
  void UpdateWaitGasAround() {
    if (isGasBombState(2)) {
      if (m_t >= m_timeBeforeGasAround) {
        StartGasAround();
      }
      m_t += Time.deltaTime;
    }
  }
  void UpdateWaitLight() {
    if (isGasBombState(3)) {
      if (m_t > m_timeBeforeLight) {
        StartExplodePre();
      }
      m_t += Time.deltaTime;
    }
  }
  void UpdateWaitExplode() {
    if (isGasBombState(4)) {
      if (m_t > m_timeBeforeShake) {
        StartExplode();
      }
      m_t += Time.deltaTime;
    }
  }
  void updateWaitExplodeEnd() {
    if (isGasBombState(5)) {
      if (m_t > m_timeBeforeExplode) {
        StartExplodeEnd();
      }
      m_t += Time.deltaTime;
    }
  }

  void ResetTargetDamage() {
  }

  //剩下存活的满足条件的boat扣血，可以多次进入
  public void ProceeSkillDamageLeft() {
    // Damages ships straight from the ship creator's lists rather than m_target. With isAttacker
    // true it scans DefendList, otherwise AttackList, matching each SkillTargetIndexs entry
    // against m_posIndex and subtracting the damage at the same index.
    if (isAttacker) {
      for (int i = 0; i < shipCreator.SkillTargetIndexs.Count; i++) {
        for (int j = 0; j < shipCreator.DefendList.Count; j++) {
          CombatComponent curCombatComponent = shipCreator.DefendList[j].GetComponent<CombatComponent>();
          if (curCombatComponent.m_posIndex == shipCreator.SkillTargetIndexs[i]) {
            curCombatComponent.addHp(-shipCreator.SkillTargetDamages[i]);
          }
        }
      }
    }
    else {
      for (int i = 0; i < shipCreator.SkillTargetIndexs.Count; i++) {
        for (int j = 0; j < shipCreator.AttackList.Count; j++) {
          CombatComponent curCombatComponent = shipCreator.AttackList[j].GetComponent<CombatComponent>();
          if (curCombatComponent.m_posIndex == shipCreator.SkillTargetIndexs[i]) {
            curCombatComponent.addHp(-shipCreator.SkillTargetDamages[i]);
          }
        }
      }
    }
  }

  /// <summary>
  /// The handlers run in this order each frame. Because a transition inside one handler resets m_t
  /// and sets the next state, the following handler already sees that state and advances the new
  /// timer in the same frame.
  /// </summary>
  void Update() {
    UpdateWaitGasAround();
    UpdateWaitLight();
    UpdateWaitExplode();
    updateWaitExplodeEnd();
  }
}
