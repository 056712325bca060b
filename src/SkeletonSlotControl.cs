/*
 * Keeps one spawned object per named Spine bone and places it on that bone every frame. Start
 * clones attachParticle[i] for each m_SlotName[i], so attachParticle needs at least as many
 * entries, and finds the bone with that name. UpdateSlotPos then runs once in Start and again on
 * every Update.
 */
using Spine;
using UnityEngine;


public class SkeletonSlotControl : MonoBehaviour {
	
	public SkeletonAnimation m_anim;
	public string[] m_SlotName;
	
	public GameObject[] attachParticle;
	
	private Bone[] m_bones;
	public Transform[] m_Slot;

	private Transform cacheTrans;
	private Vector3 right;
	private Vector3 forward;


	// Use this for initialization
	void Start () {

		cacheTrans = transform;
		right = cacheTrans.right;
		forward = cacheTrans.up;


		int slotNodeLen = m_SlotName.Length;
		m_Slot = new Transform[slotNodeLen];
		m_bones = new Bone[slotNodeLen];

		for(int i=0; i < slotNodeLen; i++)
		{
			m_Slot[i] = ((GameObject)Instantiate(attachParticle[i])).transform;
			m_Slot[i].transform.parent = cacheTrans;
		}
		
		var bs = m_anim.skeleton.Bones;
		for(int i= 0; i < bs.Count; i++)
		{
			for(int j = 0; j < slotNodeLen; j++)
			{
				// If two bones share a name, the later one wins; a name with no matching bone
				// leaves a null entry.
				if(m_SlotName[j] == bs[i].Data.Name)
				{
					m_bones[j] = bs[i];
				}
			}
		}
		UpdateSlotPos();
	}
	
	// Update is called once per frame
	void Update () 
	{
		UpdateSlotPos();
	}

	void UpdateSlotPos()
	{
		for(int i = 0; i < m_bones.Length; i++)
		{
			// Bone X is laid along the right axis and bone Y along the up axis, both captured once
			// in Start, scaled by lossyScale x and z. For example, a bone at (2, 1) with scale 1
			// lands 2 units right and 1 up from transform.position.
			Vector3 posNow = new Vector3(m_bones[i].WorldX,0f,m_bones[i].worldY);
			
			Vector3 addRight = right * transform.lossyScale.x * posNow.x;
			Vector3 addForward = forward * transform.lossyScale.z * posNow.z;
			
			Vector3 convertPos = transform.position + addRight + addForward;
			
			
			m_Slot[i].position = convertPos;
		}
	}
}
