/*
 * Moves one mechanical weapon part through a strike cycle: dash to the target, strike, return.
 * PlayAttack picks a random point on a circle around the first target and passes it to m_moveCom.
 * When that move ends, MoveEnd spawns the fire effect, shows the damage and starts a 3 second
 * backTime countdown. Update runs the countdown and then calls AttackFinish, which moves the part
 * back to the saved curPos. ReturnEnd then reattaches the part to the mothership and ends the
 * attack.
 */
using UnityEngine;

public class FVMechanicsAttack : FVMothershipWeaponBase {
	public FVWeaponMove		m_moveCom;
	public float			radius;
	public GameObject		fireObjPrefab;

	public Vector3			curPos;
	public Quaternion		curRot;

	public float			moveRotate;
	public Vector3 		targetCenterPos;
	public Vector3		targetPos;

	public float			backTime;
	public bool 		m_isEndAttack;

	/// <summary>
	/// Counts backTime down. When it drops below zero, the return starts once and the value is
	/// parked at -1, so this branch stays idle until MoveEnd sets it again.
	/// </summary>
	public void Update() {
		if(backTime > 0.0f) {
			backTime -= Time.deltaTime;

			if(backTime < 0.0f) {
				AttackFinish();
				backTime = -1.0f;
			}
		}
	}

	public override void PlayAttack() {
		if(m_isAttack){  return;   }
		// Radius of the circle around the target: 0.4 when the troop handle has a
		// battleFieldChapter, otherwise 1.
		if(m_motherShip.m_troopHandle.battleFieldChapter!=null)
		{
			radius = 0.4f;
		}
		else
		{
			radius = 1f;
		}
		if(m_isTemp) {
			gameObject.SetActive(true);
		}

		// Only the weapon whose id equals the ship weapon's m_atkIndex launches; the others are
		// only activated. A running backTime (strike landed, return not yet started) also blocks a
		// new launch.
		if(m_id == m_shipWeapon.m_atkIndex) {
			if(backTime > 0.0f) {
				return;
			}
			m_isEndAttack = false;
			targetCenterPos = m_targets[0];
			curPos = m_shipWeapon.m_weaponCurPos[m_id];
			curRot = transform.rotation;
			// Angle in radians. For example, moveRotate π/2 with radius 1 puts targetPos 1 unit
			// along +z from targetCenterPos.
			moveRotate = Random.Range(-Mathf.PI, Mathf.PI);
			GetCurTargetPos();
			m_isAttack = true;
		}
	}

	public void GetCurTargetPos() {
		// Reparented to the troop handle for the dash; ReturnEnd puts it back under the
		// mothership.
		transform.parent = m_motherShip.m_troopHandle.transform;
		targetPos  = new Vector3(targetCenterPos.x+Mathf.Cos(moveRotate)*radius, 0, targetCenterPos.z+Mathf.Sin(moveRotate)*radius);
		m_moveCom.MoveToTarget(targetPos, MoveEnd, false);
		SetMove(true);
		SoundManager.PlayBattle2DSound(m_playAttackSound, true, targetPos);
	}

	public void AttackFinish() {
		SoundManager.StopSound(m_explodeSound);
		m_moveCom.MoveToTarget(curPos, ReturnEnd, false);
		SetMove(true);
	}

	public override void EndAttack() {
		if(m_isTemp) {
			gameObject.SetActive(false);
		}
		m_isAttack = false;
	}

	public void MoveEnd() {
		// Converts the angle to degrees for the yaw: moveRotate 0 gives 270 degrees, and
		// moveRotate π/2 gives 180.
		transform.rotation = Quaternion.Euler(new Vector3(0, 270-moveRotate*180/Mathf.PI, 0));
		GameObject exploObj = GameObject.Instantiate(fireObjPrefab) as GameObject;
		exploObj.transform.parent = transform;
		exploObj.transform.rotation = transform.rotation;
		exploObj.transform.localPosition = Vector3.zero;
		GameObject.Destroy(exploObj, 3.0f);
		// Matches the 3 second lifetime of the effect, so the return starts as the effect is
		// destroyed.
		backTime = 3.0f;
		SetShowSkillHpAnim(m_delHp[0]);
		SoundManager.StopSound(m_playAttackSound);
		SoundManager.PlayBattle2DSound(m_explodeSound, false, exploObj.transform.position);
		SetMove(false);
		// Set before ClearTarget, because the override below clears only while m_isEndAttack is
		// true.
		m_isEndAttack = true;
		ClearTarget();
	}

	public void ReturnEnd() {
		transform.parent = m_motherShip.transform;
		transform.localPosition = m_shipWeapon.GetWeaponPos(ePart, m_id);
		transform.localRotation = Quaternion.Euler(0, 0, 0);
		SetMove(false);
		EndAttack();
	}

	public void SetShowSkillHpAnim(long delHp) {
		if(m_tTroop[0] != null) {
			m_tTroop[0].ShowSkillHpInfo(m_groupIndex[0], delHp, 1, 0);
		}
		if(m_tTroop[0] != null && m_targetBuffs.Length > 0) {
			m_tTroop[0].CheckShipGroupBuffsShow(m_targetBuffs);
		}
	}

	public override void OnSpawn(object sender, System.EventArgs e) {
		base.OnSpawn(sender, e);
		// Resets pooled state: no pending move or callback, an idle countdown, and m_isEndAttack
		// true so the ClearTarget call below really clears.
		m_isEndAttack = true;
		m_moveCom.m_isMove = false;
		m_moveCom.m_callback = null;
		backTime = -1;
		ClearTarget();
	}

	public override void OnDespawn(object sender, System.EventArgs e) {
		ClearTarget();
		base.OnDespawn(sender, e);
		SoundManager.StopSound(m_playAttackSound);
	}

	public override void ClearTarget() {
		if(m_isEndAttack){
			base.ClearTarget();
		}
	}
}
