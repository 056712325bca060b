/*
 * Sets up a mothership weapon that hands its attack data to an attack-control component and can
 * recolour two material slots. PlayAttack points m_attack at the mothership, initialises it,
 * copies targets, troop, damage, group and buffs into it, and starts it. EndAttack clears its
 * targets and hides a weapon marked m_isTemp. Init only runs the base setup, so materials change
 * only when SetSelfMat is called.
 */
using UnityEngine;

public class FVEQT_Emma_Att_P_1 : FVMothershipWeaponBase
{
	public FVWeaponMechanicsControl m_attack;
	
	public GameObject m_weapon;
	
	
	public Material m_matL;
	public Material m_matLInside;
	public Material m_matR;
	public Material m_matRInside;
	
	public override void Init(int id)
	{
		base.Init(id);
	}
	
	public void SetSelfMat()
	{
		// Id 0 takes the left materials and id 1 the right ones, for both the outer slot 0 and the
		// inner slot 1. The renderer therefore needs at least two materials.
		if(m_id==0)
		{
			m_weapon.renderer.materials[0].CopyPropertiesFromMaterial(m_matL);
			m_weapon.renderer.materials[1].CopyPropertiesFromMaterial(m_matLInside);
		}
		else if(m_id==1)
		{
			m_weapon.renderer.materials[0].CopyPropertiesFromMaterial(m_matR);
			m_weapon.renderer.materials[1].CopyPropertiesFromMaterial(m_matRInside);
		}
	}
	
	public override void PlayAttack()
	{
		if(m_isTemp)
			gameObject.SetActive(true);
		
		m_attack.m_handle = m_motherShip;
		m_attack.Init();
		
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
		// The debug path starts right after Init, without copying targets or presetting counters.
		m_attack.StartAttackDebug();
	}
	
	public override void EndAttack()
	{
		m_attack.ClearTargets();
		
		if(m_isTemp)
			gameObject.SetActive(false);
	}
}
