/*
 * Fires rounds of delayed laser shots at each target, from the last target index down to 0.
 * StartAttack sets the shot count and the last index. UpdateAttack spaces shots by m_interval,
 * plays the sound and particle 0, and arms m_delayT. UpdateAttackDelay then calls PlayDelayShoot,
 * which spawns a pooled FVMotherShipLaserControl, initializes it between the shoot point and the
 * hit point, and registers it. StartNewAttack steps to the previous target with no pause, and the
 * final shot at target 0 calls m_weaponCom.EndAttack.
 */
using UnityEngine;
using System;

public class FVWeaponMechanicsControl : FVMotherShipShootBase {
	public float m_delayShoot = 0;											//为了配置相应的动画，要延迟射出去
	public float m_delayT = 0;
	public FVMothershipWeaponBase m_weaponCom;
    public int[] m_targetBuffs;
    public float m_showInterval;                                        //两次显示间隔
    public MissileType m_missileType = MissileType.SmallMissile;
    public override MissileType missileType { get { return m_missileType; } }
    void Awake() {
        InitShootObjBuffSize(15);
        InitAllShootParticle();
    }
	 
	public void Init() {
		m_atkNum = 0;
		m_delayT = -1;
	}
	
	/// <summary>
	/// 是否攻击
	/// </summary>
	public void UpdateAttack() {
		
		if (m_showInterval > 0)
		{
			m_showInterval -= Time.deltaTime;
			return;
		}
		//四次死亡完毕后，停住
		if (m_atkNum <= 0) {
			return ;
		}
		
		m_t += Time.deltaTime;
		//射击频率
		if (m_t > m_interval) {
			m_t = 0;
			m_atkNum --;
			m_delayT = m_delayShoot;
            PlayAttack();
		}
        if (m_atkNum <= 0)
        {
            // Waits for a pending delayed shot before stepping, so that shot still uses the
            // current index.
            if (m_showTimes > 0 && m_delayT < 0)
            {
                StartNewAttack();
            }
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
			if (m_atkNum <= 0 && m_showTimes > 0) {
				StartNewAttack();
			}
		}
	}
	
	/// <summary>
	/// 运行弹道轨迹和特效的生成
	/// </summary>
	public override void PlayAttack() {
		if (m_targets.Count > 0) {
			//播放声音
            if (m_atkNum > 0)
            {
                SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
            }            
            //播放运动特效
            PlayShootParticle(0);
		}
	}
	
	/// <summary>
	/// 真正射击，
	/// </summary>
	public void PlayDelayShoot() {
		if (m_targets.Count < 1) {
			return ;
		}
		//播放运动特效
		GameObject obj = PoolManager.Spawn(m_shootObjName, false);//延迟出 运动 对象，特效
		obj.transform.parent = FVMotherShipShootObj;//把容器挂在 shootpoint的下面
		obj.transform.position = m_shootPoint[0].position;
		// The spawned object must carry FVMotherShipLaserControl, and the laser is set up through
		// its Init rather than through a track.
		FVMotherShipLaserControl objCom = obj.GetComponent<FVMotherShipLaserControl>();
		objCom.m_mother = this;
        Vector3 hitPoint = m_targets[m_showTimes];
        bool hasIntercepted = false;
        if (m_tTroop[m_showTimes] != null)
        {
            hasIntercepted = m_tTroop[m_showTimes].GetPoint(m_shootPoint[0].position, m_targets[m_showTimes], out hitPoint, missileType);
            if (!hasIntercepted)
            {
                hitPoint = m_targets[m_showTimes];
            }
        }
        objCom.m_beIntercepted = hasIntercepted;
        objCom.Init(hitPoint, m_shootPoint[0].position, this);
        objCom.m_delHp = m_delHp[m_showTimes];
        // An intercepted laser deals no damage, because m_delHp is overwritten with 0.
        if(hasIntercepted)
        {
            objCom.m_delHp = 0;
        }
        objCom.m_groupIndex = m_groupIndex[m_showTimes];
        objCom.m_tTroop = m_tTroop[m_showTimes];
        objCom.m_buffIDs = m_targetBuffs;
        objCom.m_showNum = 1;
        // Buff display is requested only when a troop exists and there are buffs to show.
        if (m_tTroop[m_showTimes] != null && m_targetBuffs.Length > 0)
        {
            m_tTroop[m_showTimes].CheckShipGroupBuffsShow(m_targetBuffs);
        }
        AddToShootObjBuff(objCom);
        if (m_atkNum <= 0 && m_showTimes <= 0)
        {
            m_weaponCom.EndAttack();
        }
    }
	
	void Update() {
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
	
	/// <summary>
	/// Restarts shots only when idle and leaves m_showTimes and m_showInterval unchanged, so it
	/// repeats rounds at the current target.
	/// </summary>
	public void StartAttackDebug() {
		if (m_atkNum <= 0) {
			m_atkNum = m_attackTimes;
			m_t = 0;
			m_delayT = -1;
		}
	}
	
	public override void StartAttack() {
		m_atkNum = m_attackTimes;
		m_t = 0;
		m_delayT = -1;
        // An empty target list gives -1, and PlayDelayShoot returns early on it.
        m_showTimes = m_targets.Count-1;
        m_showInterval = 0;
	}

    public void StartNewAttack()
    {
        m_atkNum = m_attackTimes;
        m_t = 0;
        m_delayT = -1;
        m_showTimes--;
        // A value of 0 means no pause, but the next target's first shot still waits one m_interval
        // of m_t.
        m_showInterval = 0;
    }

    //如果使用自定义 Particle，需要自定义 OnSpawn 和  OnDespawn
    public override void OnSpawn(object sender, EventArgs e) {
		m_delayT = -1;
		m_atkNum = 0;
        m_showTimes = 0;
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
