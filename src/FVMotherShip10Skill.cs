/*
 * Runs a mother-ship skill with two modes. Skill one fires a timed volley of lasers at the first
 * target, and its final shot links the first target to the second; skill two is handed to the
 * attached m_skill2. Each interval tick plays sound and particles and arms m_delayT. When that
 * delay expires, PlayDelayShoot spawns the pooled laser and shows damage on the troops that are
 * hit. The beIntercepted field carries the result of the single shots over to the final chained
 * shot, so the order of shots matters.
 */
using UnityEngine;

public class FVMotherShip10Skill : FVMotherShipSkillBase
{
    public FVMotherShip10Skill_2 m_skill2;
    public float m_delayShoot;   //技能二需要间隔
    public float m_delayT;   //延迟射击时间
    /// <summary>
    /// Written by each single shot and read by the final chained shot, which is skipped when the
    /// last single shot was intercepted.
    /// </summary>
    public bool beIntercepted;  //玩家被拦截
    public MissileType m_missileType;
    public override MissileType missileType { get { return m_missileType; } }
    private void Awake()
    {
        InitAllShootParticle();
        m_atkNum = 0;
        InitShootObjBuffSize(6);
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
        // m_atkNum has already been decremented, so the tick that empties the volley plays no
        // sound or particle.
        if (m_targets.Count > 0 && m_atkNum > 0)
        {
            //声音
            SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
            PlayAllShootParticle();
        }
    }
    public void PlayDelayShoot()
    {
        // m_atkNum reaches 0 only on the last tick, so with m_attackTimes 3 the delayed shots are
        // single, single, then the chained shot.
        if (m_atkNum == 0)
        {//射击群体
            if (m_targets.Count < 2 || beIntercepted)
                return;
            GameObject _go = PoolManager.Spawn(m_shootObjName);
            _go.transform.parent = FVMotherShipShootObj;
            _go.transform.position = m_targets[0];
            FVMotherShipLaserControl _c = _go.GetComponent<FVMotherShipLaserControl>();
            // The beam is placed at the first target and initialized toward the second, joining
            // the two. This branch reads two entries each from m_tTroop, m_delHp and m_groupIndex.
            _c.Init(m_targets[1], m_targets[0], this);
            
            //显示群体
            m_tTroop[0].ShowSkillHpInfo(m_groupIndex[0], m_delHp[0], 1);
            m_tTroop[1].ShowSkillHpInfo(m_groupIndex[1], m_delHp[1], 1);

            AddToShootObjBuff(_c);
        }
        else
        {//射击单体
            if (m_targets.Count <= 0 )
                return;
            GameObject _go = PoolManager.Spawn(m_shootObjName);
            _go.transform.parent = FVMotherShipShootObj;
            _go.transform.position = m_shootPoint[0].position;
            FVMotherShipLaserControl _c = _go.GetComponent<FVMotherShipLaserControl>();

            Vector3 pos = m_targets[0];
            // Reset before the troop check, so a missing troop counts as not intercepted when the
            // chained shot that follows reads this field.
            beIntercepted = false;
            if (m_tTroop[0] != null)
            {
                beIntercepted = m_tTroop[0].GetPoint(m_shootPoint[0].position,
                    m_targets[0], out pos, missileType);
                if (beIntercepted == false)
                    pos = m_targets[0];
            }
            _c.m_beIntercepted = beIntercepted;
            _c.Init(pos, m_shootPoint[0].position, this);
            // Damage numbers are shown when the shot fires, and only for a shot that reaches its
            // target.
            if (beIntercepted == false && m_tTroop[0] != null)
                m_tTroop[0].ShowSkillHpInfo(m_groupIndex[0], m_delHp[0], 1);

            AddToShootObjBuff(_c);
        }
    }
    void Update() {
        if (isPassiveUpdate)
        {
            return;
        }
        // The delay is checked before the interval here, so a delay armed in this frame starts
        // counting down on the next frame.
        UpdateAttackDelay();
        UpdateAttack();
    }
    #region 重载
    public override void SelfUpdate()
    {
        UpdateAttackDelay();
        UpdateAttack();
        UpdateShootObjBuff();
        // When updates are passive, m_skill2 is advanced from here along with this component.
        m_skill2.SelfUpdate();
    }
    void CastSkillDebug(int skillNum =1)
    {
        if (debugTargets.Count <= 0)
            return;
        m_atkNum = m_attackTimes;
        m_t = m_interval;
        m_delayT = -1;
    }

    public override void CastSkill(int skillNum  )
    {
        // Skill index 1 hands this component's targets, troops, damage and group indices to
        // m_skill2 and lets it run the cast.
        if (skillNum == 1)
        { //释放技能二
            m_skill2.m_targets = m_targets;
            m_skill2.m_tTroop = m_tTroop;
            m_skill2.m_delHp = m_delHp;
            m_skill2.m_groupIndex = m_groupIndex;
            m_skill2.CastSkill();
            return;
        }
        //技能一 ，射击战
       
        if (m_targets.Count <= 0)
            return;
        //旋转
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
        m_atkNum = m_attackTimes;
        // Starting m_t at m_interval makes the first tick fire on the next update instead of after
        // a full interval.
        m_t = m_interval;
        m_delayT = -1;
    }
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        m_delayT = -1;
        m_atkNum = 0;
    }
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        StopAllShootParticle();
        RemoveAllShootObjBuff();
    }
    public override void SetAllParticlePause(bool b)
    {
        //art
        for (int i = 0; i < m_shootParticle.Length; i++)
        {
            FVBattleConfig.setParticlePause(m_shootParticle[i], b);
        }
        base.SetAllParticlePause(b);     //motherShip的particle 都是一起出来的
    }

    #endregion
}
