/*
 * Fires shots from this defence in timed volleys. StartAttack sets how many volleys remain.
 * UpdateAttack waits m_interval between volleys, and when one is due it resets a sub-timer.
 * UpdateSonInterval then fires one PlayAttack for each offset in m_sonIntervals that has passed.
 * PlayAttack spawns a pooled shot at a shoot point chosen by area or NPC index, aims it at the
 * first target or at the point where the target troop intercepts it, and adds it to the
 * shoot-object buffer; Update drives both timers unless the group is updated passively through
 * SelfUpdate.
 */
using UnityEngine;

public class FVRelicsDefendShoot : FVMotherShipShootBase {
    public float[] m_sonIntervals;
    public int m_sonIntIndex;
    /// <summary>
    /// Seconds since the current volley began; -1 means no volley is running and keeps
    /// UpdateSonInterval idle.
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
        get { return m_missileType; }
    }

    void Awake() {
        m_atkNum = 0;
        m_atkArea = 0;
        m_atkTime = 1;
        InitShootObjBuffSize(15);
        m_sonT = -1;
        m_isAddAtk = false;
        m_NpcIndex = 0;
    }

    public void UpdateAttack() {
        if (m_atkNum <= 0)
            return;
        m_t += Time.deltaTime;
        // The first volley comes only after a full m_interval has passed, not at the moment
        // StartAttack is called.
        if (m_t > m_interval) {
            m_t = 0;
            m_atkNum--;
            m_sonT = 0;
            m_sonIntIndex = 0;
        }
    }

    public void UpdateSonInterval() {
        if (m_sonT < 0)
            return;

        m_sonT += Time.deltaTime;
        // Offsets are expected in ascending order: the loop stops at the first one not yet
        // reached, and every offset already passed fires in the same frame.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i++) {
            if (m_sonT > m_sonIntervals[i]) {
                PlayAttack();
                m_sonIntIndex++;
            }
            else
                break;
        }

        if (m_sonIntIndex >= m_sonIntervals.Length) {
            m_sonT = -1;
        }

    }

    public override void PlayAttack() {
        if (m_targets.Count <= 0)
            return;

        // Each area owns the shoot-point pair 2×area and 2×area+1, so area 2 uses points 4 and 5;
        // in NPC mode the pair starts at m_NpcIndex instead.
        int index = m_atkArea * 2;
        if (m_isNpc) { index = m_NpcIndex; }
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        GameObject oj = PoolManager.Spawn(m_shootObjName, false);
        oj.transform.parent = FVMotherShipShootObj;
        oj.transform.position = m_shootPoint[index].position;

        FVMotherShipLaserControl mso = oj.GetComponent<FVMotherShipLaserControl>();
        Vector3 pos = m_targets[0];
        bool isTroopIntercept = false;
        if (m_tTroop[0] != null) {
            // GetPoint writes pos through its out parameter, so when there is no interception the
            // real target position is put back.
            isTroopIntercept = m_tTroop[0].GetPoint(m_shootPoint[index].position, m_targets[0], out pos, missileType);
            if (!isTroopIntercept) {
                pos = m_targets[0];
            }
        }
        mso.m_beIntercepted = isTroopIntercept;
        mso.Init(pos, m_shootPoint[index].position, this);
        // An intercepted shot deals no damage; the stored damage for later shots is kept.
        mso.m_delHp = isTroopIntercept ? 0 : m_delHp[0];
        mso.m_groupIndex = m_groupIndex[0];
        mso.m_tTroop = m_tTroop[0];
        mso.m_showNum = 1;
        mso.skillTime = 1;
        m_showTimes--;

        AddToShootObjBuff(mso);

        // add attack event
        if (m_isAddAtk)
        {
            GameObject oj1 = PoolManager.Spawn(m_shootObjName, false);
            oj1.transform.parent = FVMotherShipShootObj;
            oj1.transform.position = m_shootPoint[index + 1].position;

            FVMotherShipLaserControl mso1 = oj1.GetComponent<FVMotherShipLaserControl>();
            Vector3 pos1 = m_targets[0];
            bool isTroopIntercept1 = false;
            if (m_tTroop[0] != null)
            {
                isTroopIntercept1 = m_tTroop[0].GetPoint(m_shootPoint[index + 1].position, m_targets[0], out pos1, missileType);
                if (!isTroopIntercept1)
                {
                    pos1 = m_targets[0];
                }
            }
            mso1.m_beIntercepted = isTroopIntercept1;
            mso1.Init(pos1, m_shootPoint[index + 1].position, this);
            mso1.m_delHp = isTroopIntercept1 ? 0 : m_delHp[0];
            mso1.m_groupIndex = m_groupIndex[0];
            mso1.m_tTroop = m_tTroop[0];
            mso1.m_showNum = 1;
            mso1.skillTime = 1;
            m_showTimes--;

            AddToShootObjBuff(mso1);
        }
    }

    private void Update() {
        if (isPassiveUpdate)
            return;
        UpdateAttack();
        UpdateSonInterval();
    }

    public override void SelfUpdate() {
        UpdateAttack();
        // The passive path also advances the shoot-object buffer, between the two timers.
        UpdateShootObjBuff();
        UpdateSonInterval();
    }

    public override void StartAttack() {
        // For example, 2 attack times with SetAtkTime(3) gives 6 volleys; m_showTimes starts at
        // the target count and drops by one for each spawned shot.
        m_atkNum = m_attackTimes * m_atkTime;
        m_t = 0;
        m_showTimes = m_targets.Count;
    }

    public override void OnSpawn(object sender, System.EventArgs e) {
        m_atkNum = 0;
        m_sonT = -1;
        m_showTimes = 0;
    }

    public override void OnDespawn(object sender, System.EventArgs e) {
        StopAllShootParticle();
        // Returns the setter-driven options to their Awake values, so a reused object starts with
        // a multiplier of 1, a single shot and NPC point 0.
        m_atkTime = 1;
        m_isAddAtk = false;
        m_NpcIndex = 0;
    }

    //base 1
    public void SetAtkTime(int num = 1) {
        m_atkTime = num;
    }

    // add attack event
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
        // Takes a 1-based point number: 3 becomes point 2, and 0 or less clamps to point 0.
        m_NpcIndex = (index <= 0) ? 0 : (index - 1);
    }
}
