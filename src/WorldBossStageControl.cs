/*
 * Stages a world-boss showcase under worldBossRoot: it spawns a base prefab and a battle prefab
 * from the pool according to the boss type, links them, and plays a scripted timeline of animation
 * states, skills and attacks. ShowWorldBoss is the entry point: it shows the root, stores the
 * type, then spawns or reuses both prefabs, resets effects and starts either the dead or the show
 * sequence. EndShow hides the parent and root, despawns both prefabs and sets the type to -1. Only
 * types 2 and 3 have scripted steps.
 */
using System.Collections;
using System.Collections.Generic;
using MapEditor;
using UnityEngine;

public class WorldBossStageControl : MonoBehaviour
{
    public Transform worldBossRoot;

    /// <summary>
    /// Must be set through SetWorldBossType before the Init methods run, because prefab names are
    /// looked up from it.
    /// </summary>
    private int m_bossType;
    private GameObject m_worldBossBase;
    private GameObject m_worldBossBattle;

    private FVMotherShipSkillBase m_skill;
    private FVMotherShipShootBase m_shoot;
    
    private WorldBossAnimaterController m_wbAC;

    private GameObject m_energizeEffect;

    public GameObject energizeEffectPrefab;

    public GameObject InitWorldBossPrefab(string prefabName)
    {
        // The local position and scale are reset, so a reused pooled object sits at the root's
        // origin.
        GameObject transformGo = PoolManager.Spawn(prefabName, false);
        transformGo.transform.parent = worldBossRoot;
        transformGo.transform.localScale = Vector3.one;
        transformGo.transform.localPosition = Vector3.zero;

        return transformGo;
    }

    public void InitWorldBossBase()
    {
        // An existing base is reused, but the cached animator controller is fetched again either
        // way.
        if (m_worldBossBase == null)
        {
            string prefabName = FVBattleConfig.GetWorldBossPrefabName(m_bossType);
            m_worldBossBase = InitWorldBossPrefab(prefabName);
        }

        WorldBossAnimaterController wb_AC = m_worldBossBase.GetComponent<WorldBossAnimaterController>();
        m_wbAC = wb_AC;
    }

    public void UpdateWorldBossBaseAnimState(int state)
    {
        if (m_wbAC != null)
        {
            m_wbAC.UpdateAnimState(state);
        }
    }

    public void StartAttackSimulation()
    {
        if (m_shoot != null)
        {
            m_shoot.StartAttackSimulation();
        }
    }

    public void CastSkillSimulation(int skillNum = 0)
    {
        if (m_skill != null)
        {
            m_skill.CastSkillSimulation(skillNum);
        }
    }

    public void SetViolentBuffState(int state)
    {
        if (m_skill != null)
        {
            m_skill.m_handle.m_worldBossHandle.SetViolentBuffState(state);
        }

        // Skill 3 is cast even when m_skill is null; CastSkillSimulation then does nothing.
        CastSkillSimulation(3);
    }

    public void CloseWorldBossStage()
    {
        PoolManager.Despawn(m_worldBossBase);
        PoolManager.Despawn(m_worldBossBattle);
        // Both references are cleared so the next Init spawns prefabs matching whatever type is
        // set by then.
        m_worldBossBase = null;
        m_worldBossBattle = null;

        m_bossType = -1;
    }

    public void InitWorldBossBattle()
    {
        // This needs m_worldBossBase to exist already, because its WorldBossBase is handed to the
        // battle handle; InitWorldBoss spawns the base first.
        if (m_worldBossBattle == null)
        {
            string prefabName = FVBattleConfig.GetWorldBossBattlePrefabName(m_bossType);
            m_worldBossBattle = InitWorldBossPrefab(prefabName);
        }

        FVMotherShipHandle motherShip_H = m_worldBossBattle.GetComponent<FVMotherShipHandle>();
        motherShip_H.m_worldBossHandle.SetBossBaseSimulation(
            m_worldBossBase.GetComponent<WorldBossBase>()
            );

        // Caching these lets the simulation methods stay null-safe before the battle prefab
        // exists.
        m_skill = motherShip_H.m_skill;
        m_shoot = motherShip_H.m_shoot;
    }

    IEnumerator StartWorldBossDeadPlay()
    {
        // Type 2 goes to the Lua "normal" state and type 3 to state 5, then the routine ends after
        // one frame.
        if (m_bossType == 2)
        {
            float waitS = 3f;
            int bornState = InvokeLua.Instance.GetLuaConst("SA_WorldBossState.BOSS_IN_NORMAL");
            UpdateWorldBossBaseAnimState(bornState);
        }
        else if (m_bossType == 3)
        {
            UpdateWorldBossBaseAnimState(5);
        }

        yield return null;
    }

