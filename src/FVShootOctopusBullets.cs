/*
 * Fires one FVOctopusShell from every shoot point per animation-driven shot, taking shells from
 * the pool, parenting them under a shared container and giving each a start point, target and
 * impact point. The target comes from the argument, from an existing m_target or from
 * SelectTarget, and the aiming component is pointed at it. A shot with neither target nor target
 * position does nothing. SelfUpdate advances the shells through the shared shoot-object buffer.
 */
using UnityEngine;

public class FVShootOctopusBullets : FVNormalShipShootBase {

	public Transform[] shootPoints;

	public GameObject Shootparticleprefab;
	ParticleSystem shootparticles;

	OctopusControl ooc;
	OctopusControl oc {
		get{
			if(ooc == null ){
				ooc = gameObject.GetComponent<OctopusControl>();
			}
			return ooc;
		}

	}
	/// <summary>
	/// Static, so every shooter instance shares one container, created on first use under FightFX.
	/// </summary>
	static Transform allShells;
	public MissileType missileType;
	public float shootSpeed = 0.8f;
	#region Properties
	Transform shellParent{
		get{
			if(allShells == null)
			{
				allShells = new GameObject("AllOctopusShells").transform;
				allShells.transform.parent = ContainerMgr.Instance.FightFX;
			}
			return allShells;
		}
	}
	#endregion

	public override void ShootTargetByAnim(GameObject target)
	{
		if(!m_enable)
		{
			return ;
		}
		if(target == null)
		{
			if(m_target==null)
			{
				SelectTarget();
				if(m_target!=null)
				{
					m_handle.m_aiming.StartAimTarget(m_target);
				}
			}
			else
			{
				m_handle.m_aiming.StartAimTarget(m_target);
			}
		}
		else
		{
			m_target = target.transform;
		}
		if(m_targetPosition!=Vector3.zero)
		{
			m_handle.m_aiming.StartAimTargetPos(m_targetPosition);
		}
		if(m_target==null && m_targetPosition == Vector3.zero )
		{
			return ;
		}
		
		for(int i = 0; i < shootPoints.Length; ++i)
		{
			GameObject go = GetShootObject();
			// Each shell is buffered and given this as m_mother before Init, because Init may call
			// m_mother.RemoveShootObjBuff.
			AddToShootObjBuff(go.GetComponent<FVOctopusShell>());
			go.GetComponent<FVOctopusShell>().m_mother = this;
			go.transform.parent = shellParent;
			go.transform.localScale = this.transform.localScale * 3;
			Vector3 ip = m_targetPosition;
			if(m_targetTroop != null)
			{
				// GetPoint may replace the aim point with a point on the target troop; if it
				// returns false, the plain target position is kept. Both points are later raised
				// by m_targetHeight.
				bool isfacing = m_targetTroop.GetPoint(this.transform.position, m_targetPosition, out ip, missileType);
				if(!isfacing)
				{
					ip = m_targetPosition;
				}
			}
			go.GetComponent<FVOctopusShell>().Init(shootPoints[i].position + new Vector3(0, m_targetHeight, 0), m_target,ip + new Vector3(0, m_targetHeight, 0),shootSpeed);
		}

		
	}

	protected void Awake()
	{
		base.Awake();
		InitParticle();
	}
	void Start()
	{
		
	}

	void InitParticle(){
	}

	#region SelfUpdate
	public override void SelfUpdate()
	{
		UpdateShootObjBuff();
	}
	#endregion

	/// <summary>
	/// Pausing and resuming are forwarded to the OctopusControl on the same object, if one exists.
	/// </summary>
	public override void PauseAni()
	{
		if(oc != null)
		{
			oc.SetAniSpeed(true);
		}
	}

	public override void ResumeAni()
	{
		if(oc != null)
		{
			oc.SetAniSpeed(false);
		}
	}

	public GameObject GetShootObject()
	{
		return PoolManager.Spawn(m_shootObjName);
	}
}
