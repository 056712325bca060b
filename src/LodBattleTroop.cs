/*
 * Rescales a battle troop's info display from the camera on every LOD update while the component
 * is enabled; spawn and despawn attach and detach the LOD callback.
 */
using UnityEngine;
using System;

public class LodBattleTroop: LodControlBase {
	public const float k_TroopNormalLod = 220f;
	public const float k_TroopFarLod = 195f;
	public const float k_CityBuildingOneHeight = 24;
	public const float k_HQfactor_Troop = 10;
	public FVTroopGroupHandle m_handle;
    public float smallscale = 0.5f;
    public float bigscale = 2.5f;

	private void Awake () {
		init();
		PoolObject po = GetComponent<PoolObject>();
		po.Spawned += OnSpawn;
		po.Despawned += OnDespawn;
	}
	
	public void OnSpawn(object sender, System.EventArgs e) {
		AddLodUpdateCallback();
	}
	
	public void OnDespawn(object sender, System.EventArgs e) {
		RemoveLodUpdateCallback();
	}
	
	void ScaleUpdate(LodInfo newLod)
	{
        float scale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        // Clamped to smallscale..bigscale (0.5..2.5 by default), then divided by 5, giving
        // 0.1..0.5; e.g. 1.5 becomes 0.3.
        scale = Mathf.Clamp(scale, smallscale, bigscale);
        scale /= 5f;
        m_handle.SetTroopInfoScale(scale);
	}

	public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
	{
		if(!enabled)
			return;

        ScaleUpdate(newLod);
        isNeedUpdateOnce = false;
	}
    
    void UpdateScaleByLod(float flod)
	{
    }
}
