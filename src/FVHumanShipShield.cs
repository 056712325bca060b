/*
 * Raises a pooled 3D shield in front of the troop's main ship from weapon slot 0, registers the
 * protection with the troop, and runs idle and break effects from the shield's animator.
 * PlayAttack checks that the troop is not already protected for this race. ShowShield spawns and
 * places the shield and plays a birth clip, and Update follows clip changes to play sounds and to
 * add or remove the idle effect. MissShield starts the piece-by-piece break in
 * FVHumanShipShieldControl, which calls ShieldMissEnd once every piece is gone; only then does the
 * 3D shield go back to the pool.
 */
using System;
using UnityEngine;

public class FVHumanShipShield : FVMothershipWeaponBase {

    public FVMotherShipWeapon m_weapon;
    
    public GameObject m_shield;

    public GameObject m_shield3D;

    public Animator animator;

    public Material m_showShield;
    public Material m_missShield;
    public FVHumanShipShieldControl m_shieldControl;
    private AnimationInfo[] asi;

    public GameObject shieldNeedShow;
    public GameObject shieldNeedMiss;

    public GameObject m_shieldIdleShowObj;
    public GameObject m_shieldIdleMissObj;
    public string m_specialSound;
    public ShieldType m_shieldType;

    public override ShieldType shieldType {
        get {
            return m_shieldType;
        }
    }

    /// <summary>
    /// Depth offset from the ship centre, used outside chapter battles; chapter battles use -0.5.
    /// </summary>
    public float off = -0.8f;

    /// <summary>
    /// The last clip seen. It is cleared on spawn so the first clip of a new shield also plays the
    /// sound.
    /// </summary>
    public string m_clipName = string.Empty;

    public void Update() {
        if (animator) {
            animator.SetFloat("random", UnityEngine.Random.value);
            asi = animator.GetCurrentAnimationClipState(0);
            // The sound plays once per clip change, not every frame.
            if (asi.Length > 0 && asi[0].clip.name != m_clipName) {
                SoundManager.PlayRandom2DSound(m_playAttackSound, false, 4, m_shield3D.transform.position);
                m_clipName = asi[0].clip.name;
            }
            // The idle effect exists only while the clip is idle2: it is made on entering that
            // clip and removed on leaving it.
            if (asi.Length > 0 && asi[0].clip.name == "idle2" && m_shieldIdleShowObj == null) {
                ShieldIdleShow();
            }
            if (asi.Length > 0 && asi[0].clip.name != "idle2" && m_shieldIdleShowObj != null) {
                ShieldIdleMiss();
            }
        }
    }

    public override void OnDespawn(object sender, System.EventArgs e) {
        if (m_weapon != null) {
            MissShield();
            m_weapon = null;
        }
        if (m_moveObj != null) {
            m_moveObj.SetActive(false);
        }
        m_isAttack = false;
    }

    public override void OnSpawn(object sender, EventArgs e) {
        base.OnSpawn(sender, e);
        m_clipName = string.Empty;
    }

    public override void PlayAttack() {
        // If the last weapon reference shows the troop already protected for m_equRace, nothing
        // changes. The check repeats with a fresh reference, which is cleared on failure.
        if (m_weapon != null && m_weapon.m_handle.m_troopHandle.CheckIsBeProtect(m_equRace)) {
            return;
        }
        m_weapon = m_motherShip.m_weapon;
        if (m_weapon.m_handle.m_troopHandle.CheckIsBeProtect(m_equRace)) {
            m_weapon = null;
            return;
        }
        if (m_isTemp) {
            gameObject.SetActive(true);
        }
        // Only slot 0 builds the 3D shield, and only if none exists, which includes one still
        // breaking apart after MissShield.
        if (m_id == 0 && m_shield3D == null) {
            ShowShield(true);
        }
        // The on-ship shield model shows m_missShield while the 3D shield is up, and MissShield
        // switches it back.
        m_shield.renderer.material = m_missShield;                
    }
        
