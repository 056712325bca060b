/*
 * Casts a skill that fires m_attackTimes volleys, each of two missiles aimed at the first target.
 * CastSkill turns the ship toward that target and arms the count. UpdateSkill fires one volley
 * each time m_t passes m_interval; it is driven by Update, or under passive updating by SelfUpdate
 * together with the shot-object buffer.
 */
using System;
using UnityEngine;

public class FVMotherShip3Skill : FVMotherShipSkillBase {

    public MissileType m_missileType;

    public override MissileType missileType {
        get { return m_missileType; }
    }

    void Awake() {
        InitShootObjBuffSize(40);
    }

    public override void OnSpawn(object sender, EventArgs e) {
        base.OnSpawn(sender, e);
        m_atkNum = 0;
        m_showTimes = 0;
    }

    public override void OnDespawn(object sender, EventArgs e) {
        StopAllShootParticle();
    }

    public override void CastSkill(int skillNum = 0) {
        if (m_targets.Count <= 0) return;
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));

        m_atkNum = m_attackTimes;
        // Each missile decrements m_showTimes, so the first volley takes it from 1 to -1.
        m_showTimes = 1;
    }

    void Update() {
        if (isPassiveUpdate) return;
        UpdateSkill();
    }

    public override void SelfUpdate() {
        UpdateSkill();
        UpdateShootObjBuff();
    }

    private void UpdateSkill() {
        if (m_atkNum <= 0) return;
        m_t += Time.deltaTime;
        // CastSkill does not reset m_t, so the first volley fires once m_t, counted from wherever
        // it stood, exceeds m_interval; with m_interval 0.5 that is the first frame past 0.5.
        if (m_t > m_interval) {
            m_t = 0.0f;
            m_atkNum--;
            PlaySkill();
        }
    }

    private void PlaySkill() {

        if (m_targets.Count <= 0) return;

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        // Missile i leaves shoot point i on track Skill1 or Skill2, so m_shootPoint needs at least
        // two entries.
        for (int i = 0; i < 2; i++) {
            GameObject shootObject = PoolManager.Spawn(m_shootObjName, false);
            FVMotherShipShootObjBase shootObj = shootObject.GetComponent<FVMotherShipShootObjBase>();
            shootObj.transform.parent = FVMotherShipShootObj;
            shootObj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
            shootObj.m_mother = this;
            shootObj.m_track = TrackMgr.GetTrack("FVMotherShip3_C_Skill" + (i + 1));

            Vector3 p = m_targets[0];
            bool isIntercept = false;

            if (m_tTroop[0] != null) {
                // The out value p is written whether or not interception happens, so it is reset
                // to the target when GetPoint returns false.
                isIntercept = m_tTroop[0].GetPoint(m_shootPoint[i].position, m_targets[0], out p, missileType);
                if (!isIntercept) {
                    p = m_targets[0];
                }
            }

            shootObj.m_beIntercepted = isIntercept;
            shootObj.SetTargetPos(m_shootPoint[i].position,
                       GetPosRandomBias(p, 0.08f), 1.0f);
            shootObj.m_delHp = m_delHp[0];
            shootObj.m_groupIndex = m_groupIndex[0];
            shootObj.m_tTroop = m_tTroop[0];
            shootObj.m_showNum = 1;
            m_showTimes--;

            AddToShootObjBuff(shootObj);
        }
    }
}
