/*
 * Fires one pooled shell from every shoot point when ShootTargetByAnim is called. After the attack
 * animation ends, it idles for 2 to 3 seconds, then chooses a target, aims and replays the attack.
 * Shells come from PoolManager, are registered in the base class's shot buffer and are parented
 * under one shared container. Unity's Update drives the idle cycle unless isPassiveUpdate is set;
 * in that case an outside caller uses SelfUpdate, which also advances the shot buffer.
 */
using System;
using UnityEngine;

public class FVShootShells : FVNormalShipShootBase
{
	public Transform[] shootPoints;

	public GameObject Shootparticleprefab;

	private ParticleSystem shootparticles;

	/// <summary>
	/// Static, so every instance parents its shells under the same container, which shellParent
	/// creates on first use under the fight effects container.
	/// </summary>
	private static Transform allShells;

	public MissileType missileType;

	private Transform shellParent
	{
		get
		{
			if (allShells == null)
			{
				allShells = new GameObject("AllShells").transform;
				allShells.transform.parent = ContainerMgr.Instance.FightFX;
			}
			return allShells;
		}
	}

	public override void ShootTargetByAnim(GameObject target)
	{
		if (!m_enable)
		{
			return;
		}
		if (target == null)
		{
			// An existing target is kept; a new one is selected only when none is set.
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
		// There is neither a transform nor a world position to aim at, so nothing is fired.
		if (m_target == null && m_targetPosition == Vector3.zero)
		{
			return;
		}
		for (int i = 0; i < shootPoints.Length; i++)
		{
			GameObject shootObject = GetShootObject();
			AddToShootObjBuff(shootObject.GetComponent<FVGunboatShell>());
			shootObject.GetComponent<FVGunboatShell>().m_mother = this;
			shootObject.transform.parent = shellParent;
			// Each shell is scaled to three times the ship's scale.
			shootObject.transform.localScale = base.transform.localScale * 3f;
			int speedScale = 1;
			if (m_isTower)
			{
				speedScale = m_speedScale;
			}
			Vector3 impactPoint = m_targetPosition;
			// When a troop is targeted it may supply an impact point for this missile type,
			// measured from this ship's position; if GetPoint reports none, the plain target
			// position is used.
			if (m_targetTroop != null)
			{
				bool hasPoint = m_targetTroop.GetPoint(base.transform.position, m_targetPosition, out impactPoint, missileType);
				if (!hasPoint)
				{
					impactPoint = m_targetPosition;
				}
			}
			shootObject.GetComponent<FVGunboatShell>().m_hideHit = m_isTower;
			// Start and impact points are both raised by m_targetHeight. Speed is 0.8 times
			// speedScale, so a tower with m_speedScale 2 fires at 1.6 and anything else fires at
			// 0.8.
			shootObject.GetComponent<FVGunboatShell>().Init(shootPoints[i].position + new Vector3(0f, m_targetHeight, 0f), m_target, impactPoint + new Vector3(0f, m_targetHeight, 0f), 0.8f * (float)speedScale, null);
		}
		GameUtils.TrySetAcitve(shootparticles.gameObject, true);
		shootparticles.Play();
		SoundManager.PlayRandom2DSound("sfx_bat_destroyer_fire", false, 4, base.transform.position);
	}

	private void UpdateWaitIdle()
	{
		if (m_idleWaitTime > 0f)
		{
			m_idleWaitTime -= Time.deltaTime;
			// Runs once when the countdown crosses zero; the -1 set afterwards stops the timer
			// until the end of the next attack animation restarts it.
			if (m_idleWaitTime <= 0f)
			{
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
				m_idleWaitTime = -1f;
				m_anim.PlayAttack();
			}
		}
	}

	private void Awake()
	{
		base.Awake();
		InitParticle();
	}

	private void InitParticle()
	{
		shootparticles = (UnityEngine.Object.Instantiate(Shootparticleprefab) as GameObject).GetComponent<ParticleSystem>();
		shootparticles.transform.parent = shootPoints[1];
		if (shootPoints[1] != null)
		{
			shootparticles.transform.position = shootPoints[1].position;
		}
		else
		{
			shootparticles.transform.position = base.transform.position;
		}
		// The muzzle effect starts stopped and hidden; ShootTargetByAnim reactivates and plays it
		// on each volley.
		shootparticles.Stop();
		GameUtils.TrySetAcitve(shootparticles.gameObject, false);
	}

	private void Update()
	{
		// When isPassiveUpdate is set, SelfUpdate does this work instead.
		if (!isPassiveUpdate)
		{
			if (m_anim.isPlayAttack && m_anim.m_isPlayEnd)
			{
				m_anim.PlayStop(true);
				m_idleWaitTime = UnityEngine.Random.Range(2f, 3f);
			}
			UpdateWaitIdle();
		}
	}

	public override void SelfUpdate()
	{
		if (m_anim.isPlayAttack && m_anim.m_isPlayEnd)
		{
			m_anim.PlayStop(true);
			m_idleWaitTime = UnityEngine.Random.Range(2f, 3f);
		}
		UpdateWaitIdle();
		UpdateShootObjBuff();
	}

	public void SetShootPosition(Vector3 targetPos)
	{
		m_targetPosition = targetPos;
	}

	public GameObject GetShootObject()
	{
		return PoolManager.Spawn(m_shootObjName, false);
	}
}
