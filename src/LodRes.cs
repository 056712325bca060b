/*
 * Drives the level of detail for a pooled resource point. Spawn and despawn attach and detach the
 * LodUpdate callback. Each enabled pass toggles LOD visibility at flod 150, swaps between far icon
 * and player info at 220, adds or removes menu mask 8, and rescales the flag root and mesh from
 * the camera's scale table. isNeedUpdateOnce forces the threshold branches on the first pass after
 * spawn.
 */
using UnityEngine;
using System;

public class LodRes : LodControlBase
{
	public const float k_HideLod = 150f;
    public const float k_ScaleOneHeight = 100f; //关于响应，2017年8月16日统一改成的100 ，近视距最小的0.5f。

    const float k_maxScale = 0.554f;

    /// <summary>
    /// Tuning for ScaleUpdate: the raw scale lookup is multiplied by a factor lerped from
    /// m_lerpFrom to m_lerpTo, then clamped into the range m_scaleMin to m_scaleMax.
    /// </summary>
    public float m_scaleFacor = 1f;
    public float m_slopeFactor = 1.5f;
    public float m_scaleMin = 2.5f;
    public float m_scaleMax = 8f;
	public float m_lerpFrom = 1f;
    public float m_lerpTo = 0.5f;
	public const float k_HQfactor_Res = 12f;
	public const float k_CityBuildingOneHeight = 24f;

	GameObject m_flagRoot;
    public GameObject FlagRoot
    {
        get
        {
            if (m_flagRoot == null)
            {
                m_flagRoot = transform.FindChild("MapFlagRoot").gameObject;
            }
            return m_flagRoot;
        }
    }

	private ForDemoFakeResources m_resPoint;
	
	public ForDemoFakeResources resPoint
	{
		get {
			if(m_resPoint == null){
				m_resPoint = gameObject.GetComponent<ForDemoFakeResources>();
			}
			return m_resPoint;	
		}
	}
	private GameObject m_resPointMesh;
	private GameObject resPointMesh
	{
		get {
			if(m_resPointMesh == null && resPoint != null && resPoint.mesh != null){
				m_resPointMesh = resPoint.mesh;
			}
			return m_resPointMesh;	
		}
	}

    /// <summary>
    /// True while the resource point has a nonzero battleID; it reads the cached field directly, so
    /// it stays false until resPoint has been accessed at least once.
    /// </summary>
    public override bool skipLODIntersect
    {
        get
        {
            if (m_resPoint != null && m_resPoint.battleID != 0)
            {
                return true;
            }
            return false;
        }
    }

	void Awake()
	{
		init();
		PoolObject thisPool = GetComponent<PoolObject>();

		thisPool.Spawned += OnSpawn;
		thisPool.Despawned += OnDespawn;
		CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
	}
	
	public void OnSpawn(System.Object sender, System.EventArgs e)
	{
		enabled = true;
		AddLodUpdateCallback();
		
		isNeedUpdateOnce = true;
        
	}
	
	public void OnDespawn(System.Object sender, System.EventArgs e)
	{
        RemoveLodUpdateCallback();
        enabled = false;
        // Cleared so that the next spawn picks up the mesh again from resPoint.
        m_resPointMesh = null;
	}

    private void ScaleUpdate(LodInfo newLod)
    {
		float factor = CameraUtils.Instance.GetScaleFromDic (k_CityBuildingOneHeight);

		float tempScaleFacor = m_scaleFacor;
		// When both lerp ends are equal, the multiplier stays at m_scaleFacor.
		if (m_lerpFrom != m_lerpTo)
        {
			// Maps the raw scale into 0..1 between m_scaleMin and m_scaleMax*m_slopeFactor; with
			// the defaults, a raw factor of 7.25 gives (7.25-2.5)/(12-2.5)=0.5, so the multiplier
			// becomes Lerp(1, 0.5, 0.5)=0.75.
			float lerpNumber = Mathf.Clamp ((factor - m_scaleMin) / (m_scaleMax * m_slopeFactor - m_scaleMin), 0, 1);

			tempScaleFacor = Mathf.Lerp (m_lerpFrom, m_lerpTo, lerpNumber);
		}

		// Continuing the example: 7.25*0.75=5.4375 stays inside [2.5, 8], and dividing by 12 gives
		// a final uniform scale of about 0.453.
		factor = Mathf.Clamp(factor * tempScaleFacor, m_scaleMin, m_scaleMax);

		factor /= k_HQfactor_Res;
        // The flag root, mesh and level number are all rescaled on every enabled pass.
        resPoint.SetFlagRootScale(factor);

        resPointMesh.transform.localScale = new Vector3(factor, factor, factor);

        resPoint.SetLevelNumberScale();

    }

    public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
    {
        if (!enabled)
        {
            return;
        }
        bool lodChange;

        //在Map界面隐藏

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

		lodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;

		if (lodChange)
		{
			if (newLod.flod >= 220f)
			{
                resPoint.TryToSetFarIcon(false, isNeedUpdateOnce);
                resPoint.SetPlayerInfoVisible(true);
            }
			else
			{
                resPoint.TryToSetFarIcon(true, isNeedUpdateOnce);
                resPoint.SetPlayerInfoVisible(false);
            }
		}
        
        lodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || isNeedUpdateOnce;
        if (lodChange)
        {
        }

// 近视角的时候遮挡fvdisplay
		if(newLod.flod < k_HideLod) {
			// Applied on every pass, not only when a threshold is crossed: below 150 mask 8 is
			// removed, and at or above 150 it is added.
			CameraUtils.Instance.RemoveMenuMask(8);
		}
		else{
			CameraUtils.Instance.AddMenuMask(8);
		}

        ScaleUpdate(newLod);

        isNeedUpdateOnce = false;
    }

}
