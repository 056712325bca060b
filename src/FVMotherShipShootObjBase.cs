/*
 * One pooled projectile. It flies from a start point to a target along a TrackInfo curve, then
 * hides itself, plays a normal or intercept explosion, optionally reports damage to its target
 * group, and two seconds later asks its mother FVMotherShipShootBase to despawn it. Awake builds
 * the explosion children and hooks the pool's Spawned and Despawned events; OnSpawn resets per-use
 * state and OnDespawn hides everything. UpdateFly then UpdateDead run each frame, from Unity's
 * Update or, in passive update mode, from the mother through SelfUpdate. A queued second leg
 * restarts the flight on a new track.
 */
using UnityEngine;
using System;

public class FVMotherShipShootObjBase : MonoBehaviour {
    public FVMotherShipShootBase m_mother;
    public TrackInfo m_track;

    /// <summary>
    /// tCount is flight time per two units of distance; tCountReal is the time for the current leg,
    /// and m_t is the time elapsed in it.
    /// </summary>
    public float tCount;
    public float tCountReal;
    public float m_t;
    public float m_deadDelay;
    /// <summary>
    /// Set when SetTargetPos's first step already ended the flight, so the next UpdateFly still
    /// runs the arrival once.
    /// </summary>
    protected bool m_arrivalPending;
    public Vector3 startPos;
    public Vector3 targetPos;


    public Transform cacheTrans;

    public GameObject m_explodeObj;
    public GameObject m_explodeObjPrefab;
    public GameObject m_specialExplodeObj;
    public GameObject m_specialExplodeObjPrefab;
	public bool m_beIntercepted;

    public string m_flySoundName;
    public string m_explodeSoundName;

    public TrailRenderer[] tails;
    public ParticleSystem[] pTails;

    /// <summary>
    /// preWarm is run ahead 1.5 seconds so it starts mid-effect. Buff IDs go back to 0 in the array
    /// that Init allocated.
    /// </summary>
    public virtual void OnSpawn(object sender, EventArgs e) {
        isSkill = true;
        m_deadDelay = -1;
        m_tTroop = null;
        m_buffID = -1;
        if (preWarm != null) {
            preWarm.Simulate(1.5f);
        }
        SetTailEnable(false);
        for (int i = 0; i < m_buffIDs.Length; i++) {
            m_buffIDs[i] = 0;
        }
    }

    /// <summary>
    /// Hides both explosions and the projectile and clears the intercept flag, so the next use
    /// starts unintercepted.
    /// </summary>
    public virtual void OnDespawn(object sender, EventArgs e) {
        if (m_explodeObj != null) {
            m_explodeObj.SetActive(false);
        }
        if (m_specialExplodeObj != null) {
            m_specialExplodeObj.SetActive(false);
        }
		m_beIntercepted = false;
        Common.SetObjectVisible(cacheTrans, false);
    }
    void Awake() {
        Init();
    }
    /// <summary>
    /// Requires m_explodeObjPrefab and a PoolObject component; the special explosion is optional
    /// and stays null without its prefab.
    /// </summary>
    public virtual void Init() {
        cacheTrans = transform;
        m_explodeObj = Instantiate(m_explodeObjPrefab) as GameObject;
        m_explodeObj.transform.parent = cacheTrans;
        m_explodeObj.transform.localPosition = Vector3.zero;
        m_explodeObj.SetActive(false);
        if (m_specialExplodeObjPrefab != null) {
            m_specialExplodeObj = Instantiate(m_specialExplodeObjPrefab) as GameObject;
            m_specialExplodeObj.transform.parent = cacheTrans;
            m_specialExplodeObj.transform.localPosition = Vector3.zero;
            m_specialExplodeObj.SetActive(false);
        }
        m_delHp = 0;
        GetComponent<PoolObject>().Spawned += OnSpawn;
        GetComponent<PoolObject>().Despawned += OnDespawn;
        m_deadDelay = -1;
        m_buffID = -1;
        m_buffIDs = new int[8];
        m_tTroop = null;
        isSkill = true;
		m_beIntercepted = false;
    }

    
    /// <summary>
    /// Returns in passive mode because the mother calls SelfUpdate instead, which would otherwise
    /// move the projectile twice a frame.
    /// </summary>
    void Update() {
        if (isPassiveUpdate) { return; }
        UpdateFly();
        UpdateDead();
    }
    public bool isPassiveUpdate {
        get { return m_mother.m_handle.m_isPassiveUpdate; }
    }
    public virtual void SelfUpdate() {
        UpdateFly();
        UpdateDead();
    }

