/*
 * Moves one of two shield emitters from its mount on the mothership to a protect position beside
 * the troop, raises a shared shield between them, and brings the emitter back when the attack
 * ends. PlayAttack picks the right-hand position for id 0 and the left-hand one for id 1,
 * reparents the emitter to the troop and gives FVWeaponMove a target with ShieldMoveEnd as the
 * callback. Only the id 1 emitter spawns the shield object and registers protection with the troop
 * handle on arrival. EndAttack or EndAttackImmediately destroys the shield, unregisters protection
 * and, through ShieldReturnEnd, reattaches the emitter to the mothership. m_weaponCom is the
 * shared state here: PlayAttack sets it and the arrival, end and return steps all read it.
 */
using System;
using UnityEngine;

public class FVGodShield : FVMothershipWeaponBase {

    public FVMotherShipWeapon m_weaponCom;
    public MapBattleBoatUVAnim m_anim;
    public FVShipWeaponDirComponent m_dir;
    public FVWeaponMove m_moveCom;

    public Vector3 curPos;
    public Vector3 targetPos;

    public Vector3 m_posR;
    public Vector3 m_posL;

    public GameObject m_shieldObjPrefab;
    public GameObject m_shieldObj;
    public GameObject m_weapon;

    public Material m_matL;
    public Material m_matR;
    public string m_shieldSound;
    public ShieldType m_shieldType;

    public override ShieldType shieldType {
        get {
            return m_shieldType;
        }
    }

    public override void Init(int id) {
        base.Init(id);
        // SetSelfMat reads m_id, so it has to run after base.Init.
        SetSelfMat();
    }
    public void SetSelfMat() {
        // Id 0 gets m_matL and id 1 gets m_matR; any other id keeps the renderer's current
        // material.
        if (m_id == 0) {
            m_weapon.renderer.material = m_matL;
        } else if (m_id == 1) {
            m_weapon.renderer.material = m_matR;
        }
    }

    /// <summary>
    /// This path uses the stored m_posR and m_posL as they are, does not reparent to the troop, and
    /// finishes in ShieldMoveEndDebug, which never registers protection.
    /// </summary>
    public override void PlayAttackDebug() {
        m_weaponCom = m_motherShip.m_weapon;
        if (m_isTemp) {
            gameObject.SetActive(true);
        }
        if (m_id == 0) {
            targetPos = m_posR;
        } else if (m_id == 1) {
            targetPos = m_posL;
        }
        // An emitter that is already at its target plays no sound and starts no second move.
        if (transform.position == targetPos) {
            return;
        }

        // The starting mount position is saved so that EndAttack can fly the emitter back to it.
        curPos = m_shipWeapon.m_weaponCurPos[m_id];
        SoundManager.PlayBattle2DSound(m_playAttackSound, false, curPos);

        m_moveCom.MoveToTarget(targetPos, ShieldMoveEndDebug);
        SetMove(true);
    }

    public override void PlayAttack() {
        // If an earlier attack left m_weaponCom set and the troop is already protected for
        // m_equRace, nothing changes.
        if (m_weaponCom != null && m_weaponCom.m_handle.m_troopHandle.CheckIsBeProtect(m_equRace)) {
            return;
        }
        m_weaponCom = m_motherShip.m_weapon;
        // This check repeats with a fresh reference. Clearing m_weaponCom on failure stops
        // OnDespawn from tearing down an attack that never started.
        if (m_weaponCom.m_handle.m_troopHandle.CheckIsBeProtect(m_equRace)) {
            m_weaponCom = null;
            return;
        }
        if (m_isTemp) {
            gameObject.SetActive(true);
        }
        // The protect positions are read again from the troop handle on every attack, so a troop
        // that has moved gives its current positions.
        m_posR = m_motherShip.m_troopHandle.proRPos;
        m_posL = m_motherShip.m_troopHandle.proLPos;
        if (m_id == 0) {
            targetPos = m_posR;
        } else if (m_id == 1) {
            targetPos = m_posL;
        }
        if (transform.position == targetPos) {
            return;
        }
        // While it moves, the emitter is a child of the protected troop, so it follows that troop.
        transform.parent = m_weaponCom.m_handle.m_troopHandle.transform;

        curPos = m_shipWeapon.m_weaponCurPos[m_id];
        SoundManager.PlayBattle2DSound(m_playAttackSound, false, curPos);

        m_moveCom.MoveToTarget(targetPos, ShieldMoveEnd);
        SetMove(true);
    }

