/*
 * Runs a boss defence attack made of bullet volleys and a timed water explosion. StartAttack only
 * plays the shoot animation. RealStartAttack loads the counters: m_atkNum rounds, m_showTimes set
 * to the target count, and an explosion window of m_attackTimes × m_interval seconds. Each round,
 * UpdateAttack restarts the volley clock m_sonT, and UpdateSonInterval fires one bullet for each
 * entry of m_sonIntervals as the clock passes it. Meanwhile UpdateExplode spawns water effects
 * every WATER_INTERVAL until the window ends, and then hides the objects placed at the shoot
 * points. In simulation mode, debugTargets are used as offsets from the boss, and prefabs are
 * instantiated instead of taken from the pool.
 */
using UnityEngine;

public class FVWorldBossBig2DefendShoot : FVMotherShipShootBase
{
    #region 子弹
    /// <summary>
    /// These are times measured from the start of a round, and they are expected in ascending
    /// order. UpdateSonInterval stops scanning at the first time it has not yet reached.
    /// </summary>
    public float[] m_sonIntervals;
    public int m_sonIntIndex; //已经发子弹数量
    public float m_sonT;

    public GameObject m_shootObjPrefab; // 普通攻击用子弹 
    public GameObject[] m_shootObjs;
    bool m_hasInitBullet = false;
    #endregion

    #region 爆炸
    public float m_explodeTime;
    public int m_waterShowTimes;
    public float EXPLODE_TIME;
    public int m_waterNum;
    public float m_waterInterval;
    public float WATER_INTERVAL;

    public GameObject m_waterObjPrefab;  // 爆炸时的特效
    #endregion

    public bool m_beIntercepted = false; // 拦截

    public MissileType m_missileType = MissileType.Normal;  //导弹类型
    public override MissileType missileType { get { return m_missileType; } }

    void Awake()
    {
        m_beIntercepted = false;

        m_atkNum = 0;

        InitShootObjBuffSize(15);

        // The -1 values for m_sonT, m_explodeTime and m_waterInterval mark those timers as idle.
        m_sonT = -1;

        m_explodeTime = -1;

        m_waterInterval = -1;

        // This is computed once here from inspector values. With 3 rounds, an m_interval of 2
        // seconds and 4 water shows, bursts come every 1.5 seconds.
        WATER_INTERVAL = m_attackTimes * m_interval / m_waterShowTimes;

        m_hasInitBullet = false;
    }

    private void InitBulletAndExplode()
    {
        if (m_hasInitBullet)
        {
            return;
        }
        // One hidden object is placed at the local origin of each shoot point's parent.
        int shootObjNum = m_shootPoint.Length;
        m_shootObjs = new GameObject[shootObjNum];
        for (int i = 0; i < shootObjNum; i++)
        {
            GameObject targetGroupGO = GetShootPointParent(i);
            if (targetGroupGO == null)
            {
                // If a parent is missing, m_hasInitBullet stays false, so the next call starts
                // again with a new array.
                return;
            }

            GameObject shootObj = (GameObject)Object.Instantiate(m_shootObjPrefab);
            shootObj.transform.parent = targetGroupGO.transform;
            shootObj.transform.localPosition = Vector3.zero;
            shootObj.SetActive(false);

            m_shootObjs[i] = shootObj;
        }
        m_hasInitBullet = true;
    }

    private void SetShootObjsShow(bool show)
    {
        // Building the objects happens lazily here, so even hiding them creates them on first use.
        InitBulletAndExplode();
        if (m_shootObjs != null)
        {
            int shootObjNum = m_shootObjs.Length;
            for (int i = 0; i < shootObjNum; i++)
            {
                if (m_shootObjs[i] != null)
                {
                    m_shootObjs[i].SetActive(show);
                }
            }
        }
    }

    private void DestroyShootObjsShow()
    {
        if (m_shootObjs != null)
        {
            int shootObjNum = m_shootObjs.Length;
            for (int i = 0; i < shootObjNum; i++)
            {
                Object.Destroy(m_shootObjs[i]);
            }
        }
        m_shootObjs = null;
        // The flag is cleared so that the next show rebuilds the objects from the prefab.
        m_hasInitBullet = false;
    }

