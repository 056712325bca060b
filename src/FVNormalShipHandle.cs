/*
 * Ties one ship's material, aiming, shooting and animation components together and switches
 * between self-driven and externally driven updates. When the mother group, or the handle's own
 * flag if there is no mother, marks it passive, Update does nothing and UpdateAllComponent runs
 * the material, aim, shoot and animation steps; otherwise Update only refreshes the material from
 * the yaw.
 */
using System;
using UnityEngine;

public class FVNormalShipHandle : FVHandleBase
{
    public FVNormalShipShootBase m_shoot;
    public FVAimComponent m_aiming;
    public P_MapMonsterChangeMat m_chgMat;
    public MapBattleBoatUVAnim m_anim;
    public FVBattleField m_battleField;

    public FVShipGroupHandle m_mother;

    /// <summary>
    /// A mother group's flag takes precedence over the handle's own flag.
    /// </summary>
    public bool isPassiveUpdate
    {
        get
        {
            if (m_mother != null)
            {
                return m_mother.m_isPassiveUpdate;
            }
            return m_isPassiveUpdate;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isPassiveUpdate)
        {
            return;
        }
        if (m_chgMat != null)
        {
            m_chgMat.SetMatAndLocalRotByAngle(cacheTrans.eulerAngles.y, true);
        }
    }

    public override void UpdateAllComponent()
    {
        if (m_chgMat != null)
        {
            m_chgMat.SetMatAndLocalRotByAngle(cacheTrans.eulerAngles.y, true);
        }
        if (m_aiming != null)
        {
            m_aiming.SelfUpdate();
        }
        m_shoot.SelfUpdate();
        if (m_anim != null)
        {
            m_anim.SelfUpdate();
        }
    }

    /// <summary>
    /// Clears the animation's and the shooter's targets so a respawned ship starts without the
    /// previous ones.
    /// </summary>
    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        if (m_anim != null)
        {
            m_anim.m_target = null;
        }
        m_shoot.m_targetPosition = Vector3.zero;
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
    {
        base.OnDespawn(sender, e);
        if (m_mother != null)
        {
            m_mother = null;
        }
    }

    public override void SetAllParticlePause(bool b)
    {
        if (m_shoot != null)
        {
            if (b)
            {
                m_shoot.PauseAni();
            }
            else
            {
                m_shoot.ResumeAni();
            }
        }
    }
}
