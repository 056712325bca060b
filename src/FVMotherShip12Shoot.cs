/*
 * Fires a mother-ship shot made of one reused bullet particle and one explosion effect, both
 * created once in Awake. Each interval tick resets the bullet timer m_bulletT and arms m_delayT.
 * The delayed shot then aims the bullet, asks the target troop for an interception point, and
 * sizes the particle lifetime and the explosion wait to the distance. UpdateAttackSustain counts
 * m_bulletT up, shows the explosion and damage once after m_explodeWaitT, and hides both objects
 * after m_attackT. A value of -1 in m_bulletT or m_delayT means idle.
 */
using UnityEngine;
public class FVMotherShip12Shoot : FVMotherShipShootBase
{
    public float m_delayShoot;   //每一发间隔
    public float m_delayT;   //延迟射击时间

    public GameObject m_explodePrefab;
    public GameObject m_bulletObj;
    public GameObject m_explodeObj;

    public ParticleSystem m_bulletControl;
    /// <summary>
    /// Time on m_bulletT at which the explosion shows. PlayDelayShoot sets it for each shot, and
    /// OnSpawn sets it to -1 so no explosion can show before the first shot.
    /// </summary>
    public float m_explodeWaitT;   //延迟半径出现
    /// <summary>
    /// Keeps the explosion and its damage numbers to at most one showing per shot.
    /// </summary>
    public bool m_hasExplode;   //是否半径已经出现
    public float m_attackT;   //半径出现的时间限制
    public float m_bulletT;   //子弹出现的当前时间

    public bool m_beIntercepted = false;
    public MissileType m_missileType;
    public override MissileType missileType { get { return m_missileType; } }
    private void Awake()
    {
        InitBulletAndExplode();
        m_atkNum = 0;
        InitShootObjBuffSize(6);
        m_delayT = -1;
        m_hasExplode = false;
        m_beIntercepted = false;
    }
    private void InitBulletAndExplode()
    {
        m_explodeObj = Instantiate(m_explodePrefab) as GameObject;
        Transform _t = m_explodeObj.transform;
        _t.parent = cacheTrans;
        _t.eulerAngles = Vector3.zero;
        _t.localPosition = Vector3.zero;
        m_explodeObj.SetActive(false);

        // The bullet is built from debugShootObjPrefab and sits at shoot point 0 with no local
        // offset, so every bullet starts there.
        m_bulletObj = Instantiate(debugShootObjPrefab) as GameObject;    //路径
        _t = m_bulletObj.transform;
        _t.parent = m_shootPoint[0];
        _t.eulerAngles = Vector3.zero;
        _t.localPosition = Vector3.zero;
        m_bulletObj.SetActive(false);

        // The prefab must carry a Particledelegate; its particle system is the one whose lifetime
        // PlayDelayShoot sets.
        m_bulletControl = m_bulletObj.GetComponent<Particledelegate>().particle;
    }
    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
            return;
        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0;
            // The bullet timer starts at the tick, not at the delayed shot, so m_explodeWaitT and
            // m_attackT both count the m_delayShoot wait.
            m_bulletT = 0;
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
    public void UpdateAttackSustain()
    {
        if (m_bulletT < 0)
            return;
        m_bulletT += Time.deltaTime;
        // The explosion shows only if m_bulletT passes m_explodeWaitT before it passes m_attackT,
        // which hides everything.
        if (m_explodeWaitT > 0 && m_bulletT > m_explodeWaitT && m_hasExplode == false)
        {  //子弹飞到一半的时候 爆炸，其实伤害已经出去了
            if (m_targets.Count > 0)
            {
                // The explosion is placed on the first target itself, not on the interception
                // point.
                m_explodeObj.transform.position = m_targets[0];
                m_explodeObj.SetActive(true);
                if (m_tTroop[0] != null)
                    m_tTroop[0].ShowSkillHpInfo(m_groupIndex[0], m_delHp[0], 1);
            }
            m_hasExplode = true;
        }

        if (m_bulletT > m_attackT)
        {
            m_bulletT = -1;
            m_hasExplode = false;
            m_bulletObj.SetActive(false);
            m_explodeObj.SetActive(false);
        }

    }

    public override void PlayAttack()
    {
        if (m_targets.Count > 0)
        {
            //声音
            SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
            PlayAllShootParticle();
        }
    }
    public void PlayDelayShoot()
    {
        m_beIntercepted = false;
        if (m_targets.Count <= 0)
            return;
        //旋转
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
        //射击
        m_bulletObj.SetActive(true);
        m_bulletObj.transform.LookAt(m_targets[0]);
        Vector3 pos = m_targets[0];
        bool beIntercepted = false;
        if (m_tTroop[0] != null)
        {
            // The interception origin is shoot point m_atkNum, while the visible bullet stays at
            // shoot point 0.
            beIntercepted = m_tTroop[0].GetPoint(m_shootPoint[m_atkNum].position,
                m_targets[0], out pos, missileType);
            if (beIntercepted == false)
                pos = m_targets[0];
        }
        m_beIntercepted = beIntercepted;
        //获取当前距离以及时间，然后设置比例
        float lifeTime = (pos - m_bulletObj.transform.position).magnitude * 0.22f;
        m_bulletControl.startLifetime = lifeTime;
        m_explodeWaitT = 1.40f * lifeTime;  //经验系数 延迟爆炸已经一开始已经伤害了，所以记得一开始给出hp的显示
    }
    void Update() {
        if (isPassiveUpdate)
        {
            return;
        }
        UpdateAttack();
        UpdateAttackDelay();
        UpdateAttackSustain();
    }
    #region 重载
    public override void SelfUpdate()
    {
        UpdateAttack();
        UpdateAttackDelay();
        UpdateAttackSustain();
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
        m_hasExplode = false;
        m_explodeWaitT = -1;
        m_bulletT = -1;
        GameUtils.TrySetAcitve(m_bulletObj, false);
        GameUtils.TrySetAcitve(m_explodeObj, false);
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
    #endregion
}
