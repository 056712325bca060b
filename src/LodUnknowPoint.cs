/*
 * Runs an unknown stronghold marker that is reused through a pool. Spawning registers it for LOD
 * callbacks and forces one visibility refresh. Despawning unregisters it, disables it and drops
 * its cached child references. On each LOD callback it switches visibility at the k_HideLod
 * distance and resets the mesh scale.
 */
using UnityEngine;

/// <summary>
/// 未知据点模糊化处理
/// </summary>
public class LodUnknowPoint : LodControlBase {
	public const float k_HideLod = 176f;
	public const float k_ScaleOneHeight = 47f;
	public const float k_CityBuildingOneHeight = 24f;	//近处据点的放大系数
	public const float k_HQfactor_NPC = 5f;	
	private GameObject m_flagRoot;
	private ForDemoFakeBase m_point=null;
	private GameObject m_pointMesh;
	private GameObject m_unionIcon;

	public float k_multiply = 2.0f;

	void Awake() {
		init ();

		PoolObject poolObject = base.GetComponent<PoolObject>();
		poolObject.Spawned += new System.EventHandler(this.OnSpawn);
		poolObject.Despawned += new System.EventHandler(this.OnDespawn);
		CameraUtils.Instance.AddDisToScaleDic (k_ScaleOneHeight);
	}
	
	public void OnSpawn(object sender, System.EventArgs e)
	{
		AddLodUpdateCallback ();
		isNeedUpdateOnce = true;
		this.enabled = true;
	}
	
	public void OnDespawn(object sender, System.EventArgs e)
	{
		RemoveLodUpdateCallback ();

		this.enabled = false;

		// Cleared so that the next spawn fetches the mesh again through pointMesh.
		m_pointMesh = null;
		m_unionIcon = null;
	}
	
	public GameObject FlagRoot
	{
		get {
			if (m_flagRoot == null) {
				// A child named MapFlagRoot must exist, since its gameObject is read without a
				// null check.
				m_flagRoot= this.transform.FindChild("MapFlagRoot").gameObject;
			}
			
			return m_flagRoot;
		}
	}

	public ForDemoFakeBase point
	{
		get {
			if (m_point == null) {
				m_point = gameObject.GetComponent<ForDemoFakeBase> ();
			}
			return m_point;
		}
	}

	GameObject pointMesh{
		get{
			if(m_pointMesh == null && point!=null && point.mesh != null)
			{
				m_pointMesh = point.mesh;
			}
			return m_pointMesh;
		}
	}

	GameObject unionIcon{
		get{
			if(m_unionIcon == null && point!=null && point.mesh != null)
			{
			}
			return m_unionIcon;
		}
	}

	protected override void OnCameraViewChanged ()
	{
		if (point != null) {
			
			TipPos tipPos = GetComponent<TipPos>();
			if(tipPos)
			{
				tipPos.enabled = m_isInCameraView;
			}
		}
	}

	void ScaleUpdate(LodInfo newLod){
		float scale = CameraUtils.Instance.GetScaleFromDic (k_CityBuildingOneHeight);

		scale = Mathf.Clamp (scale, 0.25f*k_multiply, 2.0f*k_multiply);
		scale /= k_HQfactor_NPC;
		// The bounds are equal, so the applied uniform scale is 0.8 at any camera distance; e.g. a
		// table value of 3 clamps to 3, divides to 0.6, then becomes 0.8.
		scale = Mathf.Clamp (scale, 0.8f, 0.8f);
		pointMesh.transform.localScale = new Vector3 (scale, scale, scale);
	}
	
	public override void LodUpdate(LodInfo oldLod,LodInfo newLod){
		if (!this.enabled) {
			return;
		}

		// Visibility is recomputed only when the LOD crosses k_HideLod or after a spawn sets
		// isNeedUpdateOnce; below 176 the marker is hidden, and at or above 176 it is shown.
		bool bUpdate = CameraUtils.Instance.IsLodChanged (oldLod, newLod, k_HideLod) || isNeedUpdateOnce;
		
		if(bUpdate){
			if(newLod.flod < k_HideLod){
				SetInLodView(false);
			}else
			{
				SetInLodView(true);
			}
		}
		ScaleUpdate (newLod);
		isNeedUpdateOnce = false;
	}
}
