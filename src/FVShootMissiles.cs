/*
 * Missile weapon: each attack spawns a pooled FVDestroyerMissile toward a target transform or a
 * stored position, plays a muzzle particle and a fire sound, then idles 1 to 1.5 s before picking
 * a new target and attacking again. Unity's Update drives this cycle unless isPassiveUpdate is
 * set; then SelfUpdate must be called, and it also ticks shoot-object buffs. All missiles hang
 * under one shared AllMissiles object, created the first time under the fight FX container.
 */
using UnityEngine;

public class FVShootMissiles : FVNormalShipShootBase
{
	public Transform shootPoint;

	public GameObject Shootparticleprefab;

	private ParticleSystem shootparticles;

	private static Transform allShells;

	public MissileType missileType;

	private Transform missileParent
	{
		get
		{
			if (allShells == null)
			{
				allShells = new GameObject("AllMissiles").transform;
				allShells.transform.parent = ContainerMgr.Instance.FightFX;
			}
			return allShells;
		}
	}

	/// <summary>
	/// Without a passed target, it keeps the current m_target, or selects a new one and starts
	/// aiming at it. It fires if there is a target transform or a nonzero target position;
	/// Vector3.zero counts as no position.
	/// </summary>
	public override void ShootTargetByAnim(GameObject target)
	{
		if (!m_enable)
		{
			return;
		}
		if (target == null)
		{
			if (m_target == null)
			{
				SelectTarget();
				if (m_target != null)
				{
					m_handle.m_aiming.StartAimTarget(m_target);
				}
			}
		}
		else
		{
			m_target = target.transform;
		}
		if (m_targetPosition != Vector3.zero)
		{
			m_handle.m_aiming.StartAimTargetPos(m_targetPosition);
		}
		if (!(m_target == null) || !(m_targetPosition == Vector3.zero))
		{
			GameObject missileObject = GetMissileObject();
			AddToShootObjBuff(missileObject.GetComponent<FVDestroyerMissile>());
			missileObject.GetComponent<FVDestroyerMissile>().m_mother = this;
			missileObject.GetComponent<FVDestroyerMissile>().m_hideHit = m_isTower;
			missileObject.transform.parent = missileParent;
			missileObject.transform.localScale = base.transform.localScale * 3f;
			// The base speed is 0.4. Towers multiply it by m_speedScale, and the offline tutorial
			// forces a factor of 2, giving 0.8.
			int speedScale = 1;
			if (m_isTower)
			{
				speedScale = m_speedScale;
			}
			if (TutorialMgr.getInstance().IsTutorialOffLine())
			{
				speedScale = 2;
			}
			Vector3 impactPoint = m_targetPosition;
			// Asks the target troop for an impact point that depends on missile type. If it finds
			// none, the stored position is used.
			if ((bool)m_targetTroop)
			{
				bool hasPoint = m_targetTroop.GetPoint(base.transform.position, m_targetPosition, out impactPoint, missileType);
				if (!hasPoint)
				{
					impactPoint = m_targetPosition;
				}
			}
			if ((bool)shootPoint)
			{
				missileObject.GetComponent<FVDestroyerMissile>().Init(shootPoint.position + new Vector3(0f, m_targetHeight, 0f), m_target, impactPoint + new Vector3(0f, m_targetHeight, 0f), 0.4f * speedScale);
			}
			else
			{
				missileObject.GetComponent<FVDestroyerMissile>().Init(base.transform.position + new Vector3(0f, m_targetHeight, 0f), m_target, impactPoint + new Vector3(0f, m_targetHeight, 0f), 0.4f * speedScale);
			}
			GameUtils.TrySetAcitve(shootparticles.gameObject, true);
			shootparticles.Play();
			SoundManager.PlayRandom2DSound("sfx_bat_destroyer_fire", false, 4, base.transform.position);
		}
	}

	/// <summary>
	/// m_idleWaitTime of -1 means no wait is pending. When the wait ends it retargets, faces the
	/// target (through the aim component if there is one) and restarts the attack animation.
	/// </summary>
	private void UpdateWaitIdle()
	{
		if (m_idleWaitTime > 0f)
		{
			m_idleWaitTime -= Time.deltaTime;
			if (m_idleWaitTime <= 0f)
			{
				m_idleWaitTime = -1f;
				SelectTarget();
				if (m_target != null)
				{
					if (m_aim == null)
					{
						base.transform.LookAt(m_target.transform.position);
					}
					else
					{
						m_aim.StartAimTarget(m_target.transform);
					}
				}
				m_anim.PlayAttack();
			}
		}
	}

	private void Awake()
	{
		base.Awake();
		InitParticle();
	}

	/// <summary>
	/// The particle is created once, stopped and deactivated, and turned on at each shot. Without a
	/// shootPoint it sits at this object's position.
	/// </summary>
	private void InitParticle()
	{
		shootparticles = (Object.Instantiate(Shootparticleprefab) as GameObject).GetComponent<ParticleSystem>();
		shootparticles.transform.parent = shootPoint;
		if ((bool)shootPoint)
		{
			shootparticles.transform.position = shootPoint.position;
		}
		else
		{
			shootparticles.transform.position = base.transform.position;
		}
		shootparticles.Stop();
		GameUtils.TrySetAcitve(shootparticles.gameObject, false);
	}

	private void Update()
	{
		if (!isPassiveUpdate)
		{
			// When an attack animation ends, the idle wait starts, which leads to the next attack.
			if (m_anim.isPlayAttack && m_anim.m_isPlayEnd)
			{
				m_anim.PlayStop(false);
				m_idleWaitTime = Random.Range(1f, 1.5f);
			}
			UpdateWaitIdle();
		}
	}

	public override void SelfUpdate()
	{
		if (m_anim.isPlayAttack && m_anim.m_isPlayEnd)
		{
			m_anim.PlayStop(true);
			m_idleWaitTime = Random.Range(1f, 1.5f);
		}
		UpdateWaitIdle();
		UpdateShootObjBuff();
	}

	public GameObject GetMissileObject()
	{
		return PoolManager.Spawn(m_shootObjName);
	}
}
