/*
 * Runs a mothership skill made of timed projectile volleys and forwards a second skill to
 * m_skill2. CastSkill with skillNum 1 hands the targets, troops, damage and group data to m_skill2
 * and casts it there; any other number faces the first target and arms m_attackTimes volleys in
 * this component. UpdateAttack opens a volley every m_interval seconds and UpdateSonInterval fires
 * a projectile at each offset in m_sonIntervals. Spawn, despawn and target clearing are passed on
 * to m_skill2 as well, but only SelfUpdate ticks it.
 */
using UnityEngine;

public class FVMotherShip19Skill : FVMotherShipSkillBase
{
    /// <summary>
    /// Must be assigned, since spawn, despawn, SelfUpdate and ClearTargets call it without a null
    /// check.
    /// </summary>
    public FVMotherShip19Skill_2 m_skill2;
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
        m_atkNum = 0;
        InitAllShootParticle();
        InitShootObjBuffSize(6);
        m_sonT = -1;
    }

    public void UpdateAttack() {
        if (m_atkNum<=0) {
            return;
        }

        m_t += Time.deltaTime;

        // Restarting from zero drops overshoot, so the first volley comes m_interval after
        // CastSkill.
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
        // PlayAttack sees the current sub-shot number because m_sonIntIndex rises only after the
        // call; every offset already passed fires in the same frame.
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
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        int index = 0;
        // Sub-shot 0 aims at target 0 and each later one at target 1 when there is one; the shoot
        // point still follows the sub-shot number, so m_shootPoint needs an entry per offset.
        if (m_sonIntIndex > 0 && m_targets.Count>1)
        {
            index = 1;
        }

        GameObject go = PoolManager.Spawn(m_shootObjName, false);
        go.transform.parent = FVMotherShipShootObj;
        FVMotherShipShootObjBase shootObj = go.GetComponent<FVMotherShipShootObjBase>();
        shootObj.m_mother = this;
        shootObj.m_track = TrackMgr.GetTrack("FVShipWeaponManAttack_trajectory01");

        Vector3 targetPos = m_targets[index];
        bool beIntercepted = false;
        if (m_tTroop[index] != null) {
            // Troop buff display is triggered before the interception check, whether or not the
            // shot ends up intercepted.
            m_tTroop[index].CheckShipGroupBuffsShow(1);
            beIntercepted = m_tTroop[index].GetPoint (m_shootPoint[m_sonIntIndex].position, m_targets[index], out targetPos, missileType);
            if (!beIntercepted) {
                targetPos = m_targets[index];
            }
        }
        shootObj.m_beIntercepted = beIntercepted;

        shootObj.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias (targetPos, 0.1f), 1);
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
        // m_skill2 is advanced only here, so its attacks progress only when an owner calls
        // SelfUpdate.
        m_skill2.SelfUpdate();
    }

    public override void OnSpawn (object sender, System.EventArgs e) {
        base.OnSpawn(sender, e);
        m_skill2.OnSpawn(sender, e);
        m_atkNum = 0;
        m_sonT = -1;
    }

    public override void OnDespawn (object sender, System.EventArgs e) {
        m_skill2.OnDespawn(sender, e);
        StopAllShootParticle();
    }

    public override void CastSkill (int skillNum) {
        // The target data is assigned to m_skill2 before its cast so that it aims at the same
        // targets; on this path this component does no empty-target check and leaves its own
        // volleys unchanged.
        if (skillNum == 1) {
            m_skill2.m_targets = m_targets;
            m_skill2.m_tTroop = m_tTroop;
            m_skill2.m_delHp = m_delHp;
            m_skill2.m_groupIndex = m_groupIndex;
            m_skill2.CastSkill (0);
            return;
        }

        if (m_targets.Count <= 0) {
            return;
        }

        transform.LookAt (new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));

        m_atkNum = m_attackTimes;
        m_t = 0;
    }

    public override void ClearTargets () {
        base.ClearTargets();
        m_skill2.ClearTargets();
    }
}