    public override void EndAttack() {
        MissShield();
        if (m_isTemp) {
            gameObject.SetActive(false);
        }
    }

    public void ShieldIdleShow() {
        // The looping sound keeps playing until ShieldIdleMiss stops it.
        SoundManager.PlayBattle2DSound(m_specialSound, true, m_shield3D.transform.position);
        m_shieldIdleShowObj = GameObject.Instantiate(shieldNeedShow) as GameObject;
        m_shieldIdleShowObj.transform.parent = m_shield3D.transform;
        m_shieldIdleShowObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        m_shieldIdleShowObj.transform.localPosition = new Vector3(0, 0.001f, 0.0151f);
    }

    public void ShieldIdleMiss() {
        SoundManager.StopSound(m_specialSound);
        // The break effect removes itself after 0.5 s. The idle effect is then destroyed and
        // cleared so that Update can make a new one.
        GameObject obj = GameObject.Instantiate(shieldNeedMiss) as GameObject;
        obj.transform.parent = m_shield3D.transform;
        obj.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
        obj.transform.localPosition = new Vector3(0, 0.001f, 0.0151f);
        GameObject.Destroy(obj, 0.5f);
        GameObject.Destroy(m_shieldIdleShowObj);
        m_shieldIdleShowObj = null;
    }

    public void Create3DShield() {
        m_shield3D = PoolManager.Spawn("FVHumanShield", false);
        animator = m_shield3D.GetComponent<Animator>();
        m_shieldControl = m_shield3D.GetComponent<FVHumanShipShieldControl>();
        m_shieldControl.m_shipShield = this;
    }

    public void ShowShield(bool isShow) {
        if (isShow) {
            Create3DShield();

            // The pooled shield is scaled to 70 and turned to the troop's yaw, and the offset
            // turns with it. At yaw 0 with the default off, it sits 0.2 up and 0.8 toward negative
            // z from the ship centre.
            float scale = 70;
            m_shield3D.transform.localScale = new Vector3(scale, scale, scale);
            Quaternion endQ = Quaternion.Euler(0, m_weapon.m_handle.m_troopHandle.rotate, 0);

            m_shield3D.transform.rotation = endQ;
            if (m_weapon.m_handle.m_troopHandle.battleFieldChapter != null) {
                m_shield3D.transform.position = m_weapon.m_handle.m_troopHandle.mainShipCenterPos + endQ * new Vector3(0, 0.2f, -0.5f);
            } else {
                m_shield3D.transform.position = m_weapon.m_handle.m_troopHandle.mainShipCenterPos + endQ * new Vector3(0, 0.2f, off);
            }

            m_weapon.m_handle.m_troopHandle.SetWeaponBaseProtect(true, m_equRace, this, m_id,shieldType);
            SetShowAnim();
        }
    }

    public override void SetShieldObjEulerAngles(Vector3 eulerAngles) {
        if (m_shield3D != null) {
            m_shield3D.transform.eulerAngles = eulerAngles;
        }
    }

    public void MissShield() {
        m_shield.renderer.material = m_showShield;
        if (m_shield3D != null) {
            // The break runs over several frames, but protection is dropped at once rather than
            // when the last piece goes.
            m_shieldControl.SetShieldDestroy();
            m_weapon.m_handle.m_troopHandle.SetWeaponBaseProtect(false, m_equRace, this, m_id,ShieldType.None);
            if (m_shieldIdleShowObj != null) {
                ShieldIdleMiss();
            }
        }
    }

    public void ShieldMissEnd() {
        // Called by the control when its last piece is destroyed. Clearing m_shield3D lets slot 0
        // build a new shield.
        PoolManager.Despawn(m_shield3D);
        m_shield3D = null;
        animator = null;
        m_shieldControl = null;
    }

    public void SetShowAnim() {
        m_shield3D.SetActive(true);
        // Integer Random.Range leaves out the upper bound, so this plays born1 or born2.
        int randomValue = UnityEngine.Random.Range(1, 3);
        animator.Play("born" + randomValue);
    }
}
