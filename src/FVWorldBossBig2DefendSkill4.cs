/*
 * Shows a looping violent-state effect on the boss. Two effect objects are created once from
 * prefabs, parented to skill point 0 of skill 3, and switched on or off by m_violentState.
 * SetViolentBuffState only stores the state; the visuals change when SetViolent runs, and
 * OnEnable, CastSkill and the debug and simulation casts all call it. OnDespawn resets the state,
 * then hides and destroys both effects.
 */
using UnityEngine;

public class FVWorldBossBig2DefendSkill4 : FVMotherShipSkillBase
{
    const int m_skillNum = 3;

    const int m_effect1_point = 0;
    /// <summary>
    /// 特效。
    /// </summary>
    public GameObject m_effect2Prefab;
    public GameObject m_effect3Prefab;

    private GameObject m_effect2Obj;
    private GameObject m_effect3Obj;

    /// <summary>
    /// -1 means no violent state. Values of 2 and above select which effect is shown.
    /// </summary>
    private int m_violentState = -1;

    void Awake()
    {

    }

    void OnEnable()
    {
        SetViolent();
    }

    public void SetViolentBuffState(int state)
    {
        m_violentState = state;
    }

    public override void OnSpawn(object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
    }

    /// <summary>
    /// 激活被回收并等待再次使用时被调用。
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public override void OnDespawn(object sender, System.EventArgs e)
    {
        m_isDefend = false;
        m_deadDelay = 0.0f;
        m_violentState = -1;
        // m_violentState is already -1 at this point, so ShowEffect hides both effects before they
        // are destroyed.
        ShowEffect();
        EndAttackSimulation();
        DestroyAllEffect();
    }

    public void CastSkillDebug()
    {
        PlayAttackDebug();
    }

    public override void CastSkill(int skillNum = 0)
    {
        PlayAttack();
    }

    /// <summary>
    /// These empty overrides replace the base behaviour with nothing, because this skill has no
    /// timed attack.
    /// </summary>
    public override void RealCastSkill(int skillNum = 0)
    {
    }

    void Update()
    {

    }

    public override void SelfUpdate()
    {

    }

    public override void SetAllParticlePause(bool b)
    {

    }

    public override void CastSkillSimulation(int skillNum = 0)
    {
        PlayAttackSimulation();
    }

    public void SetViolent()
    {
        // The effects must exist before ResetAllEffect can parent them and before ShowEffect can
        // toggle them.
        InitAllEffect();
        ResetAllEffect();
        // SetAddMat gets true for any state above zero, including 1, which shows neither effect
        // object.
        SetAddMat(m_violentState > 0);
        ShowEffect();
    }

    public void PlayAttack()
    {
        SetViolent();
    }

    public void PlayAttackDebug()
    {
        SetViolent();
    }

    public void PlayAttackSimulation()
    {
        isSimulation = true;
        PlayAttackDebug();
    }

    public void ShowEffect()
    {
        // Example: state 2 shows only effect 2, and state 3 or more shows only effect 3. States
        // -1, 0 and 1 hide both.
        bool two = m_violentState == 2;
        bool three = m_violentState > 2;

        if (m_effect2Obj != null)
        {
            GameUtils.TrySetAcitve(m_effect2Obj, two);
        }
        if (m_effect3Obj != null)
        {
            GameUtils.TrySetAcitve(m_effect3Obj, three);
        }
    }

    public GameObject InitEffect(GameObject prefab)
    {
        GameObject obj = GameObject.Instantiate(prefab) as GameObject;
        return obj;
    }

    public void InitAllEffect()
    {
        // Each effect is created only while its field is null, so repeated SetViolent calls reuse
        // the same objects.
        if (m_effect2Obj == null)
        {
            m_effect2Obj = InitEffect(m_effect2Prefab);
        }
        if (m_effect3Obj == null)
        {
            m_effect3Obj = InitEffect(m_effect3Prefab);
        }
    }

    public void DestroyAllEffect()
    {
        DestroyEffect(m_effect2Obj);
        DestroyEffect(m_effect3Obj);
    }

    public void ResetAllEffect()
    {
        ResetEffect(m_effect2Obj);
        ResetEffect(m_effect3Obj);
    }

    public void DestroyEffect(GameObject obj)
    {
        if (obj != null)
        {
            GameObject.Destroy(obj);
        }
    }

    public void ResetEffect(GameObject obj)
    {
        if (obj != null)
        {
            GameObject effect1Point = GetSkillPointParent(m_skillNum, m_effect1_point, false);

            // Falls back to this object's transform when the skill point is not found. Local
            // rotation, position and scale are reset so the effect sits exactly on its anchor.
            obj.transform.parent = effect1Point != null ? effect1Point.transform : this.transform;
            obj.transform.localEulerAngles = Vector3.zero;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
        }
    }
}
