/*
 * Flies a missile along m_track from startPos to targetPos over tCountReal seconds. On arrival it
 * hides the missile, shows an explosion and plays a sound. After 0.2 s it removes itself from the
 * mother and hides the explosion. Update runs UpdateDead before UpdateFly each frame.
 */
using UnityEngine;

public class FVEQT_Garbage_Ctl_B_1_Missile : FVMotherShipShootObjBase {
    
    public override void UpdatePos()
    {
        // The curve is sampled at normalised time. For example, m_t 1 with tCountReal 2 samples at
        // 0.5. Past the end the missile snaps to targetPos.
        Vector3 lastPos = cacheTrans.position;
        m_t += Time.deltaTime;
        Vector3 pos = m_track.Evaluate(m_t/tCountReal, startPos, targetPos);
        if(m_t > tCountReal)
        {
            cacheTrans.position = targetPos;
        }
        else
        {
            Vector3 dir = pos - lastPos;
            cacheTrans.position = pos;
        }
    }
    
    public override void UpdateFly()
    {
        // After arrival it returns every frame. m_arrivalPending forces one more arrival pass
        // without advancing position, then it is cleared.
        if(m_t > tCountReal && !m_arrivalPending)
        {
            return ;
        }
        if(!m_arrivalPending) UpdatePos();
        m_arrivalPending = false;
        if(m_t > tCountReal)
        {
            Common.SetObjectVisible(cacheTrans, false);
            cacheTrans.eulerAngles = Vector3.zero;
            // An intercepted missile shows the special explosion and skips the damage display; the
            // flag resets for reuse.
            if(m_beIntercepted)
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
            
            if(m_needRandomSound)
            {
                SoundManager.PlayRandom2DSound(m_explodeSoundName, false, 3, cacheTrans.position);
            }
            else
            {
                SoundManager.PlayBattle2DSound(m_explodeSoundName, false, cacheTrans.position);
            }
            // Starts the short countdown that UpdateDead uses to clean up.
            m_deadDelay = 0.2f;
        }
    }
    
    private void Update() 
    {        
        UpdateDead();
        UpdateFly();
    }
    
    public override void UpdateDead()
    {
        // The value -1 means idle, and resetting it to -1 makes the cleanup run only once.
        if(m_deadDelay < 0)
        {
            return ;
        }
        m_deadDelay -= Time.deltaTime;
        if(m_deadDelay < 0 )
        {
            m_deadDelay = -1;
            m_mother.RemoveShootObjBuff(this);
            Common.SetObjectVisible(m_explodeObj.transform, false);
            m_explodeObj.SetActive(false);
        }
    }
}
