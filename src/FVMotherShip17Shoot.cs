/*
 * Fires a mothership's regular attack as timed volleys of pooled projectiles that all follow one
 * fixed track. StartAttack arms m_attackTimes volleys and sets m_showTimes to the target count.
 * UpdateAttack opens a volley every m_interval seconds, and UpdateSonInterval fires one projectile
 * per offset in m_sonIntervals that has passed. Each projectile turns the ship toward its target,
 * is checked for interception and joins the shot buffer, which only SelfUpdate advances.
 */
using UnityEngine;
public class FVMotherShip17Shoot : FVMotherShipShootBase
{
    public float[] m_sonIntervals;
    public int m_sonIntIndex;
    public float m_sonT;
    
    public MissileType m_missileType;
    public override MissileType missileType{
        get{
            return m_missileType;
        }
    }

    void Awake() {
        m_atkNum = 0;
        InitShootObjBuffSize(15);
        m_sonT = -1;
    }

    public void UpdateAttack() {
        if (m_atkNum<=0) {
            return;
        }

        m_t += Time.deltaTime;

        // The timer restarts from zero, so the first volley comes m_interval after StartAttack and
        // any overshoot is dropped.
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
        // Offsets are measured from volley start and must ascend; with {0, 0.2} and a 0.25 s
        // frame, both sub-shots fire in the same update.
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
        // Sub-shots 0 and 1 aim at target 0, and sub-shot 2 onward aims at target 1 when more than
        // one target exists, so no target past index 1 is ever used.
        if (m_sonIntIndex > 1 && m_targets.Count>1)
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
            // The shoot point is chosen by sub-shot number rather than by target, so m_shootPoint
            // needs one entry per offset.
            beIntercepted = m_tTroop[index].GetPoint (m_shootPoint[m_sonIntIndex].position, m_targets[index], out targetPos, missileType);
            if (!beIntercepted) {
                targetPos = m_targets[index];
            }
        }
        shootObj.m_beIntercepted = beIntercepted;
        
        shootObj.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias(targetPos, 0.1f), 0.9f);
        shootObj.m_delHp = m_delHp[index];
        shootObj.m_groupIndex = m_groupIndex[index];
        shootObj.m_tTroop = m_tTroop[index];
        shootObj.m_showNum = 1;

        // Counts down once per projectile from the target count set in StartAttack.
        m_showTimes -- ;

        AddToShootObjBuff(shootObj);
    }

    void Update() {
        if (isPassiveUpdate) return;

        UpdateAttack();
        UpdateSonInterval();
    }

    public override void SelfUpdate () {
        UpdateAttack();
        UpdateShootObjBuff();
        UpdateSonInterval();
    }

    public override void StartAttack () {
        m_atkNum = m_attackTimes;
        m_t = 0;
        m_showTimes = m_targets.Count;
    }

    /// <summary>
    /// Resets volley state so the instance stays idle until StartAttack is called.
    /// </summary>
    public override void OnSpawn (object sender, System.EventArgs e) {
        m_atkNum = 0;
        m_sonT = -1;
        m_showTimes = 0;
    }

    public override void OnDespawn (object sender, System.EventArgs e) {
        StopAllShootParticle();
    }
}
