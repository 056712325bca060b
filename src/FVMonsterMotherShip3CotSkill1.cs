/*
 * Wave-and-burst projectile skill that owns a linked FVMonsterMotherShip3CotSkill2 and forwards
 * spawn, despawn, ClearTargets and SelfUpdate to it. CastSkill arms m_attackTimes waves, and each
 * m_interval UpdateAttack opens a wave. UpdateSonInterval then fires one pooled, tracked
 * projectile per m_sonIntervals offset reached. Casting skill 1 starts the linked skill and also,
 * when targets exist, this skill's own waves.
 */
using UnityEngine;

public class FVMonsterMotherShip3CotSkill1 : FVMotherShipSkillBase
{
    // 火焰技能
    public FVMonsterMotherShip3CotSkill2 m_skill2;

    // 时间
    public float[] m_sonIntervals;
    // 间隔计数器
    public int m_sonIntIndex;
    // 计时器
    public float m_sonT;

    // 导弹类型
    public MissileType m_missileType;

    public override MissileType missileType
    {
        get { return m_missileType; }
    }

    // Use this for initialization
    void Awake()
    {
        InitAllShootParticle();
        m_atkNum = 0;
        InitShootObjBuffSize(6);

        // -1 keeps UpdateSonInterval idle until the first wave opens.
        m_sonT = -1;
    }

    public void UpdateAttack()
    {
        if (m_atkNum <= 0)
        {
            return;
        }

        m_t += Time.deltaTime;
        // Opening a wave only zeroes its clock and shot index; the shots are fired from
        // UpdateSonInterval, not here.
        if (m_t > m_interval)
        {
            m_t = 0;
            m_atkNum --;

            // 二级间隔开始
            m_sonT = 0;
            m_sonIntIndex = 0;
        }
    }

    public void UpdateSonInterval()
    {
        if (m_sonT < 0)
        { 
            return;
        }

        m_sonT += Time.deltaTime;
        // The loop walks the offsets from the current shot index and breaks at the first one not
        // yet reached, so no shot fires before all earlier ones. When the index reaches Length,
        // m_sonT returns to -1.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i++)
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
        {
            return;
        }

        int index = 0;

        // Point index is remaining waves * 2 + shot. With m_attackTimes 2, the first wave
        // (m_atkNum 1) fires from points 2 and 3 and the second from 0 and 1. The shot index is
        // read before the caller increments it.
        index = m_atkNum * 2 + m_sonIntIndex;

        // 发射声效
        SoundManager.PlayRandom2DSound(m_shootSoundName, false, 3, cacheTrans.position);

        PlayShootParticle(index); // 播放炮口特效

        GameObject t_g = PoolManager.Spawn(m_shootObjName, false);

        t_g.transform.parent = FVMotherShipShootObj;
        t_g.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);

        FVMotherShipShootObjBase t_sbase = t_g.GetComponent<FVMotherShipShootObjBase>();
        t_sbase.m_mother = this;
        // The track is chosen by shot number, so every wave repeats the same sequence of tracks.
        t_sbase.m_track = TrackMgr.GetTrack("monster_jj_03_0" + (m_sonIntIndex + 1));

        Vector3 t_p = m_targets[0];
        bool t_i = false;
        if (m_tTroop[0] != null)
        {
            // GetPoint may replace the aim point; a false result restores the raw target and
            // leaves the shot not intercepted.
            t_i = m_tTroop[0].GetPoint(m_shootPoint[index].position, m_targets[0], out t_p, missileType);

            if (!t_i)
            {
                t_p = m_targets[0];
            }
        }

        t_sbase.m_beIntercepted = t_i;
        // Launches from the shoot point toward the aim point, offset through GetPosRandomBias with
        // 0.1, then registers the projectile in the buffer.
        t_sbase.SetTargetPos(m_shootPoint[index].position, GetPosRandomBias(t_p, 0.1f), 1);
        AddToShootObjBuff(t_sbase); // 加入到保存列表
    }

    void Update()
    {
        // 被动状态不执行处理
        if (isPassiveUpdate)
        { 
            return;
        }

        UpdateAttack();
        UpdateSonInterval();
    }

    // 被动升级
    public override void SelfUpdate()
    {
        // The linked skill is advanced on every call, whether or not it has been cast.
        m_skill2.SelfUpdate();
        UpdateShootObjBuff();
        UpdateAttack();
        UpdateSonInterval();
    }

    // 创建的时候调用
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        m_atkNum = 0;
        m_sonT = -1;

        m_skill2.OnSpawn(sender, e);
    }

    // 回收的时候调用
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        StopAllShootParticle();
        m_skill2.OnDespawn(sender, e);
    }

    public override void CastSkill(int skillNum)
    {
        // Skill 1 hands targets, troops, damage and groups to the linked skill and casts it. It
        // then falls through, so this skill also arms its own waves when targets exist.
        if (skillNum == 1)
        {
            // 发现第二个技能, 则放第二个
            m_skill2.m_targets = m_targets;
            m_skill2.m_tTroop = m_tTroop;
            m_skill2.m_delHp = m_delHp;
            m_skill2.m_groupIndex = m_groupIndex;
            m_skill2.CastSkill(0);
        }

        if (m_targets.Count <= 0)
        { 
            return;
        }

        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));

        // 攻击参数保存
        m_atkNum = m_attackTimes;
        m_t = 0f;
        m_showTimes = m_targets.Count;
    }

    public override void ClearTargets()
    {
        base.ClearTargets();
        m_skill2.ClearTargets();
    }
}
