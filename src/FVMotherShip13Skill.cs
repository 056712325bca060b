/*
 * Fires a mother-ship skill as volleys of missiles released on the m_sonIntervals schedule.
 * CastSkill turns the ship toward the first target and loads the volley count. Each interval tick
 * plays the muzzle particles and restarts the sub-shot clock m_sonT, and UpdateSonInterval fires
 * PlayAttack for each schedule time passed. Each missile follows a named track from the shoot
 * point that matches its index to a slightly randomized point near its target, and is added to the
 * shoot-object buffer.
 */
using UnityEngine;

public class FVMotherShip13Skill : FVMotherShipSkillBase
{
    public float[] m_sonIntervals;  //每个子弹的保持时间 在路径生成
    public int m_sonIntIndex;
    public float m_sonT;   //延迟射击时间
    public MissileType m_missileType;
    public override MissileType missileType { get { return m_missileType; } }

    private void Awake()
    {
        m_atkNum = 0;
        InitAllShootParticle();
        InitShootObjBuffSize(6);
        m_sonT = -1;
        m_showTimes = 0;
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
            m_sonT = 0;
            m_sonIntIndex = 0;
            PlayAllShootParticle();
        }
    }
    public void UpdateSonInterval()
    {
        if (m_sonT < 0)
            return;
        m_sonT += Time.deltaTime;
        // The times must rise, because the loop stops at the first one not reached. Several can
        // fire in one frame: times {0.1, 0.3} with a 0.35 step fire both.
        for (int i = m_sonIntIndex; i < m_sonIntervals.Length; i++)
        {
            if (m_sonT > m_sonIntervals[i])
            {
                PlayAttack();
                ++m_sonIntIndex;
            }
            else
                break;
        }
        if (m_sonIntIndex >= m_sonIntervals.Length)
            m_sonT = -1;

    }
    public override void PlayAttack()
    {
        if (m_targets.Count <= 0)
            return;
        //声音
        SoundManager.PlayBattle2DSound(m_shootSoundName, false, cacheTrans.position);
        //射击
        int index = 0;  //目标1
        // With two or more targets, each sub-shot after the first goes to target 1, so m_tTroop,
        // m_delHp and m_groupIndex need a second entry.
        if (m_sonIntIndex > 0 && m_targets.Count > 1) //第二发则选择打第二个目标
            index =  1;
        GameObject _go = PoolManager.Spawn(m_shootObjName);
        _go.transform.parent = FVMotherShipShootObj;
        // The missile's scale follows the ship's x scale through FVBattleConfig.GetShootObjScale.
        _go.transform.localScale = FVBattleConfig.GetShootObjScale(cacheTrans.localScale.x);
        FVMotherShipShootObjBase _c = _go.GetComponent<FVMotherShipShootObjBase>();
        _c.m_mother = this;
        _c.m_track = TrackMgr.GetTrack("FVMothership13_C_Skill_1");
        Vector3 pos = m_targets[index];
        bool beIntercepted = false;
        if (m_tTroop[index] != null)
        {
            // m_sonIntIndex picks the shoot point, so m_shootPoint needs at least as many entries
            // as m_sonIntervals.
            beIntercepted = m_tTroop[index].GetPoint(m_shootPoint[m_sonIntIndex].position,
                m_targets[index], out pos, missileType);
            if (beIntercepted == false)
                pos = m_targets[index];
        }
        _c.m_beIntercepted = beIntercepted;

        _c.SetTargetPos(m_shootPoint[m_sonIntIndex].position,GetPosRandomBias( pos, 0.1f), 1);
        // The missile carries the full damage value along with its m_beIntercepted flag.
        _c.m_delHp = m_delHp[index];
        _c.m_groupIndex = m_groupIndex[index];
        _c.m_tTroop = m_tTroop[index];
        _c.m_showNum = 1;        
        --m_showTimes;   //目标调试

        //增加射击物体的记录
        AddToShootObjBuff(_c);
    }
    void Update() {
        if (isPassiveUpdate)
        {
            return;
        }
        UpdateAttack();
        UpdateSonInterval();
    }

    #region 重载
    public override void SelfUpdate()
    {
        UpdateShootObjBuff();
        UpdateAttack();
        UpdateSonInterval();
    }
    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
        m_atkNum = 0;
        m_sonT = -1;
        m_showTimes = 0;
    }
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        StopAllShootParticle();
        RemoveAllShootObjBuff();
    }
    public override void CastSkill(int skillNum)
    {
        if (skillNum == 1)
        {

            return;
        }

        if (m_targets.Count <= 0)
            return;
        //旋转
        transform.LookAt(new Vector3(m_targets[0].x, transform.position.y, m_targets[0].z));
        m_atkNum = m_attackTimes;   
        // m_t starts at 0, so the first volley waits one full interval.
        m_t = 0;
        m_showTimes = 1;
    }
    public override void ClearTargets()
    {
        base.ClearTargets();
    }
    #endregion
}
