/*
 * Moves a mothership missile along m_track and, on arrival, swaps its body for an explosion.
 * Update calls UpdateFly and then UpdateDead unless updating is passive.
 */
using UnityEngine;

public class FVMotherShip4_SkillMissile : FVMotherShipShootObjBase {

    void Awake() {
        Init();
    }

    void Update() {
        if (isPassiveUpdate) return;
        UpdateFly();
        UpdateDead();
    }

    public override void UpdatePos() {
        Vector3 curP = cacheTrans.position;
        m_t += Time.deltaTime;

        // Progress is m_t / tCountReal. After the end, the missile snaps to targetPos and, for
        // skill shots, shows the HP change.
        Vector3 p = m_track.Evaluate(m_t / tCountReal, startPos, targetPos);

        if (m_t > tCountReal) {
            cacheTrans.position = targetPos;

            if (isSkill) {
                SetShowSkillHpAnim(m_delHp);
            }
        } else {
            Vector3 stepVector = p - curP;
            cacheTrans.position = p;
        }
    }

    public override void UpdateFly() {
        // After arrival nothing runs again unless m_arrivalPending is set, which skips movement
        // but repeats the arrival step once.
        if (m_t > tCountReal && !m_arrivalPending) return;

        if (!m_arrivalPending) UpdatePos();
        m_arrivalPending = false;

        if (m_t > tCountReal) {

            Common.SetObjectVisible(cacheTrans, false);
            Common.SetObjectVisible(m_explodeObj.transform, true);

            cacheTrans.eulerAngles = Vector3.zero;
            m_explodeObj.SetActive(true);

            if (m_needRandomSound) {
                SoundManager.PlayRandom2DSound(m_explodeSoundName, false, 3, cacheTrans.position);
            } else {
                SoundManager.PlayBattle2DSound(m_explodeSoundName, false, cacheTrans.position);
            }

            m_deadDelay = 4.5f;
        }
    }
}
