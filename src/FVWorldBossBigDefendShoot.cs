/*
 * Drives a boss's standard shooting. StartAttack loads a volley count, UpdateAttack starts a
 * volley every m_interval seconds, and UpdateSonInterval fires one pooled projectile per passed
 * entry of m_sonIntervals, each from its own entry of m_shootPoint. The first shot of a volley
 * aims at target 0, and later shots aim at target 1 when there are two or more targets. Update
 * drives the timers unless isPassiveUpdate is set; in that case an owner calls SelfUpdate, which
 * also advances the shot buffer. The Set methods store attack options for the owner.
 */
using UnityEngine;

public class FVWorldBossBigDefendShoot : FVMotherShipShootBase
{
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

    public int m_atkArea;

    public int m_atkTime;

    public bool m_isAddAtk;

    public bool m_isNpc;
    public int m_NpcIndex;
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
        m_atkArea = 0;
        // Volley multiplier. StartAttack multiplies m_attackTimes by it, and OnDespawn puts it
        // back to 1.
        m_atkTime = 1;
        InitShootObjBuffSize(15);
        m_sonT = -1.0f;
        m_isAddAtk = false;
        m_NpcIndex = 0;
    }

    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
            return;
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0.0f;
            m_atkNum--;
            m_sonT = 0.0f;
            // Starting a volley resets the shot index, so shots still pending from the previous
            // volley are dropped if a volley lasts longer than m_interval.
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

        // Entries must ascend, because the loop stops at the first time not yet reached. A long
        // frame can fire several shots at once.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; ++i)
        {
            if (m_sonT > m_sonIntervals[i])
            {
                PlayAttack();
                ++m_sonIntIndex;
            }
            else
            {
                break;
            }
        }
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

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        int targetNum = 0;

        // Example: with targets A and B, shot 0 hits A and every later shot hits B. With only A,
        // every shot hits A.
        if (m_sonIntIndex > 0)
        {
            if (m_targets.Count > 1)
            {
                targetNum = 1;
            }
        }

        GameObject shootObj = PoolManager.Spawn(m_shootObjName);
        shootObj.transform.parent = FVMotherShipShootObj;
        shootObj.transform.localPosition = Vector3.zero;
        shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootControl = shootObj.GetComponent<FVMotherShipShootObjBase>();
        shootControl.m_mother = this;
        int trackStyle = m_sonIntIndex % 6 + 1;
        shootControl.m_track = TrackMgr.GetTrack("BossBattle_skill2_0" + trackStyle);

        Vector3 tPos = m_targets[targetNum];

        bool beIntercepted = false;
        if (m_tTroop[targetNum] != null)
        {
            // m_shootPoint is indexed by shot number, so it needs at least as many entries as
            // m_sonIntervals. GetPoint assigns tPos as an out parameter, so a miss resets it to
            // the target.
            beIntercepted = m_tTroop[targetNum].GetPoint(m_shootPoint[m_sonIntIndex].position, m_targets[targetNum], out tPos, missileType);
            if (!beIntercepted)
                tPos = m_targets[targetNum];
        }

        shootControl.m_beIntercepted = beIntercepted;
        shootControl.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias(tPos, 0.1f));
        shootControl.ResetBulletControl();
        shootControl.m_delHp = m_delHp[targetNum];
        shootControl.m_groupIndex = m_groupIndex[targetNum];
        shootControl.m_tTroop = m_tTroop[targetNum];
        shootControl.m_showNum = 1;
        --m_showTimes;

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
        UpdateAttack();
        UpdateShootObjBuff();
        UpdateSonInterval();
    }

    public override void StartAttack()
    {
        // Example: m_attackTimes 3 with m_atkTime 2 gives 6 volleys.
        m_atkNum = m_attackTimes * m_atkTime;
        m_t = 0.0f;
        // m_showTimes starts at the target count and drops by one per shot.
        m_showTimes = m_targets.Count;
    }

    public override void OnSpawn(object sender, System.EventArgs e)
    {
        // Clears pending volleys when the pooled object is reused. No volley runs until
        // StartAttack is called.
        m_atkNum = 0;
        m_sonT = -1.0f;
        m_showTimes = 0;
    }

    /// <summary>
    /// 激活被回收并等待再次使用时被调用。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        StopAllShootParticle();
        m_atkTime = 1;
        m_isAddAtk = false;
        m_NpcIndex = 0;
    }

    public void SetAtkTime(int num = 1)
    {
        m_atkTime = num;
    }

    public void SetAtkNum(bool isAddAtk)
    {
        m_isAddAtk = isAddAtk;
    }

    public void SetAtkArea(int area)
    {
        m_atkArea = area;
    }

    public void SetNpcAtk(int index = 1)
    {
        // Turns a 1-based index into a 0-based one and clamps everything else to zero. Example: 3
        // gives 2, while 1, 0 or -5 give 0.
        m_NpcIndex = index <= 0 ? 0 : index - 1;
    }
}
