/*
 * Hides the shield outside the flod band from 176 to 300 inclusive. While m_AutoScale is set, it
 * also scales the shield on every pass as a multiple of its original local scale. Pool events
 * attach and detach the LodUpdate callback, and the original scale is captured once in Awake.
 */
using UnityEngine;
using System;

public class LodShield : LodControlBase
{
    public const float k_ShieldHideMinimapLod = 176f;
	public const float k_ShieldHideCityLod = 300f;

    public bool m_AutoScale = true;
    public float m_ScaleMax = 2f;
    public float m_ScaleMin = 1f;

    /// <summary>
    /// Captured in Awake before any scaling, so each SetScale call multiplies from this base
    /// instead of compounding on the previous result.
    /// </summary>
    private Vector3 m_OriginalScale = Vector3.one;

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
        if (m_AutoScale)
        {
            ScaleUpdate();
        }
        isNeedUpdateOnce = false;
    }
    void Awake()
    {
        // Must run before the first ScaleUpdate, otherwise the base would be Vector3.one.
        InitScale();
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
    private void ScaleUpdate()
    {
        float cityScale = CameraUtils.Instance.GetScaleFromDic(24);

		float tempScale = cityScale;

        // A quarter of the lookup, clamped to [1, 2]: a lookup of 6 gives 1.5, and any lookup of 8
        // or more gives 2.
        float factor = Mathf.Clamp(cityScale * 0.25f, m_ScaleMin, m_ScaleMax);

        SetScale(factor);
    }
    private void InitScale()
    {
		
        m_OriginalScale = transform.localScale;
    }
    private void SetScale(float scale)
    {
        transform.localScale =  m_OriginalScale * scale;
    }
}
