/*
 * Moves a missile fired by a tower along its track and triggers its explosion on arrival. Update
 * runs UpdateFly and UpdateDead unless isPassiveUpdate is set. UpdateFly advances the position
 * through UpdatePos. Once m_t passes tCountReal, it either retargets through DoSecendTarget or
 * hides the missile, shows the explosion, plays a sound and sets m_deadDelay to 4.5.
 */
using UnityEngine;

public class FVCityTowerDefendShoot2Missile : FVMotherShipShootObjBase
{
	private void Awake()
	{
		Init();
	}

	private void Update()
	{
		if (!isPassiveUpdate)
		{
			UpdateFly();
			UpdateDead();
		}
	}

	public override void UpdatePos()
	{
		Vector3 lastPos = cacheTrans.position;
		m_t += UnityEngine.Time.deltaTime;
		// The track is sampled at the normalised time m_t / tCountReal, between the start and
		// target positions.
		Vector3 nextPos = m_track.Evaluate(m_t / tCountReal, startPos, targetPos);
		if (m_t > tCountReal)
		{
			// Once time runs out, the missile snaps to the target, because the sample would lie
			// past the end of the track.
			cacheTrans.position = targetPos;
			if (isSkill)
			{
				SetShowSkillHpAnim(m_delHp);
			}
		}
		else
		{
			Vector3 forward = nextPos - lastPos;
			cacheTrans.position = nextPos;
			// A zero step would make LookRotation invalid, so rotation changes only when the
			// missile actually moves.
			if (forward != Vector3.zero && !m_avoidFaceToTarget)
			{
				cacheTrans.rotation = Quaternion.LookRotation(forward);
			}
		}
	}

	public override void UpdateFly()
	{
		// Runs while in flight, or once more when m_arrivalPending is set; in that case the
		// position is not advanced again, and the flag is cleared before the arrival check.
		if (!(m_t > tCountReal) || m_arrivalPending)
		{
			if (!m_arrivalPending) UpdatePos();
			m_arrivalPending = false;
			if (m_t > tCountReal)
			{
				if (DoSecendTarget())
				{
					return;
				}
				Common.SetObjectVisible(cacheTrans, false);
				Common.SetObjectVisible(m_explodeObj.transform, true);
				cacheTrans.eulerAngles = Vector3.zero;
				m_explodeObj.SetActive(value: true);
				if (m_needRandomSound)
				{
					SoundManager.PlayRandom2DSound(m_explodeSoundName, loop: false, 3, cacheTrans.position);
				}
				else
				{
					SoundManager.PlayBattle2DSound(m_explodeSoundName, loop: false, cacheTrans.position);
				}
				m_deadDelay = 4.5f;
			}
		}
	}
}
