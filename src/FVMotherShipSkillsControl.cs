/*
 * Dispatches skills to the child skills in m_skills. Before a child casts, SetSkillData makes it
 * share this controller's four target lists, so targets added to the controller are the ones the
 * child reads. Spawn, despawn, target clearing and particle pause go to every non-null child, and
 * SelfUpdate to every entry.
 */
using UnityEngine;

public class FVMotherShipSkillsControl : FVMotherShipSkillBase {
    public FVMotherShipSkillBase[] m_skills;

    public int m_debugSkillNum;
    void Update() {
        if (isPassiveUpdate) {
            return;
        }
    }

    /// <summary>
    /// Calls SelfUpdate on each entry in order.
    /// </summary>
    public override void SelfUpdate() {
        for (int i = 0; i < m_skills.Length; i++) {
            m_skills[i].SelfUpdate();
        }
    }


    private void CastSkillDebug(int skillNum = 0) {
        if (skillNum >= m_skills.Length) {
            return;
        }
        if (m_skills[skillNum] != null) {
        }
    }
    /// <summary>
    /// An index past the end, or a null slot, casts nothing; the chosen child receives its own
    /// index.
    /// </summary>
    public override void CastSkill(int skillNum) {
        if (skillNum >= m_skills.Length) {
            return;
        }
        if (m_skills[skillNum] != null) {
            SetSkillData(m_skills[skillNum]);
            m_skills[skillNum].CastSkill(skillNum);
        }
    }



    public override void OnSpawn(object sender, System.EventArgs e) {
        for (int i = 0; i < m_skills.Length; i++) {
            if (m_skills[i] != null) {
                m_skills[i].OnSpawn(sender, e);
            }
        }
    }

    public override void OnDespawn(object sender, System.EventArgs e) {
        for (int i = 0; i < m_skills.Length; i++) {
            if (m_skills[i] != null) {
                m_skills[i].OnDespawn(sender, e);
            }
        }
    }

    /// <summary>
    /// After SetSkillData, a child may hold the same list objects, and clearing them again does no
    /// harm.
    /// </summary>
    public override void ClearTargets() {
        base.ClearTargets();
        for (int i = 0; i < m_skills.Length; i++) {
            if (m_skills[i] != null) {
                m_skills[i].ClearTargets();
            }
        }

    }

    /// <summary>
    /// Lists are reference types, so the child gets the controller's lists, not copies; later
    /// additions or clears on either side affect both.
    /// </summary>
    public void SetSkillData(FVMotherShipSkillBase skill) {
        skill.m_targets = m_targets;
        skill.m_tTroop = m_tTroop;
        skill.m_delHp = m_delHp;
        skill.m_groupIndex = m_groupIndex;
    }

    public override void CastSkillSimulation(int skillNum = 0) {
        if (skillNum >= m_skills.Length) {
            return;
        }
        if (m_skills[skillNum] != null) {
            SetSkillData(m_skills[skillNum]);
            m_skills[skillNum].CastSkillSimulation(skillNum);
        }
    }
    /// <summary>
    /// Only the children are paused; the base method for this object's own buffer and muzzle
    /// particles is not called.
    /// </summary>
    public override void SetAllParticlePause(bool b) {
        for (int i = 0; i < m_skills.Length; i++) {
            if (m_skills[i] != null) {
                m_skills[i].SetAllParticlePause(b);
            }
        }
    }
}
