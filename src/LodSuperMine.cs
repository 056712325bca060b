/*
 * Sets a pooled tile object's scale to a fixed 4 on each LodUpdate, whatever the LOD values. Awake
 * subscribes to the PoolObject's Spawned and Despawned events, so the LOD update callback is added
 * on spawn and removed on despawn and updates follow the pool lifecycle.
 */
using UnityEngine;

public class LodSuperMine : LodControlBase
{
	private void Awake()
	{
		CameraUtils.Instance.AddDisToScaleDic (k_PlantScaleOneHeight);
		PoolObject temp = GetComponent<PoolObject> ();
		temp.Spawned += new System.EventHandler(OnSpawn);
		temp.Despawned += new System.EventHandler(OnDespawn);
	}

	public void OnSpawn(object sender, System.EventArgs e)
	{
		AddLodUpdateCallback ();
	}

	public void OnDespawn(object sender, System.EventArgs e)
	{
		RemoveLodUpdateCallback ();
	}
	public const float k_PlantScaleOneHeight = 24f;

	private TileObjectControl m_tileObjectControl;

	public TileObjectControl tileObjectControl
	{
		get
		{
			if(m_tileObjectControl == null)
			{
				m_tileObjectControl = transform.GetComponent<TileObjectControl>();
			}
			return m_tileObjectControl;
		}
	}
	
	void ScaleUpdate(LodInfo newLod)
	{
		tileObjectControl.SetScale(4f, false);
	}
	
	public override void LodUpdate (LodInfo oldLod, LodInfo newLod)
	{
		ScaleUpdate(newLod);
	}
}
