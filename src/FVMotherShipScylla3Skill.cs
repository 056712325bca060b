/*
 * Fires m_attackTimes volleys m_interval apart. Each volley is a burst that fires one pooled
 * projectile per m_sonIntervals entry, each from the matching m_shootPoint. The first shot of a
 * burst goes to target 0, and later shots go to target 1 when there is one. Interception is
 * resolved per shot through the target troop. Update drives attacks and bursts; SelfUpdate also
 * advances the shoot-object buffer.
 */
using System;
using UnityEngine;

public class FVMotherShipScylla3Skill : FVMotherShipSkillBase
{
    public override MissileType missileType {
        get {
            return m_missileType;
        }
    }

    void Awake()
    {
        m_atkNum = 0;
        InitAllShootParticle();
        InitShootObjBuffSize(6);

        // A negative m_sonT means no burst is running.
        m_sonT = -1;
        m_showTimes = 0;
    }
	
    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
            return;

        m_t += Time.deltaTime;

        // CastSkill sets m_t to 0, so the first burst starts one interval after the cast.
        if (m_t > m_interval)
        {
            m_t = 0;
            m_atkNum--;
            m_sonT = 0;
            m_sonIntIndex = 0;
        }
    }

    public void UpdateSonInterval()
    {
        if (m_sonT < 0)
            return;

        m_sonT += Time.deltaTime;

               
        // The loop fires every entry whose time has passed this frame, so a long frame can fire
        // several shots. Entries must be ascending, because the loop stops at the first one not
        // yet reached.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; ++i)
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

        if (m_sonIntIndex >= m_sonIntervals.Length)
        {
            m_sonT = -1;
        }
    }

    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
            return;

        SoundManager.PlayRandom2DSound(m_shootSoundName, false,3,cacheTrans.position);

        int index = 0;
        
        // m_sonIntIndex is still the index of the shot being fired, because it is incremented only
        // after PlayAttack returns.
        if (m_sonIntIndex > 0 && m_targets.Count > 1)
        {
            index = 1;
        }

        GameObject obj = PoolManager.Spawn(m_shootObjName, false);

        obj.transform.parent = FVMotherShipShootObj;			

        // Projectile scale follows the ship's x scale.
        obj.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);


        FVMotherShipShootObjBase control = obj.GetComponent<FVMotherShipShootObjBase>();
        
        control.m_mother = this;


        control.m_track = TrackMgr.GetTrack("FVMotherShipScylla3_skill01_effect");

        Vector3 target = m_targets[index];
        bool beIntercepted = false;
        if (m_tTroop[index] != null)
        {
            // m_shootPoint needs at least as many entries as m_sonIntervals. GetPoint may rewrite
            // the target; when it reports no interception, the original target is restored.
            beIntercepted = m_tTroop[index].GetPoint(m_shootPoint[m_sonIntIndex].position, m_targets[index], out target, missileType);
            if (!beIntercepted)
            {
                target = m_targets[index];
            }
            
        }
        control.m_beIntercepted = beIntercepted;
        // The aim point gets a small random bias of 0.1.
        control.SetTargetPos(m_shootPoint[m_sonIntIndex].position, GetPosRandomBias(target,0.1f),1f);

        control.m_delHp = m_delHp[index];
        control.m_groupIndex = m_groupIndex[index];
        control.m_tTroop = m_tTroop[index];

        control.m_showNum = 1;
        m_showTimes--;

        AddToShootObjBuff(control);

    }

    void Update()
    {
        if (isPassiveUpdate) return;

        UpdateAttack();
        UpdateSonInterval();
    }

    public override void SelfUpdate()
    {
        UpdateShootObjBuff();

        UpdateAttack();
        UpdateSonInterval();
    }

    public override void OnSpawn(System.Object sender, EventArgs e)
    {
        base.OnSpawn(sender, e);
        m_atkNum = 0;

        m_sonT = -1;
        m_showTimes = 0;
    }

    public override void OnDespawn(System.Object sender, EventArgs e)
    {
        StopAllShootParticle();
        RemoveAllShootObjBuff();
    }

    public override void CastSkill(int skillNum)
    {

        if (m_targets.Count <= 0)
        {
            return;
        }

        // The ship turns toward the first target on the horizontal plane only.
        base.transform.LookAt(new Vector3(m_targets[0].x,base.transform.position.y,m_targets[0].z));

        m_atkNum = m_attackTimes;

        m_t = 0;
        m_showTimes = 1;
    }

    public override void ClearTargets()
    {
        base.ClearTargets();
    }


    public float[] m_sonIntervals;

    public int m_sonIntIndex = 0;
    
    public float m_sonT = 0;
    public MissileType m_missileType;
}
