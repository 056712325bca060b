/*
 * Fires m_attackTimes laser beams m_interval apart. Each beam is a FVMotherShipLaserControl
 * instantiated at shoot point 0 and aimed at the first target, and the laser spreads its damage
 * over ticks. Only index 0 of the target, troop, damage and group arrays is used. SelfUpdate also
 * advances the shoot-object buffer before attacking.
 */
using System;
using UnityEngine;

public class FVMotherShipScylla5Skill : FVMotherShipSkillBase
{
    public MissileType m_missileType;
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
    }

    public override void OnSpawn(System.Object sender, EventArgs e)
    {
        m_atkNum = 0;
        base.OnSpawn(sender, e);
    }

    public override void OnDespawn(System.Object sender, EventArgs e)
    {
        StopAllShootParticle();
        RemoveAllShootObjBuff();
    }

    public override void CastSkill(int skillNum = 0)
    {
        if (m_targets.Count <= 0)
            return;

        base.transform.LookAt(new Vector3(m_targets[0].x, base.transform.position.y, m_targets[0].z));

        m_atkNum = m_attackTimes;

        // Priming m_t with the interval makes the first beam fire on the next update that adds
        // time.
        m_t = m_interval;
        
    }

    void Update()
    {
        if (isPassiveUpdate) return;

        UpdateAttack();
    }

    public override void SelfUpdate()
    {
        UpdateShootObjBuff();

        UpdateAttack();    
    }

    public void UpdateAttack()
    {
        if(m_atkNum <= 0)
            return;

        m_t += Time.deltaTime;

        if (m_t > m_interval)
        {
            m_t = 0;
            m_atkNum--;
            PlayAttack();
            
        }
    }

    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
            return;

        int index = 0;

        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        if (m_tTroop[0] != null)
        {
            // The troop's buff display is checked with id 0 before each beam.
            m_tTroop[0].CheckShipGroupBuffsShow(0);
        }

        // Each beam is instantiated from the prefab, not taken from the pool.
        GameObject obj = (GameObject)Instantiate(debugShootObjPrefab);

        obj.transform.parent = FVMotherShipShootObj;
        obj.transform.position = m_shootPoint[0].position;


        FVMotherShipLaserControl control = obj.GetComponent<FVMotherShipLaserControl>();

        Vector3 target = m_targets[index];
        
        bool beIntercepted = false;
        if (m_tTroop[0] != null)
        {
            beIntercepted =m_tTroop[0].GetPoint(m_shootPoint[0].position, m_targets[0], out target, missileType);
            if (!beIntercepted)
            {
                target = m_targets[0];
            }

        }


        control.m_beIntercepted = beIntercepted;
        control.Init(target, m_shootPoint[0].position, this);

        float add = 0;
        // The heal fraction comes from a Lua function keyed by m_skillID and stays 0 if that
        // function is absent.
        LuaGetBattleAddScale luaFunc = LuaMessageWrapper.Instance.GetLuaFunction<LuaGetBattleAddScale>(LuaMessageID.GetBattleAddScale); 
        if (luaFunc != null) add = luaFunc(m_skillID);

        // An intercepted beam deals no damage.
        var delHp = m_delHp[0];
        if (beIntercepted)
        {
            delHp = 0;
        }

        // Passing m_handle as the own ship makes each damage tick heal it by delHp * add, rounded
        // up.
        control.InitSkillInfo(m_tTroop[0], delHp, m_groupIndex[0], m_handle, add);
        
        AddToShootObjBuff(control);
    }

    public void SetShowSkillHpAnim(long delHp, Vector3 pos)
    {
    }
}
