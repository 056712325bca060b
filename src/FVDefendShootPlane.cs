/*
 * Launches a pair of pooled aircraft from a defending ship and repeats the launch on a random
 * timer. PlayDefendAttack calls ShootTargetByAnim, which spawns two planes, links them to this
 * shooter and its target, and parents them under one shared container. It then sets isPlayAttack,
 * which the next Update or SelfUpdate turns into a 3 to 5.5 second countdown that UpdateWaitIdle
 * runs down. hasShootPlane blocks a new wave while planes are out, and OnDespawn clears it and
 * returns the planes to the pool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class FVDefendShootPlane : FVNormalShipShootBase 
{
	public Transform shootPoint;
	
	/// <summary>
	/// Static container shared by every instance, created on first use by planeParent; OnDespawn
	/// reads it directly, so it assumes a launch has already created it.
	/// </summary>
	public static Transform allPlanes;
	
	private Transform planeParent
	{
		get
		{
			if(allPlanes==null)
			{
				allPlanes = new GameObject("AllDefendAircraftPlane").transform;
				allPlanes.transform.parent = ContainerMgr.Instance.FightFX;
				LodAllShootObj lod = allPlanes.gameObject.AddComponent<LodAllShootObj>();
				// The container carries a LodAllShootObj that is set to update its LOD every
				// frame, and every launched plane is listed in it.
				lod.m_alwaysUpdateLod = true;
			}
			return allPlanes;
		}
	}
	
	private bool isPlayAttack = false;
	
	public bool hasShootPlane = false;
	
	public override void ShootTargetByAnim(GameObject target){
		if(!m_enable)
			return;
		
		if(target != null)
		{
			this.m_target = target.transform;
		}
		// With no target transform and a zero target position there is nothing to aim at, so a
		// target position exactly at the world origin counts as no target.
		if(m_target == null && m_targetPosition == Vector3.zero)
			return;
		
		// Only one wave is allowed at a time; the flag stays set until OnDespawn.
		if(hasShootPlane)
			return;
		hasShootPlane = true;
		for(int i=0;i<2;i++)
		{
			GameObject shoot = GetPlaneObject(isMonster);
			AddToShootObjBuff(shoot.GetComponent<FVAircraftPlane>());
			
			shoot.GetComponent<FVAircraftPlane>().m_mother = this;
			if(m_target != null)
				shoot.GetComponent<FVAircraftPlane>().m_target = m_target.gameObject;
			shoot.GetComponent<FVAircraftPlane>().m_parent = gameObject;
			shoot.GetComponent<FVAircraftPlane>().m_targetPosition = m_targetPosition;
			shoot.GetComponent<FVAircraftPlane>().m_targetHeight = m_targetHeight;
			shoot.GetComponent<FVAircraftPlane>().SetState(1);
			
			shoot.transform.parent = planeParent;
			shoot.transform.position = shootPoint.position;
			shoot.transform.rotation = shootPoint.rotation;
			// Planes take the container's current LOD scale instead of this ship's scale, so they
			// match planes that were already launched.
			shoot.transform.localScale = Vector3.one*LodAllShootObj.scaleNow;
			
			// Registered here so OnDespawn can remove each plane from the LOD list before it goes
			// back to the pool.
			planeParent.GetComponent<LodAllShootObj>().m_allShootObj.Add(shoot.transform);
			
			shoot.GetComponent<FVAircraftPlane>().isDefend = true;
			
		}
		
	}
	
	void Awake ()
    {
		base.Awake ();
		InitParticle();
    }
	
	void Update()
	{
		if(isPassiveUpdate)
			return;
		
		if(isPlayAttack)
		{
			m_idleWaitTime = UnityEngine.Random.Range(3.0f, 5.5f);
			isPlayAttack = false;
		}
		
		UpdateWaitIdle();
	}
	
	void UpdateWaitIdle()
	{
		if(m_idleWaitTime > 0)
		{
			m_idleWaitTime -= Time.deltaTime;
			if(m_idleWaitTime <= 0)
			{
				m_idleWaitTime = -1;
				// If the timer expires while planes are still out, the countdown is rolled again
				// instead of launching.
				if(!hasShootPlane)
					PlayDefendAttack();
				else
					m_idleWaitTime = UnityEngine.Random.Range(3.0f, 5.5f);
				return;
			}
		}
	}

	public override void SelfUpdate()
	{
		if(isPlayAttack)
		{
			m_idleWaitTime = UnityEngine.Random.Range(3.0f, 5.5f);
			isPlayAttack = false;
		}
		UpdateWaitIdle();
		UpdateShootObjBuff();
	}
	
	private void InitParticle() {
		
	}

	public override void PlayDefendAttack()
	{
		if(m_target==null)
			ShootTargetByAnim(null);
		else
			ShootTargetByAnim(m_target.gameObject);
		// Set even when ShootTargetByAnim returned early, so the next update always restarts the
		// countdown.
		isPlayAttack = true;
	}
	
	public GameObject GetPlaneObject(bool isMonster)
	{
		if(isMonster)
			m_shootObjName = "FVAirPlaneE";
		else 
			m_shootObjName = "FVAirPlane";
		return PoolManager.Spawn(m_shootObjName, false);
	}
		
	public override void OnSpawn(object sender, EventArgs e){

	}

	public override void OnDespawn(object sender, EventArgs e){
		hasShootPlane = false;
		// Each slot is nulled after its plane is despawned, so a repeated OnDespawn skips planes
		// already returned.
		for(int j = 0;j<m_allShootObj.Length;++j)
		{
			if(m_allShootObj[j]!=null)
			{
				FVAircraftPlane scrip = m_allShootObj[j].gameObject.GetComponent<FVAircraftPlane>();
				if(scrip!=null)
				{
					allPlanes.GetComponent<LodAllShootObj>().m_allShootObj.Remove(scrip.gameObject.transform);
					scrip.RemoveShootObjBuff();
				}
				
				PoolManager.Despawn(m_allShootObj[j].gameObject);
				m_allShootObj[j] = null;
			}
		}
	}
}