    public void UpdateExplode()
    {
        if (m_explodeTime < 0.0f)
        {
            // Outside the explosion window this hides the objects on every frame. The first idle
            // frame therefore also creates them.
            SetShootObjsShow(false);
            return;
        }
        m_explodeTime -= Time.deltaTime;

        m_waterInterval -= Time.deltaTime;
        if (m_waterInterval < 0)
        {
            // The next burst comes one full interval later. Together with RealStartAttack, this
            // gives about m_waterShowTimes bursts per window.
            m_waterInterval = WATER_INTERVAL;

            if (isSimulation)
            {
                PlayAttackWaterDebug();
            }
            else
            {
                PlayAttackWater();
            }
        }
    }

    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
        {
            return;
        }
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0;
            m_atkNum--;

            // A new round restarts the volley from its first bullet, even if the previous round's
            // volley has not finished.
            m_sonT = 0;
            m_sonIntIndex = 0;  //已经发出的子弹数目
        }
    }

    public void UpdateSonInterval()
    {
        if (m_sonT < 0)
        {
            return;
        }

        m_sonT += Time.deltaTime;
        // A single long frame can pass several times at once. The loop fires every bullet whose
        // time has passed. For example, with times {0.1, 0.3, 0.5}, a frame that moves m_sonT from
        // 0.25 to 0.35 fires the bullet at 0.3 and then stops at 0.5.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i++)
        {
            if (m_sonT > m_sonIntervals[i])
            {
                if (isSimulation)
                {
                    PlayAttackSimulation();
                }
                else
                {
                    PlayAttack();
                }
                m_sonIntIndex++;
            }
            else
            {
                break;
            }
        }

        if (m_sonIntIndex >= m_sonIntervals.Length)
        {
            // Once every bullet has fired, the volley clock is parked until the next round.
            m_sonT = -1;
        }

    }

    public override void PlayAttack()
    {
        // A bullet is skipped when its index reaches the target count. With 3 targets and 4 volley
        // times, bullet 3 never fires.
        if (m_targets.Count <= 0 || m_sonIntIndex >= m_targets.Count)
        {
            return;
        }

        SetShootObjsShow(true);

        // Bullets 0 and 1 aim at target 0, and bullets 2 and later aim at target 1. With only 2
        // targets, bullets 2 and later are already skipped above, so only target 0 is hit.
        int targetIndex = 0;
        if (m_sonIntIndex > 1 && m_targets.Count > 1)
        {
            targetIndex = 1;
        }   

        GameObject targetGroupGO = GetShootPointParent(targetIndex);
        Vector3 rp = targetGroupGO.transform.position;

        Vector3 realTargetP = m_targets[targetIndex];

        // The boss turns toward the target at its own height, so it turns only horizontally.
        Vector3 _realTargetP = new Vector3(realTargetP.x, transform.position.y, realTargetP.z);
        WorldBossBaseLookAt(_realTargetP);

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        GameObject obj = PoolManager.Spawn(m_shootObjName);
        obj.transform.parent = FVMotherShipShootObj;
        obj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);

        FVMotherShipShootObjBase bullet = obj.GetComponent<FVMotherShipShootObjBase>();
        bullet.m_mother = this;
        bullet.m_track = TrackMgr.GetTrack("FVMotherShip6_C_Skill");

        bool beIntercepted = false;

        if (m_tTroop[targetIndex] != null)
        {
            // rp, the shoot point's parent, is the launch point. GetPoint may move the impact
            // point to where the shot is intercepted, and otherwise the real target is restored.
            beIntercepted = m_tTroop[targetIndex].GetPoint(rp, m_targets[targetIndex], out realTargetP, missileType);
            if (!beIntercepted)
            {
                realTargetP = m_targets[targetIndex];
            }
        }
        bullet.m_beIntercepted = beIntercepted;
        bullet.SetTargetPos(rp, GetPosRandomBias(realTargetP, 0.1f), 0.9f);

        // m_showTimes is not reset between rounds. Only the first m_targets.Count bullets of the
        // whole attack carry damage, and any later bullet is visual only.
        if (m_showTimes > 0)
        {
            bullet.m_delHp = m_delHp[targetIndex];
            bullet.m_groupIndex = m_groupIndex[targetIndex];
            bullet.m_tTroop = m_tTroop[targetIndex];
            bullet.m_showNum = 1;
            m_showTimes--;
        }
        AddToShootObjBuff(bullet);
    }

    // For the explosion water.
    public void PlayAttackWater()
    {
        if (m_targets.Count <= 0 || m_waterObjPrefab == null)
        {
            return;
        }

        // Each burst creates m_waterNum effects scattered around the first target, each of which
        // removes itself after 1.2 seconds.
        for (int i = 0; i < m_waterNum; i++)
        {
            GameObject water = (GameObject)Object.Instantiate(m_waterObjPrefab);
            water.transform.position = GetPosRandomBias(m_targets[0], 0.5f);
            Object.Destroy(water, 1.2f);
        }
    }

    //simulation shoot & water explode
    public void PlayAttackSimulation()
    {
        PlayAttackDebug();
    }
    public void PlayAttackDebug()
    {
        if (debugTargets.Count <= 0)
        {
            return;
        }

        int targetIndex = 0;

        Vector3 realTargetP = debugTargets[targetIndex];

        // Debug targets are offsets, so the look-at point and the bullet's end point both add the
        // boss's position.
        Vector3 _realTargetP = new Vector3(realTargetP.x, 0, realTargetP.z);
        WorldBossBaseLookAt(_realTargetP + transform.position);

        GameObject targetGroupGO = GetShootPointParent(targetIndex);
        Vector3 rp = targetGroupGO.transform.position;

        SetShootObjsShow(true);
        GameObject obj = (GameObject)Object.Instantiate(debugShootObjPrefab);
        obj.transform.parent = FVMotherShipShootObj;
        FVMotherShipShootObjBase bullet = obj.GetComponent<FVMotherShipShootObjBase>();
        bullet.m_mother = this;
        bullet.m_track = TrackMgr.GetTrack("FVMotherShip6_C_Skill");
        bullet.SetTargetPos(rp, this.transform.position + GetPosRandomBias(realTargetP, 0.1f), 1);

        AddToShootObjBuff(bullet);

        // Every simulated bullet restarts the explosion window. The water keeps going until
        // EXPLODE_TIME after the last bullet.
        m_explodeTime = EXPLODE_TIME;
        m_waterInterval = WATER_INTERVAL;
    }
    // For the explosion water.
    public void PlayAttackWaterDebug()
    {
        if (debugTargets.Count <= 0 || m_waterObjPrefab == null)
        {
            return;
        }
        for (int i = 0; i < m_waterNum; i++)
        {
            GameObject water = (GameObject)Object.Instantiate(m_waterObjPrefab);
            // Like the bullet, the water is placed relative to the boss, and it lasts 0.5 seconds
            // here.
            water.transform.position = this.transform.position + GetPosRandomBias(debugTargets[0], 0.5f);
            Object.Destroy(water, 0.5f);
        }
    }
    //===================
    void Update()
    {
        // When a caller drives this object through SelfUpdate, Update stays idle so the timers do
        // not advance twice.
        if (isPassiveUpdate)
        {
            return;
        }

        UpdateAttack();
        UpdateSonInterval();
        UpdateExplode();
    }

    public override void SelfUpdate()
    {
        UpdateAttack();
        UpdateExplode();
        // Only this path advances the pooled bullets.
        UpdateShootObjBuff();
        UpdateSonInterval();
    }

    public override void StartAttack()
    {
        SetAnimPlayShoot();
    }

    public override void StartAttackSimulation()
    {
        SetAnimPlayShoot();

        // The flag is set after the animation request, so code that runs inside SetAnimPlayShoot
        // still sees the previous mode.
        isSimulation = true;
    }

    public override void RealStartAttack()
    {
        m_atkNum = m_attackTimes;
        m_t = 0;
        // Each target can receive damage from one bullet.
        m_showTimes = m_targets.Count;
        // The explosion window covers all the rounds. With 3 rounds of 2 seconds, it lasts 6
        // seconds.
        m_explodeTime = m_attackTimes * m_interval;
        m_waterInterval = WATER_INTERVAL;

    }
    // ======================================================================
    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        m_atkNum = 0;
        m_sonT = -1;
        m_showTimes = 0;
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
    {
        // The objects are hidden and then destroyed, which makes the next spawn rebuild them.
        SetShootObjsShow(false);

        StopAllShootParticle();
        m_explodeTime = -1;
        m_waterInterval = -1;
        DestroyShootObjsShow();
        EndAttackSimulation();
    }

    public override void SetAllParticlePause(bool b)
    {
        for (int i = 0; i < m_shootParticle.Length; i++)
        {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
        base.SetAllParticlePause(b);
    }
}
