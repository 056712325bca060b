/*
 * Gives a world boss skill an effect only in simulation. CastSkillSimulation sets isSimulation and
 * instantiates proCover_WorldBoss as a child at this object's origin, then destroys it five
 * seconds later. The live cast, update and particle-pause overrides do nothing. Despawn clears
 * m_isDefend and m_deadDelay and ends any simulation.
 */
using System;
using UnityEngine;

public class FVWorldBossBigDefendSkill4 : FVMotherShipSkillBase
{
    public GameObject proCover_WorldBoss;
    public GameObject proCoverShow_WorldBoss;
    public GameObject proCoverBoom_WorldBoss;


    public FVWorldBossBigDefendSkill4()
    {

    }
    void Awake()
    {

    }

    public override void OnSpawn(System.Object sender, System.EventArgs e)
    {
        base.OnSpawn(sender, e);

    }

    public override void OnDespawn(System.Object sender, System.EventArgs e)
	{
		m_isDefend = false;
		m_deadDelay = 0;

        EndAttackSimulation();
	}
    public override void CastSkill(int skillNum = 0)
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
        isSimulation = true;
        PlayAttackSimulation();
    }

    public void PlayAttackSimulation()
    {
        GameObject proObj = Instantiate(proCover_WorldBoss) as GameObject;
        proObj.transform.parent = this.transform;
        proObj.transform.localPosition = Vector3.zero;

        Destroy(proObj, 5);
    }

}
