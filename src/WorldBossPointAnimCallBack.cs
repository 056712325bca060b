using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// What a world boss's animations wait for: the shot and the skills set when their animation
/// was triggered; the animation's events (through WorldBossAnimaterController) fire the shot and
/// release the skills.
/// </summary>
public class WorldBossPointAnimCallBack : MonoBehaviour
{
    private FVMotherShipShootBase m_shoot;
    private Dictionary<int, FVMotherShipSkillBase> m_skills = new Dictionary<int, FVMotherShipSkillBase>();
    private List<int> m_skillNums = new List<int>();

    public bool HasSkills()
    {
        return m_skills.Count > 0;
    }

    public bool HasSkill(int skillNum)
    {
        return m_skills.ContainsKey(skillNum);
    }

    public void SetShoot(FVMotherShipShootBase shoot)
    {
        m_shoot = shoot;
    }

    public void SetSkill(FVMotherShipSkillBase skill, int skillNum)
    {
        m_skills[skillNum] = skill;
    }

    public void PlayShoot()
    {
        FVMotherShipShootBase shoot = m_shoot;
        m_shoot = null;
        if (shoot != null)
        {
            shoot.RealStartAttack();
        }
    }

    public void ReleaseSkill(int skillNum)
    {
        FVMotherShipSkillBase skill;
        if (m_skills.TryGetValue(skillNum, out skill))
        {
            m_skills.Remove(skillNum);
            if (skill != null)
            {
                skill.RealCastSkill(skillNum);
            }
        }
    }

    public void DirectReleaseOtherSkill()
    {
        m_skillNums.Clear();
        m_skillNums.AddRange(m_skills.Keys);
        for (int i = 0; i < m_skillNums.Count; i++)
        {
            ReleaseSkill(m_skillNums[i]);
        }
    }
}
