/*
 * Fires a mothership's regular attack as timed volleys of pooled projectiles, showing muzzle
 * objects during shots and spawning water splashes around the first target. StartAttack arms
 * m_attackTimes volleys, opens a window of m_attackTimes*m_interval seconds and sets m_showTimes
 * to the target count. UpdateAttack opens volleys, UpdateSonInterval fires one projectile per
 * offset in m_sonIntervals that has passed, and UpdateExplode spawns splashes every WATER_INTERVAL
 * and hides the muzzle objects when the window ends. Update drives these steps unless
 * isPassiveUpdate is set; SelfUpdate then drives them and also ticks the shot buffer. Timers use
 * -1 as their idle value.
 */
using UnityEngine;
public class FVMotherShip19Shoot : FVMotherShipShootBase
{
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
        // Set once in Awake from inspector values: 3 attacks, a 2 s interval and 3 shows give a 2
        // s splash period.
        WATER_INTERVAL = m_attackTimes*m_interval/m_waterShowTimes;
        InitBulletAndExplode();
    }

    void InitBulletAndExplode () {
        // One hidden muzzle object per shoot point, parked at that point's local origin.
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

        // Once the window has run out the timer stays negative, so later calls return early and
        // splashes stop.
        m_explodeTime -= Time.deltaTime;
        if (m_explodeTime<0) {
            SetShootObjsShow(false);
        }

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

        // Restarting from zero drops overshoot, so the first volley begins m_interval after
        // StartAttack.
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
        // Offsets count from volley start and must ascend; with {0.1, 0.3, 0.5} and m_sonT at
        // 0.35, sub-shots 0 and 1 fire and the loop waits for 0.5. m_sonIntIndex is raised only
        // after PlayAttack, so each call sees its own sub-shot number.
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
        // Sub-shots numbered at or above the target count do nothing, although UpdateSonInterval
        // still advances past them; with two targets and four offsets, only the first two fire.
        if (m_targets.Count <= 0 || m_sonIntIndex >= m_targets.Count) return;

        SetShootObjsShow(true);

        int index = 0;
        // Sub-shot 0 uses target 0 and shoot point 0; every later sub-shot uses target 1 and shoot
        // point 1.
        if (m_sonIntIndex>0 && m_targets.Count>1)
        {
            index = 1;
        }
        transform.LookAt (new Vector3(m_targets[index].x, transform.position.y, m_targets[index].z));

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        GameObject go = PoolManager.Spawn(m_shootObjName, false);
        go.transform.parent = FVMotherShipShootObj;
        go.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);

        FVMotherShipShootObjBase shootObj = go.GetComponent<FVMotherShipShootObjBase>();
        shootObj.m_mother = this;
        shootObj.m_track = TrackMgr.GetTrack("FVMotherShip6_C_Skill");

        Vector3 targetPos = m_targets[index];
        bool beIntercepted = false;
        if (m_tTroop[index] != null) {
            beIntercepted = m_tTroop[index].GetPoint (m_shootPoint[index].position, m_targets[index], out targetPos, missileType);
            if (!beIntercepted) {
                targetPos = m_targets[index];
            }
        }

        shootObj.m_beIntercepted = beIntercepted;
        
        shootObj.SetTargetPos(m_shootPoint[index].position, GetPosRandomBias(targetPos, 0.1f), 0.9f);

        // Only the first m_showTimes projectiles after StartAttack get damage and troop data set
        // here; with two targets and three volleys of two shots, only the first two of six
        // projectiles have these fields set.
        if(m_showTimes > 0) {
            shootObj.m_delHp = m_delHp[index];
            shootObj.m_groupIndex = m_groupIndex[index];
            shootObj.m_tTroop = m_tTroop[index];
            shootObj.m_showNum = 1;

            m_showTimes -- ;
        }

        AddToShootObjBuff(shootObj);
    }

    /// <summary>
    /// Spawns m_waterNum short-lived splashes scattered around target 0, each destroyed 1.2 s
    /// later.
    /// </summary>
    public void PlayAttackWater () {
        if (m_targets.Count <= 0 || m_waterObjPrefab == null) {
            return;
        }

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
    /// Used when isPassiveUpdate is set; unlike Update it also ticks the shot buffer, and it runs
    /// UpdateExplode before UpdateSonInterval.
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
        // The first splash comes one WATER_INTERVAL after this call.
        m_waterInterval = WATER_INTERVAL;
    }

    public override void OnSpawn (object sender, System.EventArgs e) {
        m_atkNum = 0;
        m_sonT = -1;
        m_showTimes = 0;
    }

    /// <summary>
    /// Hides the muzzle objects and stops both effect timers, while OnSpawn resets only the volley
    /// counters.
    /// </summary>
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
