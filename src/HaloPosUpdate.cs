/*
 * Each frame, moves the assigned halo to this object's position plus a fixed world-space offset;
 * nothing happens while no halo is set.
 */
using UnityEngine;

public class HaloPosUpdate : MonoBehaviour {

	public Transform m_haloTrans;
	public Vector3 m_off;
	Transform mytransform;
	void Awake () {
		mytransform = transform;
	}
	
	void Update () {
		if(m_haloTrans != null)
		{
			m_haloTrans.position = mytransform.position + m_off;
		}
	}
}
