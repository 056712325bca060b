/*
 * Decides whether a world boss marker is visible from the camera LOD distance and the boss state,
 * and provides a building scale taken from the shared camera scale table. LOD callbacks are
 * ignored while the object is outside the camera view.
 */
using UnityEngine;

/// <summary>
/// 世界Boss 显示控制
/// </summary>
public class LodWorldBossPoint : LodControlBase
{
	/// <summary>
	/// 世界Boss保护盾的显示lod 近处显示，远处隐藏.
	/// </summary>
	public const float k_WorldBossShieldHideLodMin = 176f;
	/// <summary>
	/// The k world boss shield hide sod max.
	/// </summary>
	public const float k_WorldBossShieldHideLodMax = 193.5f;
	/// <summary>
	/// The k city building one height.
	/// </summary>
	public const float k_CityBuildingOneHeight = 24f;	//近处据点的放大系数
	/// <summary>
	/// 摄像机lod距离<x 视口可见状态，>=x 不可见状态
	/// </summary>
	public const float k_CityInLodView = 176f;
	/// <summary>
	/// 据点名称隐藏lod
	/// </summary>
	public const float k_CityNameHideLod = 300f;
	/// <summary>
	/// 建筑，城墙保护盾隐藏Lod
	/// </summary>
	public const float k_CityBuildingHideLod = 190f;
	public GameObject m_buildingParent;
	public MapCityBuilding m_mapCityBuilding;
	private TileObjectControl	m_tileObjectControl;
	private WorldBossPoint m_control;
	private bool m_firstLodUpdate = true;

	public WorldBossPoint control {
		get {
			if (m_control == null) {
				m_control = transform.GetComponent<WorldBossPoint>();
			}

			return m_control;
		}
	}

	public TileObjectControl tileObjectControl {
		get {
			// Stays null until m_buildingParent is assigned; while it is null, ScaleUpdate does
			// nothing.
			if (m_tileObjectControl == null && m_buildingParent != null) {
				m_tileObjectControl = m_buildingParent.GetComponent<TileObjectControl>();
			}
			
			return m_tileObjectControl;
		}
	}
	
	public MapCityBuilding mapCityBuilding
	{
		get
		{
			if (m_mapCityBuilding == null)
			{
				m_mapCityBuilding = BaseObject.GetComponent<MapCityBuilding>();
			}
			
			return m_mapCityBuilding;
		}
	}
	
	void ScaleUpdate(LodInfo newLod) {
		if (tileObjectControl != null) {
			float scale = CameraUtils.Instance.GetScaleFromDic (k_CityBuildingOneHeight);
			scale = Mathf.Clamp(scale, 1f, 8f);
			// The first clamp keeps the table value in 1..8, so this line yields 1..11.5; e.g. 3
			// becomes 3*1.5-0.5 = 4.
			scale = Mathf.Clamp(scale * 1.5f - 0.5f, 1f, 12f);
			tileObjectControl.SetScale(scale, false);
		}
	}

	public override void LodUpdate(LodInfo oldLod, LodInfo newLod)
	{
		if (!m_isInCameraView) {
			return;
		}
		
		// Refreshes only when the LOD crosses 176 or a forced update is pending. The marker is
		// shown only at or beyond 176, and only if any WorldBossPoint present allows it by its
		// state.
		bool bUpdate = CameraUtils.Instance.IsLodChanged(oldLod,newLod,k_WorldBossShieldHideLodMin)||isNeedUpdateOnce;
		if (bUpdate) {
			if (newLod.flod < k_WorldBossShieldHideLodMin) {
				SetInLodView(false);
			}
			else if (control != null && !control.CheckShowByState()) {
				SetInLodView(false);
			}
			else {
				SetInLodView(true);
			}
		}
	}
}
