/*
 * Switches a troop's map presentation as the camera LOD changes: small battle flag state, material
 * swap and rally state, plus a scale that follows camera distance. Component lookups on the same
 * GameObject are cached lazily. The MapCityZoomOverView's m_base is the object that gets scaled,
 * and it is also the source of the boat type and main-ship checks. LodUpdate first forwards flod
 * to RallyPos, then evaluates thresholds at 220, 222 and 195, each forced on the first pass by
 * isNeedUpdateOnce, and finally rescales.
 */
using UnityEngine;

public class LodTroop : LodControlBase {
    public const float k_TroopNormalLod = 220.0f;
    public const float k_TroopFarLod = 195.0f;

    public const float k_TroopDisableGhost = 222.0f;//进入这个高度时关闭ghost节省带宽

    public const float k_CityBuildingOneHeight = 24.0f;
    public const float k_HQfactor_Troop = 10.0f;


    private MapCityZoomOverView m_mapcityZoomOV = null;
    private MapCityZoomOverView mapcityZoomOV
    {
        get
        {
            if (m_mapcityZoomOV == null)
            {
                m_mapcityZoomOV = gameObject.GetComponent<MapCityZoomOverView>();
            }
            return m_mapcityZoomOV;
        }
    }
    /// <summary>
    /// True when m_base carries an FVMotherShipDirComponent. It reads the backing field directly,
    /// so mapcityZoomOV must have been accessed first, as ScaleUpdate does.
    /// </summary>
    bool isMainShip
    {
        get
        {
            FVMotherShipDirComponent dir = m_mapcityZoomOV.m_base.GetComponent<FVMotherShipDirComponent>();
            if (dir != null)
                return true;
            else
                return false;
        }
    }
    private UVAnimBoatType m_boatType = UVAnimBoatType.none;

    /// <summary>
    /// Caches the boat type from a MapBattleBoatUVAnim under m_base. Until one is found it reports
    /// aircraft without caching it, so the lookup is tried again on later calls.
    /// </summary>
    private UVAnimBoatType boatType
    {
        get
        {
            if (m_boatType == UVAnimBoatType.none && mapcityZoomOV != null && mapcityZoomOV.m_base != null)
            {
                MapBattleBoatUVAnim boatAnim = m_mapcityZoomOV.m_base.GetComponentInChildren<MapBattleBoatUVAnim>();
                if (boatAnim != null)
                {
                    m_boatType = boatAnim.m_boatType;
                }
            }
            if (m_boatType == UVAnimBoatType.none)
            {
                return UVAnimBoatType.aircraft;
            }
            return m_boatType;
        }
    }

    private MarchPos m_marchPos = null;
    private MarchPos marchPos
    {
        get
        {
            if (m_marchPos == null)
            {
                m_marchPos = gameObject.GetComponent<MarchPos>();
            }
            return m_marchPos;
        }
    }
    
    private RallyPos m_rallyPos = null;
    private RallyPos rallyPos
    {
        get
        {
            if (m_rallyPos == null)
            {
                m_rallyPos = gameObject.GetComponent<RallyPos>();
            }
            return m_rallyPos;
        }
    }
	
