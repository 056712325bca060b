/*
 * Runs a mother-ship volley. Each interval tick plays a muzzle particle and sound, and after
 * m_delayShoot a pooled laser fires at the first target from the matching shoot point. StartAttack
 * loads the shot count and the display count. UpdateAttack arms m_delayT on each tick, and
 * UpdateAttackDelay fires PlayDelayShoot when it drops below zero. With isPassiveUpdate set,
 * Update does nothing and an outside caller uses SelfUpdate, which also ticks the shoot-object
 * buffer.
 */
using UnityEngine;
//巨舰13，射击
public class FVMotherShip13Shoot : FVMotherShipShootBase
{
    public float m_delayShoot;   //每一发间隔
    public float m_delayT;   //延迟射击时间
    public MissileType m_missileType;
    public override MissileType missileType { get { return m_missileType; } }
    private void Awake()
    {
        InitAllShootParticle();
        m_atkNum = 0;
        InitShootObjBuffSize(6);
        // -1 is the idle marker; any negative m_delayT means no delayed shot is waiting.
        m_delayT = -1;
    }
    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
            return;
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0;
            // Decremented before the shot, so m_atkNum doubles as the shoot-point index:
            // m_attackTimes 3 fires from points 2, 1 and 0.
            --m_atkNum;
            m_delayT = m_delayShoot;
            PlayAttack();
        }
    }
    public void UpdateAttackDelay()
    {
        if (m_delayT < 0)
            return;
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
            //声音
            if (m_atkNum > 0)
            {
                // Skipped when m_atkNum is 0, so the last tick of a volley plays its particle
                // without sound.
                SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
            }
            PlayShootParticle(m_atkNum);
        }
    }
    public void PlayDelayShoot()
    {
        if (m_targets.Count < 1)
            return;
        //旋转
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
        //射击
        GameObject _go = PoolManager.Spawn(m_shootObjName);
        _go.transform.parent = FVMotherShipShootObj;
        _go.transform.position = m_shootPoint[m_atkNum].position;
        FVMotherShipLaserControl _c = _go.GetComponent<FVMotherShipLaserControl>();
        Vector3 pos = m_targets[0];
        bool beIntercepted = false;
        if (m_tTroop[0] != null)
        {
            // GetPoint returns true when the shot is intercepted and writes the hit point into
            // pos. Otherwise pos goes back to the target.
            beIntercepted = m_tTroop[0].GetPoint(m_shootPoint[m_atkNum].position,
                m_targets[0], out pos, missileType);
            if (beIntercepted == false)
                pos = m_targets[0];
        }
        _c.m_beIntercepted = beIntercepted;
        _c.Init(pos, m_shootPoint[m_atkNum].position, this);
        // An intercepted shot deals no damage; the stored value is kept for the rest of the volley.
        _c.m_delHp = beIntercepted ? 0 : m_delHp[0];
        _c.m_groupIndex = m_groupIndex[0];
        _c.m_tTroop = m_tTroop[0];
        _c.m_showNum = 1;
        _c.skillTime = 1;
        m_showTimes--;
        //增加射击物体的记录
        AddToShootObjBuff(_c);

    }
    void Update() { 
        if (isPassiveUpdate)
        {
            return;
        }
        UpdateAttack();
        // Runs after UpdateAttack, so a delay armed in this frame starts counting down at once.
        UpdateAttackDelay();
    }
    #region 重载
    public override void SelfUpdate()
    {
        UpdateAttack();
        UpdateAttackDelay();
        UpdateShootObjBuff();
    }
    public override void StartAttack()
    {
        m_atkNum = m_attackTimes;
        // m_t starts at 0, so the first shot waits one full interval.
        m_t = 0;
        m_delayT = -1;

        m_showTimes = m_targets.Count;  //显示次数，
    }
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        m_delayT = -1;
        m_atkNum = 0;
        m_showTimes = 0;
    }
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        StopAllShootParticle();
        RemoveAllShootObjBuff();
    }
    public override void SetAllParticlePause(bool b)
    {
        for (int i = 0; i < m_shootParticle.Length; i++)
        {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
        base.SetAllParticlePause(b);     //motherShip的particle 都是一起出来的
    }
    #endregion
}
