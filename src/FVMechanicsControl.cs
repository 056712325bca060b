/*
 * Wraps an FVWeaponMechanicsControl: Init gives the part left or right materials by id, and
 * PlayAttack copies this weapon's targeting data into m_attack before starting it.
 */
using UnityEngine;

public class FVMechanicsControl : FVMothershipWeaponBase {
	public FVWeaponMechanicsControl		m_attack;
	public GameObject					m_weapon;

	public Material						m_matL;
	public Material						m_matLInside;
	public Material						m_matR;
	public Material						m_matRInside;

	public override void Init(int id) {
		base.Init(id);
		SetSelfMat();
	}

	/// <summary>
	/// Id 0 gets the L pair and id 1 the R pair, copied into the renderer's first two material
	/// slots. Any other id keeps its current materials.
	/// </summary>
	public void SetSelfMat() {
		if(m_id == 0) {
			m_weapon.renderer.materials[0].CopyPropertiesFromMaterial(m_matL);
			m_weapon.renderer.materials[1].CopyPropertiesFromMaterial(m_matLInside);
		} else if(m_id == 1) {
			m_weapon.renderer.materials[0].CopyPropertiesFromMaterial(m_matR);
			m_weapon.renderer.materials[1].CopyPropertiesFromMaterial(m_matRInside);
		}
	}

	public override void PlayAttack() {
		if(m_isTemp) {
			gameObject.SetActive(true);
		}
		// Handle and Init are set first. The targets, troops, damage, group indices and buffs are
		// then passed over, and StartAttack comes last.
		m_attack.m_handle = m_motherShip;
		m_attack.Init();
		m_attack.m_targets = m_targets;
		m_attack.m_tTroop = m_tTroop;
		m_attack.m_delHp = m_delHp;
		m_attack.m_groupIndex = m_groupIndex;
        m_attack.m_targetBuffs = m_targetBuffs;
		m_attack.StartAttack();
	}
	public override void EndAttack() {
		m_attack.ClearTargets();
		if(m_isTemp) {
			gameObject.SetActive(false);
		}
	}
}
