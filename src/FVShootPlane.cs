/*
 * Carrier weapon that launches one pooled aircraft at a time. hasShootPlane blocks further
 * launches until despawn. While a plane is out, the 2.5 to 5 s idle timer restarts itself instead
 * of replaying the attack. Each aircraft receives target, parent, height and tower settings. It is
 * placed under a shared AllAircraftPlane root whose LodAllShootObj always updates LOD, and is
 * added to that root's list. OnDespawn takes each launched object back out of the list, clears its
 * buffs and returns it to the pool.
 */
using UnityEngine;

public class FVShootPlane : FVNormalShipShootBase
{
	public Transform shootPoint;

	public static Transform allPlanes;

	public bool hasShootPlane;

	private Transform planeParent
	{
		get
		{
			if (allPlanes == null)
			{
				allPlanes = new GameObject("AllAircraftPlane").transform;
				allPlanes.transform.parent = ContainerMgr.Instance.FightFX;
				LodAllShootObj lodAllShootObj = allPlanes.gameObject.AddComponent<LodAllShootObj>();
				lodAllShootObj.m_alwaysUpdateLod = true;
			}
			return allPlanes;
		}
	}

	/// <summary>
	/// Unlike the missile weapon, it always selects a new target when none is passed. The launch
	/// needs shootPoint set, because the plane takes its position and rotation from it.
	/// </summary>
	public override void ShootTargetByAnim(GameObject target)
	{
		if (!m_enable)
		{
			return;
		}
		if (target == null)
		{
			SelectTarget();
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
			if (!hasShootPlane)
			{
				hasShootPlane = true;
				for (int i = 0; i < 1; i++)
				{
					GameObject planeObject = GetPlaneObject(isMonster);
					AddToShootObjBuff(planeObject.GetComponent<FVAircraftPlane>());
					planeObject.GetComponent<FVAircraftPlane>().m_mother = this;
					if (m_target != null)
					{
						planeObject.GetComponent<FVAircraftPlane>().m_target = m_target.gameObject;
					}
					planeObject.GetComponent<FVAircraftPlane>().m_parent = base.gameObject;
					planeObject.GetComponent<FVAircraftPlane>().m_targetPosition = m_targetPosition;
					planeObject.GetComponent<FVAircraftPlane>().m_targetHeight = m_targetHeight;
					planeObject.GetComponent<FVAircraftPlane>().isDefend = false;
					planeObject.GetComponent<FVAircraftPlane>().m_isTower = m_isTower;
					planeObject.GetComponent<FVAircraftPlane>().SetState(1);
					planeObject.transform.parent = planeParent;
					planeObject.transform.position = shootPoint.position;
					planeObject.transform.rotation = shootPoint.rotation;
					// The plane's scale is set from the shared LodAllShootObj.scaleNow, not from
					// this ship's scale.
					planeObject.transform.localScale = Vector3.one * LodAllShootObj.scaleNow;
					planeParent.GetComponent<LodAllShootObj>().m_allShootObj.Add(planeObject.transform);
				}
			}
		}
	}

	private void Awake()
	{
		base.Awake();
		InitParticle();
	}

	private void Update()
	{
		if (!isPassiveUpdate)
		{
			if (m_anim.isPlayAttack && m_anim.m_isPlayEnd)
			{
				m_anim.PlayStop(false);
				m_idleWaitTime = Random.Range(2.5f, 5f);
			}
			UpdateWaitIdle();
		}
	}

	/// <summary>
	/// While a plane is out, the wait starts again instead of playing the attack.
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
				if (!hasShootPlane)
				{
					m_anim.PlayAttack();
				}
				else
				{
					m_idleWaitTime = Random.Range(2.5f, 5f);
				}
			}
		}
	}

	public override void SelfUpdate()
	{
		if (m_anim.isPlayAttack && m_anim.m_isPlayEnd)
		{
			m_anim.PlayStop(false);
			m_idleWaitTime = Random.Range(2.5f, 5f);
		}
		UpdateWaitIdle();
		UpdateShootObjBuff();
	}

	private void InitParticle()
	{
	}

	/// <summary>
	/// Picks the pool name by isMonster, and also overwrites m_shootObjName as it does so. It plays
	/// one of three takeoff sounds, because Random.Range on ints excludes 4.
	/// </summary>
	public GameObject GetPlaneObject(bool isMonster)
	{
		if (isMonster)
		{
			m_shootObjName = "FVAirPlaneE";
		}
		else
		{
			m_shootObjName = "FVAirPlane";
		}
		int num = Random.Range(1, 4);
		SoundManager.getInstance().MPlay2DSound("sfx_bat_carrier_plane_takeoff_" + num, false);
		return PoolManager.Spawn(m_shootObjName);
	}

	/// <summary>
	/// This empty override means nothing is reset on spawn; hasShootPlane and the launched objects
	/// are cleared in OnDespawn.
	/// </summary>
	public override void OnSpawn(object sender, System.EventArgs e)
	{
	}

	public override void OnDespawn(object sender, System.EventArgs e)
	{
		hasShootPlane = false;
		// Each live slot is removed from the shared LOD list before it goes back to the pool, so
		// the root does not keep a despawned transform.
		for (int i = 0; i < m_allShootObj.Length; i++)
		{
			if (m_allShootObj[i] != null)
			{
				FVAircraftPlane component = m_allShootObj[i].gameObject.GetComponent<FVAircraftPlane>();
				if ((bool)component)
				{
					allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(component.gameObject.transform);
					component.RemoveShootObjBuff();
				}
				PoolManager.Despawn(m_allShootObj[i].gameObject);
				m_allShootObj[i] = null;
			}
		}
	}
}
