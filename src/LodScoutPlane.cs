/*
 * Shows the scout plane only while flod lies between 176 and 310 inclusive, re-evaluated when
 * either bound is crossed or an update is forced, and rescales it on every pass from the camera
 * scale table.
 */
using UnityEngine;

public class LodScoutPlane : LodControlBase
{
    public const float k_ShieldHideMinimapLod = 176f;
	public const float k_ShieldHideCityLod = 310f;
    public const float k_CityBuildingOneHeight = 24f;
    public float k_factor;

    override public void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
		bool show = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShieldHideMinimapLod);
        bool hide2 = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_ShieldHideCityLod);
		if (isNeedUpdateOnce || show || hide2)
        {
			if (newLod.flod > k_ShieldHideCityLod || newLod.flod < k_ShieldHideMinimapLod)
            {
				m_isInLodView = false;
            }
            else
            {
                m_isInLodView = true;
            }
        }
		ScaleUpdate(newLod);
		isNeedUpdateOnce = false;
    }
    private void ScaleUpdate( LodInfo newLod )
    {
		float factor = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
		factor = Mathf.Clamp(factor, 2f, 6.5f);

        // k_factor is a serialized field: the clamped lookup in [2, 6.5] is divided by it, so a
        // lookup of 4 with k_factor 2 gives a uniform scale of 2.
        factor /= k_factor;
        
        transform.localScale = new Vector3(factor, factor, factor);
    }
}
