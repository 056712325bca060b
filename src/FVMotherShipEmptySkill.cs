/*
 * A skill with no behaviour: every method is empty, so casting, spawning or updating it changes
 * nothing, and Update only calls the empty timers.
 */
using UnityEngine;
using System;
/// <summary>
/// 技能类
/// </summary>
public class FVMotherShipEmptySkill : FVMotherShipSkillBase
{
	private void Awake()
	{
	}
	
	public void UpdateAttack()
	{
	}

    public void UpdateSonInterval()
    {
    }

	public override void PlayAttack()
	{
	}

	private void Update()
	{
        if (isPassiveUpdate)
        {
            return;
        }
        UpdateAttack();
        UpdateSonInterval();
	}
	
	public override void SelfUpdate()
	{
	}
	
	public override void OnSpawn(System.Object sender, System.EventArgs e)
	{
	}
	
	public override void OnDespawn(System.Object sender, System.EventArgs e)
	{
	}

    /// <summary>
    /// Ignores skillNum and targets; nothing is armed.
    /// </summary>
    public override void CastSkill(int skillNum)
    {
    }

	public override void ClearTargets()
	{
	}
}
