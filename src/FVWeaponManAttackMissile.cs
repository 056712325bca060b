/*
 * Moves a pooled shot along m_track from startPos to targetPos and explodes it there. On arrival,
 * unless DoSecendTarget takes over, it hides itself and shows the special or the normal explode
 * object, depending on m_beIntercepted. It then plays the explode sound and sets a 0.2 s dead
 * delay. When that delay expires, UpdateDead removes the shot from m_mother's shot list and hides
 * the explosion.
 */
using UnityEngine;

public class FVWeaponManAttackMissile : FVMotherShipShootObjBase {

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
        // After arrival, only a pending arrival runs this again, and it skips UpdatePos so m_t
        // does not advance.
        if (m_t > tCountReal && !m_arrivalPending)
        {
            return;
        }
        if (!m_arrivalPending) UpdatePos();
        m_arrivalPending = false;
        
        if (m_t > tCountReal )
        {
            // A true result skips the explosion and the dead delay for this frame.
            if (DoSecendTarget())
            {
                return;
            }
            //发射后隐藏导弹
            Common.SetObjectVisible(cacheTrans, false);
            cacheTrans.eulerAngles = Vector3.zero;
            if(m_beIntercepted)
            {
                Common.SetObjectVisible(m_specialExplodeObj.transform, true);
                m_specialExplodeObj.SetActive(true);
                m_beIntercepted = false;
            }
            else
            {
                // The damage animation runs only for a shot that was not intercepted.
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
            m_deadDelay = 0.2f;//发射盒爆炸后隐藏盒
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
            // Unregistering here lets the launcher's shoot-object list drop the finished shot.
            m_mother.RemoveShootObjBuff(this);
            Common.SetObjectVisible(m_explodeObj.transform, false);
            m_explodeObj.SetActive(false);
        }
    }
}
