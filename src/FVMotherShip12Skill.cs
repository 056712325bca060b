/*
 * Fires a mother-ship skill as volleys of sub-shots spaced by the m_sonIntervals schedule.
 * CastSkill turns the ship and loads the volley count. Each interval tick restarts the sub-shot
 * clock m_sonT, and UpdateSonInterval fires one PlayAttack for each schedule time passed,
 * advancing m_sonIntIndex. Each sub-shot leaves from the shoot point that matches its index and is
 * handed to SetAttackShootMissileObj with a named track.
 */
using UnityEngine;
public class FVMotherShip12Skill : FVMotherShipSkillBase
{
    /// <summary>
    /// The times must rise, because the scan stops at the first one not yet reached. m_shootPoint
    /// needs at least as many entries as this array.
    /// </summary>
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
        }
    }
    public void UpdateSonInterval()
    {
        if (m_sonT < 0)
            return;
        m_sonT += Time.deltaTime;
        // A long frame can pass several times at once: with times {0.1, 0.3} and a 0.35 step, both
        // sub-shots fire in the same frame.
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
        int index = 0;  //目标1
        // The first sub-shot goes to target 0, and each later one goes to target 1 when there is a
        // second target.
        if (m_sonIntIndex > 0 && m_targets.Count > 1) //第二发则选择打第二个目标
            index =  1;
        Vector3 pos = m_shootPoint[m_sonIntIndex].position;
        SetAttackShootMissileObj(index, pos, "FVMothership12_C_Skill_1");

        --m_showTimes;   //目标调试

        //art
        PlayAllShootParticle();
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
