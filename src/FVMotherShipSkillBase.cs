/*
 * Skill variant of the shooting base. Subclasses implement the empty cast hooks, targets go into
 * the same four parallel lists, and world boss helpers forward to the world boss handle. When
 * m_isDefend is set, UpdateLife returns the skill object to the pool after m_deadDelay seconds.
 */
using UnityEngine;

public class FVMotherShipSkillBase : FVMotherShipShootBase {

    public float m_deadDelay;
    public bool m_isDefend;
    public int m_skillID;

    protected int m_state;

    public virtual bool isCanDirectRelease {
        get { return false; }
    }

    
    /// <summary>
    /// Zero or below means no timer, and only defend skills count down. Reaching zero clamps to 0,
    /// so the despawn runs once; a delay of 3 despawns after about 3 seconds of frames.
    /// </summary>
    public void UpdateLife() {
        if (m_deadDelay <= 0) {
            return;
        }
        if (m_isDefend) {
            m_deadDelay -= Time.deltaTime;
            if (m_deadDelay <= 0) {
                m_deadDelay = 0;
                PoolManager.Despawn(gameObject);
            }
        }
    }


    public virtual void CastSkill(int skillNum = 0) {
    }

    public virtual void RealCastSkill(int skillNum = 0) {
    }

    public virtual void RealCastSkillDebug(int skillNum = 0)
    {
        
    }

    /// <summary>
    /// Resets the skill ID and three of the target lists.
    /// </summary>
    public override void OnSpawn(object sender, System.EventArgs e) {
        m_skillID = 0;
        m_tTroop.Clear();
        m_groupIndex.Clear();
        m_delHp.Clear();
    }

    public override void ClearTargets() {
        base.ClearTargets();
    }

    public void AddSkillTarget(Vector3 target, long delHp, FVTroopGroupHandle targetTroop, int groupIndex = -1) {
        m_targets.Add(target);
        m_delHp.Add(delHp);
        m_tTroop.Add(targetTroop);
        m_groupIndex.Add(groupIndex);
    }
    public void SetState(int state) {
        m_state = state;
    }
    public virtual void EndSkill() {
        
    }
    public virtual void CastSkillSimulation(int skillNum = 0) {
        
    }

    #region 世界BOSS

    
    /// <summary>
    /// Returns null when there is no world boss handle.
    /// </summary>
    public GameObject GetSkillPointParent(int m_skillNum, int index, bool needRandom = false) {
        if (worldBossHandle != null) {
            return  worldBossHandle.GetSkillPointParent(m_skillNum, index, needRandom);
        }
        return null;
    }

    
    public void SetAnimReleaseSkill(int skillNum) {
        if (worldBossHandle != null) {
            worldBossHandle.SetAnimReleaseSkill(this, skillNum);
        }
    }
    public void SetAddMat(bool isAddMat) {
        if (worldBossHandle != null) {
            worldBossHandle.SetAddMat(isAddMat);
        }
    }
    #endregion
}