    /// <summary>
    /// Needs m_weaponCom from PlayAttack. The shield vanishes at once while the emitter flies back
    /// to curPos, and ShieldReturnEnd reattaches it when it arrives.
    /// </summary>
    public override void EndAttack() {
        if (m_shieldObj != null) {
            GameObject.Destroy(m_shieldObj);
        }m_shieldObj = null;
        m_moveCom.MoveToTarget(curPos, ShieldReturnEnd);
        m_weaponCom.m_handle.m_troopHandle.SetWeaponBaseProtect(false, m_equRace, this, m_id, ShieldType.None);
        SetMove(true);
    }

    /// <summary>
    /// Same teardown as EndAttack but with no return flight: ShieldReturnEnd is called directly and
    /// snaps the emitter to its mount.
    /// </summary>
    public void EndAttackImmediately() {
        if (m_shieldObj != null) {
            GameObject.Destroy(m_shieldObj);
        }m_shieldObj = null;
        m_weaponCom.m_handle.m_troopHandle.SetWeaponBaseProtect(false, m_equRace, this, m_id, ShieldType.None);
        ShieldReturnEnd();
    }

    /// <summary>
    /// A non-null m_weaponCom marks an attack in progress. The emitter is torn down and the
    /// reference dropped so the pooled object starts clean next time.
    /// </summary>
    public override void OnDespawn(object sender, System.EventArgs e) {
        if (m_weaponCom != null) {
            EndAttackImmediately();
            m_weaponCom = null;
        }
        if (m_moveObj != null) {
            m_moveObj.SetActive(false);
        }
        m_isAttack = false;
    }

    public override void OnSpawn(object sender, EventArgs e) {
        base.OnSpawn(sender, e);        

        // Clearing the mover's flag and callback stops a move left over from the previous use from
        // firing its callback after reuse.
        m_moveCom.m_isMove = false;
        m_moveCom.m_callback = null;
    }

    public void SetFilp(Quaternion q) {
    }
    public void ResetFilp() {
    }

    public void ShieldMoveEndDebug() {
        if (m_id == 1) {
            m_shieldObj = GameObject.Instantiate(m_shieldObjPrefab) as GameObject;
            // The shield sits at the midpoint of the two protect positions, 0.2 above this
            // emitter's height. For example, positions (0,0,0) and (2,0,0) with the emitter at y
            // 0.1 give (1,0.3,0).
            m_shieldObj.transform.position = (m_posR + m_posL) / 2 + new Vector3(0, 0.2f + transform.position.y, 0);
            SoundManager.PlayBattle2DSound(m_shieldSound, false, m_shieldObj.transform.position);
        }
        SetMove(false);
    }

    public void ShieldMoveEnd() {
        transform.parent = m_motherShip.m_troopHandle.transform;
        transform.rotation = Quaternion.Euler(0, m_weaponCom.m_handle.m_troopHandle.rotate, 0);
        if (m_id == 1) {
            m_shieldObj = GameObject.Instantiate(m_shieldObjPrefab) as GameObject;
            m_shieldObj.transform.position = (m_posR + m_posL) / 2 + new Vector3(0, 0.2f + transform.position.y, 0);
            m_shieldObj.transform.rotation = Quaternion.Euler(0, m_weaponCom.m_handle.m_troopHandle.rotate, 0);
            // Only id 1 registers protection, so the pair makes one shield, yet both ids
            // unregister in EndAttack.
            m_weaponCom.m_handle.m_troopHandle.SetWeaponBaseProtect(true, m_equRace, this, m_id, shieldType);
            SoundManager.PlayBattle2DSound(m_shieldSound, false, m_shieldObj.transform.position);
        }

        SetMove(false);
    }

    /// <summary>
    /// Rotation calls are ignored while no shield object exists, as for id 0 or before arrival.
    /// </summary>
    public override void SetShieldObjEulerAngles(Vector3 eulerAngles) {
        if (m_shieldObj != null) {
            m_shieldObj.transform.eulerAngles = eulerAngles;
        }
    }

    public void ShieldReturnEnd() {
        transform.parent = m_motherShip.transform;
        // The local mount position comes from the weapon component by part and id, and the
        // rotation is reset to zero.
        transform.localPosition = m_weaponCom.GetWeaponPos(ePart, m_id);
        transform.localRotation = Quaternion.Euler(0, 0, 0);

        SetMove(false);
        if (m_isTemp) {
            gameObject.SetActive(false);
        }
    }
}
