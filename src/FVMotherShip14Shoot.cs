/*
 * Drives a mothership's timed missile volleys together with a water splash effect around the first
 * target. StartAttack arms m_attackTimes volleys and opens an effect window of
 * m_attackTimes*m_interval seconds. UpdateAttack opens a volley every m_interval seconds,
 * UpdateSonInterval then fires one missile per entry in m_sonIntervals, and UpdateExplode spawns
 * splashes and hides the muzzle objects when the window closes. Update runs these steps itself
 * unless isPassiveUpdate is set, in which case SelfUpdate must be called instead. All timers use
 * -1 as their idle value.
 */
using UnityEngine;
public class FVMotherShip14Shoot : FVMotherShipShootBase
{
    /// <summary>
    /// Start offsets in seconds of each missile within a volley, measured from the volley start;
    /// m_sonIntIndex is the next one to fire and m_sonT the elapsed volley time, or -1 while no
    /// volley runs.
    /// </summary>
    public float[] m_sonIntervals;
    public int m_sonIntIndex;
    public float m_sonT;

    public GameObject m_shootObjPrefab;
    public GameObject[] m_shootObjs;

    public float m_explodeTime;
    public int m_waterShowTimes;
    public float EXPLODE_TIME;

    public int m_waterNum;
    public float m_waterInterval;
    public float WATER_INTERVAL;
    public GameObject m_waterObjPrefab;

    public bool m_beIntercepted;

    public MissileType m_missileType;
    public override MissileType missileType{
        get{
            return m_missileType;
        }
    }


    void Awake() {
        m_beIntercepted = false;
        m_atkNum = 0;
        InitShootObjBuffSize(15);
        m_sonT = -1;
        m_explodeTime = -1;
        m_waterInterval = -1;
        // Computed once here, so the splash period follows the inspector values at Awake; for
        // example 3 attacks, a 2 s interval and 3 shows give 3*2/3 = 2 s between splashes.
        WATER_INTERVAL = m_attackTimes*m_interval/m_waterShowTimes;
        InitBulletAndExplode();
    }

    void InitBulletAndExplode () {
        // One muzzle object per shoot point, parented to it at its local origin and kept hidden
        // until splashes start.
        int len = m_shootPoint.Length;
        m_shootObjs = new GameObject[len];
        for (int i = 0; i < len; i++)
        {
            GameObject go = GameObject.Instantiate(m_shootObjPrefab) as GameObject;
            go.transform.parent = m_shootPoint[i];
            go.transform.localPosition = Vector3.zero;
            go.SetActive(false);
            m_shootObjs[i] = go;
        }
    }
    
    void SetShootObjsShow (bool show) {
        if (m_shootObjs != null) {
            int len = m_shootObjs.Length;
            for (int i = 0; i < len; i++) {
                m_shootObjs[i].SetActive(show);
            }
        }
    }

    public void UpdateExplode() {
        if (m_explodeTime<0) {
            return;
        }

        m_explodeTime -= Time.deltaTime;
        if (m_explodeTime<0) {
            SetShootObjsShow(false);
        }

        // Splashes repeat every WATER_INTERVAL while the window is open; the first one comes a
        // full period after StartAttack.
        m_waterInterval -= Time.deltaTime;
        if (m_waterInterval<0) {
            m_waterInterval = WATER_INTERVAL;
            PlayAttackWater();
        }
    }

    public void UpdateAttack() {
        if (m_atkNum<=0) {
            return;
        }

        m_t += Time.deltaTime;

        // The timer restarts from zero rather than subtracting m_interval, so time past the
        // boundary is dropped and the first volley begins m_interval after StartAttack.
        if (m_t > m_interval) {
            m_t = 0;
            m_atkNum--;

            m_sonT = 0;
            m_sonIntIndex = 0;
        }
    }

    public void UpdateSonInterval() {
        if (m_sonT <0) {
            return;
        }

        m_sonT += Time.deltaTime;
        int len = m_sonIntervals.Length;
        // Several entries can fire in one frame, and m_sonIntIndex is raised only after PlayAttack
        // so each call sees its own sub-shot number. With offsets {0.1, 0.3, 0.5} and m_sonT
        // reaching 0.35, sub-shots 0 and 1 fire and the loop stops at 0.5. The offsets must
        // ascend, since the loop halts at the first one not yet passed.
        for (int i = m_sonIntIndex; i < len; i++)
        {
            if (m_sonT > m_sonIntervals[i])
            {
                PlayAttack();
                m_sonIntIndex++;
            }
            else
            {
                break;
            }
        }

        if (m_sonIntIndex >= m_sonIntervals.Length) {
            m_sonT = -1;
        }
    }


    public override void PlayAttack () {
        if (m_targets.Count <= 0) return;

        int index = 0;
        int shootIndex = 0;
        // Sub-shot 0 aims at target 0 from shoot point 0; each later sub-shot k aims at target 1
        // when there is one and leaves from shoot point k, so m_shootPoint needs an entry per
        // offset.
        if (m_sonIntIndex>0)
        {
            shootIndex = m_sonIntIndex;
            if (m_targets.Count >1)
            {
                index = 1;
            }
        }
        transform.LookAt (new Vector3(m_targets[index].x, transform.position.y, m_targets[index].z));

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        Vector3 startPos = m_shootPoint[shootIndex].position;

        // The last argument is true only for the first m_targets.Count shots after StartAttack,
        // because m_showTimes starts at the target count and drops by one per shot.
        SetAttackShootMissileObj(index, startPos, "FVMotherShip6_C_Skill", 1, m_showTimes>0);

        m_showTimes --;
    }

    public void PlayAttackWater () {
        if (m_targets.Count <= 0 || m_waterObjPrefab == null) {
            return;
        }

        SetShootObjsShow(true);
        for (int i = 0; i < m_waterNum; i++) {
            GameObject go = GameObject.Instantiate(m_waterObjPrefab) as GameObject;
            go.transform.position = GetPosRandomBias(m_targets[0], 0.5f);
            Object.Destroy(go, 1.2f);
        }
    }

    void Update() {
        if (isPassiveUpdate) return;

        UpdateAttack();
        UpdateSonInterval();
        UpdateExplode();
    }

    /// <summary>
    /// Used by an owner when isPassiveUpdate is set; unlike Update it also ticks the shot buffer,
    /// and it runs UpdateExplode before UpdateSonInterval.
    /// </summary>
    public override void SelfUpdate () {
        UpdateAttack();
        UpdateExplode();
        UpdateShootObjBuff();
        UpdateSonInterval();
    }

    public override void StartAttack () {
        m_atkNum = m_attackTimes;
        m_t = 0;
        m_showTimes = m_targets.Count;
        m_explodeTime = m_attackTimes*m_interval;
        m_waterInterval = WATER_INTERVAL;
    }

    /// <summary>
    /// Resets only the volley counters; the effect timers are cleared by OnDespawn instead.
    /// </summary>
    public override void OnSpawn (object sender, System.EventArgs e) {
        m_atkNum = 0;
        m_sonT = -1;
        m_showTimes = 0;
    }

    public override void OnDespawn (object sender, System.EventArgs e) {
        SetShootObjsShow(false);
        StopAllShootParticle();
        m_explodeTime = -1;
        m_waterInterval = -1;
    }

    public override void SetAllParticlePause (bool b) {
        for (int i = 0; i < m_shootParticle.Length; i++) {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
        base.SetAllParticlePause(b);
    }
}
