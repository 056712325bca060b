/*
 * Flies an NPC bomber group from above the target back toward and past the cast point, dropping
 * pooled bombs from each plane in turn. InitBomber sets the path and reuses or spawns the plane
 * group. Update moves the group and throws bombs only while the flight lasts. At the end, the
 * despawn is handed to the NpcAttackCityControl, or the object despawns itself when there is none.
 */
using UnityEngine;

public class BomberNpcAttackComponent : MonoBehaviour {

	
	public Vector3 m_castPosition;
	public Vector3 m_targetPosition;
	
	public Vector3 m_startPosition;
	public Vector3 m_endPosition;
	
	public float m_t;
	public float m_tCount;
	
	public MonsterPlaneControl m_group;
	
	
	private Transform cacheTrans;
	
	private int bombIndex;
	
	private bool hasPlayDrop;

	private bool interval;
	
	static Transform allBombs;
	
	Vector3[] m_targets;

	private NpcAttackCityControl m_control;

	private float m_bomberDisMultiple = 1.5f;

	Transform bombParent
	{
		get {
			if (allBombs == null) {
				allBombs = new GameObject("AllBombs").transform;
				allBombs.transform.parent = ContainerMgr.Instance.FightFX;
			}
			return allBombs;
		}
	}
	
	void Awake()
	{
		cacheTrans = transform;
	}
	
	public void InitBomber(NpcAttackCityControl control, Vector3 castPosition, Vector3 targetPosition, float height, float tCount)
	{
		m_control = control;
		
		m_tCount = tCount;
		// An existing plane group is kept when the object is reused.
		if(m_group == null)
		{
			GameObject planeGroup = PoolManager.Spawn("MonsterPlane", false);
			planeGroup.transform.parent = cacheTrans;
			planeGroup.transform.localPosition = Vector3.zero;
			m_group = planeGroup.GetComponent<MonsterPlaneControl>();
		}
		this.m_castPosition = GameUtils.GetVector3AssinHeight(castPosition, height);
		this.m_targetPosition = GameUtils.GetVector3AssinHeight(targetPosition, height);
		
		Vector3 shoot_dir = m_targetPosition - m_castPosition;
		
		float magnitude = (m_targetPosition - m_castPosition).magnitude;
		// The path runs opposite to the player bomber's: it starts at the target and ends 1.5
		// times the distance beyond the cast point. Example: cast x 0 and target x 10 give start
		// 10 and end -15.
		m_startPosition = m_targetPosition;
		m_endPosition = m_castPosition - m_bomberDisMultiple * (m_targetPosition - m_castPosition);
		
		m_t = 0;
		
		cacheTrans.position = m_startPosition;
		cacheTrans.LookAt(m_endPosition);
		
		m_group.UpdatePlanesAngle();
		
		hasPlayDrop = false;
		
		SoundManager.Play2DSound("sfx_skill_bombing_bomber_flyby", false, false, 1);
	}
	
	public bool UpdatePosition()
	{
		m_t += Time.deltaTime;
		float t = m_t/m_tCount;
		if (t > 1.0f)
		{
			if(m_control != null)
			{
				m_control.SetDespawnGroup();
				m_control = null;
			}
			else
			{
				PoolManager.Despawn(gameObject);
			}
			return false;
		}
		
		cacheTrans.position = Vector3.Lerp(m_startPosition, m_endPosition, t);
		return true;
	}
	
	public void UpdateThrowBomb()
	{
		if(IsBombPosThroughTarget())
		{
			return;
		}
		
		if(!hasPlayDrop)
		{
			hasPlayDrop = true;
		}
		
		// interval alternates, so a bomb spawns every second eligible frame.
		if(interval)
		{
			interval = false;
			return ;
		}
		
		interval = true;

		bool isCritical = true;
		
		Transform bomberTrans = m_group.m_planes[bombIndex].transform;
		if (bomberTrans == null)
		{
			return;
		}
		
		GameObject bomb = PoolManager.Spawn("ThrowNpcAttackBomb", false);
		bomb.transform.parent = bombParent;
		bomb.transform.localScale = Vector3.one*2;
		bomb.GetComponent<ThrowNpcAttackBomb>().Init(bomberTrans.position, cacheTrans.forward, isCritical,0);
		
		bombIndex ++;
		if(bombIndex >= m_group.m_planes.Length)
		{
			bombIndex = 0;
		}
		
	}
	
	public bool IsBombPosThroughTarget()
	{
		// Unity's Vector3 equality is approximate, and the two directions match when the bomber is
		// in line beyond either end of the cast–target segment. Since the flight starts at the
		// target and heads past the cast point, bombs fall between the two points.
		Vector3 v1 = cacheTrans.position - m_castPosition;
		Vector3 v2 = cacheTrans.position - m_targetPosition;
		v1.Normalize();
		v2.Normalize();
		if(v1 == v2)
		{
			return true;
		}
		
		return false;
	}
	


	void Update()
	{
		if(UpdatePosition())
			UpdateThrowBomb();
	}

}
