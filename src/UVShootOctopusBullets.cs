/*
 * Fires one pooled octopus shell from every entry in shootPoints at the current target, turning to
 * face it on each shot. A new target is selected only when none is held, and nothing is fired if
 * that selection finds none.
 */
using UnityEngine;

public class UVShootOctopusBullets : UVShootBase
{
	public Transform[] shootPoints;
	
	static Transform allShells;
	
	public float shootSpeed = 0.8f;
    
	/// <summary>
	/// One lazily created container under the fight effects root is shared by every octopus
	/// instance.
	/// </summary>
	Transform  shellParent
	{
		get
		{
			if (allShells == null)
			{
                allShells = new GameObject("AllOctopusShells").transform;
                allShells.transform.parent = ContainerMgr.Instance.FightFX;
			}
			return allShells;
		}
	}
	
	public override void ShootTargetByAnim(GameObject target)
	{
        if (!m_enable)
            return;

		//selected target
		if (target == null)
		{
			
			if (m_target == null)
			{
				SelectTarget();
				
				if (m_target != null)
					transform.LookAt(m_target.transform.position);
			}
			else
			{
				//每次都转向目标
				transform.LookAt(m_target.transform.position);
			}
		}else{
			m_target = target.transform;
		}
		
		if (m_target == null) return;
		
		for (int i = 0; i < shootPoints.Length; ++i)
		{
			
			GameObject new_fire = PoolManager.Spawn("OctopusShell",false);
			new_fire.transform.parent = shellParent;
			// Each shell is three times the boat's scale and is given shootSpeed, 0.8 unless set
			// otherwise.
			new_fire.transform.localScale = transform.localScale * 3;
			new_fire.GetComponent<OctopusShell>().Init(shootPoints[i].position,m_target,shootSpeed,0);
		}
	}
	
	void UpdateWaitIdle(){
		
		if (m_idleWaitTime > 0) {
			m_idleWaitTime = m_idleWaitTime - Time.deltaTime;
			if (m_idleWaitTime <= 0) {
				
				//选择目标
                SelectTarget();
				
				//将方向固定到目标上面
				if (m_target != null)
				{
					transform.LookAt(m_target.transform.position);
				}
				
				m_idleWaitTime = -1;
				
				return;
			}
		}
		
	}
	
	protected  void Awake()
	{
        base.Awake();
		
		InitParticle();
	}
	
	void InitParticle()
	{
		
	}
}
