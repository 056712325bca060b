/*
 * Sets up one mothership weapon that hands its attack data to a multi-target attack component.
 * Init colours the weapon's first material from the left or right template according to m_id.
 * PlayAttack and PlayAttackDebug point m_attack at the mothership, initialise it, fill it in and
 * start it, and EndAttack clears its targets. A weapon marked m_isTemp is active only between
 * PlayAttack and EndAttack.
 */
using UnityEngine;

public class FVEQT_Emma_Att_O_1 : FVMothershipWeaponBase
{
	public FVWeaponMechanicsMoreTargets m_attack;
	
	public GameObject m_weapon;
	
	public Material m_matL;
	public Material m_matR;
	
	public override void Init(int id)
	{
		base.Init(id);
		
		SetSelfMat();
	}
	
	public void SetSelfMat()
	{
		// Id 1 takes the left material and id 0 takes the right one; any other id keeps its
		// materials.
		if(m_id==1)
		{
			m_weapon.renderer.materials[0].CopyPropertiesFromMaterial(m_matL);
		}
		else if(m_id==0)
		{
			m_weapon.renderer.materials[0].CopyPropertiesFromMaterial(m_matR);
		}
	}
	
	public override void PlayAttack()
	{
		if(m_isTemp)
			gameObject.SetActive(true);
		
		m_attack.m_handle = m_motherShip;
		m_attack.Init();
		
		// The target data are copied after m_attack.Init() and just before StartAttack.
		m_attack.m_targets = m_targets;
		m_attack.m_tTroop = m_tTroop;
		m_attack.m_delHp = m_delHp;
		m_attack.m_groupIndex = m_groupIndex;
		m_attack.m_targetBuffs = m_targetBuffs;
		m_attack.StartAttack();
	}
	
	public override void PlayAttackDebug()
	{
		if(m_isTemp)
			gameObject.SetActive(true);
		
		m_attack.m_handle = m_motherShip;
		m_attack.Init();
		// The debug run sets the attack count to m_attackTimes, sets the timer to a full interval
		// and makes the delay negative before starting.
		m_attack.m_atkNum = m_attack.m_attackTimes;
		m_attack.m_t = m_attack.m_interval;
		m_attack.m_delayT = -1;
		m_attack.StartAttackDebug();
	}
	
	public override void EndAttack()
	{
		m_attack.ClearTargets();
		
		if(m_isTemp)
			gameObject.SetActive(false);
	}
}
