/*
 * Animates a troop group's displayed HP toward the value most recently set, in random-sized steps
 * over 2.8 seconds, and reports each step's damage to the group handle. setHP records the new HP
 * and attack amount and restarts the timer. UpdateHPForDisplay, driven by Update or by SelfUpdate
 * when isPassiveUpdate is set, moves m_hpDisplay from m_hpLast toward m_hp and triggers the
 * group's death. m_hpAdd is an extra amount added to the shown HP; SetHpAdd adds to it and
 * ResetHpAdd clears it.
 */
using System;
using UnityEngine;

public class FVTroopGroupCombatComponent : MonoBehaviour
{
    public FVTroopGroupHandle m_handle;

    public long m_hp;

    public long m_maxHp;

    public long m_hpLast;

    public int m_isCritical;

    public long m_hpDisplay;

    public long m_hpLost;

    public long m_hpAdd;

    public long m_atkHp;

    public long m_atkHpLastTime;

    private float m_t;

    private float m_refreshTime;

    private float m_interval;

    public FVBattleField shipCreatorMap;

    public FVShipGroupDisplay shipGroup;

    public bool isPassiveUpdate
    {
        get
        {
            return m_handle.m_isPassiveUpdate;
        }
    }

    private void Update()
    {
        if (!isPassiveUpdate)
        {
            UpdateHPForDisplay();
        }
    }

    public void SelfUpdate()
    {
        UpdateHPForDisplay();
    }

    private void Awake()
    {
        m_refreshTime = 2.8f;
        m_hp = -1L;
        m_hpDisplay = -1L;
        // m_t starts above m_refreshTime, so no animation runs until setHP resets it; -1 in the HP
        // fields means no value has been set yet.
        m_t = 5f;
        m_interval = 0f;
        m_hpLast = -1L;
        m_hpAdd = 0L;
        m_atkHp = -1L;
        m_atkHpLastTime = -1L;
    }

    public void Init()
    {
        m_refreshTime = 2.8f;
        m_hp = -1L;
        m_hpDisplay = -1L;
        m_t = 5f;
        m_interval = 0f;
        m_hpLast = -1L;
        m_hpAdd = 0L;
        m_atkHp = -1L;
        m_atkHpLastTime = -1L;
    }

    public void setHP(long hp, long maxhp, int isCritical, long atkHp)
    {
        m_hpLast = m_hp;
        m_hp = hp;
        m_maxHp = maxhp;
        m_isCritical = isCritical;
        m_atkHp = atkHp;
        m_atkHpLastTime = m_atkHp;
        // The first value after Awake or Init is shown at once without animation.
        if (m_hpLast == -1L)
        {
            m_hpDisplay = m_hp;
            m_hpLast = m_hp;
        }
        else
        {
            // Restarts the 2.8-second animation; critical hits wait 1.2 to 1.4 seconds before the
            // first step, other hits 0.2 to 1 second.
            m_t = 0f;
            if (m_isCritical == 1)
            {
                m_interval = UnityEngine.Random.Range(1.2f, 1.4f);
            }
            else
            {
                m_interval = UnityEngine.Random.Range(0.2f, 1f);
            }
        }
    }

    public long getMaxHp()
    {
        return m_maxHp;
    }

    public long getHp()
    {
        return m_hp;
    }

    public void setDead()
    {
    }


    public void ResetHpAdd()
    {
        m_hpAdd = 0L;
    }

    public void SetHpAdd(long addHp)
    {
        m_hpAdd += addHp;
    }

    public void UpdateHPForDisplay()
    {
        // Nothing to do once the animation has finished.
        if (m_t > m_refreshTime)
        {
            return;
        }
        // Without a main camera the timer does not advance, so the animation pauses.
        if (Camera.main == null)
        {
            return;
        }
        m_t += Time.deltaTime;
        m_interval -= Time.deltaTime;
        long hpDisplay = m_hpDisplay;
        // Final step: snap the display to the real HP and report whatever part of the attack has
        // not been reported yet.
        if (m_t > m_refreshTime)
        {
            m_hpDisplay = m_hp;
            m_hpLast = m_hp;
            // Damage is paid out in proportion to elapsed time. Each step reports the share due
            // since the previous step, forced negative.
            long atkHpDue = (long)Math.Round(m_t / m_refreshTime * (float)m_atkHp);
            long atkHpLeft = m_atkHp - atkHpDue;
            m_hpLost = m_atkHpLastTime - atkHpLeft;
            m_atkHpLastTime = atkHpLeft;
            if (m_hpLost > 0)
            {
                m_hpLost = 0L - m_hpLost;
            }
            if (m_hpLost != 0)
            {
                // The ratio includes m_hpAdd; 700 plus 0 over a maximum of 1000 gives 0.7.
                float hpRatio = (m_hpDisplay + m_hpAdd) / (float)m_maxHp;
                m_handle.SetShowHpAnim(hpRatio, m_hpLost);
                // The Lua HP callback runs only in passive mode, and only for troops that pass the
                // ID and attack-side check.
                if (isPassiveUpdate)
                {
                	if(m_handle.troopID==100 || !m_handle.isAttack)
                	{
                    	LuaOnChapterBattleHpInfoChange onChapterBattleHpInfoChange = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnChapterBattleHpInfoChange>(LuaMessageID.OnChapterBattleHpInfoChange);
                    	if (null != onChapterBattleHpInfoChange)
                    	{
                        	onChapterBattleHpInfoChange(m_handle.isAttack, m_hpDisplay + m_hpAdd, m_maxHp);
                    	}
                    }
                }
                // Death at the end of the animation counts m_hpAdd; during the animation, a real
                // HP of 0 kills the group at once.
                if (m_hpDisplay + m_hpAdd == 0L)
                {
                    m_handle.SetTroopDead();
                    
                }
            }
        }
        else if (m_interval < 0f)
        {
            if (m_hp == 0)
            {
                m_handle.SetTroopDead();
                return;
            }
            // The next intermediate step comes 0.5 to 1 second later.
            m_interval = UnityEngine.Random.Range(0.5f, 1f);
            // Linear interpolation: going from 1000 to 400 at m_t = 1.4 gives 1000 + 0.5 × (-600)
            // = 700. With m_atkHp 600, the same step has 300 due and 300 left, so a first step
            // reports -300.
            m_hpDisplay = (long)Math.Round((m_hpLast + m_t / m_refreshTime * (m_hp - m_hpLast)));
            long atkHpDue = (long)Math.Round(m_t / m_refreshTime * (float)m_atkHp);
            long atkHpLeft = m_atkHp - atkHpDue;
            m_hpLost = m_atkHpLastTime - atkHpLeft;
            m_atkHpLastTime = atkHpLeft;
            if (m_hpLost > 0)
            {
                m_hpLost = 0L - m_hpLost;
            }
            if (m_hpLost != 0)
            {
                float hpRatio = (m_hpDisplay + m_hpAdd) / (float)m_maxHp;
                m_handle.SetShowHpAnim(hpRatio, m_hpLost);
                if (isPassiveUpdate)
                {
                	if(m_handle.troopID==100 || !m_handle.isAttack)
                	{
			                LuaOnChapterBattleHpInfoChange onChapterBattleHpInfoChange = LuaMessageWrapper.Instance.GetLuaFunction<LuaOnChapterBattleHpInfoChange>(LuaMessageID.OnChapterBattleHpInfoChange);
			                if (null != onChapterBattleHpInfoChange)
			                {
			                    onChapterBattleHpInfoChange(m_handle.isAttack, m_hpDisplay + m_hpAdd, m_maxHp);
			                }
					}
                }
            }
        }
    }
}
