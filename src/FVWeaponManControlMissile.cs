/*
 * Moves a pooled shot along m_track, explodes it at targetPos, then cleans it up. Each frame
 * UpdatePos advances m_t and samples the track at m_t / tCountReal, snapping to targetPos once
 * past the end. On arrival UpdateFly hides the shot and shows the special explode object if
 * intercepted, or the normal one with the damage animation otherwise. It then plays the sound and
 * sets a 2 s dead delay. When that delay runs out, UpdateDead removes the shot from m_mother's
 * list and hides the explosion.
 */
using UnityEngine;

public class FVWeaponManControlMissile : FVMotherShipShootObjBase {

    void Update()
    {
        UpdateDead();
        UpdateFly();
    }

    public override void UpdatePos()
    {
        Vector3 pos1 = cacheTrans.position;
        m_t += Time.deltaTime;

        Vector3 pos = m_track.Evaluate(m_t / tCountReal, startPos, targetPos);
        if (m_t > tCountReal)
        {
            cacheTrans.position = targetPos;
        }
        else
        {
            Vector3 pos2 = pos - pos1;
            cacheTrans.position = pos;
        }
    }

    public override void UpdateFly()
    {
        // Once the shot has arrived, the body runs again only for a pending arrival, without
        // advancing m_t.
        if (m_t > tCountReal && !m_arrivalPending)
        {
            return;
        }
        if (!m_arrivalPending) UpdatePos();
        m_arrivalPending = false;
        if (m_t > tCountReal)
        {
            //发射后隐藏导弹
            Common.SetObjectVisible(cacheTrans, false);
            cacheTrans.eulerAngles = Vector3.zero;
            if (m_beIntercepted)
            {
                Common.SetObjectVisible(m_specialExplodeObj.transform, true);
                m_specialExplodeObj.SetActive(true);
                m_beIntercepted = false;
            }
            else
            {
                SetShowSkillHpAnim(m_delHp);
                Common.SetObjectVisible(m_explodeObj.transform, true);
                m_explodeObj.SetActive(true);
            }
                
            if (m_needRandomSound)
            {
                SoundManager.PlayRandom2DSound(m_explodeSoundName, false, 3, cacheTrans.position);
            }
            else
            {
                SoundManager.PlayBattle2DSound(m_explodeSoundName, false, cacheTrans.position);
            }
            m_deadDelay = 2f;//发射盒爆炸后隐藏盒
        }
    }

    public override void UpdateDead()
    {
        if (m_deadDelay < 0)
        {
            return;
        }
        m_deadDelay -= Time.deltaTime;
        if (m_deadDelay < 0)
        {
            m_deadDelay = -1;
            m_mother.RemoveShootObjBuff(this);
            Common.SetObjectVisible(m_explodeObj.transform, false);
            m_explodeObj.SetActive(false);
        }
    }
}
