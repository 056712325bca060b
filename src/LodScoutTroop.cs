/*
 * Hides and scales a pooled scout troop by camera distance. Pool events add and remove the
 * LodUpdate callback. Each enabled pass toggles LOD view at flod 150, adds or removes menu mask 8,
 * and sets the uniform scale of the whole transform from the camera scale table.
 */
using UnityEngine;
using System;

public class LodScoutTroop : LodControlBase 
{
	public const float k_HideLod = 150f;
	public const float k_AllHideInCity = 310f;
	public const float k_ScaleOneHeight = 55f;
	public const float k_CityBuildingOneHeight = 24f;
	public const float k_HQfactor_ResShip = 5f;

    /// <summary>
    /// Awake only subscribes to pool events; it calls no init() and registers no height with the
    /// scale table.
    /// </summary>
    void Awake()
	{
		PoolObject thisPool = GetComponent<PoolObject>();

		thisPool.Spawned += OnSpawn;
		thisPool.Despawned += OnDespawn;
	}

    public void OnSpawn(System.Object sender, System.EventArgs e)
    {
        AddLodUpdateCallback();
        enabled = true;

        isNeedUpdateOnce = true;
    }

    public void OnDespawn(System.Object sender, System.EventArgs e)
    {
        RemoveLodUpdateCallback();
        // Disabled on despawn and re-enabled on spawn.
        enabled = false;
    }

    private void ScaleUpdate(LodInfo newLod)
    {
		float factor = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        // The lookup is clamped to [1, 8] and then divided by 5, so the uniform scale stays
        // between 0.2 and 1.6; for example, a lookup of 4 gives 0.8.
        factor = Mathf.Clamp(factor, 1f, 8f);

		factor /= k_HQfactor_ResShip;

        transform.localScale = new Vector3(factor, factor, factor);
    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!enabled)
        {
            return;
        }
        bool lodChange;

 		lodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
        if (lodChange)
        {
            if (newLod.flod < k_HideLod)
            {
                SetInLodView(false);
            }
            else
            {
                SetInLodView(true);
            }
        }

		// The menu mask is set on every enabled pass, whether or not the 150 threshold was
		// crossed.
		if(newLod.flod < k_HideLod) {
			CameraUtils.Instance.RemoveMenuMask(8);
		}
		else{
			CameraUtils.Instance.AddMenuMask(8);
		}

        ScaleUpdate(newLod);

        isNeedUpdateOnce = true;
    }


}
