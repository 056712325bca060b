/*
 * Runs a mother-ship area skill that marks the first target with an aim effect, then after a delay
 * draws a beam from the first target to every target. CastSkill turns the ship toward the first
 * target and loads the shot count. Each interval tick in UpdateAttack shows the aim marker and the
 * muzzle effects and arms m_delayT, and UpdateAttackDelay fires PlayDelayShoot when the delay runs
 * out. Spawned beams are kept in the shoot-object buffer and go back to the pool one at a time
 * through RemoveShootObjBuff.
 */
using UnityEngine;

public class FVMotherShip10Skill_2 : FVMotherShipSkillBase
{
    public float m_delayShoot;   //技能二需要间隔
    public float m_delayT;   //延迟射击时间

    //辅助显示
    public GameObject m_aimParticlePrefab;
    public GameObject m_aimParticle;
    public FVMotherShip10Skill_2()
    {
        
    }
    private void Awake()
    {
        InitAllShootParticle();
        m_atkNum = 0;
        InitShootObjBuffSize(6);
        m_delayT = -1;
        // One aim effect is created per component and reused for every shot. It stays under
        // cacheTrans and hidden until PlayAttack moves and shows it.
        m_aimParticle = Instantiate(m_aimParticlePrefab) as GameObject;
        m_aimParticle.transform.parent = cacheTrans;
        m_aimParticle.SetActive(false);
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
        if (m_targets.Count > 0)
        {
            m_aimParticle.transform.position = GameUtils.GetVector3NoHeight(m_targets[0]);
            m_aimParticle.transform.rotation = Quaternion.identity;
            // Deactivating first means the SetActive(true) that follows enables the effect again,
            // even when it is still active from an earlier shot.
            GameUtils.TrySetAcitve(m_aimParticle, false);
            m_aimParticle.SetActive(true);
            //声音
            SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
            PlayAllShootParticle();
        }
    }
    public void PlayDelayShoot()
    {
        if (m_targets.Count <= 0)
            return;
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position); 
        for (int i = 0; i < m_targets.Count; ++i)
        {
            GameObject _go = PoolManager.Spawn(m_shootObjName);
            _go.transform.parent = FVMotherShipShootObj;
            // Every beam starts at the first target's position from GetVector3NoHeight, and
            // ResetScale stretches it toward target i, so the first beam (i = 0) points at its own
            // starting point.
            _go.transform.position = GameUtils.GetVector3NoHeight(m_targets[0]);
            FVMotherShipLaserControl _c = _go.GetComponent<FVMotherShipLaserControl>();
            _c.ResetScale(GameUtils.GetVector3NoHeight(m_targets[i]), this);
            AddToShootObjBuff(_c);
        }
    }
    void Update() {
        if (isPassiveUpdate)
        {
            return;
        }
        UpdateAttack();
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
        m_t = 0;
        m_delayT = -1;
    }
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        m_delayT = -1;
        m_atkNum = 0;
        GameUtils.TrySetAcitve(m_aimParticle, false);
    }
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        StopAllShootParticle();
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
    public override void CastSkill(int skillNum = 0)
    {
        if (m_targets.Count <= 0)
            return;
        //旋转
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
        m_atkNum = m_attackTimes;
        // m_t starts at m_interval, so the first tick fires on the next update. m_delayT is left
        // as it was.
        m_t = m_interval;
    }
    public override void RemoveShootObjBuff(FVMotherShipShootObjBase shootObj)
    {
        for (int i = 0; i < m_allShootObj.Length; ++i)
        {
            if (m_allShootObj[i] == shootObj)
            {
                PoolManager.Despawn(shootObj.gameObject);
                // Every slot that holds this object is cleared, and removing any single beam stops
                // all shoot particles.
                m_allShootObj[i] = null;
            }
        }
        StopAllShootParticle();  //停止粒子的播放
    }
    #endregion
}
