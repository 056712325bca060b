/*
 * Runs a single-target laser weapon that fires in two rounds. StartAttack loads m_atkNum shots and
 * sets m_showTimes to 1. UpdateAttack spends one shot every m_interval seconds, plays sound and
 * the first particle, and arms m_delayT, so that UpdateAttackDelay later calls PlayDelayShoot.
 * PlayDelayShoot spawns a laser from the first shoot point toward the first target, or toward
 * fakeTarget when there are no targets. When a round's shots run out while m_showTimes is still
 * positive, UpdateAttack starts another round through StartNewAttack, which lowers m_showTimes. As
 * a result StartAttack produces two rounds of m_attackTimes shots each.
 */
using UnityEngine;

public class FVWeaponTempControl : FVMotherShipShootBase
{
    public float m_delayShoot;
    public float m_delayT;

    
    public FVMothershipWeaponBase m_weaponCom;
    public int[] m_targetBuffs;

    public float m_showInterval = 0.0f;

    public GameObject fakeTarget;
    public MissileType m_missileType = MissileType.Normal;  //导弹类型
    public override MissileType missileType { get { return m_missileType; } }

    /// <summary>
    /// Awake leaves m_atkNum and m_delayT at their field values. Init or OnSpawn puts the weapon in
    /// its idle state.
    /// </summary>
    void Awake()
    {
        InitShootObjBuffSize(15);

        InitAllShootParticle();
    }
        
    public void Init()
    {
        m_atkNum = 0;
        m_delayT = -1;
    }

    public void UpdateAttack()
    {
        if (m_showInterval > 0.0f)
        {
            m_showInterval -= Time.deltaTime;
            return;
        }
        if (m_atkNum <= 0)
        {
            return;
        }
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0;
            m_atkNum--;

            m_delayT = m_delayShoot;

            PlayAttack();
        }

        // This runs in the same call as the last decrement. It chains the next round before
        // UpdateAttack would return early on a zero m_atkNum.
        if (m_atkNum <= 0 && m_showTimes > 0)
        {
            // StartNewAttack sets m_delayT to -1. Keeping the pending value lets the last shot of
            // the finished round still fire its laser.
            float pendingDelay = m_delayT;
            StartNewAttack();
            m_delayT = pendingDelay;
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
            m_delayT = -1;
            PlayDelayShoot();
        }
    }
    public override void PlayAttack()
    {       
        if (m_targets.Count > 0)
        {
            // The sound is skipped on the last shot of a round, because m_atkNum has already been
            // lowered. The particle still plays on every shot.
            if (m_atkNum > 0)
            {
                SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
            }
            PlayShootParticle(0);
        }
    }

    public void PlayDelayShoot()
    {
        // If fakeTarget is set, this guard passes even with no targets, and the shot then
        // aims at fakeTarget.
        if (fakeTarget == null && m_targets.Count == 0)
        {
            return;
        }

        GameObject obj = PoolManager.Spawn(m_shootObjName);
        obj.transform.parent = FVMotherShipShootObj;
        obj.transform.position = m_shootPoint[0].position;

        FVMotherShipLaserControl bullet = obj.GetComponent<FVMotherShipLaserControl>();
        bullet.m_mother = this;

        // Real targets take priority over fakeTarget. fakeTarget is used only when the list is
        // empty.
        Vector3 rp = m_targets.Count > 0 ? m_targets[0] : fakeTarget.transform.position;

        bullet.Init(rp, m_shootPoint[0].position, this);
        AddToShootObjBuff(bullet);
    }

    void Update()
    {
        UpdateAttack();
        UpdateAttackDelay();
    }

    public override void SelfUpdate()
    {
        UpdateAttack();
        UpdateAttackDelay();
        UpdateShootObjBuff();
    }

    public void StartAttackDebug()
    {
        if (m_atkNum <= 0)
        {
            // This matches StartAttack, but only takes effect when no shots are left.
            m_atkNum = m_attackTimes;
            m_t = 0;
            m_delayT = -1;
            m_showTimes = 1;
            m_showTimes = 1;
            m_showInterval = 0.0f;
        }
    }
    
    public override void StartAttack()
    {
        m_atkNum = m_attackTimes;
        m_t = 0;
        m_delayT = -1;

        // A value of 1 allows exactly one extra round after this one.
        m_showTimes = 1;
        m_showInterval = 0.0f;
    }

    public void StartNewAttack()
    {
        m_atkNum = m_attackTimes;
        m_t = 0;
        m_delayT = -1;

        // Each chained round uses up one m_showTimes. Once it reaches 0, UpdateAttack stops
        // starting new rounds.
        m_showTimes--;
        m_showInterval = 0.0f;
    }
    // ======================================================================
    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        // The counters are cleared so that a pooled instance starts idle. Clearing m_showTimes
        // also stops any chaining of rounds.
        m_delayT = -1;
        m_atkNum = 0;
        m_showTimes = 0;
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
    {
        // Stops effects and releases any shot objects still in flight.
        StopAllShootParticle();

        RemoveAllShootObjBuff();
    }

    public override void SetAllParticlePause(bool b)
    {
        for (int i = 0; i < m_shootParticle.Length; i++)
        {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
        base.SetAllParticlePause(b);
    }
}
