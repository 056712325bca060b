/*
 * Runs a boss skill that, once cast, fires timed volleys of pooled projectiles from one fixed
 * shoot point, each shot in a volley aimed at the next target in the list. CastSkill spawns a
 * short-lived effect and loads m_atkNum with the volley count. UpdateAttack counts down m_interval
 * and starts each volley by zeroing m_sonT and m_sonIntIndex, and UpdateSonInterval then fires one
 * shot per passed entry of m_sonIntervals. Shots go through PlayAttack, or through PlayAttackDebug
 * against debugTargets when isSimulation is set. Update drives the timers unless isPassiveUpdate
 * is set; in that case an owner calls SelfUpdate, which also advances the shot buffer.
 */
using UnityEngine;

public class FVWorldBossBig2DefendSkill3 : FVMotherShipSkillBase
{
    /// <summary>
    /// Skill index passed to GetSkillPointParent to find this skill's effect point and shoot point.
    /// </summary>
    const int m_skillNum = 2;

    const int m_effect_point_index = 0;

    const int m_shoot_point_index = 1;

    /// <summary>
    /// 特效。
    /// </summary>
    public GameObject m_effectPrefab;

    private GameObject m_effectObj;

    /// <summary>
    /// 众发射击的时间间隔。
    /// </summary>
    public float[] m_sonIntervals;

    /// <summary>
    /// 众发射击的序号。
    /// </summary>
    public int m_sonIntIndex;

    /// <summary>
    /// 众发射击的计时器。
    /// </summary>
    public float m_sonT;
    public MissileType m_missileType;
    public override MissileType missileType
    {
        get
        {
            return m_missileType;
        }
    }