    /// <summary>
    /// Once m_t passes tCountReal, later calls return at the top, so the arrival branch runs
    /// exactly once. For example, with tCountReal 0.5 and 0.016 second frames, it runs when m_t
    /// reaches 0.512.
    /// </summary>
    public virtual void UpdateFly() {
        if (m_t > tCountReal && !m_arrivalPending) {
            return;
        }
        if (!m_arrivalPending) {
            UpdatePos();
        }
        m_arrivalPending = false;

        if (m_t > tCountReal) {
            Common.SetObjectVisible(cacheTrans, false);
            cacheTrans.eulerAngles = Vector3.zero;
			// An intercepted shot uses the special explosion only if one exists; otherwise it
			// falls through to the normal explosion.
			if (m_beIntercepted && m_specialExplodeObj != null) {
				Common.SetObjectVisible(m_specialExplodeObj.transform, true);
				m_specialExplodeObj.SetActive (true);
				m_beIntercepted = false;
			} else {
				Common.SetObjectVisible(m_explodeObj.transform, true);
				m_explodeObj.SetActive(true);
			}
            if (m_needRandomSound) {
                SoundManager.PlayRandom2DSound(m_explodeSoundName, false, 3, cacheTrans.position);
            } else {
                SoundManager.PlayBattle2DSound(m_explodeSoundName, false, cacheTrans.position);
            }
            // Gives the explosion two seconds before UpdateDead removes the projectile.
            m_deadDelay = 2f;
        }
    }
    /// <summary>
    /// -1 means no countdown. After crossing zero it resets to -1, so removal through the mother
    /// happens once.
    /// </summary>
    public virtual void UpdateDead() {
        if (m_deadDelay < 0) {
            return;
        }
        m_deadDelay -= Time.deltaTime;
        if (m_deadDelay < 0) {
            m_deadDelay = -1;
            m_mother.RemoveShootObjBuff(this);
        }
    }

    /// <summary>
    /// Flight time grows with distance: tCount 0.4 over 10 units gives 0.4 × 5 = 2 seconds, or 1
    /// second with speedRatio 2. UpdatePos then takes one step at once, and m_arrivalPending
    /// records whether that step already arrived. The projectile also copies the mother's layer.
    /// </summary>
    public void SetTargetPos(Vector3 start, Vector3 target, float speedRatio = 1) {
        Common.SetObjectVisible(cacheTrans, true);
        startPos = start;
        targetPos = target;
        m_t = 0;
        this.tCountReal = tCount * ((target - start).magnitude / 2) / speedRatio;
        UpdatePos();
        m_arrivalPending = m_t > tCountReal;
        SoundManager.PlayBattle2DSound(m_flySoundName, false, cacheTrans.position);
        if (m_mother != null) {
            Common.SetObjectLayer(gameObject, LayerMask.LayerToName(m_mother.gameObject.layer));
        }
        SetTailEnable(true);
    }

    /// <summary>
    /// Stored here and shown only on arrival, through SetShowSkillHpAnim.
    /// </summary>
    public void SetShowSkillHpData(long delHp,int groupIndex, FVTroopGroupHandle tTroop, int showNum) {
        m_delHp = delHp;
        m_groupIndex = groupIndex;
        m_tTroop = tTroop;
        m_showNum = showNum;
    }
    /// <summary>
    /// Does nothing for an intercepted shot. Otherwise it shows damage with the m_skillTime delay,
    /// checks the single m_buffID when isNeedCheckBuff is set and the ID is above 0, and checks the
    /// whole m_buffIDs array when isEquWeaponMissile is set.
    /// </summary>
    public void SetShowSkillHpAnim(long delHp) {
		if (m_beIntercepted) {
			return;
		}

		if (m_isNeedShake) {
            Camera.main.GetComponent<ShakeCameraTest>().StartShake(1, 0.2f, 0.05f);
        }
        if (m_tTroop != null) {
            m_tTroop.ShowSkillHpInfo(m_groupIndex, delHp, m_showNum, m_skillTime);
        }
        if (isNeedCheckBuff && m_tTroop != null && m_buffID > 0) {
            m_tTroop.CheckShipGroupBuffsShow(m_buffID);
        }
        if (isEquWeaponMissile && m_tTroop != null) {
            m_tTroop.CheckShipGroupBuffsShow(m_buffIDs);
        }
    }

