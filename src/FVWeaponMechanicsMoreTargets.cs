/*
 * Runs a timed multi-shot laser weapon that ends in a chain across all its targets. StartAttack
 * loads m_atkNum from m_attackTimes; UpdateAttack spends one shot every m_interval seconds and
 * arms m_delayT, and UpdateAttackDelay calls PlayDelayShoot once that delay runs out. Shots before
 * the last fire one laser from the first shoot point at the first target, and that laser may be
 * cut short where the target's troop intercepts it. The last shot instead links each pair of
 * neighbouring targets with a laser and then calls m_weaponCom.EndAttack. Update and SelfUpdate
 * both run the two timers, and only SelfUpdate also advances the pooled shot objects.
 */
using UnityEngine;

public class FVWeaponMechanicsMoreTargets : FVMotherShipShootBase
{
    public float m_delayShoot;
    public float m_delayT;

    public FVMothershipWeaponBase m_weaponCom;
    public int[] m_targetBuffs;

    /// <summary>
    /// While this is positive, UpdateAttack only counts it down and fires nothing.
    /// </summary>
    public float m_showInterval = 0.0f;

    public bool beIntercepted = false;

    public MissileType m_missileType = MissileType.Normal;  //导弹类型
    public override MissileType missileType { get { return m_missileType; } }

    void Awake()
    {
        InitAllShootParticle();

        m_atkNum = 0;

        InitShootObjBuffSize(6);

        // A negative m_delayT means no delayed shot is pending, so UpdateAttackDelay returns at
        // once.
        m_delayT = -1;
    }
    
    public void Init()
    {
        m_atkNum = 0;
        m_delayT = -1;
    }
    
