/*
 * Hides a support resource ship below flod 150 and sets its uniform scale from the camera scale
 * table on each enabled LodUpdate. It subscribes to no pool events and makes no
 * AddLodUpdateCallback call here. Awake only sets the forced-update flag, so the first pass
 * applies the visibility branch.
 */
using UnityEngine;

public class LodSupportResShip : LodControlBase 
{
	public const float k_HideLod = 150f;
	public const float k_AllHideInCity = 310f;
	public const float k_ScaleOneHeight = 55f;
	public const float k_CityBuildingOneHeight = 24f;
	public const float k_HQfactor_ResShip = 5f;

    void Awake()
	{
        isNeedUpdateOnce = true;
	}

    private void ScaleUpdate(LodInfo newLod)
    {
		float factor = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        // The lookup is clamped to [1, 8] and then divided by 5, giving a uniform scale between
        // 0.2 and 1.6; for example, a lookup of 2 gives 0.4.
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

        // Scaling runs on every enabled pass, not only when the threshold is crossed.
        ScaleUpdate(newLod);

        isNeedUpdateOnce = true;
    }


}