    /// <summary>
    /// Advances m_t and evaluates the track at m_t / tCountReal. On the step past the end it snaps
    /// to targetPos, reports damage when isSkill is set, and turns trails off. Otherwise it moves
    /// and faces its movement, unless the step did not move it or m_avoidFaceToTarget is set.
    /// </summary>
    public virtual void UpdatePos() {
        Vector3 oldPos = cacheTrans.position;
        m_t += Time.deltaTime;
        Vector3 newPos = m_track.Evaluate(m_t / tCountReal, startPos, targetPos);
        if (m_t > tCountReal) {
            cacheTrans.position = targetPos;
            if (isSkill) {
                SetShowSkillHpAnim(m_delHp);
            }
            SetTailEnable(false);
        } else {
            Vector3 dif = newPos - oldPos;
            cacheTrans.position = newPos;
            if (dif != Vector3.zero && !m_avoidFaceToTarget) {
                cacheTrans.rotation = Quaternion.LookRotation(dif);
            }

        }

    }

    public bool m_isNeedShake;
    public bool m_avoidFaceToTarget;

    #region 导弹技能相关
    public long m_delHp;
    public bool isSkill;
    public bool isNeedCheckBuff;
	public bool isEquWeaponMissile;
    public FVTroopGroupHandle m_tTroop;
    public int m_buffID;
    public int[] m_buffIDs;
    public int m_groupIndex;
    public int m_showNum;
    // 伤害延后时间
    public float m_skillTime;
    #endregion

    /// <summary>
    /// Pausing turns trails off and resuming turns them back on, whatever the flight state.
    /// </summary>
    public virtual void SetAllParticlePause(bool b) {
        SetTailEnable(!b);
        if (m_explodeObj != null) {
            FVBattleConfig.setParticlePause(m_explodeObj, b);
        }
        if (m_specialExplodeObj != null) {
            FVBattleConfig.setParticlePause(m_specialExplodeObj, b);
        }
    }
    /// <summary>
    /// Trail renderers are enabled or disabled, particle tails have their GameObjects switched, and
    /// null entries are skipped.
    /// </summary>
    public void SetTailEnable(bool b) {
        for (int i = 0; i < tails.Length; i++) {
            if (tails[i] != null)
                tails[i].enabled = b;
        }
        for (int i= 0 ; i< pTails.Length ; i++){
            if (pTails[i] != null)
                pTails[i].gameObject.SetActive(b);
        }
    }
    public bool m_needRandomSound;

    public ParticleSystem preWarm;

    #region 二段攻击
    public ParticleSystem m_bulletControl;

    /// <summary>
    /// Simulate(0) rewinds the bullet control particle to its start.
    /// </summary>
    public void ResetBulletControl() {
        if (m_bulletControl != null) {
            m_bulletControl.Simulate(0);
        }
    }

    /// <summary>
    /// Second-leg support: SetSecendTargetPos queues a start, target, track, speed ratio and
    /// callback, and DoSecendTarget starts that leg.
    /// </summary>
    public delegate void OnDoSecendTarget();

    private SecendTarget m_secendTarget;
    private bool has_secendTarget = false;
    private OnDoSecendTarget m_secendTargetCallback;
    private struct SecendTarget {
        public Vector3 start;
        public Vector3 target;
        public float speedRatio;
        public TrackInfo track;

        public SecendTarget(Vector3 start, Vector3 target, TrackInfo track, float speedRatio) {
            this.start = start;
            this.target = target;
            this.speedRatio = speedRatio;
            this.track = track;
        }
    }

    public void SetSecendTargetCallback(OnDoSecendTarget callback) {
        m_secendTargetCallback = callback;
    }
    /// <summary>
    /// The callback is cleared after it runs, so it fires at most once.
    /// </summary>
    public void DoSecendTargetCallback() {
        if (m_secendTargetCallback != null) {
            m_secendTargetCallback.Invoke();
            m_secendTargetCallback = null;
        }
    }

    void SetHasSecendTarget(bool has) {
        has_secendTarget = has;
    }
    void SetSecendTarget(SecendTarget target) {
        m_secendTarget = target;
    }
    public void SetSecendTargetPos(Vector3 start, Vector3 target, TrackInfo track, float speedRatio = 1, OnDoSecendTarget callback = null) {
        SecendTarget stg = new SecendTarget(start, target, track, speedRatio);
        SetHasSecendTarget(true);
        SetSecendTarget(stg);
        SetSecendTargetCallback(callback);
    }
    /// <summary>
    /// Switches to the queued track, restarts the flight through SetTargetPos, runs the callback
    /// and clears the queue, so a second call returns false until another leg is queued.
    /// </summary>
    public bool DoSecendTarget() {
        if (has_secendTarget) {
            m_track = m_secendTarget.track;
            SetTargetPos(m_secendTarget.start, m_secendTarget.target, m_secendTarget.speedRatio);
            ResetBulletControl();
            DoSecendTargetCallback();
            DeleteSecendTarget();
            return true;
        }


        return false;
    }
    public void DeleteSecendTarget() {
        has_secendTarget = false;
    }

    #endregion


}
