/*
 * Keeps the damage-number UI at this object's position plus m_off every frame, and does nothing
 * while no UI transform is set.
 */
using UnityEngine;

/// <summary>
/// 更新伤害数字UI的位置，使其跟随船只.
/// </summary>
public class PlayerInfoUpdate: MonoBehaviour {

	public Transform m_playerInfoTrans;	//伤害数字UI
	public Vector3 m_off;				//伤害数字UI位置偏移

	private Transform mytransform;
	void Awake()
	{
		mytransform = transform;
	}

	void Update()
	{
		if(m_playerInfoTrans != null)
		{
			m_playerInfoTrans.position = mytransform.position + m_off; 
		}
	}

	/// <summary>
	/// 出生时先更新UI位置，否则会在0，0，0处飘一下.
	/// </summary>
	public void InitPosition()
	{
		// Same placement as Update, for calling right after spawn.
		if(m_playerInfoTrans != null)
		{
			m_playerInfoTrans.position = mytransform.position + m_off; 
		}
	}
}