	public float smallscale=0.5f;
	public float bigscale=2.5f;
    /// <summary>
    /// Example: a dictionary scale of 12 clamps to 8 and divides to 0.8, which a main ship doubles
    /// to 1.6 on m_base. Without a MapCityZoomOverView, the object itself gets 1.4 times the base
    /// value, here 1.12.
    /// </summary>
    private void ScaleUpdate(LodInfo newLod) {
        float res = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);
        res = Mathf.Clamp(res, 1.0f, 8.0f);
        res = res / k_HQfactor_Troop;
        if (mapcityZoomOV)
        {
            res = res * (isMainShip ? 2.0f : UVAnimConfig.GetRelateScaleByBoatType(boatType));
            mapcityZoomOV.m_base.transform.localScale = new Vector3(res, res, res);
        }
        else
        {
            transform.localScale = Vector3.one * 1.4f * res;
        }
    }
    public override void LodUpdate(LodInfo oldLod, LodInfo newLod) {
        if (!enabled) return;
        UpdateRallyFlod(newLod.flod);

        // Whichever side of 220 the new LOD falls on, a change applies the small flag state, shows
        // the march group and main ship, and sets rally Near_Normal.
        bool isLodChange = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_TroopNormalLod);
        if (isLodChange && mapcityZoomOV) {//进入小战旗
            mapcityZoomOV.SetOverViewState(BattleBoatType.BATTLE_FLAG_SMALL, true);

            // Expects a Troop component two levels up the transform hierarchy.
            GameObject goSpoonDrift = this.gameObject.transform.parent.parent.GetComponent<Troop>().spoonDrift;
            if (goSpoonDrift != null)
            {
                Common.SetObjectVisible(goSpoonDrift.transform, false);//小战旗关掉波浪外框
            }
            if (marchPos != null)
            {
                marchPos.SetGroupActive(true, isNeedUpdateOnce);
                marchPos.SetMainShipActive(true, isNeedUpdateOnce);
            }
            if (rallyPos != null)
            {   //此时为进入小战旗状态
                rallyPos.SetRallyStateChange(true, RallyState.Near_Normal, isNeedUpdateOnce);
            }
        
        }

        //描边屏蔽开关
        isLodChange = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged( oldLod, newLod, k_TroopDisableGhost ); 
        if (isLodChange)
        {
            // Above 222, MarchPos swaps the material to drop the ghost shader, and at or below it
            // the material is reverted. This uses m_marchPos, which the marchPos getter fills in
            // the 220 block.
            if (newLod.flod > k_TroopDisableGhost)
            {
                //关闭ghostshader 增加性能
                if (m_marchPos)
                {
                    m_marchPos.ChangeMaterial(gameObject);
                }
            }
            else
            {
                if (m_marchPos)
                {
                    m_marchPos.RevertMaterial(gameObject);
                }
            }
        }
      
        // The change is checked against the 195 threshold, the same one the branch below tests.
        isLodChange = isNeedUpdateOnce || CameraUtils.Instance.IsLodChanged( oldLod, newLod, k_TroopFarLod );
        if (isLodChange) {
            // Above 195 the rally enters Normal_Far, and at 195 or below that state is turned off.
            if (newLod.flod > k_TroopFarLod) {
                if (rallyPos != null) {
                    rallyPos.SetRallyStateChange( true, RallyState.Normal_Far, isNeedUpdateOnce );
                  
                }
            }
            else {
                if (rallyPos != null)
                {
                    rallyPos.SetRallyStateChange(false, RallyState.Normal_Far, isNeedUpdateOnce);
                }
            }
        }
        ScaleUpdate(newLod);
        // Cleared only after all three thresholds have used it.
        isNeedUpdateOnce = false;
    }
	
	/// <summary>
	/// Linearly maps a flod between 220 and 350 onto bigscale down to smallscale over a span of
	/// 130. At 285 with the defaults 2.5 and 0.5, the scale is 2.5 - 65/130*2.0 = 1.5.
	/// </summary>
	private void UpdateScaleByLod(float flod)
	{
		if(flod<k_TroopNormalLod)
		{
			transform.localScale=Vector3.one*bigscale;
			return;
		}
		else if(flod>350)
		{
			transform.localScale=Vector3.one*smallscale;
			return;
		}
		transform.localScale=Vector3.one*( bigscale - (flod-k_TroopNormalLod)/(130)*(bigscale-smallscale));
	}
	/// <summary>
	/// Passes the current flod to RallyPos on every update, before any threshold checks.
	/// </summary>
	private void UpdateRallyFlod(float flod)
	{
		if(rallyPos != null) {
            rallyPos.SetFlod(flod);
        }
	}
}
