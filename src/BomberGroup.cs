/*
 * Spawns one pooled Bomber per slot, matching the slot's pose and scaling it by m_scale times the
 * group's scale, and keeps m_bombers and m_bombersDir aligned with m_slot by index. UpdateDir
 * refreshes each bomber's sprite direction.
 */
using UnityEngine;

public class BomberGroup : MonoBehaviour {
	#region new bomber array data

	public Transform[] m_slot;
	public Transform[] m_bombers;
	public BomberDirComponent[] m_bombersDir;

	public GameObject debugBomber;

	public float m_scale;
	#endregion
	
	void Awake()
	{
		m_bombers = new Transform[m_slot.Length];
		m_bombersDir = new BomberDirComponent[m_slot.Length];
		for(int i = 0; i < m_slot.Length; i++)
		{
			GameObject bomber = PoolManager.Spawn("Bomber", false);
			Transform bTrans = bomber.transform;
			bTrans.position = m_slot[i].position;
			bTrans.rotation = m_slot[i].rotation;
			bTrans.parent = transform;
			bTrans.localScale = m_scale* transform.localScale;
			m_bombers[i] = bTrans;
			m_bombersDir[i] = bomber.GetComponent<BomberDirComponent>();
		}
	}

	public void UpdateDir()
	{
		for(int i = 0; i < m_slot.Length; i++)
		{
			if(m_bombersDir[i] != null)
				m_bombersDir[i].UpdateAnim();
		}
	}

}
