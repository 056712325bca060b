/*
 * Base for pooled battle objects, giving each a handle type, shared battle UI canvas roots and a
 * passive update mode with a timed pause. UpdatePassive, protected for subclasses, runs
 * UpdateAllComponent normally. While a pause set by SetPassiveUpdatePause counts down, it runs
 * only UpdateSpecial, and it unpauses particles when the pause ends. Static tables and checks tell
 * whether a buff state array holds a buff that locks skills or shooting.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class FVHandleBase : MonoBehaviour {

    protected int m_type;
    public PoolObject m_pool;
    public Transform cacheTrans;

    public int handleType {
        get { return m_type; }
    }

    public bool m_isPassiveUpdate;
    /// <summary>
    /// A negative value means no pause; OnDespawn resets it to -1.
    /// </summary>
    public float m_passivePauseTime = 0;
    public bool m_particlePause = false;
    /// <summary>
    /// Cached for all handles. Unity's null test lets a destroyed root be fetched again.
    /// </summary>
    static GameObject m_canvas_battle_root = null;
    static GameObject m_special_canvas_battle_root = null;

    /// <summary>
    /// Buff indices that block skills. The shoot list shares 1, 30 and 31 but has 18 and 29 in
    /// place of 10 and 21.
    /// </summary>
    public static List<int> LockSkillBuffIndex = new List<int>(){
        1,
        10,
        21,
        31,
        30
    };

    public static List<int> LockShootBuffIndex = new List<int>(){
        1,
        18,
        29,
        31,
        30
    };

    public static GameObject GetCanvasRoot() {
        if (m_canvas_battle_root == null) {
            m_canvas_battle_root = UIManager.GetInstance().GetCanvasRoot();
        }
        return m_canvas_battle_root;
    }

    public static GameObject GetSpecialCanvasRoot() {
        if (m_special_canvas_battle_root == null) {
            m_special_canvas_battle_root = UIManager.GetInstance().GetTroopBattleInfoHighBarRoot();
        }
        return m_special_canvas_battle_root;
    }

    public virtual void OnSpawn(object sender, System.EventArgs e) {
    }

    public virtual void OnDespawn(object sender, System.EventArgs e) {
        m_isPassiveUpdate = false;
        m_particlePause = false;
        m_passivePauseTime = -1;
    }

    protected void UpdatePassive() {
        if (m_passivePauseTime < 0) {
            UpdateAllComponent();
        } else {
            // A pause of 0 still lasts one frame: 0 is not below zero, so the time drops,
            // UpdateSpecial runs once and particles resume.
            m_passivePauseTime -= Time.deltaTime;
            UpdateSpecial();
            if (m_passivePauseTime < 0) {
                // Setting it to exactly -1 returns the handle to the normal branch from the next
                // call.
                m_passivePauseTime = -1;
                SetAllParticlePause(false);
            }
        }
    }

    public virtual void UpdateSpecial() {
    }

    public virtual void UpdateAllComponent() {
    }

    public void SetPassiveUpdatePause(float pauseTime) {
        if (pauseTime < 0) {
            SetAllParticlePause(false);
        } else {
            SetAllParticlePause(true);
        }
        m_passivePauseTime = pauseTime;
    }

    public virtual void SetAllParticlePause(bool b) {
    }

	public virtual void ClearTargets() {
	}

    public static bool IsLockBuffSkill(int buffIndex) {
        return LockSkillBuffIndex.Contains(buffIndex);
    }

    public static bool IsLockBuffShoot(int buffIndex) {
        return LockShootBuffIndex.Contains(buffIndex);
    }

    /// <summary>
    /// buffType is indexed by buff index, with 1 meaning active. Length 11 with [10] = 1 is a skill
    /// lock but not a shoot lock, and listed indices past the end are not checked.
    /// </summary>
    public static bool CheckIsBeLockSkill(int[] buffType) {
        bool isBeLock = false;
        for (int i = 0; i < buffType.Length; i++) {
            if (IsLockBuffSkill(i)) {
                isBeLock = isBeLock || buffType[i] == 1;
            }
        }
        return isBeLock;
    }

    public static bool CheckIsBeLockShoot(int[] buffType) {
        bool isBeLock = false;
        for (int i = 0; i < buffType.Length; i++) {
            if (IsLockBuffShoot(i)) {
                isBeLock = isBeLock || buffType[i] == 1;
            }
        }
        return isBeLock;
    }
}