    public void UpdateAttack()
    {
        // The pause comes first, so the shot clock m_t does not advance while it lasts.
        if (m_showInterval > 0.0f)
        {
            m_showInterval -= Time.deltaTime;
            return;
        }
        if (m_atkNum <= 0)
        {
            return;
        }
        // Because m_t starts at 0, a shot fires on the first frame where m_t passes m_interval.
        // With m_interval 0.5 and m_atkNum 3, shots fire at about 0.5, 1.0 and 1.5 seconds.
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0;
            m_atkNum--;

            // Each shot re-arms the delay. This replaces any delay still pending from the previous
            // shot.
            m_delayT = m_delayShoot;

            PlayAttack();
        }

    }

    public void UpdateAttackDelay()
    {
        if (m_delayT < 0)
        {
            return;
        }
        m_delayT -= Time.deltaTime;
        if (m_delayT < 0)
        {
            // The timer is reset before the call, so each arming leads to exactly one
            // PlayDelayShoot.
            m_delayT = -1;
            PlayDelayShoot();
        }
    }
    public override void PlayAttack()
    {
        // UpdateAttack lowers m_atkNum before it calls this method, so the last shot plays no
        // sound or particles. With m_attackTimes 3, only the first two shots are heard.
        if (m_targets.Count > 0 && m_atkNum > 0)
        {
            SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
            PlayAllShootParticle();
        }
    }

    public void PlayDelayShoot()
    {
        Debug.Log("PlayDelayShoot m_targets cnt ===>" + m_targets.Count);
        // An m_atkNum of zero means this is the delayed half of the last shot, so the chain is
        // drawn.
        if (m_atkNum == 0)
        {
            // A chain needs at least two points. With one target or none, nothing is drawn and
            // the attack ends at once.
            if (m_targets.Count<2)
            {
                m_weaponCom.EndAttack();
                return;
            }
            // With 4 targets, count is 3 and the links run 0→1, 1→2 and 2→3. Each laser is spawned
            // at m_targets[i], and m_targets[i+1] is passed as the first Init argument, which is
            // the same slot that takes the aim point in the single-shot branch.
            int count = m_targets.Count - 1;
            for (int i = 0; i < count; i++)
            {
                GameObject obj = PoolManager.Spawn(m_shootObjName);
                obj.transform.parent = FVMotherShipShootObj;
                obj.transform.position = m_targets[i];

                FVMotherShipLaserControl bullet = obj.GetComponent<FVMotherShipLaserControl>();
                Debug.Log("PlayDelayShoot m_targets pos ===>index:"+i+"  x:"+m_targets[i].x+"   y:"+ m_targets[i].y+"   z:"+ m_targets[i].z);
                bullet.Init(m_targets[i + 1], m_targets[i], this);

                // A target in the middle of the chain gets its HP info shown twice, once as the
                // end of one link and once as the start of the next. m_tTroop, m_groupIndex and
                // m_delHp must hold at least m_targets.Count entries.
                m_tTroop[i].ShowSkillHpInfo(m_groupIndex[i], m_delHp[i]);
                m_tTroop[i + 1].ShowSkillHpInfo(m_groupIndex[i + 1], m_delHp[i + 1]);

                AddToShootObjBuff(bullet);
            }

            Debug.Log("PlayDelayShoot m_targets pos ===>index:" + count + "  x:" + m_targets[count].x + "   y:" + m_targets[count].y + "   z:" + m_targets[count].z);
            // After the chain has been drawn, the attack ends.
            m_weaponCom.EndAttack();
        }
        else
        {
            // This branch handles a shot that is not the last one. Only the first target is used.
            if (m_targets.Count <= 0)
            {
                return;
            }

            GameObject obj = PoolManager.Spawn(m_shootObjName);
            obj.transform.parent = FVMotherShipShootObj;
            obj.transform.position = m_shootPoint[0].position;

            FVMotherShipLaserControl bullet = obj.GetComponent<FVMotherShipLaserControl>();
            var rp = m_targets[0];

            // The flag is reset for each shot so that an interception from an earlier shot does
            // not carry over.
            beIntercepted = false;
            if (m_tTroop[0] != null)
            {
            	// GetPoint writes into rp even when it reports no interception. That is why rp is
            	// set back to the real target afterwards.
            	beIntercepted = m_tTroop[0].GetPoint(m_shootPoint[0].position, m_targets[0], out rp, missileType);
            	if(!beIntercepted)
            	{
            		rp = m_targets[0];
            	}
            }
            bullet.m_beIntercepted = beIntercepted;
            bullet.Init(rp, m_shootPoint[0].position, this);
            // Damage is shown only when the laser reaches its target.
            if (!beIntercepted && m_tTroop[0] != null)
            {
                m_tTroop[0].ShowSkillHpInfo(m_groupIndex[0], m_delHp[0]);
            }
            
            AddToShootObjBuff(bullet);

        }
    }

    void Update()
    {
        UpdateAttack();
        UpdateAttackDelay();
    }

    /// <summary>
    /// SelfUpdate runs the same two timers as Update and also advances the pooled shot objects.
    /// </summary>
    public override void SelfUpdate()
    {
        UpdateAttack();
        UpdateAttackDelay();
        UpdateShootObjBuff();
    }

    /// <summary>
    /// This only restarts when the weapon is idle. It leaves m_showTimes and m_showInterval
    /// unchanged.
    /// </summary>
    public void StartAttackDebug()
    {
        if (m_atkNum <= 0)
        {
            m_atkNum = m_attackTimes;
            m_t = 0;
            m_delayT = -1;
        }
    }

    public override void StartAttack()
    {
        // m_showTimes becomes the number of chain links. It is 3 with 4 targets, and it is -1 with
        // no targets.
        m_showTimes = m_targets.Count - 1;

        m_atkNum = m_attackTimes;
        m_t = 0;
        m_delayT = -1;

        m_showInterval = 0.0f;
    }

    public void StartNewAttack()
    {
        m_atkNum = m_attackTimes;
        m_t = 0;
        m_delayT = -1;

        // This counts the links from debugTargets instead of m_targets.
        m_showTimes = debugTargets.Count - 1;
        m_showInterval = 0.0f;
    }
    // ======================================================================
    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        // The counters are cleared so that a pooled instance starts idle when it is reused.
        m_delayT = -1;
        m_atkNum = 0;
        m_showTimes = 0;
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
    {
        StopAllShootParticle();
        RemoveAllShootObjBuff();
    }

    public override void SetAllParticlePause(bool b)
    {
        // The shoot particles are paused or resumed here before the base class handles its own
        // state.
        for (int i = 0; i < m_shootParticle.Length; i++)
        {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
        base.SetAllParticlePause(b);
    }
}
