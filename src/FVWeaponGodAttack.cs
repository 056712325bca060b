/*
 * Fires one reusable missile at the first target after a shot timer and then a launch delay. Init
 * or StartAttack sets the shot count. UpdateAttack counts m_t up past m_interval, spends a shot,
 * plays the shoot sound and arms m_delayT. UpdateAttackDelay then counts that delay down and calls
 * PlayDelayShoot to launch m_missile. Update runs these only while m_isInit is true, and a launch
 * clears that flag, so Update stays idle until Init is called again; SelfUpdate does not check the
 * flag.
 */
using UnityEngine;
using System;

public class FVWeaponGodAttack : FVMotherShipShootBase {
	public FVWeaponGodAttackMissile m_missile;
	public float m_delayShoot = 0;
	public float m_delayT = 0;
	public int leftOrRight = 0;
	public bool m_isInit = false;
    public Vector3 m_curPos;
    public Vector3 m_curLocalPos;
    public int[] m_targetBuffs;
    public MissileType m_missileType = MissileType.SmallMissile;
    public override MissileType missileType { get { return m_missileType; } }
    void Awake() {
	}
	
	public void Init() {
		m_atkNum = 0;
		// A value of -1 means no launch is pending, and UpdateAttackDelay returns while m_delayT
		// is negative.
		m_delayT = -1;
		leftOrRight = 0;
		m_isInit = true;
	}
	
	/// <summary>
	/// 是否攻击
	/// </summary>
	public void UpdateAttack() {

		
		if (m_atkNum <= 0) {
			return ;
		}
		m_t += Time.deltaTime;
		//射击频率
		if (m_t > m_interval) {
			// Resetting to 0 drops the overshoot. With m_interval 0.5 and 0.3 s frames, m_t
			// reaches 0.6 before each shot, so shots come every 0.6 s.
			m_t = 0;
			m_atkNum --;
			// With m_delayShoot 0, UpdateAttackDelay runs right after in the same frame, pushes
			// m_delayT below zero and launches at once.
			m_delayT = m_delayShoot;
			PlayAttack();
		}
	}
	
	public void UpdateAttackDelay() {
		if (m_delayT < 0) {
			return ;
		}
		m_delayT -= Time.deltaTime;
		if (m_delayT < 0) {
			m_delayT = -1;
			PlayDelayShoot();
		}
	}
	
	/// <summary>
	/// 运行弹道轨迹和特效的生成
	/// </summary>
	public override void PlayAttack() {
		if (m_targets.Count > 0) {
			//播放声音
			SoundManager.PlayRandom2DSound(m_shootSoundName, false, 3, cacheTrans.position);
            
		}
	}
	
	/// <summary>
	/// 真正射击, 相对left、right位置，要由 Man 这边来 set
	/// </summary>
	public void PlayDelayShoot() {
		if (m_targets.Count < 1) {
			return ;
		}
		//播放运动特效
		GameObject obj = m_missile.gameObject;
        obj.transform.position = transform.position;
		m_missile.m_mother = this;
		m_missile.m_track = TrackMgr.GetTrack("FVMotherShip4_C_Shoot1");
        // Only index 0 of the targets and troops is used. When GetPoint reports no interception,
        // its out value is replaced by the stored target.
        Vector3 hitPoint = m_targets[0];
        bool hasIntercepted = false;
        if (m_tTroop[0] != null) {
            hasIntercepted = m_tTroop[0].GetPoint(transform.position, m_targets[0], out hitPoint, missileType);
            if (!hasIntercepted) {
                hitPoint = m_targets[0];
            }
        }
        m_missile.m_beIntercepted = hasIntercepted;
		m_missile.SetTargetPos(transform.position, hitPoint, 1f);
		m_missile.m_selfPos = m_curPos;
		m_missile.m_localPos = m_curLocalPos;
		m_missile.m_isAtk = true;
		m_missile.m_buffIDs = m_targetBuffs;
		m_missile.SetMove(true);
		// Leg 0 is the outbound flight; the missile's UpdateFly moves it to the return leg after
		// it arrives.
		m_missile.m_flyTime = 0;
        m_missile.InitMissile();
		m_isInit = false;
	}
	
	void Update () {
		if (m_isInit == false) {
			return ;
		}
		UpdateAttack();
		UpdateAttackDelay();
	}
	
	/// <summary>
	/// 每帧调用的函数
	/// </summary>
	public override void SelfUpdate() {
		UpdateAttack();
		UpdateAttackDelay();
        UpdateShootObjBuff();
	}
	
	public override void StartAttack() {
		m_atkNum = m_attackTimes;
		m_t = 0;
		m_delayT = -1;
		m_showTimes = m_targets.Count;
	}
	
	
	//如果使用自定义 Particle，需要自定义 OnSpawn 和  OnDespawn
	public override void OnSpawn(object sender, EventArgs e) {
		m_delayT = -1;
		m_atkNum = 0;
		m_showTimes = 0;
		m_isInit = false;
	}
	
	public override void OnDespawn(object sender, EventArgs e) {
		StopAllShootParticle();
        RemoveAllShootObjBuff();
    }
	
	public override void SetAllParticlePause(bool b) {
		for (int i=0;i<m_shootParticle.Length;i++) {
			FVBattleConfig.setParticlePause(m_shootParticle[i], b);
		}
		base.SetAllParticlePause(b);
	}
}