    IEnumerator StartWorldBossShowPlay()
    {
        // Type 2 timeline: protect state, 7 s, energize effect and state 5, then three default
        // skills 3 s apart, skill 1, skill 3 and a final 5 s, about 24 s in all.
        if (m_bossType == 2)
        {
            float waitS = 3f;
            int bornState = InvokeLua.Instance.GetLuaConst("SA_WorldBossState.BOSS_IN_PROTECT");
            UpdateWorldBossBaseAnimState(bornState);
            yield return new WaitForSeconds(7f);
            
            ShowEnergizeEffect(true);

            UpdateWorldBossBaseAnimState(5);

            for (int i = 0; i < 3; i++)
            {
                CastSkillSimulation();
                yield return new WaitForSeconds(waitS);
            }
            CastSkillSimulation(1);
            yield return new WaitForSeconds(waitS);
            CastSkillSimulation(3);
            yield return new WaitForSeconds(5f);
        }
        else if (m_bossType == 3)
        {
            // Type 3 steps the violent buff through 1, 2 and 3 between skills and attacks, with
            // nine 3 s waits (27 s), then resets the buff to 0 and ends in states 2 and 3.
            float waitS = 3f;
            SetViolentBuffState(0);
            int normalState = InvokeLua.Instance.GetLuaConst("SA_WorldBossState.BOSS_IN_NORMAL");
            UpdateWorldBossBaseAnimState(normalState);
            yield return new WaitForSeconds(waitS);
            UpdateWorldBossBaseAnimState(5);
            yield return new WaitForSeconds(waitS);
            StartAttackSimulation();
            yield return new WaitForSeconds(waitS);
            SetViolentBuffState(1);
            CastSkillSimulation(0);
            yield return new WaitForSeconds(waitS);
            SetViolentBuffState(2);
            CastSkillSimulation(1);
            yield return new WaitForSeconds(waitS);
            StartAttackSimulation();
            yield return new WaitForSeconds(waitS);
            SetViolentBuffState(3);
            CastSkillSimulation(2);
            yield return new WaitForSeconds(waitS);
            UpdateWorldBossBaseAnimState(6);
            yield return new WaitForSeconds(waitS);
            SetViolentBuffState(0);
            UpdateWorldBossBaseAnimState(2);
            yield return new WaitForSeconds(waitS);
            UpdateWorldBossBaseAnimState(3);
        }

        yield return null;
    }

    public void SetWorldBossType(int bossType)
    {
        m_bossType = bossType;
    }

    public void ResetWorldBossEffect()
    {
        ShowEnergizeEffect(false);

        if (m_skill != null)
        {
            m_skill.m_handle.SetAllParticlePause(false);
            // The pause flag is set to false and then to true, so the last call decides the final
            // state.
            m_skill.m_handle.SetAllParticlePause(true);
        }
    }

    public void InitWorldBoss(bool isDead)
    {
        InitWorldBossBase();
        
        InitWorldBossBattle();

        ResetWorldBossEffect();

        // Stopping by name works only because both routines are started by name. This way a new
        // InitWorldBoss restarts the sequence instead of overlapping the old one.
        this.StopCoroutine("StartWorldBossShowPlay");
        this.StopCoroutine("StartWorldBossDeadPlay");

        if (isDead)
        {
            StartCoroutine("StartWorldBossDeadPlay");
        }
        else
        {
            StartCoroutine("StartWorldBossShowPlay");
        }
    }

    public void SetWorldBossRootShow(bool show)
    {
        worldBossRoot.gameObject.SetActive(show);
    }

    public void ShowWorldBoss(int bossType, bool isDead)
    {
        SetWorldBossRootShow(true);
        SetWorldBossType(bossType);

        InitWorldBoss(isDead);
    }

    public void EndShow()
    {
        RestCameraCull();

        SetParentActive(false);
        SetWorldBossRootShow(false);

        CloseWorldBossStage();
    }

    public void RestCameraCull()
    {
    }

    public void SetParentActive(bool show)
    {
        // This requires the stage to have a parent, which EndShow hides.
        transform.parent.gameObject.SetActive(show);
    }

    public void ShowEnergizeEffect(bool show)
    {
        // The effect is created on the first call even when show is false, and the same instance
        // is reused afterward.
        if (m_energizeEffect == null)
        {
            GameObject obj = Instantiate(energizeEffectPrefab) as GameObject;
            obj.transform.parent = transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            m_energizeEffect = obj;
        }

        if (m_energizeEffect != null)
        {
            m_energizeEffect.SetActive(show);
        }
    }
}
