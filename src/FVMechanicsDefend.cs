/*
 * Shows a shield for the mothership's troop. InitOnAwake creates a hidden local shield effect
 * under m_weapon. PlayAttack binds m_weaponCom to the mothership's weapon, unless the troop is
 * already protected for m_equRace, and then shows the shield. Only weapon id 0 plays the sound,
 * spawns the troop-wide shield object and registers the protection on the troop handle;
 * SetSkillEnd undoes these steps. A non-null m_weaponCom marks a bound shield, and OnDespawn uses
 * it to decide whether to end it.
 */
using UnityEngine;

public class FVMechanicsDefend : FVMothershipWeaponBase {
	public FVMotherShipWeapon	m_weaponCom;

	public GameObject			m_defObjPrefab;
	public GameObject			m_defObj;

	public GameObject			m_defTroopObjPrefab;
	public GameObject			m_defTroopObj;

    public Transform m_weapon;

    public ShieldType m_shieldType;
    public override ShieldType shieldType
    {
        get
        {
            return this.m_shieldType;
        }
    }

    public override void InitOnAwake()
    {
        m_defObj = GameObject.Instantiate(m_defObjPrefab) as GameObject;
        m_defObj.transform.parent = m_weapon;
        m_defObj.SetActive(false);
    }

	public override void OnDespawn(object sender, System.EventArgs e) {
		if(m_weaponCom != null) {
			EndAttack ();
			m_weaponCom = null;
		}
		if(m_moveObj != null) {
			m_moveObj.SetActive(false);
		}
		m_isAttack = false;
	}

	public override void PlayAttackDebug() {
		if(m_isTemp) {
			gameObject.SetActive(true);
		}
		SetSkillShowDebug();
	}

	public override void PlayAttack() {
		// With a bound weapon and the race already protected, the shield is up, so nothing is
		// redone.
		if(m_weaponCom != null && m_weaponCom.m_handle.m_troopHandle.CheckIsBeProtect(m_equRace)) {
			return;
		}
		m_weaponCom = m_motherShip.m_weapon;
		// Some other source already protects this race, so the weapon is unbound again and nothing
		// is shown.
		if(m_weaponCom.m_handle.m_troopHandle.CheckIsBeProtect(m_equRace)) {
			m_weaponCom = null;
			return;
		}
		if(m_isTemp) {
			gameObject.SetActive(true);
		}
		SetSkillShow();
	}

	public override void EndAttack() {
		SetSkillEnd();
		if(m_isTemp) {
			gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Shows the same visuals as SetSkillShow but plays no sound and registers no protection with
	/// the troop.
	/// </summary>
	public void SetSkillShowDebug() {
		if(m_defObj != null) {
			m_defObj.SetActive(true);
		}
		if(m_id == 0 && m_defTroopObj == null) {
			m_defTroopObj = GameObject.Instantiate(m_defTroopObjPrefab) as GameObject;
		}
	}

	public void SetSkillShow() {
		if(m_defObj != null) {
			m_defObj.SetActive(true);
		}
		// The null check keeps a repeated PlayAttack from spawning a second troop shield or
		// registering twice.
		if(m_id == 0 && m_defTroopObj == null) {
			SoundManager.PlayBattle2DSound(m_playAttackSound, true, m_motherShip.m_troopHandle.troopCenterPos);

			m_defTroopObj = GameObject.Instantiate(m_defTroopObjPrefab) as GameObject;
			m_defTroopObj.transform.position = m_motherShip.m_troopHandle.troopCenterPos;
            m_weaponCom.m_handle.m_troopHandle.SetWeaponBaseProtect(true, m_equRace, this, m_id,shieldType);
		}
	}

	public void SetSkillEnd() {
		SoundManager.StopSound(m_playAttackSound);
		if(m_defObj != null) {
			m_defObj.SetActive(false);
		}
		if(m_defTroopObj != null) {
			GameObject.Destroy(m_defTroopObj);
			m_defTroopObj = null;
		}
        // Protection is removed with ShieldType.None.
        m_weaponCom.m_handle.m_troopHandle.SetWeaponBaseProtect(false, m_equRace, this, m_id, ShieldType.None);
	}
}
