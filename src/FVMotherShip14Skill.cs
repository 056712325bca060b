/*
 * Fires a mothership skill as timed volleys of tracked projectiles, each aimed at a target and
 * checked for interception. CastSkill turns the ship toward the first target and arms
 * m_attackTimes volleys; UpdateAttack opens one every m_interval seconds and UpdateSonInterval
 * fires a projectile at each offset in m_sonIntervals. Every projectile is taken from the pool,
 * given damage and troop data for its target and added to the shot buffer, which only SelfUpdate
 * ticks.
 */
using UnityEngine;

public class FVMotherShip14Skill : FVMotherShipSkillBase
{
    /// <summary>
    /// Offsets in seconds from volley start, read in ascending order; m_sonT is -1 while no volley
    /// runs.
    /// </summary>
    public float[] m_sonIntervals;
    public int m_sonIntIndex;
    public float m_sonT;

    public MissileType m_missileType;
    public override MissileType missileType{
        get{
            return m_missileType;
        }
    }

    void Awake () {
        InitAllShootParticle();
        m_atkNum = 0;
        InitShootObjBuffSize(6);
        m_sonT = -1;
    }

    public void UpdateAttack() {
        if (m_atkNum<=0) {
            return;
        }

        m_t += Time.deltaTime;

        // Resetting to zero drops any overshoot; since CastSkill also sets m_t to zero, the first
        // volley begins m_interval after casting.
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
        // PlayAttack reads m_sonIntIndex before it is raised, so each call knows its sub-shot
        // number; all offsets already passed fire in the same frame.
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
        // After the second sub-shot the target index follows the sub-shot index, capped at the
        // last target, when more than one target exists.
        if (m_sonIntIndex>1 && m_targets.Count>1)
        {
            // For example with three targets, sub-shots 0 and 1 hit target 0, while sub-shot 2 and
            // every later one hit target 2.
            index = Mathf.Min(m_sonIntIndex, m_targets.Count - 1);
        }

        PlayShootParticle(index);
        SoundManager.PlayRandom2DSound(m_shootSoundName, false, 4, cacheTrans.position);

        GameObject go = PoolManager.Spawn(m_shootObjName, false);
        go.transform.parent = FVMotherShipShootObj;
        go.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase shootObj = go.GetComponent<FVMotherShipShootObjBase>();
        shootObj.m_mother = this;
        // Tracks cycle through eight names by sub-shot number: sub-shot 0 uses MotherShip14_01,
        // sub-shot 7 uses MotherShip14_08 and sub-shot 8 wraps back to MotherShip14_01.
        shootObj.m_track = TrackMgr.GetTrack("MotherShip14_0"+((m_sonIntIndex%8)+1));

        Vector3 targetPos = m_targets[index];
        bool beIntercepted = false;
        // GetPoint reports whether the troop intercepts the shot and writes the hit point; when it
        // does not, the original target position is restored. A null troop skips the check and the
        // shot counts as not intercepted.
        if (m_tTroop[index] != null) {
            beIntercepted = m_tTroop[index].GetPoint (m_shootPoint[m_sonIntIndex].position, m_targets[index], out targetPos, missileType);
            if (!beIntercepted) {
                targetPos = m_targets[index];
            }
        }

        shootObj.m_beIntercepted = beIntercepted;

        // Each sub-shot leaves from the shoot point matching its number, so m_shootPoint needs one
        // entry per offset.
        shootObj.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias(targetPos, 0.1f), 1);
        shootObj.m_delHp = m_delHp[index];
        shootObj.m_groupIndex = m_groupIndex[index];
        shootObj.m_tTroop = m_tTroop[index];
        shootObj.m_showNum = 1;

        AddToShootObjBuff(shootObj);
    }

    void Update() {
        if (isPassiveUpdate) return;

        UpdateAttack();
        UpdateSonInterval();
    }

    public override void SelfUpdate () {
        UpdateShootObjBuff();
        UpdateAttack();
        UpdateSonInterval();
    }

    /// <summary>
    /// Clears volley state so the instance stays idle until the next cast.
    /// </summary>
    public override void OnSpawn (object sender, System.EventArgs e) {
        base.OnSpawn(sender, e);
        m_atkNum = 0;
        m_sonT = -1;
    }

    public override void OnDespawn (object sender, System.EventArgs e) {
        StopAllShootParticle();
    }

    public override void CastSkill (int skillNum) {
        if (m_targets.Count <= 0) {
            return;
        }

        transform.LookAt (new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));

        m_atkNum = m_attackTimes;
        m_t = 0;
    }

    public override void ClearTargets () {
        base.ClearTargets();
    }
}
