/*
 * Flies the missile out to its target and back again. Awake builds a hidden moving effect as a
 * child and subscribes to the pool's spawn and despawn events. Update ticks the dead timer, then,
 * while m_isAtk is set, runs UpdateFly, which steps the position along m_track through UpdatePos.
 * When the outbound leg (m_flyTime 0) ends, it spawns an explosion at the target and aims a return
 * leg at m_selfPos. When that return leg ends, UpdatePos restores the local pose, hides the effect
 * and calls m_weaponCom.EndAttack.
 */
using UnityEngine;
using System;

public class FVWeaponGodAttackMissile : FVMotherShipShootObjBase {
	public GameObject m_moveObjPrefab;
	public GameObject m_moveObj;
	public bool m_isAtk = false;
	public int m_flyTime = 0;
	public Vector3 m_selfPos;
	public Vector3 m_localPos;
	public FVGodAttack m_weaponCom;
    void Awake() {
		m_isAtk = false;
		m_flyTime = 0;
		cacheTrans = transform;
		m_moveObj = GameObject.Instantiate(m_moveObjPrefab) as GameObject;
		m_moveObj.transform.parent = cacheTrans;
		m_moveObj.transform.localPosition = Vector3.zero;
		m_moveObj.SetActive(false);

        PoolObject pool3 = GetComponent<PoolObject>();
        pool3.Spawned += OnSpawn;
        PoolObject pool4 = GetComponent<PoolObject>();
        pool4.Despawned += OnDespawn;
    }

    void Update() {
        UpdateDead();
        if (m_isAtk == false)
        {
            return;
        }
        UpdateFly();
    }
    public void InitMissile() {
        m_delHp = 0;
        // The value -1 keeps UpdateDead idle until an arrival sets a delay.
        m_deadDelay = -1;
        m_buffID = -1;
        m_tTroop = null;
        isSkill = true;
    }
    public override void UpdatePos() {
        Vector3 pos1 = cacheTrans.position;
        m_t += Time.deltaTime;

        // Progress is m_t / tCountReal. With tCountReal 1 and m_t 0.25, the track is sampled a
        // quarter of the way from startPos to targetPos.
        Vector3 pos = m_track.Evaluate(m_t / tCountReal, startPos, targetPos);
        if (m_t > tCountReal) {
            if (m_flyTime == 0)
            {
                cacheTrans.position = targetPos;
            }
            else if (m_flyTime == 1)
            {
                cacheTrans.position = m_selfPos;
                m_isAtk = false;
                SetMove(false);
                transform.localPosition = m_localPos;
                transform.localRotation = Quaternion.Euler(0, 0, 0);
                m_weaponCom.EndAttack();
            }
        }else{
            // Turns toward the next sample before moving onto it, so the missile faces its
            // direction of travel.
            transform.LookAt(pos);
            Vector3 pos2 = pos - pos1;
            cacheTrans.position = pos;
        }
    }
    public override void UpdateFly() {
        // Once a leg is over, only a pending arrival lets the body run again, and in that case
        // UpdatePos is skipped so m_t does not advance.
        if (m_t > tCountReal && !m_arrivalPending) {
            return;
        }
        if (!m_arrivalPending) UpdatePos();
        m_arrivalPending = false;
        if (m_t > tCountReal && m_flyTime == 0)
        {
            cacheTrans.eulerAngles = Vector3.zero;
            // An intercepted missile spawns the special explosion prefab, and any other missile
            // shows the damage animation and the normal explosion; either effect is destroyed
            // after 0.5 s.
            if (m_beIntercepted)
            {
                GameObject obj = GameObject.Instantiate(m_specialExplodeObjPrefab) as GameObject;
                obj.transform.position = targetPos;
                GameObject.Destroy(obj, 0.5f);
                m_beIntercepted = false;
            }
            else
            {
                SetShowSkillHpAnim(m_delHp);
                GameObject obj = GameObject.Instantiate(m_explodeObjPrefab) as GameObject;
                obj.transform.position = targetPos;
                GameObject.Destroy(obj, 0.5f);
            }
                
            if (m_needRandomSound) {
            	SoundManager.PlayRandom2DSound(m_explodeSoundName, false, 3, cacheTrans.position);
            }else{
            	SoundManager.PlayBattle2DSound(m_explodeSoundName, false, cacheTrans.position);
            }
            m_deadDelay = 4.5f;
            if (m_flyTime == 0)
            {
                // Swaps the ends so the old target becomes the start and m_selfPos the goal. With
                // m_flyTime now 1, the next arrival takes UpdatePos's return branch instead of
                // exploding again.
                SetTargetPos(targetPos, m_selfPos, 1f);
                m_flyTime++;
            }
        }
    }
    public override void UpdateDead() {
        if (m_deadDelay < 0) {
            return;
        }
        m_deadDelay -= Time.deltaTime;
        if (m_deadDelay < 0) {
            m_deadDelay = -1;
        }
    }
    public void SetMove(bool isMove) {
        m_moveObj.SetActive(isMove);
    }
    public override void OnDespawn(object sender, EventArgs e) {
        if (m_explodeObj != null) {
            m_explodeObj.SetActive(false);
        }
        if (m_specialExplodeObj != null) {
            m_specialExplodeObj.SetActive(false);
        }
        m_beIntercepted = false;
    }
}
