/*
 * Shows or hides a plant tile object by LOD: LodUpdate hides it when newLod.flod is at or below
 * 196, otherwise shows it and scales it by a factor from CameraUtils. Awake registers
 * k_PlantScaleOneHeight, the same key ScaleUpdate later reads back.
 */
using UnityEngine;

public class LodPlant : LodControlBase
{
	private void Awake()
	{
		CameraUtils.Instance.AddDisToScaleDic (k_PlantScaleOneHeight);
	}
	
	public const float k_PlantScaleOneHeight = 20f;
	const float m_hide_flod = 196f;
	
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
		float tempScale = CameraUtils.Instance.GetScaleFromDic (k_PlantScaleOneHeight);
		// For example, 0.5 becomes 1 and 3 becomes 2.
		tempScale = Mathf.Clamp (tempScale, 1f, 2f);
		tileObjectControl.SetScale(tempScale, false);
	}
	
	public override void LodUpdate (LodInfo oldLod, LodInfo newLod)
	{
		if(newLod.flod <= m_hide_flod)
		{
			SetInLodView(false);
		}
		else
		{
			SetInLodView(true);
			ScaleUpdate(newLod);
		}
	}
}
