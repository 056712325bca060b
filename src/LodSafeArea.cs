/*
 * Widens the edges of a rectangular zone as the camera comes closer. On every pass, LodUpdate
 * computes an edge scale from flod and hands it to RectZoneCtl.ResetEdgeSize, and pool events
 * attach and detach the callback.
 */
using UnityEngine;
using System;

public class LodSafeArea : LodControlBase
{
	public const float k_ChangeEgdeLod = 176;
	public const float k_MaxEgdeLod = 10;

	public RectZoneCtl zoneCtl;

	public bool m_AutoScale = true;
	public float m_ScaleMax = 5f;
	public float m_ScaleMin = 1f;
	
	void Awake()
	{
		PoolObject thisPool = GetComponent<PoolObject>();
		
		thisPool.Spawned += OnSpawn;
		thisPool.Despawned += OnDespawn;
	}
	
	public void OnSpawn(System.Object sender, System.EventArgs e)
	{
		AddLodUpdateCallback();
	}
	
	public void OnDespawn(System.Object sender, System.EventArgs e)
	{
		RemoveLodUpdateCallback();
	}
	
	public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
	{

		// At or above flod 176 the edge scale stays at m_ScaleMin.
		float scale = m_ScaleMin;
		if( newLod.flod < k_ChangeEgdeLod )
		{
			float lodRate = 1f -  CameraUtils.Instance.Limit01(newLod.flod,k_MaxEgdeLod,k_ChangeEgdeLod);

			// The result grows as lodRate rises; with the defaults, a lodRate of 1 gives 5+1=6.
			scale = m_ScaleMax * lodRate + m_ScaleMin;
		}

		zoneCtl.ResetEdgeSize( scale);
		
		isNeedUpdateOnce = false;
	}
}
