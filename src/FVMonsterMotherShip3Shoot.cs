/*
 * Fires pooled FVMotherShipLaserControl objects at the first target, alternating between two shoot
 * points. StartAttack arms m_attackTimes shots, and UpdateAttack fires one per m_interval. Each
 * PlayAttack sets up the laser with the aim point, start point and this component. It shows damage
 * when the shot is not intercepted and stores the laser in the shoot buffer.
 */
using UnityEngine;

// 地刺
[AddComponentMenu("MyScript/Boss-息壤之母/FVMonsterMotherShip3Shoot")]
public class FVMonsterMotherShip3Shoot : FVMotherShipShootBase
{
    // 攻击索引
    public int m_attackIndex;

    // 导弹类型
    public MissileType m_missileType;

    // 导弹类型
    public override MissileType missileType
    {
        get { return m_missileType; }
    }

    void Awake()
    {
        m_atkNum = 0;
        InitAllShootParticle();
        InitShootObjBuffSize(6);

        // Next shoot point to use; PlayAttack flips it between 0 and 1.
        m_attackIndex = 0;
    }

    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
        {
            return;
        }

        m_t += Time.deltaTime;
        if (m_t > m_interval)
        {
            m_t = 0;
            m_atkNum --;
            PlayAttack();
        }
    }

    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
        {
            return;
        }

        // 发射声效
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);

        // 朝向目标
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));

        PlayShootParticle(m_attackIndex); // 播放炮口特效

        GameObject t_g = PoolManager.Spawn(m_shootObjName, false);
        t_g.transform.parent = FVMotherShipShootObj;
        // The laser starts at the current shoot point in world space, under the shared
        // FVMotherShipShootObj parent.
        t_g.transform.position = m_shootPoint[m_attackIndex].position;

        FVMotherShipLaserControl t_sbase = t_g.GetComponent<FVMotherShipLaserControl>();

        Vector3 t_p = m_targets[0];
        bool t_i = false;
        if (m_tTroop[0] != null)
        {
            t_i = m_tTroop[0].GetPoint(m_shootPoint[m_attackIndex].position, m_targets[0], out t_p, missileType);

            if (!t_i)
            {
                t_p = m_targets[0];
            }
        }

        t_sbase.m_beIntercepted = t_i;
        t_sbase.Init(t_p, m_shootPoint[m_attackIndex].position, this);
        // Damage info is shown at fire time only for shots that are not intercepted, using the
        // first group and damage values.
        if (!t_i)
        {
            m_tTroop[0].ShowSkillHpInfo(m_groupIndex[0], m_delHp[0], 1, 0f); // 显示爆炸伤害
        }

        AddToShootObjBuff(t_sbase); // 加入到保存列表

        m_attackIndex ++;
        // Alternates muzzles 0, 1, 0, 1, so m_shootPoint needs at least two entries.
        m_attackIndex %= 2;
    }

    void Update()
    {
        // 被动状态不执行处理
        if (isPassiveUpdate)
        { 
            return;
        }

        UpdateAttack();
    }

    // 被动升级
    public override void SelfUpdate()
    {
        UpdateShootObjBuff();
        UpdateAttack();
    }

    // 创建的时候调用
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        m_atkNum = 0;
        m_attackIndex = 0;
    }

    // 回收的时候调用
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        StopAllShootParticle();
    }

    public override void StartAttack()
    {
        // 攻击参数保存
        m_atkNum = m_attackTimes;
        // Starting m_t at m_interval makes the first shot fire on the next frame with a positive
        // deltaTime, instead of after a full interval.
        m_t = m_interval;
    }
}
