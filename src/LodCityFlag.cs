/*
 * Controls a city flag's scale and which of its parts show at each camera flod: the flag itself
 * above 176, its box collider above 218 and its base object above 250. Every comparison is strict,
 * so at exactly a threshold the part is off. Updates are skipped while the flag is off camera.
 */
using UnityEngine;
using System;

public class LodCityFlag: LodControlBase {
    public const float k_hide_flag_flod = 176; //与联盟旗帜LOD 176一致
    public const float k_CityBuildingOneHeight = 24;
	public const float k_hide_base_flod = 250.0f;
	public const float k_hide_flag_collider = 218;
	public const float k_flag_move_flod = 193;

	public Vector3 anchorOffsetRight = new Vector3(-0.4221f,0,-0.369f);
	public Vector3 anchorOffsetLeft = new Vector3(0.312f,0,0.383f);
	public BoxCollider boxCollider;

	[HideInInspector]	public Vector3 configPos;
	public GameObject baseObj;
	[HideInInspector]
	public Transform anchorPoint;
	public int slotDir;

    private void Awake() {
		init();
        PoolObject po = GetComponent<PoolObject>();
        po.Spawned += OnSpawn;
        po.Despawned += OnDespawn;
    }
	
	public void OnSpawn(object sender, System.EventArgs e) {
		AddLodUpdateCallback();
        isNeedUpdateOnce = true;
    }
	
	public void OnDespawn(object sender, System.EventArgs e) {
		RemoveLodUpdateCallback();
		enabled = false;
	}
	
	void ScaleUpdate(LodInfo newLod)
	{
        float nameScale = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        nameScale = Mathf.Clamp(nameScale, 1.0f, 8f);
        // Same curve as the tower buildings but capped at 8: s = 3 gives 4, and s = 6 gives 8.5,
        // which is clamped to 8.
        nameScale = Mathf.Clamp((nameScale * 1.5f) - 0.5f, 1.0f, 8f);
        m_cachedTransform.localScale = new Vector3(nameScale, nameScale, nameScale);
	}

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        // Off-camera updates return before isNeedUpdateOnce is cleared, so the forced refresh set
        // at spawn waits until the flag is visible.
        if (!m_isInCameraView)
        {
            return;
        }
        ScaleUpdate(newLod);

        bool isLodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_hide_flag_flod) || isNeedUpdateOnce;
        if (isLodChanged)
        {
            if (newLod.flod > k_hide_flag_flod)
            {
                m_isInLodView = true;
            }
            else
            {
                m_isInLodView = false;
            }
        }

		
		isLodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_hide_flag_collider) || isNeedUpdateOnce;
		if (isLodChanged)
		{
			if (newLod.flod > k_hide_flag_collider)
			{
				boxCollider.enabled = true;
			}
			else
			{
				boxCollider.enabled = false;
			}
		}
		
		isLodChanged = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_hide_base_flod) || isNeedUpdateOnce;
		if (isLodChanged)
		{
			bool b = newLod.flod > k_hide_base_flod;
			GameUtils.TrySetAcitve(baseObj, b);
		}
		
        isNeedUpdateOnce = false;
	}
}
