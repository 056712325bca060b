/*
 * Drives the level of detail for a pooled relic NPC marker on the map. Pool spawn and despawn
 * events attach it to the LodUpdate callback and detach it again. Each enabled pass compares the
 * old and new camera distance (flod) against thresholds: crossing 176 toggles whether the marker
 * is in LOD view, and crossing 220 swaps between the far icon and player info. The
 * isNeedUpdateOnce flag, set on spawn, forces every threshold branch to run on the first pass
 * after reuse, and it is cleared at the end of that pass.
 */
using UnityEngine;

using System;




public class LodRelicNPCPoint : LodControlBase


{

	/// <summary>
	/// Below this flod the marker is taken out of LOD view; at or above it, the marker is shown.
	/// </summary>
	public const float k_HideLod = 176f;



	public const float k_ScaleOneHeight = 47;

	public const float k_CityBuildingOneHeight = 24f;



	public const float k_HQfactor_NPC = 5f;



	GameObject m_flagRoot;



	public GameObject FlagRoot

	{

		get

		{

			if (m_flagRoot == null)

			{

				// Looked up by child name on first access and cached after that;
				// Transform.FindChild returns null for a missing child, and .gameObject would then
				// throw.
				m_flagRoot = transform.FindChild("MapFlagRoot").gameObject;

			}

			return m_flagRoot;

		}

	}

	private RelicNPCPoint m_point;



	public RelicNPCPoint point

	{

		get {

			if(m_point == null){

				m_point = gameObject.GetComponent<RelicNPCPoint>();

			}

			return m_point;	

		}

	}

	private GameObject m_pointMesh;

	private GameObject pointMesh

	{

		get {

			if(m_pointMesh == null && point != null && point.mesh != null){

				m_pointMesh = point.mesh;

			}

			return m_pointMesh;	

		}

	}

	private GameObject m_unionIcon;

	private GameObject unionIcon

	{

		get {

			if(m_unionIcon == null && point != null && point.mesh != null){

			}

			return m_unionIcon;	

		}

	}

	void Awake()
	{
		init();
		PoolObject thisPool = GetComponent<PoolObject>();

		thisPool.Spawned += OnSpawn;
		thisPool.Despawned += OnDespawn;
		// Awake runs once per pooled instance, so this height is added to the camera's
		// distance-to-scale table once per instance, not once per spawn.
		CameraUtils.Instance.AddDisToScaleDic(k_ScaleOneHeight);
	}

	public void OnSpawn(System.Object sender, System.EventArgs e)
	{
		AddLodUpdateCallback();
		
		// Makes the next LodUpdate take every threshold branch even if no threshold was crossed,
		// so a reused pooled object does not keep its previous state.
		isNeedUpdateOnce = true;

		enabled = true;

	}
	
	public void OnDespawn(System.Object sender, System.EventArgs e)
	{
		RemoveLodUpdateCallback();
		enabled = false;
		// Cached references are dropped so that the next spawn resolves them again from the
		// RelicNPCPoint component.
		m_pointMesh = null;
		m_unionIcon = null;
	}

	private void ScaleUpdate(LodInfo newLod)

	{

		float factor = CameraUtils.Instance.GetScaleFromDic(k_CityBuildingOneHeight);



		factor = Mathf.Clamp(factor, 1f, 8f);

		factor /= 5f;



		pointMesh.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f);

	}



	public override void LodUpdate(LodInfo oldLod, LodInfo newLod)

	{

		if(!enabled)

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
		// Only on the forced first pass: if the same object also has an NPCPoint with a mesh, that
		// mesh is reset to unit scale.
		if (isNeedUpdateOnce)

		{

			NPCPoint tempPoint = gameObject.GetComponent<NPCPoint>();



			if(tempPoint && tempPoint.mesh)

			{

				tempPoint.mesh.transform.localScale = Vector3.one;

			}

		}




		//近视距隐藏燃料盘和城市信息
		lodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, 220f) || isNeedUpdateOnce;

		if (lodChange && point)

		{

			// Worked example: a flod of 250 turns the far icon off and shows player info, and a
			// flod of 200 does the reverse; isNeedUpdateOnce is passed along so the callee knows
			// when this is the forced pass.
			if (newLod.flod >= 220f)

			{

				point.TryToSetFarIcon(false, isNeedUpdateOnce);

				point.SetPlayerInfoVisible(true);

			}

			else

			{

				point.TryToSetFarIcon(true, isNeedUpdateOnce);

				point.SetPlayerInfoVisible(false);

			}

		}



        lodChange = CameraUtils.Instance.IsLodChanged(oldLod, newLod, k_Inbattle) || isNeedUpdateOnce;

        if (lodChange && point)

        {
        }

        // Runs on every enabled pass, not only when a threshold is crossed.
        ScaleUpdate(newLod);



		// Cleared last so that every branch above sees the forced flag on the same pass.
		isNeedUpdateOnce = false;

	}



}