    void Awake()
    {
        m_atkNum = 0;
        InitShootObjBuffSize(40);
        // A negative m_sonT means no volley is running, so UpdateSonInterval returns at once until
        // UpdateAttack sets it to zero.
        m_sonT = -1.0f;
        m_showTimes = 0;
    }

    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
            return;
        // Casting sets m_t to zero, so the first volley starts only after m_interval has passed,
        // not on the cast frame. Example: m_attackTimes 3 and m_interval 1 start volleys at about
        // 1, 2 and 3 seconds.
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0.0f;
            m_atkNum--;
            // Starting a volley resets the shot index, so a volley still running when the next one
            // starts loses its remaining shots.
            m_sonT = 0.0f;
            m_sonIntIndex = 0;
        }
    }

    public void UpdateSonInterval()
    {
        if (m_sonT < 0)
        {
            return;
        }
        m_sonT += Time.deltaTime;

        // Shots fire in array order, and the loop stops at the first threshold not yet reached, so
        // the entries must ascend. Several shots can fire in one long frame. Example: intervals
        // {0.1, 0.3, 0.5} with 0.2 s frames fire shot 0 at 0.2, shot 1 at 0.4 and shot 2 at 0.6.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; ++i)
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
                ++m_sonIntIndex;
            }
            else
            {
                break;
            }
        }
        // After the last shot the timer is parked at -1 until the next volley starts. An empty
        // interval array ends the volley on its first frame.
        if (m_sonIntIndex >= m_sonIntervals.Length)
        {
            m_sonT = -1.0f;
        }
    }

    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
        {
            return;
        }

        // The sound plays before the target check below, so a shot skipped for lack of a target
        // still plays it.
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        int targetNum = 0;

        // Shot k of a volley aims at target k. Example: with 3 targets and 5 intervals, shots 0 to
        // 2 hit targets 0 to 2, and shots 3 and 4 spawn nothing.
        if (m_sonIntIndex > 0)
        {
            if (m_sonIntIndex > m_targets.Count - 1)
            {
                return;
            }
            targetNum = m_sonIntIndex;
        }

        GameObject curPoint = GetSkillPointParent(m_skillNum, m_shoot_point_index, true);

        Vector3 startPos = curPoint.transform.position;

        GameObject shootObj = PoolManager.Spawn(m_shootObjName);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localPosition = Vector3.zero;
        shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootControl = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootControl.m_mother = this;
        // Cycles through the six track names by shot index. Example: index 7 gives 7 % 6 + 1 = 2,
        // so the track is BossBattle_skill2_02.
        int trackStyle = m_sonIntIndex % 6 + 1;
        shootControl.m_track = TrackMgr.GetTrack("BossBattle_skill2_0" + trackStyle);
        Vector3 tPos = m_targets[targetNum];
                            
        bool beIntercepted = false;
        if (m_tTroop[targetNum] != null)
        {
            // GetPoint assigns tPos as an out parameter even when nothing intercepts the shot, so
            // on a miss tPos is set back to the real target.
            beIntercepted = m_tTroop[targetNum].GetPoint(startPos, m_targets[targetNum], out tPos, missileType);
            if (!beIntercepted)
                tPos = m_targets[targetNum];
        }

        shootControl.m_beIntercepted = beIntercepted;
        shootControl.SetTargetPos(startPos, GetPosRandomBias(tPos, 0.1f));
        shootControl.ResetBulletControl();
        shootControl.m_delHp = m_delHp[targetNum];
        shootControl.m_groupIndex = m_groupIndex[targetNum];
        shootControl.m_tTroop = m_tTroop[targetNum];
        shootControl.m_showNum = 1;
        // Casting sets m_showTimes to 1, and each shot fired lowers it by one.
        --m_showTimes;

        AddToShootObjBuff(shootControl);

        PlayAllShootParticle();

        if (m_tTroop[targetNum] != null)
        {
            m_tTroop[targetNum].CheckShipGroupBuffsShow(21);
        }
    }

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

        int targetNum = 0;

        if (m_sonIntIndex > 0)
        {
            // Debug shots after the first aim at debugTargets[1] when there is more than one debug
            // target. Debug targets are offsets added to this object's position.
            if (debugTargets.Count > 1)
            {
                targetNum = 1;
            }
        }

        GameObject curPoint = GetSkillPointParent(m_skillNum, m_shoot_point_index, true);

        Vector3 startPos = curPoint.transform.position;

        // Debug shots are instantiated from debugShootObjPrefab instead of taken from the pool,
        // and they get no scale or damage data.
        GameObject shootObj = (GameObject)GameObject.Instantiate(debugShootObjPrefab);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localPosition = Vector3.zero;
        FVMotherShipShootObjBase shootControl = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootControl.m_mother = this;
        int trackStyle = m_sonIntIndex % 6 + 1;
        shootControl.m_track = TrackMgr.GetTrack("BossBattle_skill2_0" + trackStyle);
        shootControl.SetTargetPos(startPos, transform.position + GetPosRandomBias(debugTargets[targetNum], 0.1f));
        shootControl.ResetBulletControl();

        AddToShootObjBuff(shootControl);

        PlayAllShootParticle();
    }

    void Update()
    {
        if (isPassiveUpdate)
        {
            return;
        }

        UpdateAttack();
        UpdateSonInterval();
    }

    public override void SelfUpdate()
    {
        // Unlike Update, SelfUpdate also advances the shot buffer, and it does so before the
        // timers.
        UpdateShootObjBuff();
        UpdateAttack();
        UpdateSonInterval();
    }

    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        // Clearing m_atkNum and m_sonT stops any volley still pending from the pooled object's
        // last use.
        m_atkNum = 0;
        m_sonT = -1.0f;
        m_showTimes = 0;
    }

    public override void OnDespawn(object sender, System.EventArgs e)
    {
        StopAllShootParticle();
        RemoveAllShootObjBuff();
        EndAttackSimulation();
    }

    public override void CastSkill(int skillNum)
    {
        if (m_targets.Count <= 0)
        {
            return;
        }
        // The cast effect plays only when there is at least one target; with no targets the cast
        // does nothing.
        ShowEffect();
        m_atkNum = m_attackTimes;
        m_t = 0;
        m_showTimes = 1;
    }

    public override void CastSkillSimulation(int skillNum = 0)
    {
        // isSimulation is set before the target check, so it stays set even when there are no
        // debug targets, and later volleys then take the debug path.
        isSimulation = true;
        if (debugTargets.Count <= 0)
        {
            return;
        }
        ShowEffect();
        m_atkNum = m_attackTimes;
        m_t = 0.0f;
        m_showTimes = 1;
    }

    public void InitBoom(Transform trans)
    {
        // Spawns the effect prefab under trans with zero local rotation and position. Destroy with
        // a delay removes it after three seconds.
        GameObject obj = GameObject.Instantiate(m_effectPrefab) as GameObject;
        obj.transform.parent = trans;
        obj.transform.localEulerAngles = Vector3.zero;
        obj.transform.localPosition = Vector3.zero;
        //Do not need to spawn in object pool.
        GameObject.Destroy(obj, 3.0f);
    }

    public void ShowEffect()
    {
        GameObject effectPoint = GetSkillPointParent(m_skillNum, m_effect_point_index, false);

        InitBoom(effectPoint.transform);
    }

    public void ShowEffectDebug()
    {
        GameObject effectPoint = GetSkillPointParent(m_skillNum, m_effect_point_index, false);

        InitBoom(effectPoint.transform);
    }
}
