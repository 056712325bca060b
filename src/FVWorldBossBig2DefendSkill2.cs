/*
 * Casts a short visual blast. CastSkill, CastSkillSimulation and CastSkillDebug all request
 * release animation 1. RealCastSkill and RealCastSkillDebug call ShowBoom, which creates the blast
 * effect under this object. The per-frame, pause and simulation hooks do nothing.
 */
using UnityEngine;

public class FVWorldBossBig2DefendSkill2 : FVMotherShipSkillBase
{
    private const int m_skillNum = 1;

    public GameObject m_attackBoomPrefab;
    private GameObject m_attackBoom;

    void Awake()
    {


    }

    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);
    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
    {
        // These base fields are cleared and simulation ends, but base.OnDespawn is not called.
        m_isDefend = false;
        m_deadDelay = 0;

        EndAttackSimulation();
    }

    public void CastSkillDebug()
    {
        SetAnimReleaseSkill(1);
    }

    public override void RealCastSkillDebug(int skillNum = 0)
    {
        ShowBoom();
    }

    public override void CastSkill(int skillNum=0)
    {
        SetAnimReleaseSkill(1);
    }

    public override void CastSkillSimulation(int skillNum=0)
    {
        isSimulation = true;
        SetAnimReleaseSkill(1);
    }

    public override void RealCastSkill(int skillNum = 0)
    {
        ShowBoom();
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

    public void PlayAttackSimulation()
    {

    }

    public void InitBoom(Vector3 startPos)
    {
        // Each cast creates a new effect at this object's own origin with zero local rotation. The
        // field keeps only the latest one, and every effect is destroyed after 3 seconds.
        m_attackBoom = (GameObject)Object.Instantiate(m_attackBoomPrefab);
        m_attackBoom.transform.parent = transform;
        m_attackBoom.transform.localEulerAngles = Vector3.zero;
        m_attackBoom.transform.localPosition = Vector3.zero;

        Object.Destroy(m_attackBoom, 3);
    }

    public void ShowBoom()
    {
        GameObject targetGroupGO = GetSkillPointParent(1, 0);
        Vector3 rp = targetGroupGO.transform.position;
        InitBoom(rp);
    }
}
